/*
 * Boss phase change driven from Update. The first time the boss crosses x = 4, Enrage stops all of
 * EnemyAI's coroutines, releases one mummy unit and two flying units at fixed points, and throws
 * the boss up and to the right. After 0.7 seconds AfterEnrage flips the sprite, tints it and
 * raises its speed by 1.5. All units are built in Awake, so nothing is instantiated mid-fight
 * unless the flying-unit pool runs dry.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SandwalkerBoss : MonoBehaviour
{
    private EnemyAI scr;
    private bool enraged;
    public GameObject effect;
    public GameObject unit;
    public GameObject flyunit;
    private GameObject mummy;
    private SpriteRenderer sprite;
    private Rigidbody2D rb2d;
    /// <summary>
    /// Awake fills it with two flying units, matching the two that Enrage draws.
    /// </summary>
    private List<GameObject> pool = new List<GameObject>();
    private void Awake()
    {
        for (var i = 0; i < 2; i++)
        {
            GameObject obj = (GameObject)Instantiate(flyunit);
            obj.SetActive(false);
            pool.Add(obj);
        }
        // The single mummy is created at (11.4, 9, 0) and appears there when enabled.
        mummy = (GameObject)Instantiate(unit, new Vector3(11.4f, 9, 0), Quaternion.identity);
        mummy.SetActive(false);
    }

    void Start()
    {
        scr = GetComponent<EnemyAI>();
        sprite = GetComponent<SpriteRenderer>();
        rb2d = gameObject.GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        if (transform.position.x < 4 && !enraged)
        {
            enraged = true;
            Enrage();
        }
    }

    void Enrage()
    {
        effect.SetActive(true);
        // Ends EnemyAI's DoAction loops, so the boss stops its scripted jumps and shots.
        scr.StopAllCoroutines();
        scr.actions = null;
        sprite.flipX = false;
        mummy.SetActive(true);

        GameObject obj = GetPooledObject();
        obj.transform.position = new Vector3(11.25f, 7f, 0);
        obj.SetActive(true);

        obj = GetPooledObject();
        obj.transform.position = new Vector3(13.75f, 9, 0);
        obj.SetActive(true);

        StartCoroutine(AfterEnrage());

        rb2d.velocity = Vector3.zero; rb2d.angularVelocity = 0;
        // Launch force (0.4, 1) × 215 = (86, 215).
        rb2d.AddForce(new Vector2(0.4f, 1f) * 215f);
    }

    IEnumerator AfterEnrage()
    {
        yield return new WaitForSeconds(0.7f);
        sprite.flipX = true;
        sprite.material.color = new Color(0.93f, 0.56f, 0.45f);
        scr.moveSpeed += 1.5f;
    }

    /// <summary>
    /// Returns the first inactive, non-null flying unit, or instantiates and appends a new one when
    /// all are in use.
    /// </summary>
    public GameObject GetPooledObject()
    {
        for (int i = 0; i < pool.Count; i++)
        {
            if(pool[i] != null)
            {
                if (!pool[i].activeInHierarchy)
                {
                    return pool[i];
                }              
            }
        }

        GameObject obj = (GameObject)Instantiate(flyunit);
        pool.Add(obj);
        return obj;
    }
}
