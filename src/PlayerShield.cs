/*
 * The player's shield. Shield() raises it while its animation plays; a raised shield ends the
 * enemy projectiles that touch it and pushes enemies back.
 */
using UnityEngine;

public class PlayerShield : MonoBehaviour
{
    private Animation shieldAnim;

    void Start()
    {
        shieldAnim = GetComponent<Animation>();
    }

    public void Shield()
    {
        if (!shieldAnim.isPlaying)
        {
            shieldAnim.Play("shield");
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (!shieldAnim.isPlaying)
            return;
        if (other.gameObject.tag == "AIProjectile")
        {
            other.gameObject.GetComponent<EnemyProjectile>().DestroyProj();
        }
        else if (other.gameObject.tag == "AI")
        {
            EnemyAI ai = other.gameObject.GetComponent<EnemyAI>();
            ai.PushBack(ai.hitPush);
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        OnTriggerEnter2D(other);
    }
}
