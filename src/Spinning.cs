using UnityEngine;

public class Spinning : MonoBehaviour {

	public float spinSpeed = 30;

	// Update is called once per frame
	void Update () {
		transform.Rotate (Vector3.forward, spinSpeed * Time.deltaTime);
	}
}
