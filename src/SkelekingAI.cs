/*
 * Makes an EnemyAI enemy teleport on every dmg or DidDMG message. It halts, shows a teleport
 * effect and fades for about 0.3 seconds with its collider off, then reappears at x 8.3 and a
 * random height, tilted 30 degrees and moving at speed 3. Each teleport also places two pooled
 * units ahead of it to the right at random offsets. The four units built in Awake cover two
 * teleports before the pool has to grow.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SkelekingAI : MonoBehaviour
{
    private Color color;
    private Color startColor;
    public GameObject tpeffect;
    public GameObject unit;
    private BoxCollider2D col2d;
    private Rigidbody2D rb2d;
    private SpriteRenderer sprren;
    private EnemyAI enemyAi;
    private List<GameObject> pool = new List<GameObject>();

    private void Awake()
    {
        col2d = gameObject.GetComponent<BoxCollider2D>();
        rb2d = gameObject.GetComponent<Rigidbody2D>();
        sprren = gameObject.GetComponent<SpriteRenderer>();
        enemyAi = gameObject.GetComponent<EnemyAI>();
        startColor = sprren.color;
        color = startColor;

        for (var i = 0; i < 4; i++)
        {
            GameObject obj = (GameObject)Instantiate(unit);
            obj.SetActive(false);
            pool.Add(obj);
        }
    }

    void dmg()
    {
        // Turning the collider off stops repeated hits from starting overlapping teleports during
        // the fade.
        col2d.enabled = false;
        rb2d.velocity = Vector3.zero; rb2d.angularVelocity = 0;
        // StartCoroutine fails on an inactive object, so a hit that arrives after deactivation
        // skips the teleport.
        if (gameObject.activeInHierarchy)
            StartCoroutine(DMGAfter(0));
    }

    void DidDMG()
    {
        col2d.enabled = false;
        rb2d.velocity = Vector3.zero; rb2d.angularVelocity = 0;
        if (gameObject.activeInHierarchy)
            StartCoroutine(DMGAfter(0));
    }

    IEnumerator DMGAfter(float after)
    {
        yield return new WaitForSeconds(after);
        // Overrides EnemyAI's drift so the enemy stays put while fading.
        enemyAi.moveSpeed = 0;

        GameObject proj;
        tpeffect.SetActive(true);
        // 30 steps of 0.025 remove 0.75 alpha, leaving a quarter of a fully opaque start.
        for (var i = 0; i < 30; ++i)
        {
            color.a -= 0.025f;
            sprren.color = color;
            yield return new WaitForSeconds(0.01f);
        }
        rb2d.velocity = Vector3.zero; rb2d.angularVelocity = 0;
        // The new height falls between 1.3 and 2.4.
        transform.position = new Vector3(8.3f, 1.3f + Random.Range(0f, 1.1f), transform.position.z);

        col2d.enabled = true;
        tpeffect.SetActive(false);
        sprren.color = startColor;
        color = startColor;
        transform.rotation = Quaternion.Euler(0, 0, 30);
        enemyAi.moveSpeed = 3;

        proj = GetPooledObject();
        // The first unit lands 4 to 8 units right and 0.2 to 2.2 up; the second lands 4.33 to 8.33
        // right and 1.1 up.
        proj.transform.position = transform.position + new Vector3(4 + Random.Range(0f, 4), 0.2f + Random.Range(0f, 2f), 0);
        proj.SetActive(true);
        proj = GetPooledObject();
        proj.transform.position = transform.position + new Vector3(4.33f + Random.Range(0f, 4), 1.1f, 0);
        proj.SetActive(true);
    }

    /// <summary>
    /// Returns the first inactive, non-null unit, or instantiates and appends a new one when all
    /// are in use.
    /// </summary>
    public GameObject GetPooledObject()
    {
        for (int i = 0; i < pool.Count; i++)
        {
            if (pool[i] != null)
            {
                if (!pool[i].activeInHierarchy)
                {
                    return pool[i];
                }
            }
        }

        GameObject obj = (GameObject)Instantiate(unit);
        pool.Add(obj);
        return obj;
    }
}
