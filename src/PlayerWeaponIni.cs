/*
 * Sets the weapon sprite from the saved weapon skin name, loaded from Resources under weapons/.
 * For four named skins it also adds a matching effect prefab at a skin-specific offset. The prefab
 * is parented to the weapon, so it then moves with it.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class PlayerWeaponIni : MonoBehaviour {

	private SpriteRenderer rend;
	// Use this for initialization
	void Start () {
		
		string skin = DataControl.control.wpnskin;
		rend = gameObject.GetComponent<SpriteRenderer>();
		// If no sprite exists under that name, Resources.Load returns null and the renderer shows
		// no sprite.
		rend.sprite = (Sprite)Resources.Load("weapons/"+skin, typeof(Sprite));

		//add mythical animation
		if (skin.Equals ("pinky") || skin.Equals ("doomsayer")) {
			// pinky and doomsayer share one glow prefab and the same offset.
			Vector3 offSet = new Vector3 (0f, 0f, 1f);
			var myMGlow = Instantiate (Resources.Load ("Prefabs/MythicalGlow", typeof(GameObject)) as GameObject, 
				                         transform.position + offSet, transform.rotation) as GameObject;
			myMGlow.transform.parent = gameObject.transform;
		}
		//flame sword animation
		else if (skin.Equals ("flaming rapier")) {
			// Only this effect sits 1.3 units up and slightly in front on z (-0.01).
			Vector3 offSet2 = new Vector3 (0.01f, 1.3f, -0.01f);
			var flaming = Instantiate (Resources.Load ("Prefabs/Flaming", typeof(GameObject)) as GameObject, 
				                     transform.position + offSet2, transform.rotation) as GameObject;
			flaming.transform.parent = gameObject.transform;

		}
		//limeGlow
		else if (skin.Equals ("slimesword")) {
			Vector3 offSet3 = new Vector3 (0f, 0.8f, 1f);
			var myMLGlow = Instantiate (Resources.Load ("Prefabs/MythicalLimeGlow", typeof(GameObject)) as GameObject, 
				                          transform.position + offSet3, transform.rotation) as GameObject;
			myMLGlow.transform.parent = gameObject.transform;
		}
		//redGlow 
		else if (skin.Equals ("darkscythe")) {
			Vector3 offSet3 = new Vector3 (0.1f, 1.11f, 1f);
			var myMRGlow = Instantiate (Resources.Load ("Prefabs/MythicalRedGlow", typeof(GameObject)) as GameObject, 
				                          transform.position + offSet3, transform.rotation) as GameObject;
			myMRGlow.transform.parent = gameObject.transform;
		}
	}//start

}//class PlayerWeaponIni
