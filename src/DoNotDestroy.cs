/*
 * Keeps the first instance alive across scene loads and destroys any later duplicate.
 */
using UnityEngine;

public class DoNotDestroy : MonoBehaviour {
	public static DoNotDestroy objekti;

	void Awake(){
		if (objekti == null) {
			DontDestroyOnLoad (gameObject);
			objekti = this;
		} else if (objekti != this) {
			Destroy (gameObject);
		}
	}

}
