/*
 * Enables the shield panel button for each shield whose dotted name appears in the saved unlocked
 * list and turns its second child image white. It then disables the equipped shield's button so it
 * cannot be chosen again.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class ShieldSkinButtonIni : MonoBehaviour {


	void Awake () {
		//get data, create string array
		string skins = DataControl.control.shdskins;
		string[] SkinList = {"voodooshield", "graniteshield","towershield","medicshield","kiteshield","eyeshield","elfshield", "bouldershield", "blackshield", "bugshield", "lightshield", 
			"chestshield", "dragonshield", "shadowshield", "toxicshield", "elementalshield", "deadlyshield"};
		
		//foreach skin check if unlocked
		foreach (string skin in SkinList) {
			if (skins.Contains("." + skin + ".")) {
				GameObject goi = GameObject.Find ("Canvas/ShieldCustomize Panel/" + skin);
				goi.GetComponent<Button> ().interactable = true;
				goi.transform.GetChild (1).GetComponent<Image> ().color = new Color (1f, 1f, 1f);
			}
		}
		
		//disable button of current skin
		GameObject go = GameObject.Find ("Canvas/ShieldCustomize Panel/" + DataControl.control.shdskin);
		// This runs after the loop, so it overrides the enable for the equipped shield.
		go.GetComponent<Button> ().interactable = false;
			
		
	}
}
