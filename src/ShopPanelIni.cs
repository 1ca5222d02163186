/*
 * Enables the shop's box button once the player has at least 50 coins; below that the button is
 * left unchanged.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class ShopPanelIni : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
		if (DataControl.control.coin >= 50) {
			GameObject go = GameObject.Find ("Canvas/Shop Panel/box");
			go.GetComponent<Button> ().interactable = true;
		}
	}
}
