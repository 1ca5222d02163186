using UnityEngine;

public class Scrolling : MonoBehaviour {

	public float scrollSpeed = 1.2f;
	
	// Update is called once per frame
	void Update () {
		
		transform.position = new Vector3 (transform.position.x - scrollSpeed*Time.deltaTime, transform.position.y, transform.position.z);
			
	}//update

	void OnCollisionEnter2D(Collision2D other) {
	//jos hahmo meen tile swapperiin, niin laitetaan tile se reunimmainen
	if (other.gameObject.tag == "TileSwapper") {
		transform.position = new Vector3 (transform.position.x + 41.2344f, transform.position.y, transform.position.z);
	}
}



}//Class Scrolling
