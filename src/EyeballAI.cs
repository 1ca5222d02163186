/*
 * Places the enemy at a random height between 0.3 and 1.8 at start and on each reuse, and on every
 * hit fires one prebuilt projectile from its position with force (280, 150). Only one projectile
 * exists, so a later hit moves and relaunches that same object.
 */
using UnityEngine;

public class EyeballAI : MonoBehaviour
{
    public GameObject projectile;
    private GameObject proj;
    private void Awake()
    {
        proj = (GameObject)Instantiate(projectile);
        proj.SetActive(false);
    }
    // Use this for initialization
    void Start()
    {
        transform.position = new Vector3(transform.position.x, Random.Range(0.3f, 1.8f), transform.position.z);
    }

    void OnEnable()
    {
        transform.position = new Vector3(transform.position.x, Random.Range(0.3f, 1.8f), transform.position.z);
    }

    void dmg()
    {
        proj.transform.position = transform.position;
        proj.SetActive(true);

        // Clearing velocity stops the new force from adding to motion left from an earlier launch.
        proj.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
        proj.GetComponent<Rigidbody2D>().AddForce(new Vector2(280, 150));
    }
}
