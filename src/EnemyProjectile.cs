/*
 * Moves a projectile left at moveSpeed each frame and deactivates it on touching the ground or
 * kill collider, or when DestroyProj is called (EnemyAI calls it on player projectiles). Before
 * deactivating, it detaches the particle effect on its first child and hands it to
 * EnemyProjectileLinger so the effect can finish.
 */
using UnityEngine;

public class EnemyProjectile : MonoBehaviour
{

    public float moveSpeed = 0.1f;
    public int damage = 10;
    private GameObject groundCollider;
    private GameObject enemyKillCollider;
    private EnemyProjectileLinger effects;
    // Use this for initialization
    void Awake()
    {
        groundCollider = GameObject.Find("GroundCollider");
        enemyKillCollider = GameObject.Find("EnemyKillCollider");
        // Requires the first child to carry EnemyProjectileLinger; the linger script keeps that
        // child first when it reattaches.
        effects = transform.GetChild(0).GetComponent<EnemyProjectileLinger>();
    }

    // Update is called once per frame
    void Update()
    {
        transform.position = new Vector3(transform.position.x - moveSpeed * Time.deltaTime, transform.position.y, transform.position.z);
    }

    public void DestroyProj()
    {
        // Detaching first keeps the effect visible, since deactivating a parent also deactivates
        // its children.
        effects.transform.parent = null;
        effects.ReattachSoon();
        gameObject.SetActive(false);
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject == groundCollider || other.gameObject == enemyKillCollider)
        {
            DestroyProj();
        }
    }
}
