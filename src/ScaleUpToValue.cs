using UnityEngine;

public class ScaleUpToValue : MonoBehaviour {

	private RectTransform RectTrans;

	public float scaleTo = 1.0f;
	public float scaleSpeed = 1.8f;

	// Use this for initialization
	void Start () {
		RectTrans = gameObject.GetComponent<RectTransform> ();
	}
	
	// Update is called once per frame
	void Update () {

		//while scale is not 1
		if (scaleTo > RectTrans.localScale.x) {
			RectTrans.localScale += new Vector3 (scaleSpeed*Time.deltaTime, 0, 0);

			//decrease speed
			if (scaleSpeed > 0.2f) {
				scaleSpeed -= 0.01f;
			}

		} else {
			//destroy this component so this update isn't executed anymore
			Destroy (this);
		}

	}

}//class
