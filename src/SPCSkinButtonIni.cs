/*
 * Colors the special customize panel's buttons to show which special weapons, skins, pets and
 * glows are unlocked and which one is equipped. Unlocked items come from DataControl strings where
 * each name is wrapped in dots, and each button is found by that name under
 * Canvas/SpecialCustomize Panel. Pets and glows are colored once in Awake. Weapon and skin buttons
 * are recolored in OnEnable each time the panel is shown, so a new equipped choice is picked up.
 * An unlocked item gets a light tint, its second child image turned white and its third child made
 * fully transparent; the equipped item gets a darker tint.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class SPCSkinButtonIni : MonoBehaviour {
	
	private string[] WpnsList = new string[3];
	private string[] SkinsList = new string[3];
	private string wpns;
	private string skins;

	//init
	void Awake () {
		//get data, create string array
		wpns = DataControl.control.wpnskins;
		WpnsList [0] = "flaming rapier";
		WpnsList [1] = "slimesword";
		WpnsList [2] = "darkscythe";

		skins = DataControl.control.skins;
		SkinsList [0] = "cloaker";
		SkinsList [1] = "slimeman";
		SkinsList [2] = "barrelman";

		string glows = DataControl.control.glows;
		string[] GlowList = {"Gold Glow","Lime Glow"};

		string pets = DataControl.control.pets;
		string[] PetList = {"Bug pet","Toxic pet","Deadly pet","Diamond pet","Heart pet"};

		foreach (string pet in PetList) {
			// Matching with dots on both sides stops one name from matching inside a longer one:
			// '.Bug pet.' is not found in '.Big Bug pet.', while plain 'Bug pet' would be.
			if (pets.Contains("." + pet + ".")) {
				GameObject goi = GameObject.Find ("Canvas/SpecialCustomize Panel/" + pet);
				goi.GetComponent<Button> ().image.color = new Color (0.65f, 0.95f, 0.95f);
				goi.transform.GetChild (1).GetComponent<Image> ().color = new Color (1f, 1f, 1f);
				goi.transform.GetChild (2).GetComponent<Image> ().color = new Color (0f, 0f, 0f, 0f);
			}
		}
		// An empty equipped name skips the lookup. The equipped pet only gets the darker tint
		// here, and its child images change only if it is also in the unlocked list.
		if (DataControl.control.pet.Length > 0) {
						GameObject go = GameObject.Find ("Canvas/SpecialCustomize Panel/" + DataControl.control.pet);
						go.GetComponent<Button> ().image.color = new Color (0.325f, 0.475f, 0.475f);
		}

		//foreach glow check if unlocked
		foreach (string glow in GlowList) {
			if (glows.Contains("." + glow + ".")) {
				GameObject goi = GameObject.Find ("Canvas/SpecialCustomize Panel/" + glow);
				goi.GetComponent<Button> ().image.color = new Color (0.65f, 0.95f, 0.95f);
				goi.transform.GetChild (1).GetComponent<Image> ().color = new Color (1f, 1f, 1f);
				goi.transform.GetChild (2).GetComponent<Image> ().color = new Color (0f, 0f, 0f, 0f);
			}
		}
		if (DataControl.control.glow.Length > 0) {
						GameObject go = GameObject.Find ("Canvas/SpecialCustomize Panel/" + DataControl.control.glow);
						go.GetComponent<Button> ().image.color = new Color (0.325f, 0.475f, 0.475f);
		}
	
	}
	
	void OnEnable(){
		//get data, create string array
		wpns = DataControl.control.wpnskins;
		skins = DataControl.control.skins;
		
		//foreach skin check if unlocked
		foreach (string wpn in WpnsList) {
			if (wpns.Contains("." + wpn + ".")) {
				GameObject goi = GameObject.Find ("Canvas/SpecialCustomize Panel/" + wpn);
				// Both branches set the same child colors, so only the button tint marks the
				// equipped weapon.
				if (DataControl.control.wpnskin.Equals (wpn)) {
					goi.GetComponent<Button> ().image.color = new Color (0.325f, 0.475f, 0.475f);
					goi.transform.GetChild (1).GetComponent<Image> ().color = new Color (1f, 1f, 1f);
					goi.transform.GetChild (2).GetComponent<Image> ().color = new Color (0f, 0f, 0f, 0f);
				} else {
					goi.GetComponent<Button> ().image.color = new Color (0.65f, 0.95f, 0.95f);
					goi.transform.GetChild (1).GetComponent<Image> ().color = new Color (1f, 1f, 1f);
					goi.transform.GetChild (2).GetComponent<Image> ().color = new Color (0f, 0f, 0f, 0f);
				}//else skin selected
			}//if contains skin
		}//all wpns

		foreach (string skin in SkinsList) {
			if (skins.Contains("." + skin + ".")) {
				GameObject goi = GameObject.Find ("Canvas/SpecialCustomize Panel/" + skin);
				if (DataControl.control.skin.Equals (skin)) {
					goi.GetComponent<Button> ().image.color = new Color (0.325f, 0.475f, 0.475f);
					goi.transform.GetChild (1).GetComponent<Image> ().color = new Color (1f, 1f, 1f);
					goi.transform.GetChild (2).GetComponent<Image> ().color = new Color (0f, 0f, 0f, 0f);
				} else {
					goi.GetComponent<Button> ().image.color = new Color (0.65f, 0.95f, 0.95f);
					goi.transform.GetChild (1).GetComponent<Image> ().color = new Color (1f, 1f, 1f);
					goi.transform.GetChild (2).GetComponent<Image> ().color = new Color (0f, 0f, 0f, 0f);
				}//else skin selected
			}//if contains skin
		}//all skins
	}//onEnable
}//class
