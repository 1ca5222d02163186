/*
 * Each time the projectile is activated, it resets EnemyProjectile's speed to 1.9, nudges itself
 * up and left, and adds 0.14 to the speed every 0.1 seconds. After one second the speed is about
 * 3.3, and deactivation stops the coroutine so the next use starts over.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlantProjectileAI : MonoBehaviour
{
    EnemyProjectile ep;
    private void Awake()
    {
        ep = gameObject.GetComponent<EnemyProjectile>();
    }
    private void OnEnable()
    {
        ep.moveSpeed = 1.9f;
        StartCoroutine(speedUp(0.1f));
        transform.position = new Vector3(transform.position.x - 0.27f, transform.position.y + 0.28f, -0.1f);
    }
    IEnumerator speedUp(float after)
    {
        while (true)
        {
            yield return new WaitForSeconds(after);
            ep.moveSpeed += 0.14f;
        }
    }
}
