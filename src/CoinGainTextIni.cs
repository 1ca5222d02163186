/*
 * Animates a gain label. Each frame it rises 1.6 units per second and fades alpha by 0.36 per
 * second, on both itself and its first child. It deactivates after three seconds, so the pool can
 * reuse it.
 */
using UnityEngine;
using System.Collections;

public class CoinGainTextIni : MonoBehaviour {
	Color color;
	Color startColor;
	Renderer mrndr;
	Renderer rndr;
	
	// Use this for initialization
	void Start () {
		startColor = gameObject.GetComponent<Renderer>().material.color;
		color = startColor;
		mrndr = gameObject.GetComponent<Renderer>();
		rndr = gameObject.transform.GetChild(0).GetComponent<Renderer>();		
	}
	
	void OnEnable(){
		// Restores full colour on each reuse; on the first enable, Start then sets the colour
		// itself.
		color = startColor;
		StartCoroutine(HideAfter());
	}
	// Update is called once per frame
	void Update () {
		
		transform.position = new Vector3(transform.position.x, transform.position.y + 1.6f * Time.deltaTime, -3f);
		
		color.a = color.a - 0.36f*Time.deltaTime;
		
		mrndr.material.color = color;
		rndr.material.color = color;
	}
	
	IEnumerator HideAfter() {
		yield return new WaitForSeconds(3);
		gameObject.SetActive(false);
	}
	
}
