/*
 * Pressing X logs the current ApplicationModel values and the time scale to the console, for
 * checking difficulty, length, score and coin state during play.
 */
using UnityEngine;

public class DEBUG : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.X)){
			Debug.Log("Base difficulty:            "+ApplicationModel.baseDif);
			Debug.Log ("This place's difficulty:  "+ApplicationModel.dif);
			Debug.Log ("This place's lenght:  "+ApplicationModel.length);
			Debug.Log ("Score: " + ApplicationModel.scr);
			Debug.Log ("Mones paikka: "+ApplicationModel.paikkojamentylapi+".");
			
			Debug.Log ("Coins: "+ApplicationModel.coins);
			Debug.Log ("Increment: "+ApplicationModel.increment);
			Debug.Log ("Jako: "+ApplicationModel.vaikeustasojako);
			Debug.Log ("Time scale: "+Time.timeScale);
		}
	}
}
