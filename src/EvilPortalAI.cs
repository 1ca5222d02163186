/*
 * Adds to an EnemyAI enemy: it snaps to height 1 at start, stops drifting after 4 seconds, and on
 * each dmg message has its motion replaced by a small upward kick.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EvilPortalAI : MonoBehaviour
{
    private Rigidbody2D rb2d;
    // Use this for initialization
    void Start()
    {
        rb2d = gameObject.GetComponent<Rigidbody2D>();
        transform.position = new Vector3(transform.position.x, 1f, transform.position.z);
        StartCoroutine(StopAfter(4f));
    }

    void dmg()
    {
        rb2d.velocity = Vector3.zero; rb2d.angularVelocity = 0;
        // Force (0, 1.75) × 20 = (0, 35), straight up.
        rb2d.AddForce(new Vector2(0, 1.75f) * 20);
    }

    IEnumerator StopAfter(float after)
    {
        yield return new WaitForSeconds(after);
        gameObject.GetComponent<EnemyAI>().moveSpeed = 0;
    }
}
