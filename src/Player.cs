/*
 * The player's monk (tagged User, beside "weapon" and "shield" in the player prefab). While not
 * stunned a tap on the right half swings the weapon, on the lower quarter of the left jumps and
 * elsewhere raises the shield. Enemies and their projectiles cost health, enemies are told of the
 * hit; at 0 the run ends.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public int health = 100;
    public bool stunned = false;
    public int jumpPower = 300;
    private Rigidbody2D rb2d;
    private PlayerWeapon wpn;
    private PlayerShield shd;
    private GameObject groundCollider;
    private bool dead;

    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        wpn = GameObject.Find("weapon").GetComponent<PlayerWeapon>();
        shd = GameObject.Find("shield").GetComponent<PlayerShield>();
        groundCollider = GameObject.Find("GroundCollider");
    }

    void Update()
    {
        if (stunned || Input.touchCount == 0)
            return;
        foreach (Touch t in Input.touches)
        {
            if (t.phase != TouchPhase.Began)
                continue;
            if (t.position.x > Screen.width / 2)
            {
                wpn.Swing();
            }
            else if (t.position.y < Screen.height / 4)
            {
                Jump();
            }
            else if (t.position.x > Screen.width / 12 ||
                t.position.y < Screen.height - (Screen.height / 10))
            {
                shd.Shield();
            }
        }
    }

    public void Jump()
    {
        rb2d.velocity = Vector3.zero; rb2d.angularVelocity = 0;
        rb2d.AddForce(new Vector2(0f, 1f) * jumpPower);
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject.tag == "AIProjectile")
        {
            EnemyProjectile proj = other.gameObject.GetComponent<EnemyProjectile>();
            Hit(proj.damage);
            proj.DestroyProj();
        }
        else if (other.gameObject.tag == "AI")
        {
            other.gameObject.SendMessage("DidDMG");
            Hit(10);
        }
    }

    void Hit(int damage)
    {
        health -= damage;
        if (health <= 0 && !dead)
        {
            dead = true;
            wpn.deathSound();
            groundCollider.GetComponent<SwitchScene>().DeadToMenu(2f);
        }
    }
}
