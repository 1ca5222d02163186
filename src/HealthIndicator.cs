using UnityEngine;

public class HealthIndicator : MonoBehaviour {

	public GameObject target;
	private TextMesh txt;

	void Awake () {
		if (gameObject.transform.GetChild (0).GetComponent<TextMesh> ()) {
			txt = gameObject.transform.GetChild (0).GetComponent<TextMesh> ();
		}
		transform.position = new Vector3 (15f, -3f, -8f); 
	}
	
	void Start(){
		transform.eulerAngles = new Vector3(0,0,0);
	}

	void Update () {
		//if target is in game (not destroyed)
		if (target.activeInHierarchy) {
			transform.position = new Vector3 (target.transform.position.x, -3f, -8f); 
		}
	}

	void SetHp(int hp){
		//if it has positive amount of hp, then display it.. if zero, don't display to avoid interference
		if (hp > 0 && txt) {
			txt.text = hp.ToString();
		}
	}

}//class
