/*
 * Unlocks the weapon-skin buttons whose names appear in the saved wpnskins string and disables the
 * button of the equipped skin. Awake caches the string and the name list, and OnEnable reuses
 * both.
 */
using UnityEngine;
using UnityEngine.UI;

public class WeaponSkinButtonIni : MonoBehaviour
{
    private string skins;
    private string[] SkinList;
    private void Awake()
    {
        skins = DataControl.control.wpnskins;
        SkinList = new string[] { "sword", "edge", "greatsword", "dirk", "woodenstaff", "katana", "elfsword", "halberd", "mace", "blackaxe", "seabringer", "lightsword", "holysword", "dragonslayer", "sawtooth", "lawbreaker", "pinky", "doomsayer" };

        foreach (string skin in SkinList)
        {
            // The names are separated by dots, so matching ".name." keeps "sword" from matching
            // inside ".greatsword." or ".lightsword.". A saved ".sword.katana." unlocks exactly
            // those two.
            if (skins.Contains("." + skin + "."))
            {
                GameObject thisOne = GameObject.Find("Canvas/WeaponCustomize Panel/" + skin);

                thisOne.GetComponent<Button>().interactable = true;
                // Child 1's Image is tinted plain white to show that the skin is unlocked.
                thisOne.transform.GetChild(1).GetComponent<Image>().color = new Color(1, 1, 1);
            }
        }
        // These three skins are not in SkinList, so no panel button is looked up for them. Any
        // other equipped skin has its button disabled.
        if (DataControl.control.wpnskin.Equals("flaming rapier") || DataControl.control.wpnskin.Equals("slimesword") || DataControl.control.wpnskin.Equals("darkscythe"))
        {
        }
        else
        {
            GameObject thisOne = GameObject.Find("Canvas/WeaponCustomize Panel/" + DataControl.control.wpnskin);
            thisOne.GetComponent<Button>().interactable = false;
        }
    }

    private void OnEnable()
    {
        // When one of those three skins is equipped, the owned buttons are unlocked again on each
        // enable, using the values cached in Awake.
        if (DataControl.control.wpnskin.Equals("flaming rapier") || DataControl.control.wpnskin.Equals("slimesword") || DataControl.control.wpnskin.Equals("darkscythe"))
        {
            foreach (string skin in SkinList)
            {
                if (skins.Contains("." + skin + "."))
                {
                    GameObject thisOne = GameObject.Find("Canvas/WeaponCustomize Panel/" + skin);

                    thisOne.GetComponent<Button>().interactable = true;
                    thisOne.transform.GetChild(1).GetComponent<Image>().color = new Color(1, 1, 1);
                }
            }
        }
    }
}
