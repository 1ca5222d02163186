/*
 * Picks a rank icon and background color from the average of the three saved scores and unlocks
 * matching achievements. Nothing happens until score3 is above zero.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class SetRankIcon : MonoBehaviour {

	public GameObject rankbg;
	public GameObject diamondRewards;

	// Use this for initialization
	void Start () {
		
		int s1 = DataControl.control.score1;
		int s2 = DataControl.control.score2;
		int s3 = DataControl.control.score3;
		
		//only if something is set
		if (s3 > 0) {
			// Integer division truncates: 400+350+255 = 1005 gives 335, which is gold. RoundToInt
			// gets an int sum and leaves it unchanged. Thresholds are strict, so an average of
			// exactly 600 is platinum.
			int avg = Mathf.RoundToInt (s1 + s2 + s3) / 3;
			
			//DIAMOND
			if (avg > 600) { 
				gameObject.GetComponent<Image> ().sprite = (Sprite)Resources.Load ("ranks/diamond", typeof(Sprite));
				rankbg.GetComponent<Image> ().color = new Vector4 (0.45f, 0.8f, 1f, 0.9f);
				UINoDestroy.GameUI.unlockAchie ("ACHIEVEMENT_ID_DIAMOND");
				//koko pet tarkistus
						if (!DataControl.control.pets.Contains(".Diamond pet.")){
								// The pet is granted, saved and its reward panel shown only the
								// first time. The dotted name matches the format that the
								// customize screens search for.
								DataControl.control.pets += ".Diamond pet.";
								DataControl.control.Save();
							diamondRewards.SetActive(true);
						}
				

			}
			//PLATINUM
			else if (avg > 450) { 
				gameObject.GetComponent<Image> ().sprite = (Sprite)Resources.Load ("ranks/platinum", typeof(Sprite));
				rankbg.GetComponent<Image> ().color = new Vector4 (0.5f, 0.8f, 0.8f, 0.8f);
			}
			//GOLD
			else if (avg > 300) { 
				gameObject.GetComponent<Image> ().sprite = (Sprite)Resources.Load ("ranks/gold", typeof(Sprite));
				rankbg.GetComponent<Image> ().color = new Vector4 (0.93f, 0.93f, 0.1f, 0.9f);

			} else if (avg > 150) { 
				gameObject.GetComponent<Image> ().sprite = (Sprite)Resources.Load ("ranks/silver", typeof(Sprite));
				rankbg.GetComponent<Image> ().color = new Vector4 (0.6f, 0.6f, 0.6f, 0.9f);
			} else {
				gameObject.GetComponent<Image> ().sprite = (Sprite)Resources.Load ("ranks/bronze", typeof(Sprite));
				rankbg.GetComponent<Image> ().color = new Vector4 (0.85f, 0.5f, 0.22f, 0.9f);
			}
		
			//special achievement on 1000 distance
			if (avg > 999) {
				UINoDestroy.GameUI.unlockAchie ("ACHIEVEMENT_ID_DISTANCE_1000");
			}
			
			//special achievement on gold distance
			if (avg > 300) {
				// Diamond and platinum averages also pass this check, so they unlock the gold
				// achievement too.
				UINoDestroy.GameUI.unlockAchie ("ACHIEVEMENT_ID_GOLD");
			}

		}
		
	}//start

}//class
