/*
 * Slides a UI element from its starting anchored position to the end point over 0.7 seconds, and
 * restarts the slide each time the object is enabled.
 */
using UnityEngine;
using System.Collections;

public class MoveUITo : MonoBehaviour {

	private RectTransform recT;

	public Vector3 end;
	private Vector3 start;
	private float timeOfTravel = 0.7f; //time after object reaches a target position 
	private float currentTime; //actual floating value
	private float normalizedValue;

	void Awake(){
		recT = gameObject.GetComponent<RectTransform>();
		// This is captured once, so every re-enable slides from the original position rather than
		// from where the last slide ended.
		start = recT.anchoredPosition3D; 
	}

	void OnEnable(){
		timeOfTravel = 0.7f;
		currentTime = 0;
		StartCoroutine(LerpObject());
	}

	IEnumerator LerpObject()
	{

		while (currentTime <= timeOfTravel) 
		{
			currentTime += Time.deltaTime;
			normalizedValue = currentTime / timeOfTravel; // we normalize our time 
			recT.anchoredPosition = Vector3.Lerp(start, end, normalizedValue);
			yield return null;
		}
	}

}
