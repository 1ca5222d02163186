/*
 * Repeats a teleport cycle every 3.6 seconds while enabled. The enemy stops and fades behind a
 * teleport effect, then with 1-in-4 odds jumps to (3.3, 1.5), tilts 30 degrees and speeds up by
 * 10. Otherwise it steps 2 units right to height 1.5, slows to 1.8 and fires its single prebuilt
 * projectile tilted 110 degrees. OnEnable restarts the cycle and restores the colour and any
 * leftover boost.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TeleportAndShoot : MonoBehaviour
{
    private Color color;
    private Color startColor;
    public GameObject tpeffect;
    public GameObject projectile;
    private GameObject proj;
    private bool boosting;
    private EnemyAI enemyAI;
    private SpriteRenderer sprren;
    private void Awake()
    {
        sprren = gameObject.GetComponent<SpriteRenderer>();
        startColor = sprren.color;
        proj = (GameObject)Instantiate(projectile);
        proj.SetActive(false);
        enemyAI = GetComponent<EnemyAI>();
    }
    void OnEnable()
    {
        // Deactivation stops the loop, so each reuse starts a fresh one here.
        StartCoroutine(AttackAfter(3.6f));
        color = startColor;
        sprren.color = startColor;
        if (boosting)
        {
            boosting = false;
            transform.rotation = Quaternion.Euler(0, 0, 0);
            // A boost leaves speed at 0 + 10 = 10, so subtracting 8.2 gives 1.8, the normal speed
            // set after a non-boost teleport.
            enemyAI.moveSpeed -= 8.2f;
        }
    }

    IEnumerator AttackAfter(float after)
    {
        while (true)
        {
            yield return new WaitForSeconds(after);
            enemyAI.moveSpeed = 0;
            tpeffect.SetActive(true);
            for (var i = 0; i < 30; ++i)
            {
                color.a -= 0.025f;
                sprren.color = color;
                yield return new WaitForSeconds(0.01f);
            }
            sprren.color = startColor;
            color = startColor;
            tpeffect.SetActive(false);

            // The integer Random.Range gives 0 to 3, so a value of 1 is one chance in four.
            if (Random.Range(0, 4) == 1)
            {
                boosting = true;
                transform.position = new Vector3(3.3f, 1.5f, transform.position.z);
                transform.rotation = Quaternion.Euler(0, 0, 30);
                enemyAI.moveSpeed += 10f;
            }
            else
            {
                boosting = false;
                transform.rotation = Quaternion.Euler(0, 0, 0);
                transform.position = new Vector3(transform.position.x + 2, 1.5f, transform.position.z);
                enemyAI.moveSpeed = 1.8f;
                // Only one projectile exists, so each shot moves and reactivates the same object.
                proj.transform.position = transform.position;
                proj.transform.rotation = Quaternion.Euler(0, 0, 110);
                proj.SetActive(true);
            }
               
           
        }
    }
}
