using UnityEngine;

public class Signpost : MonoBehaviour {



	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.gameObject.tag == "User") {
			//speed up the animation and scroll
			Time.timeScale = 1.35f;
			GetComponent<Scrolling> ().scrollSpeed = 0;

			//set all layer8 objects speed to 0
			GameObject[] obj = FindObjectsOfType (typeof(GameObject)) as GameObject[];
			foreach (GameObject go in obj) {
				if (go.layer == 8 && go.GetComponent<Scrolling> ()) {
					go.GetComponent<Scrolling> ().scrollSpeed = 0;
				}
			}
			//disable animation
			other.GetComponent<Animator>().enabled = false;

			GameObject go2 = GameObject.Find("GroundCollider");
			go2.GetComponent<SwitchScene>().SignpostTravel();
		}//if signpost reached
	}//oncol

}//class
