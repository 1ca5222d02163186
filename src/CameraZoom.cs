/*
 * Zooms the orthographic camera in for one second, then removes itself.
 */
using UnityEngine;

public class CameraZoom: MonoBehaviour{
    void Start(){
        Destroy(this, 1f);
    }
    void Update()  {
        GetComponent<Camera>().orthographicSize -= 2f * Time.deltaTime;
    }
}
