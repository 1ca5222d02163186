/*
 * Writes the shared ApplicationModel.scr value, rounded to a whole number, into this object's Text
 * as "<n> score".
 */
using UnityEngine;
using UnityEngine.UI;

public class SetToScore : MonoBehaviour {


	void Start () {
	
		this.gameObject.GetComponent<Text>().text = Mathf.RoundToInt(ApplicationModel.scr) + " score";

	}

	/// <summary>
	/// Start runs only once, so this refreshes the text each time the object is re-enabled.
	/// </summary>
	void OnEnable ()
    {
		this.gameObject.GetComponent<Text>().text = Mathf.RoundToInt(ApplicationModel.scr) + " score";

    }



}
