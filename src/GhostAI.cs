/*
 * Gives the enemy a random height between -0.5 and 3 when it first starts and again each time a
 * pool re-enables it.
 */
using UnityEngine;

public class GhostAI : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        transform.position = new Vector3(transform.position.x, Random.Range(-0.5f, 3f), transform.position.z);
    }

    void OnEnable()
    {
        transform.position = new Vector3(transform.position.x, Random.Range(-0.5f, 3f), transform.position.z);
    }
}
