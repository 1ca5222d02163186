using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class SkinButtonIni : MonoBehaviour {

	private string skins;
	private string[] SkinList;

	void Awake () {
		//get data, create string array
		skins = DataControl.control.skins;
		SkinList = new string[] {"monk_2", "squire", "hunter", "villager", "halberdier", "knight", "ninja", 
			"beretman", "highwayman", "mage", "darkknight", "berserker","miner","dragonseeker","shadow", "king", "forgotten", "reaper"}; 

		//foreach skin check if unlocked
		foreach (string skin in SkinList) {
			if (skins.Contains("." + skin + ".")) {
				GameObject goi = GameObject.Find ("Canvas/Customize Panel/" + skin);
				goi.GetComponent<Button> ().interactable = true;
				goi.transform.GetChild (1).GetComponent<Image> ().color = new Color (1f, 1f, 1f);
			}
		}

		//if current skin is special then don't disable, else disable
		if (DataControl.control.skin.Equals ("cloaker") || DataControl.control.skin.Equals ("slimeman") || DataControl.control.skin.Equals ("barrelman")) {
		} else {
			GameObject go = GameObject.Find ("Canvas/Customize Panel/" + DataControl.control.skin);
			go.GetComponent<Button> ().interactable = false;
		}

	}

	void OnEnable(){
		//if current skin is special then load skins right now
		if (DataControl.control.skin.Equals ("cloaker") || DataControl.control.skin.Equals ("slimeman") || DataControl.control.skin.Equals ("barrelman")) {
			foreach (string skin in SkinList) {
				if (skins.Contains("." + skin + ".")) {
					GameObject goi = GameObject.Find ("Canvas/Customize Panel/" + skin);
					goi.GetComponent<Button> ().interactable = true;
					goi.transform.GetChild (1).GetComponent<Image> ().color = new Color (1f, 1f, 1f);
				}
			}
		}//if special
	}//if enabled
}
