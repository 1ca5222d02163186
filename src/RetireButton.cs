/*
 * Asks for confirmation: tapping disables this button and shows a warning and a yes button, and
 * re-enabling resets all three to their initial state.
 */
using UnityEngine;
using UnityEngine.UI;

public class RetireButton : MonoBehaviour {

	public GameObject warningText;
	public GameObject yesButton;

	// Use this for initialization
	void Start () {
	
	}
	
	public void tapped () {
		gameObject.GetComponent<Button>().interactable = false;
		warningText.SetActive (true);
		yesButton.SetActive (true);
	}

	void OnEnable () {
		gameObject.GetComponent<Button>().interactable = true;
		warningText.SetActive (false);
		yesButton.SetActive (false);
	}
}
