using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Boss behaviour layered on EnemyAI. Lying rotated 90 degrees, it waits 25 ×
/// ApplicationModel.length seconds, then fades, reappears at (10.05, -2) with light gravity, plays
/// its spell animation and charges left at speed 9. A dmg message or touching the player turns its
/// collider off and restarts the fade and reappear sequence at once. It also adds an OnDestroyWin
/// component with score 50.
/// </summary>
public class NightmareAI : MonoBehaviour
{
    private Animator anim;
    private float attAfter;
    private Color color;
    private Color startColor;
    private Rigidbody2D rb2;
    private BoxCollider2D col2d;
    private SpriteRenderer sprren;
    private EnemyAI enemyAI;
    // Use this for initialization
    void Start()
    {
        transform.eulerAngles = new Vector3(0, 0, 90);
        anim = GetComponent<Animator>();
        sprren = gameObject.GetComponent<SpriteRenderer>();
        enemyAI = GetComponent<EnemyAI>();
        startColor = sprren.color;
        rb2 = gameObject.GetComponent<Rigidbody2D>();
        col2d = gameObject.GetComponent<BoxCollider2D>();
        color = startColor;
        gameObject.AddComponent<OnDestroyWin>();
        gameObject.GetComponent<OnDestroyWin>().score = 50;
        attAfter = 25 * ApplicationModel.length;
        StartCoroutine(AttackAfter(attAfter));
    }

    void dmg()
    {
        col2d.enabled = false;
        if (gameObject.activeInHierarchy)
            StartCoroutine(AttackAfter(0));
    }

    IEnumerator AttackAfter(float after)
    {
        yield return new WaitForSeconds(after);
        // 30 steps of 0.025 lower alpha by 0.75 in total over at least 0.3 seconds.
        for (var i = 0; i < 30; ++i)
        {
            color.a -= 0.025f;
            sprren.color = color;
            yield return new WaitForSeconds(0.01f);
        }
        // The collider returns only after the reappearance, so hits during the fade are ignored.
        col2d.enabled = true;
        rb2.gravityScale = 0.2f;
        anim.Play("NightmareSpell");
        
        sprren.color = startColor;
        transform.position = new Vector3(10.05f, -2f, transform.position.z);
        enemyAI.moveSpeed = 9f;
        // Resetting the working colour lets the next fade start from full opacity.
        color = startColor;
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "User")
        {
            // Calls dmg directly, so only this component reacts, not EnemyAI's health.
            dmg();
        }
    }
}
