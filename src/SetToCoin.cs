/*
 * Shows ApplicationModel.coins in this object's Text at Start and again each time the object is
 * enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetToCoin : MonoBehaviour {

    void Start () {
        gameObject.GetComponent<Text>().text = ApplicationModel.coins.ToString();
    }
	
	void OnEnable ()
    {
        gameObject.GetComponent<Text>().text = ApplicationModel.coins.ToString();
    }
}
