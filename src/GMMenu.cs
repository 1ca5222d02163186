/*
 * Drives the main menu scene: it opens and closes panels, lets the player equip or preview
 * cosmetics, runs purchases, and handles settings, leaderboards and scene changes. Start must run
 * first, because it caches the animator, the audio sources and the sound ids that every handler
 * uses. The special-item handlers share preview state. The *testing fields name the unowned item
 * being previewed, the *before fields hold the owned choice to fall back to, and hoveredCost with
 * bought carry the pending price into BuyItem. Ownership is stored in DataControl as strings of
 * dot-wrapped names. Buying appends a name and then re-runs the matching Change handler to equip
 * it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GMMenu : MonoBehaviour {

    public GameObject blackScreen;
    public GameObject customize, wpnCustomize, shdCustomize, spcCustomize, shop, ranking, money, token, toHide, buttons, buyThis, travelPanel, settingsScreen, leaderboardScreen, unlockedDiamond;
    public Text signedInStatus;
    public Slider musicSlider, effectSlider;
    private AudioSource music1, music2;
    public GameObject openBoxButton, openBoxButtonText, currencies, redeem, codeField, signInBtn, signOutBtn, achievementsBtn;
    
    /// <summary>
    /// The *testing fields hold the name of an unowned item now shown as a preview; an empty string
    /// means there is no preview. The *before fields hold the owned weapon and skin restored when a
    /// preview ends. bought is the item that BuyItem will grant.
    /// </summary>
    private string wpntesting = "",
                  wpnbefore = "sword",                  
                  skintesting = "",
                  skinbefore = "journeyer",
                  pettesting = "",
                  glowtesting = "",
                  bought = "";
    /// <summary>
    /// Price of the item whose buy panel is open. Zero or less means it cannot be bought with
    /// tokens.
    /// </summary>
    private int hoveredCost = 200;
    /// <summary>
    /// Taken from currencies in Start; GoTop is called when customizing opens and GoDown when it
    /// closes.
    /// </summary>
    private MoveTop curscr;
    public GameObject pl, skinName;
    private Text skinNametxt;
    public GameObject wpn, shd;
    /// <summary>
    /// Effect objects attached to the player, the weapon and the shield for the equipped item.
    /// wpncunit is hidden, not destroyed, while a weapon preview shows its own effect.
    /// </summary>
    private GameObject cunit, wpncunit, shdcunit;
    /// <summary>
    /// Cached copies of the owned pet and glow strings. ChangePetTo and ChangeGlowTo check
    /// ownership against these, so they must be refreshed whenever DataControl changes them.
    /// </summary>
    private String pets, glows;
    /// <summary>
    /// Effect object created only for a weapon preview. It is destroyed when the preview ends or
    /// another item is chosen.
    /// </summary>
    private GameObject wpncunittest;
    private Animator anim;

    /// <summary>
    /// Tracks which ranking list is shown, so WorfValueChange requests data only when the scrollbar
    /// crosses to the other end.
    /// </summary>
    public bool viewingWorld = true;
    public GameObject leaderboardErrorText, LeaderboardTitle, LeaderboardHideGroup, RankingsText, RankingsCloseButton;
    
    public Scrollbar worf;
    public Text region;

    /// <summary>
    /// Leaderboard id last chosen in ShowTopRankings, reused when toggling between World and
    /// Friends.
    /// </summary>
    private int lbtype = 1;

    /// <summary>
    /// Handles returned by AudioCenter.loadSound in Start and passed to playSound; they are unset
    /// until Start runs.
    /// </summary>
    private int clickId, backId, gameonId, buyboxId, unlockId;
    public float acVolume = 1f;

    // Use this for initialization
    void Start() {
        // Sets time scale to 1 so the menu runs at normal speed even if the previous scene left it
        // at another value.
        Time.timeScale = 1f;
        UINoDestroy.GameUI.gameObject.SetActive(false);
        DataControl.control.changeMusic(1);
        anim = pl.GetComponent<Animator>();
        skinNametxt = skinName.GetComponent<Text>();
        // Sets the shared run values to fixed menu defaults before any difficulty is picked.
        // baseDif, dif and increment match the 0.5 case of ChooseDifficulty, but vaikeustasojako
        // is set to 1 here.
        ApplicationModel.baseDif = .5f;
        ApplicationModel.dif = .5f;
        ApplicationModel.length = 1f;
        ApplicationModel.scr = 0;
        ApplicationModel.paikkojamentylapi = 0;
        ApplicationModel.coins = 0;
        ApplicationModel.top = 0;
        ApplicationModel.vaikeustasojako = 1f;
        ApplicationModel.increment = 0.08f;
        ApplicationModel.effectVolume = DataControl.control.effectVol;
        // The box button stays hidden unless at least one box is held. Its label shows the count,
        // so with skinbox 3 it reads "3".
        int boxes = DataControl.control.skinbox;
        pets = DataControl.control.pets;
        glows = DataControl.control.glows;
        if (boxes > 0) {
            openBoxButtonText.GetComponent<Text>().text = boxes.ToString();
            openBoxButton.SetActive(true);
        }
        curscr = currencies.GetComponent<MoveTop>();
        // Requires an object named EventSystem carrying at least two AudioSources; the first two
        // become music1 and music2 for musicVolume.
        AudioSource[] m = GameObject.Find("EventSystem").GetComponents<AudioSource>();
        music1 = m[0];
        music2 = m[1];
        // The effect volume is copied into ApplicationModel above and also kept here, because
        // every playSound call in this class uses acVolume.
        acVolume = ApplicationModel.effectVolume;
        clickId = AudioCenter.loadSound("Menu Move.ogg");
        backId = AudioCenter.loadSound("Menu Back.ogg");
        gameonId = AudioCenter.loadSound("Sword confirm.ogg");
        buyboxId = AudioCenter.loadSound("Item5B.ogg");
        unlockId = AudioCenter.loadSound("Item2A.ogg");
    }

    public void ShowCustomize() {
        toHide.SetActive(false);
        customize.SetActive(true);
        skinName.SetActive(true);
        // The skin name shown comes from the animator controller's asset name, upper-cased, and
        // "MONK_2" is displayed as "JOURNEYER".
        string skName = pl.GetComponent<Animator>().runtimeAnimatorController.name.ToUpper();
        if (skName.Equals("MONK_2")) {
            skName = "JOURNEYER";
        }
        skinNametxt.text = skName;
        // An effect object already attached to the player, weapon or shield is picked up by child
        // index: index 1 on the player and shield, index 2 on the weapon. This only happens when
        // enough children exist, so the Change methods can later destroy or hide it.
        if (pl.transform.childCount > 1) {
            cunit = pl.transform.GetChild(1).gameObject;
        }
        if (shd.transform.childCount > 1) {
            shdcunit = shd.transform.GetChild(1).gameObject;
        }
        if (wpn.transform.childCount > 2) {
            wpncunit = wpn.transform.GetChild(2).gameObject;
        }
        curscr.GoTop();
        AudioCenter.playSound(clickId, acVolume);
    }

    /// <summary>
    /// Each Show*Customize method turns off the other customize panels and clears any preview
    /// through DeleteAllOwned, so no preview carries over between panels.
    /// </summary>
    public void ShowWSCustomize() {
        customize.SetActive(false);
        shdCustomize.SetActive(false);
        spcCustomize.SetActive(false);
        wpnCustomize.SetActive(true);
        DeleteAllOwned();
        skinNametxt.text = (wpn.GetComponent<SpriteRenderer>().sprite.name).ToUpper();
        buyThis.SetActive(false);
        AudioCenter.playSound(clickId, acVolume);
    }

    public void ShowSHDCustomize() {
        customize.SetActive(false);
        wpnCustomize.SetActive(false);
        spcCustomize.SetActive(false);
        shdCustomize.SetActive(true);
        skinNametxt.text = (shd.GetComponent<SpriteRenderer>().sprite.name).ToUpper();
        DeleteAllOwned();
        buyThis.SetActive(false);
        AudioCenter.playSound(clickId, acVolume);
    }

    /// <summary>
    /// On entering the special panel it takes the equipped weapon and skin as the fallback values
    /// and clears the preview names. Preview objects already in the scene are not destroyed here.
    /// </summary>
    public void ShowSPCCustomize() {
        customize.SetActive(false);
        wpnCustomize.SetActive(false);
        shdCustomize.SetActive(false);
        spcCustomize.SetActive(true);
        skinNametxt.text = "";
        wpnbefore = DataControl.control.wpnskin;
        skinbefore = DataControl.control.skin;
        pettesting = "";
        glowtesting = "";
        wpntesting = "";
        skintesting = "";
        AudioCenter.playSound(clickId, acVolume);
    }

    public void ShowSkinsCustomizeAgain() {
        wpnCustomize.SetActive(false);
        shdCustomize.SetActive(false);
        spcCustomize.SetActive(false);
        customize.SetActive(true);

        string skName = pl.GetComponent<Animator>().runtimeAnimatorController.name.ToUpper();
        if (skName.Equals("MONK_2")) {
            skName = "JOURNEYER";
        }
        skinNametxt.text = skName;
        DeleteAllOwned();
        buyThis.SetActive(false);
        AudioCenter.playSound(clickId, acVolume);
    }

    /// <summary>
    /// Closing customization turns off every customize panel, clears previews and hides the buy
    /// panel before returning to the main buttons.
    /// </summary>
    public void HideCustomize() {
        curscr.GoDown();
        customize.SetActive(false);
        wpnCustomize.SetActive(false);
        shdCustomize.SetActive(false);
        spcCustomize.SetActive(false);
        skinName.SetActive(false);
        toHide.SetActive(true);
        DeleteAllOwned();
        buyThis.SetActive(false);
        AudioCenter.playSound(backId, acVolume);
    }

    public void ShowShop() {
        buttons.SetActive(false);
        shop.SetActive(true);
        AudioCenter.playSound(clickId, acVolume);
    }

    public void HideShop() {
        shop.SetActive(false);
        buttons.SetActive(true);
        AudioCenter.playSound(backId, acVolume);
    }

    public void ShowRanking() {
        toHide.SetActive(false);
        ranking.SetActive(true);
        AudioCenter.playSound(clickId, acVolume);
    }

    public void HideRanking() {
        ranking.SetActive(false);
        toHide.SetActive(true);
        AudioCenter.playSound(backId, acVolume);
    }

    /// <summary>
    /// Ends every active preview. It destroys the weapon preview effect and shows the equipped one
    /// again, destroys the previewed pet or glow clone found by name, and loads the wpnbefore
    /// sprite and skinbefore animator back. Each step runs only when its preview name or object is
    /// set, so calling it with no preview is harmless.
    /// </summary>
    private void DeleteAllOwned() {
        if (wpncunittest) {
            Destroy(wpncunittest);
        }
        if (wpncunit) {
            wpncunit.SetActive(true);
        }
        if (pettesting.Length > 0) {
            // Unity names instantiated objects "<prefab name>(Clone)", so the preview is found by
            // its prefab name plus that suffix.
            Destroy(GameObject.Find(pettesting + "(Clone)"));
            pettesting = "";
        }
        if (glowtesting.Length > 0) {
            Destroy(GameObject.Find(glowtesting + "(Clone)"));
            glowtesting = "";
        }
        if (wpntesting.Length > 0) {
            wpn.GetComponent<SpriteRenderer>().sprite = Resources.Load("weapons/" + wpnbefore, typeof(Sprite)) as Sprite;
            wpntesting = "";
        }
        if (skintesting.Length > 0) {
            skintesting = "";
            anim.runtimeAnimatorController = Resources.Load("PlayerAnimators/" + skinbefore) as RuntimeAnimatorController;
        }
    }

    /// <summary>
    /// Makes the newly chosen skin's button non-interactable and re-enables the previous one, so
    /// only the current skin cannot be clicked again. Finding the previous button first allows for
    /// the stored skin having no button on this panel.
    /// </summary>
    public void ChangeTo(string name) {
        if (GameObject.Find("Canvas/Customize Panel/" + DataControl.control.skin)) {
            GameObject.Find("Canvas/Customize Panel/" + DataControl.control.skin).GetComponent<Button>().interactable = true;
        }
        GameObject.Find("Canvas/Customize Panel/" + name).GetComponent<Button>().interactable = false;
        ChangeSkin(name);
        string txt = name.ToUpper();
        if (txt.Equals("MONK_2")) {
            txt = "JOURNEYER";
        }
        skinNametxt.text = txt;
    }

    /// <summary>
    /// Loads the animator from Resources/PlayerAnimators and saves the choice. "reaper" and
    /// "forgotten" need the MythicalGlow effect one unit behind the player on z. The effect is
    /// created only if none exists, so switching from reaper to forgotten keeps one glow, while any
    /// other skin destroys it.
    /// </summary>
    public void ChangeSkin(string name) {
        anim.runtimeAnimatorController = Resources.Load("PlayerAnimators/" + name) as RuntimeAnimatorController;
		DataControl.control.skin = name;
		DataControl.control.Save ();
        if (name.Equals("reaper") || name.Equals("forgotten")) {
            if (!cunit) {
                Vector3 offset = new Vector3(0, 0, 1f);
                cunit = Instantiate(Resources.Load("Prefabs/MythicalGlow", typeof(GameObject)) as GameObject, pl.transform.position + offset, pl.transform.rotation);
                cunit.transform.parent = pl.transform;
            }
        } else if (cunit) {
            Destroy(cunit);
        }
        AudioCenter.playSound(clickId, acVolume);
    }

    /// <summary>
    /// Handles a click on a special skin. Clicking an item that is neither equipped nor previewed
    /// ends all other previews, then either equips the skin if it is owned or previews it and opens
    /// the buy panel. Clicking the equipped or previewed skin again ends the skin preview and shows
    /// skinbefore.
    /// </summary>
    public void ChangeSkinToSPC(string name) {
        buyThis.SetActive(false);
        if (name != DataControl.control.skin && name != skintesting) {
            string txt = name.ToUpper();
            skinNametxt.text = txt;
            if (skintesting.Length > 0) {
                skintesting = "";
            }
                
            
            // All owned special skins go back to the light tint first; after that only the chosen
            // one is given the dark tint below. This makes the dark tint mark the current
            // selection.
            if (DataControl.control.skins.Contains(".cloaker.")) {
                GameObject.Find("Canvas/SpecialCustomize Panel/cloaker").GetComponent<Button>().image.color = new Color(0.65f, 0.95f, 0.95f);
            }

            
            
            if (DataControl.control.skins.Contains(".slimeman.")) {    
                GameObject.Find("Canvas/SpecialCustomize Panel/slimeman").GetComponent<Button>().image.color = new Color(0.65f, 0.95f, 0.95f);
            }
            

            
            
            if (DataControl.control.skins.Contains(".barrelman.")) {
                GameObject.Find("Canvas/SpecialCustomize Panel/barrelman").GetComponent<Button>().image.color = new Color(0.65f, 0.95f, 0.95f);
            }
            
            // A new choice also drops any pet or glow preview and reverts the skin to skinbefore,
            // so only one preview is ever visible.
            Destroy(GameObject.Find(pettesting + "(Clone)"));
            pettesting = "";
            Destroy(GameObject.Find(glowtesting + "(Clone)"));
            glowtesting = "";
            anim.runtimeAnimatorController = Resources.Load("PlayerAnimators/" + skinbefore) as RuntimeAnimatorController;
            skintesting = "";
            // A weapon preview is undone as well: the stored sprite comes back, the stored special
            // weapon gets the dark tint again, and the preview effect is swapped for the equipped
            // one.
            if (wpntesting.Length > 0) {
                wpntesting = "";
                wpn.GetComponent<SpriteRenderer>().sprite = Resources.Load("weapons/" + wpnbefore, typeof(Sprite)) as Sprite;
                if (wpnbefore == "flaming rapier" || wpnbefore == "slimesword" || wpnbefore == "darkscythe") {
                    GameObject.Find("Canvas/SpecialCustomize Panel/" + wpnbefore).GetComponent<Button>().image.color = new Color(0.325f, 0.475f, 0.475f);
                }
                
                if (wpncunittest) {
                    Destroy(wpncunittest);
                }
                if (wpncunit) {
                    wpncunit.SetActive(true);
                }
            }
            
            // Ownership test uses the dot-wrapped name, so with skins ".cloaker." a check for
            // "cloaker" matches, while a name that only appears inside a longer entry does not.
            if (DataControl.control.skins.Contains("." + name + ".")) {
                GameObject.Find("Canvas/SpecialCustomize Panel/" + name).GetComponent<Button>().image.color = new Color(0.325f, 0.475f, 0.475f);
                skinbefore = name;
                ChangeSkin(name);
            } else {
                // Unowned skin is previewed by loading its animator without saving. The price is
                // 500 for slimeman, 1000 for barrelman and 1500 for any other name.
                skintesting = name;
                bought = name;
                if (name == "slimeman") {
                    activateBuyThis(500, null, false);
                }

                
                
                else if (name == "barrelman") {
                    activateBuyThis(1000, null, false);
                }

                
                
                else {
                    activateBuyThis(1500, null, false);
                }               
                anim.runtimeAnimatorController = Resources.Load("PlayerAnimators/" + name) as RuntimeAnimatorController;
            }
        } else {
			// Same item clicked again: the animator goes back to skinbefore and the stored special
			// skin is re-marked. When the click was on the equipped skin, its name is shown again
			// and pet and glow previews are cleared.
			skinNametxt.text = "";
            anim.runtimeAnimatorController = Resources.Load("PlayerAnimators/" + skinbefore) as RuntimeAnimatorController;


            
            if (skinbefore == "slimeman" || skinbefore == "barrelman" || skinbefore == "cloaker") {
                GameObject.Find("Canvas/SpecialCustomize Panel/" + skinbefore).GetComponent<Button>().image.color = new Color(0.325f, 0.475f, 0.475f);
            }
            

            skintesting = "";
            if (name == skinbefore) {
                skinNametxt.text = skinbefore.ToUpper();
                Destroy(GameObject.Find(pettesting + "(Clone)"));
                pettesting = "";
                Destroy(GameObject.Find(glowtesting + "(Clone)"));
                glowtesting = "";
            }
        }
    }

    /// <summary>
    /// Weapon counterpart of ChangeSkinToSPC, with the same flow: a new item ends the other
    /// previews, then equips if owned or previews with a price; clicking the current item again
    /// restores wpnbefore.
    /// </summary>
    public void ChangeWpnToSPC(string name) {
        buyThis.SetActive(false);
        if (name != DataControl.control.wpnskin && name != wpntesting) {
            string txt = name.ToUpper();
            skinNametxt.text = txt;
            if (wpntesting.Length > 0) {
                wpntesting = "";
            }

            
            
            if (DataControl.control.wpnskins.Contains(".flaming rapier.")) {
                GameObject.Find("Canvas/SpecialCustomize Panel/flaming rapier").GetComponent<Button>().image.color = new Color(0.65f, 0.95f, 0.95f);
            }
            

            if (DataControl.control.wpnskins.Contains(".slimesword.")) {
                GameObject.Find("Canvas/SpecialCustomize Panel/slimesword").GetComponent<Button>().image.color = new Color(0.65f, 0.95f, 0.95f);
            }
            

            if (DataControl.control.wpnskins.Contains(".darkscythe.")) {
                GameObject.Find("Canvas/SpecialCustomize Panel/darkscythe").GetComponent<Button>().image.color = new Color(0.65f, 0.95f, 0.95f);
            }
            

            Destroy(GameObject.Find(pettesting + "(Clone)"));
            pettesting = "";
            Destroy(GameObject.Find(glowtesting + "(Clone)"));
            glowtesting = "";
            // The sprite is always reset to wpnbefore before the new choice is applied, so a
            // previous weapon preview never lingers.
            wpn.GetComponent<SpriteRenderer>().sprite = Resources.Load("weapons/" + wpnbefore, typeof(Sprite)) as Sprite;
            wpntesting = "";
            if (skintesting.Length > 0) {
                skintesting = "";
                anim.runtimeAnimatorController = Resources.Load("PlayerAnimators/" + skinbefore) as RuntimeAnimatorController;
                if (skinbefore == "cloaker" || skinbefore == "slimeman" || skinbefore == "barrelman") {
                    GameObject.Find("Canvas/SpecialCustomize Panel/" + skinbefore).GetComponent<Button>().image.color = new Color(0.325f, 0.475f, 0.475f);
                }
            }
            
            if (DataControl.control.wpnskins.Contains("." + name + ".")) {
                GameObject.Find("Canvas/SpecialCustomize Panel/" + name).GetComponent<Button>().image.color = new Color(0.325f, 0.475f, 0.475f);
                wpnbefore = name;
                ChangeWeapon(name);                
            } else {
                // The previewed weapon's effect is positioned by a per-weapon offset from the
                // weapon and parented to it. Meanwhile the equipped effect is hidden rather than
                // destroyed, so it can be shown again when the preview ends.
                wpntesting = name;
                if (wpncunit) {
                    wpncunit.SetActive(false);
                }
                if (wpncunittest) {
                    Destroy(wpncunittest);
                }
                if (name.Equals("flaming rapier")) {
                    Vector3 offset = new Vector3(0.01f, 1.3f, -0.01f);
                    wpncunittest = Instantiate(Resources.Load("Prefabs/Flaming", typeof(GameObject)) as GameObject, wpn.transform.position + offset, wpn.transform.rotation);
                    wpncunittest.transform.parent = wpn.transform;
                } else if (name.Equals("slimesword")) {
                    Vector3 offset = new Vector3(0f, 0.8f, 1f);
                    wpncunittest = Instantiate(Resources.Load("Prefabs/MythicalLimeGlow", typeof(GameObject)) as GameObject, wpn.transform.position + offset, wpn.transform.rotation);
                    wpncunittest.transform.parent = wpn.transform;
                } else if (name.Equals("darkscythe")) {
                    Vector3 offset = new Vector3(0.1f, 1.11f, 1f);
                    wpncunittest = Instantiate(Resources.Load("Prefabs/MythicalRedGlow", typeof(GameObject)) as GameObject, wpn.transform.position + offset, wpn.transform.rotation);
                    wpncunittest.transform.parent = wpn.transform;
                }
                // Prices: slimesword costs 500, flaming rapier 1000, and any other weapon 1500.
                bought = name;
                if (name == "slimesword") {
                    activateBuyThis(500, null, false);
                }
                        
                

                else if (name == "flaming rapier") {
                    activateBuyThis(1000, null, false);
                }


                
                else {
                    activateBuyThis(1500, null, false);
                }
                wpn.GetComponent<SpriteRenderer>().sprite = Resources.Load("weapons/" + name, typeof(Sprite)) as Sprite;
            }
        } else {
            // Clicking the equipped or previewed weapon again removes the preview effect, shows
            // the equipped effect and sprite again, and re-marks the stored special weapon.
            if (wpncunittest) {
                Destroy(wpncunittest);
            }
            if (wpncunit) {
                wpncunit.SetActive(true);
            }
            skinNametxt.text = "";
            wpn.GetComponent<SpriteRenderer>().sprite = Resources.Load("weapons/" + wpnbefore, typeof(Sprite)) as Sprite;
            if (wpnbefore == "flaming rapier" || wpnbefore == "slimesword" || wpnbefore == "darkscythe") {
                GameObject.Find("Canvas/SpecialCustomize Panel/" + wpnbefore).GetComponent<Button>().image.color = new Color(0.325f, 0.475f, 0.475f);
            }
            wpntesting = "";
            if (name == wpnbefore) {
                skinNametxt.text = wpnbefore.ToUpper();
                Destroy(GameObject.Find(pettesting + "(Clone)"));
                pettesting = "";
                Destroy(GameObject.Find(glowtesting + "(Clone)"));
                glowtesting = "";
            }
        }
    }

    /// <summary>
    /// Pet selection follows the same preview pattern, with one difference: choosing an unowned
    /// pet, or clicking the current one again, also clears the saved pet to an empty string. A
    /// preview therefore leaves the player with no equipped pet.
    /// </summary>
    public void ChangePetTo(string name) {
        buyThis.SetActive(false);
        if (name != DataControl.control.pet && name != pettesting) {
            
            // Every known pet clone is destroyed up front, whether equipped or previewed, before
            // the new choice is shown.
            Destroy(GameObject.Find("Bug pet(Clone)"));
            Destroy(GameObject.Find("Toxic pet(Clone)"));
            Destroy(GameObject.Find("Deadly pet(Clone)"));
            Destroy(GameObject.Find("Diamond pet(Clone)"));
            Destroy(GameObject.Find("Heart pet(Clone)"));

            if (pets.Contains(".Bug pet.")) {
                GameObject.Find("Canvas/SpecialCustomize Panel/Bug pet").GetComponent<Button>().image.color = new Color(0.65f, 0.95f, 0.95f);
            }
            
            

            if (pets.Contains(".Toxic pet.")) {
                GameObject.Find("Canvas/SpecialCustomize Panel/Toxic pet").GetComponent<Button>().image.color = new Color(0.65f, 0.95f, 0.95f);
            }
            
            

            if (pets.Contains(".Deadly pet.")) {
                GameObject.Find("Canvas/SpecialCustomize Panel/Deadly pet").GetComponent<Button>().image.color = new Color(0.65f, 0.95f, 0.95f);
            }
            
            

            if (pets.Contains(".Diamond pet.")) {
                GameObject.Find("Canvas/SpecialCustomize Panel/Diamond pet").GetComponent<Button>().image.color = new Color(0.65f, 0.95f, 0.95f);
            }
            

            if (pets.Contains(".Heart pet.")) {
                GameObject.Find("Canvas/SpecialCustomize Panel/Heart pet").GetComponent<Button>().image.color = new Color(0.65f, 0.95f, 0.95f);
            }
            
            

            // Unlike the skin and weapon handlers, this one checks ownership against the cached
            // pets string and not DataControl.control.pets.
            string txt = name.ToUpper();
            skinNametxt.text = txt;
            if (pettesting.Length > 0) {
                pettesting = "";
            }
            Destroy(GameObject.Find(glowtesting + "(Clone)"));
            glowtesting = "";
            if (wpntesting.Length > 0) {
                wpntesting = "";
                wpn.GetComponent<SpriteRenderer>().sprite = Resources.Load("weapons/" + wpnbefore, typeof(Sprite)) as Sprite;
                if (wpnbefore == "flaming rapier" || wpnbefore == "slimesword" || wpnbefore == "darkscythe") {
                    GameObject.Find("Canvas/SpecialCustomize Panel/" + wpnbefore).GetComponent<Button>().image.color = new Color(0.325f, 0.475f, 0.475f);
                }

                if (wpncunittest) {
                    Destroy(wpncunittest);
                }
                if (wpncunit) {
                    wpncunit.SetActive(true);
                }
            }
            if (skintesting.Length > 0) {
                skintesting = "";
                anim.runtimeAnimatorController = Resources.Load("PlayerAnimators/" + skinbefore) as RuntimeAnimatorController;
                if (skinbefore == "cloaker" || skinbefore == "slimeman" || skinbefore == "barrelman") {
                    GameObject.Find("Canvas/SpecialCustomize Panel/" + skinbefore).GetComponent<Button>().image.color = new Color(0.325f, 0.475f, 0.475f);
                }
            }

            if (pets.Contains("." + name + ".")) {
                DataControl.control.pet = name;
                DataControl.control.Save();
                AudioCenter.playSound(clickId, acVolume);
                GameObject.Find("Canvas/SpecialCustomize Panel/" + name).GetComponent<Button>().image.color = new Color(0.325f, 0.475f, 0.475f);
                // An owned pet is created at the player and attached to the player's grandparent.
                // The preview pet further down is created without a parent.
                GameObject c = Instantiate(Resources.Load("Prefabs/" + name, typeof(GameObject)) as GameObject, pl.transform.position, pl.transform.rotation);
                c.transform.parent = pl.transform.parent.transform.parent;
            } else {
                pettesting = name;
                bought = name;
                // Bug pet costs 500, Toxic pet 1000 and Deadly pet 1500. Heart pet and Diamond pet
                // get a text label and no token cost. Any other name opens no buy panel, so it
                // stays hidden from the start of this method.
                if (name == "Bug pet") {
                    activateBuyThis(500, null, false);
                }

                
                
                else if (name == "Toxic pet") {
                    activateBuyThis(1000, null, false);
                }

                
                
                else if (name == "Deadly pet") {
                    activateBuyThis(1500, null, false);
                }

                
                
                else if (name == "Heart pet") {
                    activateBuyThis(0, "Redeem", true);
                }

                
                
                else if (name == "Diamond pet") {
                    activateBuyThis(0, "Reach diamond", true);
                }
                Instantiate(Resources.Load("Prefabs/" + name, typeof(GameObject)) as GameObject, pl.transform.position, pl.transform.rotation);
                DataControl.control.pet = "";
                DataControl.control.Save();
            }
        } else {
            // Deselect path. If the clicked pet was only a preview, just the preview name is
            // cleared. Otherwise every preview is undone, the stored weapon and skin are
            // re-marked, and the pet's button goes back to the light tint.
            Destroy(GameObject.Find(name + "(Clone)"));
            skinNametxt.text = "";
            if (name == pettesting) {
                pettesting = "";
            }
            else {
                DeleteAllOwned();
                if (wpnbefore == "flaming rapier" || wpnbefore == "slimesword" || wpnbefore == "darkscythe") {
                    GameObject.Find("Canvas/SpecialCustomize Panel/" + wpnbefore).GetComponent<Button>().image.color = new Color(0.325f, 0.475f, 0.475f);
                }
                if (skinbefore == "cloaker" || skinbefore == "slimeman" || skinbefore == "barrelman") {
                    GameObject.Find("Canvas/SpecialCustomize Panel/" + skinbefore).GetComponent<Button>().image.color = new Color(0.325f, 0.475f, 0.475f);
                }
                GameObject.Find("Canvas/SpecialCustomize Panel/" + name).GetComponent<Button>().image.color = new Color(0.65f, 0.95f, 0.95f);
            }
            DataControl.control.pet = "";
            DataControl.control.Save();
        }
    }

    /// <summary>
    /// Glow counterpart of ChangePetTo. Choosing an unowned glow, or clicking the current one
    /// again, saves an empty glow.
    /// </summary>
    public void ChangeGlowTo(string name) {
        buyThis.SetActive(false);
        if (name != DataControl.control.glow && name != glowtesting) {
            // Only the Gold Glow and Lime Glow clones are searched for and destroyed before the
            // new glow is applied.
            Destroy(GameObject.Find("Gold Glow(Clone)"));
            Destroy(GameObject.Find("Lime Glow(Clone)"));

            if (glows.Contains(".Gold Glow.")) {
                GameObject.Find("Canvas/SpecialCustomize Panel/Gold Glow").GetComponent<Button>().image.color = new Color(0.65f, 0.95f, 0.95f);
            }
            
            

            if (glows.Contains(".Lime Glow.")) {
                GameObject.Find("Canvas/SpecialCustomize Panel/Lime Glow").GetComponent<Button>().image.color = new Color(0.65f, 0.95f, 0.95f);
            }
            
            

            string txt = name.ToUpper();
            skinNametxt.text = txt;
            if (glowtesting.Length > 0) {
                glowtesting = "";
            }
            Destroy(GameObject.Find(pettesting + "(Clone)"));
            pettesting = "";
            if (wpntesting.Length > 0) {
                wpntesting = "";
                wpn.GetComponent<SpriteRenderer>().sprite = Resources.Load("weapons/" + wpnbefore, typeof(Sprite)) as Sprite;
                if (wpnbefore == "flaming rapier" || wpnbefore == "slimesword" || wpnbefore == "darkscythe") {
                    GameObject.Find("Canvas/SpecialCustomize Panel/" + wpnbefore).GetComponent<Button>().image.color = new Color(0.325f, 0.475f, 0.475f);
                }

                if (wpncunittest) {
                    Destroy(wpncunittest);
                }
                if (wpncunit) {
                    wpncunit.SetActive(true);
                }
            }
            if (skintesting.Length > 0) {
                skintesting = "";
                anim.runtimeAnimatorController = Resources.Load("PlayerAnimators/" + skinbefore) as RuntimeAnimatorController;
                if (skinbefore == "cloaker" || skinbefore == "slimeman" || skinbefore == "barrelman") {
                    GameObject.Find("Canvas/SpecialCustomize Panel/" + skinbefore).GetComponent<Button>().image.color = new Color(0.325f, 0.475f, 0.475f);
                }
            }

            if (glows.Contains("." + name + ".")) {
                DataControl.control.glow = name;
                DataControl.control.Save();
                AudioCenter.playSound(clickId, acVolume);
                GameObject.Find("Canvas/SpecialCustomize Panel/" + name).GetComponent<Button>().image.color = new Color(0.325f, 0.475f, 0.475f);
                // An owned glow is placed one unit in front of the player on z (position minus the
                // offset) and parented to the player's parent. A previewed glow sits at the
                // player's position with no parent.
                Vector3 offset = new Vector3(0f,0f,1f);
                var c = Instantiate(Resources.Load("Prefabs/" + name, typeof(GameObject)) as GameObject, pl.transform.position - offset, pl.transform.rotation);
                c.transform.parent = pl.transform.parent.transform;
            } else {
                glowtesting = name;
                bought = name;
                // Gold Glow costs 500 and Lime Glow 1000. Any other unowned glow is previewed
                // without a buy panel.
                if (name == "Gold Glow") {
                    activateBuyThis(500, null, false);
                }

                
                
                else if (name == "Lime Glow") {
                    activateBuyThis(1000, null, false);
                }
                
                
                Instantiate(Resources.Load("Prefabs/" + name, typeof(GameObject)) as GameObject, pl.transform.position, pl.transform.rotation);
                DataControl.control.glow = "";
                DataControl.control.Save();
            }
        } else {
            Destroy(GameObject.Find(name + "(Clone)"));
            skinNametxt.text = "";
            if (name == glowtesting) {
                glowtesting = "";
            }
            else {
                DeleteAllOwned();
                if (wpnbefore == "flaming rapier" || wpnbefore == "slimesword" || wpnbefore == "darkscythe") {
                    GameObject.Find("Canvas/SpecialCustomize Panel/" + wpnbefore).GetComponent<Button>().image.color = new Color(0.325f, 0.475f, 0.475f);
                }
                if (skinbefore == "cloaker" || skinbefore == "slimeman" || skinbefore == "barrelman") {
                    GameObject.Find("Canvas/SpecialCustomize Panel/" + skinbefore).GetComponent<Button>().image.color = new Color(0.325f, 0.475f, 0.475f);
                }
                GameObject.Find("Canvas/SpecialCustomize Panel/" + name).GetComponent<Button>().image.color = new Color(0.65f, 0.95f, 0.95f);
            }
            DataControl.control.glow = "";
            DataControl.control.Save();
        }
    }

    /// <summary>
    /// Regular weapon panel: the new weapon's button becomes non-interactable and the previous one
    /// is re-enabled if it can be found on this panel.
    /// </summary>
    public void ChangeWpnTo(string name) {
        if (GameObject.Find("Canvas/WeaponCustomize Panel/" + DataControl.control.wpnskin)) {
            GameObject.Find("Canvas/WeaponCustomize Panel/" + DataControl.control.wpnskin).GetComponent<Button>().interactable = true;
        }
        GameObject.Find("Canvas/WeaponCustomize Panel/" + name).GetComponent<Button>().interactable = false;
        ChangeWeapon(name);
        skinNametxt.text = name.ToUpper();
    }

    /// <summary>
    /// Shared by the regular and special weapon paths. It saves the weapon, then always destroys
    /// both the equipped and preview effects before building a new one, so at most one weapon
    /// effect exists afterwards. Weapons not named in the chain below end up with no effect.
    /// </summary>
    private void ChangeWeapon(string name) {
        wpn.GetComponent<SpriteRenderer>().sprite = Resources.Load("weapons/" + name, typeof(Sprite)) as Sprite;
        DataControl.control.wpnskin = name;
        DataControl.control.Save();
        if (wpncunit) {
            Destroy(wpncunit);
        }
        if (wpncunittest) {
            Destroy(wpncunittest);
        }
        if (name.Equals("pinky") || name.Equals("doomsayer")) {
            Vector3 offset = new Vector3(0f, 0f, 1f);
            wpncunit = Instantiate(Resources.Load("Prefabs/MythicalGlow", typeof(GameObject)) as GameObject, wpn.transform.position + offset, wpn.transform.rotation);
            wpncunit.transform.parent = wpn.transform;
        } else if (name.Equals("flaming rapier")) {
            Vector3 offset = new Vector3(0.01f, 1.3f, -0.01f);
            wpncunit = Instantiate(Resources.Load("Prefabs/Flaming", typeof(GameObject)) as GameObject, wpn.transform.position + offset, wpn.transform.rotation);
            wpncunit.transform.parent = wpn.transform;
        } else if (name.Equals("slimesword")) {
            Vector3 offset = new Vector3(0f, 0.8f, 1f);
            wpncunit = Instantiate(Resources.Load("Prefabs/MythicalLimeGlow", typeof(GameObject)) as GameObject, wpn.transform.position + offset, wpn.transform.rotation);
            wpncunit.transform.parent = wpn.transform;
        } else if (name.Equals("darkscythe")) {
            Vector3 offset = new Vector3(0.1f, 1.11f, 1f);
            wpncunit = Instantiate(Resources.Load("Prefabs/MythicalRedGlow", typeof(GameObject)) as GameObject, wpn.transform.position + offset, wpn.transform.rotation);
            wpncunit.transform.parent = wpn.transform;
        }
        AudioCenter.playSound(clickId, acVolume);
    }

    /// <summary>
    /// Re-enables the previous shield's button without checking that it exists, so the stored
    /// shdskin must name a button on the ShieldCustomize panel. As with skins, the glow is created
    /// only if missing and is destroyed for any other shield.
    /// </summary>
    public void ChangeShdTo(string name) {
        GameObject.Find("Canvas/ShieldCustomize Panel/" + DataControl.control.shdskin).GetComponent<Button>().interactable = true;
        shd.GetComponent<SpriteRenderer>().sprite = Resources.Load("shields/" + name, typeof(Sprite)) as Sprite;
        DataControl.control.shdskin = name;
        DataControl.control.Save();
        GameObject.Find("Canvas/ShieldCustomize Panel/" + name).GetComponent<Button>().interactable = false;
        if (name.Equals("deadlyshield") || name.Equals("elementalshield")) {
            if (!shdcunit) {
                Vector3 offset = new Vector3(0, 0, 1f);
                shdcunit = Instantiate(Resources.Load("Prefabs/MythicalGlow", typeof(GameObject)) as GameObject, shd.transform.position + offset, shd.transform.rotation);
                shdcunit.transform.parent = shd.transform;
            }
        } else if (shdcunit) {
            Destroy(shdcunit);
        }
        skinNametxt.text = name.ToUpper();
        AudioCenter.playSound(clickId, acVolume);
    }

    public void Play() {
        toHide.SetActive(false);
        travelPanel.SetActive(true);
        AudioCenter.playSound(clickId, acVolume);
    }

    public void Back() {
        travelPanel.SetActive(false);
        toHide.SetActive(true);
        AudioCenter.playSound(backId, acVolume);
    }

    /// <summary>
    /// Turns on the black screen before the scene load starts.
    /// </summary>
    public void TravelTo(string place) {
        blackScreen.SetActive(true);
        AudioCenter.playSound(clickId, acVolume);
        SceneManager.LoadScene(place);
    }

    /// <summary>
    /// Besides picking the map, this sets the shared run values from the difficulty. The two checks
    /// use exact float equality, so only buttons passing exactly 0.3 or 0.5 get special values.
    /// Example: 0.3 gives increment 0.04 and vaikeustasojako 4.52; 0.5 gives 0.08 and 2.15; any
    /// other value keeps 0.1 and 1.
    /// </summary>
    public void ChooseDifficulty(float difficulty) {
        blackScreen.SetActive(true);
        ApplicationModel.baseDif = difficulty;
        ApplicationModel.dif = difficulty;
        float inc = 0.1f,
              vkj = 1;
        if (difficulty == 0.3f) {
            inc = 0.04f;
            vkj = 4.52f;
        } else if (difficulty == 0.5f) {
            inc = 0.08f;
            vkj = 2.15f;
        }
        ApplicationModel.increment = inc;
        ApplicationModel.vaikeustasojako = vkj;
        int kk = 6;
        string[] maps = new string[kk];
        maps[0] = "Longroad";
        maps[1] = "Clay Canyon";
        maps[2] = "Icepeak";
        maps[3] = "Dry Zone";
        maps[4] = "Creeperlands";
        maps[5] = "Ancient Path";
        // The integer overload of Random.Range excludes its upper bound, so rand is 0 to 5 and
        // indexes one of the six map scene names.
        int rand = UnityEngine.Random.Range(0, kk);
        AudioCenter.playSound(gameonId, acVolume);
        DataControl.control.changeMusic(0);
        SceneManager.LoadScene(maps[rand]);
    }

    /// <summary>
    /// A box costs 50 coins and nothing happens when fewer are held. Example: 120 coins become 70
    /// and the box button stays enabled; buying again leaves 20, which is below 50, so the button
    /// is disabled.
    /// </summary>
    public void BuyBox() {
        int coins = DataControl.control.coin;
        if (coins >= 50) {
            coins = coins - 50;
            DataControl.control.coin = coins;
            DataControl.control.skinbox = DataControl.control.skinbox + 1;
            DataControl.control.Save();
            money.GetComponent<Animation>().Play("TextToRed");
            openBoxButtonText.GetComponent<Text>().text = DataControl.control.skinbox.ToString();
            openBoxButton.SetActive(true);
            money.GetComponent<Text>().text = coins.ToString();
            if (coins < 50) {
                GameObject bbu = GameObject.Find("Canvas/Shop Panel/box");
                bbu.GetComponent<Button>().interactable = false;
            }
            AudioCenter.playSound(buyboxId, acVolume);
        }
    }

    /// <summary>
    /// Grants one box with no cost check and shows the open-box button with the new count.
    /// </summary>
    public void RewardBox() {
            DataControl.control.skinbox = DataControl.control.skinbox + 1; 
            DataControl.control.Save();
            openBoxButtonText.GetComponent<Text>().text = DataControl.control.skinbox.ToString();
            openBoxButton.SetActive(true);
        AudioCenter.playSound(unlockId, acVolume);
    }

    /// <summary>
    /// Sets up the buy panel. A text label (txt) forces the cost to 0, shifts the label and shows
    /// the text instead of a price; otherwise the price is shown. hideToken hides the second child.
    /// Any cost of 0 or less gives the reddish tint, which marks items that tokens cannot buy.
    /// </summary>
    private void activateBuyThis(int cost, string txt, bool hideToken) {
        hoveredCost = cost;
        if (txt != null) {
            buyThis.transform.GetChild(0).GetComponent<RectTransform>().localPosition = new Vector3(-1f, 0f, 0f);
            buyThis.transform.GetChild(0).GetComponent<Text>().text = txt;
            hoveredCost = 0;
        } else {
            buyThis.transform.GetChild(0).GetComponent<RectTransform>().localPosition = new Vector3(-17f, 0f, 0f);
            buyThis.transform.GetChild(0).GetComponent<Text>().text = hoveredCost.ToString();
        }
        if (hideToken) {
            buyThis.transform.GetChild(1).gameObject.SetActive(false);
        } else {
            buyThis.transform.GetChild(1).gameObject.SetActive(true);
        }
        if (hoveredCost <= 0) {
            buyThis.GetComponent<Image>().color = new Color(0.75f, 0.45f, 0.45f);
        }
        else {
            buyThis.GetComponent<Image>().color = new Color(0.7f, 0.92f, 0.95f);
        }
        buyThis.SetActive(true);
    }

    /// <summary>
    /// Charges hoveredCost in tokens only when the balance covers it, then adds bought to the
    /// matching owned list. The category is picked by substrings in this order: "pet", then "Glow",
    /// then weapon words. Any other name counts as a skin; for example "slimesword" matches "sword"
    /// and becomes a weapon.
    /// </summary>
    public void BuyItem() {
        if (hoveredCost > 0) {
            int tokens = DataControl.control.token;
            if (tokens >= hoveredCost) {
                tokens = tokens - hoveredCost;
                DataControl.control.token = tokens;
                token.GetComponent<Animation>().Play("TextToRed");
                buyThis.SetActive(false);
                if (bought.Contains("pet")) {
                    // Appending '.' + name + '.' keeps the dot-wrapped format used by the Contains
                    // checks. For example, pets "" becomes ".Bug pet." after buying Bug pet.
                    DataControl.control.pets = DataControl.control.pets + '.' + bought + '.';
                    DataControl.control.Save();
                    pets = DataControl.control.pets;
                    pettesting = "";
                    // The preview name is cleared first so the Change call sees a new item and
                    // goes down the owned path, which now equips it. The cached pets and glows
                    // strings are refreshed before the call, because those handlers read the
                    // cache.
                    ChangePetTo(bought);
                } else if (bought.Contains("Glow")) {
                    DataControl.control.glows = DataControl.control.glows + '.' + bought + '.';
                    DataControl.control.Save();
                    glows = DataControl.control.glows;
                    glowtesting = "";
                    ChangeGlowTo(bought);
                } else if (bought.Contains("sword") || bought.Contains("scythe") || bought.Contains("flaming rapier")) {
                    DataControl.control.wpnskins = DataControl.control.wpnskins + '.' + bought + '.';
                    DataControl.control.Save();
                    wpntesting = "";
                    ChangeWpnToSPC(bought);
                } else {
                    DataControl.control.skins = DataControl.control.skins + '.' + bought + '.';
                    DataControl.control.Save();
                    skintesting = "";
                    ChangeSkinToSPC(bought);
                }
                // On the bought item's button, the second child's image turns plain white and the
                // third child's image becomes fully transparent.
                GameObject.Find("Canvas/SpecialCustomize Panel/" + bought).transform.GetChild(1).GetComponent<Image>().color = new Color(1f, 1f, 1f);
                GameObject.Find("Canvas/SpecialCustomize Panel/" + bought).transform.GetChild(2).GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
                token.GetComponent<Text>().text = tokens.ToString();
                AudioCenter.playSound(unlockId, acVolume);
            }
        } else if (buyThis.transform.GetChild(0).GetComponent<Text>().text == "Redeem") {
            redeem.SetActive(true);
        }
    }

    /// <summary>
    /// Unlocks Heart pet only while it is being previewed and the lowercased input matches the
    /// fixed code. It updates both the stored list and the cache, then equips the pet through
    /// ChangePetTo. The redeem panel is closed whether or not the code matched.
    /// </summary>
    public void Redeem() {
        string code = codeField.GetComponent<Text>().text.ToLower();
        if (pettesting.Equals("Heart pet") && code.Equals("redeem-code-placeholder")) {
            DataControl.control.pets += "." + pettesting + ".";
            pets += "." + pettesting + ".";
            DataControl.control.Save();
            pettesting = "";
            GameObject button = GameObject.Find("Canvas/SpecialCustomize Panel/Heart pet");
            button.GetComponent<Button>().image.color = new Color(0.65f, 0.95f, 0.95f);
            button.transform.GetChild(1).GetComponent<Image>().color = new Color(1f, 1f, 1f);
            button.transform.GetChild(2).GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
            ChangePetTo("Heart pet");
            AudioCenter.playSound(unlockId, acVolume);
        }
        redeem.SetActive(false);
    }

    /// <summary>
    /// Refreshes the cached pets string from DataControl, so ChangePetTo sees pets added elsewhere.
    /// </summary>
    public void acceptDiamondUnlocks() {
        AudioCenter.playSound(unlockId, acVolume);
        pets = DataControl.control.pets;
        unlockedDiamond.SetActive(false);
    }

    public void OpenBoxes() {
        blackScreen.SetActive(true);
        AudioCenter.playSound(clickId, acVolume);
        SceneManager.LoadScene("boxview");
    }

    /// <summary>
    /// The slider covers twice the source volume: slider 1 gives volume 0.5. ShowSettings and
    /// HideSettings use the same factor of 2, so the slider position survives a save and reload.
    /// </summary>
    public void musicVolume() {
        music1.volume = musicSlider.value / 2;
        music2.volume = musicSlider.value / 2;
    }

    public void ShowSettings() {
        toHide.SetActive(false);
        settingsScreen.SetActive(true);
        effectSlider.value = DataControl.control.effectVol;
        musicSlider.value = DataControl.control.musicVol * 2;
        UINoDestroy.GameUI.checkStatusSettings(signInBtn, signOutBtn, achievementsBtn, signedInStatus);
        AudioCenter.playSound(clickId, acVolume);
    }

    public void HideSettings() {
        toHide.SetActive(true);
        // acVolume is updated before the back sound plays, so that sound already uses the new
        // effect volume.
        acVolume = effectSlider.value;
        DataControl.control.effectVol = effectSlider.value;
        DataControl.control.musicVol = musicSlider.value / 2f;
        DataControl.control.Save();
        ApplicationModel.effectVolume = effectSlider.value;
        AudioCenter.playSound(backId, acVolume);
        settingsScreen.SetActive(false);
    }

    public void ShowAchievements() {
        UINoDestroy.GameUI.showAc();
    }

    public void ShowLeaderboards() {
        LeaderboardTitle.GetComponent<Text>().text = "Leaderboards";
        leaderboardScreen.SetActive(true);
        // The error text appears only when hssended is non-empty, differs from the current user
        // ID, and a user is logged in.
        if (DataControl.control.hssended.Length > 0 && !DataControl.control.hssended.Equals(UINoDestroy.GameUI.GetUserID())
                                                    && UINoDestroy.GameUI.UserIsLoggedIn()) {
            leaderboardErrorText.SetActive(true);
        }
        AudioCenter.playSound(clickId, acVolume);
    }

    public void HideLeaderboard() {
        leaderboardScreen.SetActive(false);
        leaderboardErrorText.SetActive(false);
        AudioCenter.playSound(backId, acVolume);
    }

    /// <summary>
    /// Moving the scrollbar to 1 switches to Friends and to 0 switches back to World. The
    /// viewingWorld check means a request is made only on a real switch, and the scrollbar is
    /// disabled while the data is requested.
    /// </summary>
    public void WorfValueChange() {
        if (worf.value == 1 && viewingWorld) {
            worf.interactable = false;
            viewingWorld = false;
            region.text = "Friends";
            RankingsText.GetComponent<Text>().text = "LOADING";
            UINoDestroy.GameUI.GetLBData(LeaderboardTitle.GetComponent<Text>(), RankingsText.GetComponent<LeaderboardRankParsing>(),
                                      lbtype, worf, RankingsCloseButton);
            
        } else if (worf.value == 0 && !viewingWorld) {
            worf.interactable = false;
            viewingWorld = true;
            region.text = "World";
            RankingsText.GetComponent<Text>().text = "LOADING";
            UINoDestroy.GameUI.GetLBData(LeaderboardTitle.GetComponent<Text>(), RankingsText.GetComponent<LeaderboardRankParsing>(),
                                      lbtype, worf, RankingsCloseButton);
        }
    }

    /// <summary>
    /// Requests the chosen leaderboard and remembers its id, so later World/Friends toggles reload
    /// the same board.
    /// </summary>
    public void ShowTopRankings(int lbd) {
        LeaderboardHideGroup.SetActive(false);
        RankingsText.SetActive(true);
        RankingsText.GetComponent<Text>().text = "LOADING";
        UINoDestroy.GameUI.GetLBData(LeaderboardTitle.GetComponent<Text>(), RankingsText.GetComponent<LeaderboardRankParsing>(),
                                      lbd, worf, RankingsCloseButton);
        lbtype = lbd;
        AudioCenter.playSound(clickId, acVolume);
    }

    /// <summary>
    /// Restores the leaderboard list view and hides the toggle scrollbar until rankings are opened
    /// again.
    /// </summary>
    public void HideTopRankings() {
        LeaderboardTitle.GetComponent<Text>().text = "Leaderboards";
        LeaderboardHideGroup.SetActive(true);
        RankingsText.SetActive(false);
        worf.gameObject.SetActive(false);
        AudioCenter.playSound(backId, acVolume);
    }

    public void signInnaa() {
        UINoDestroy.GameUI.signIn(signInBtn, signOutBtn, achievementsBtn, signedInStatus);
    }

    public void signOuttaa() {
        UINoDestroy.GameUI.signOut(signInBtn, signOutBtn, achievementsBtn, signedInStatus);
    }
}
