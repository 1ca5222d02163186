/*
 * When the enemy first passes x = 1.84, it either boosts (faster drift, negative jumpPower,
 * visible effect) or fires its single prebuilt projectile and removes itself through EnemyAI's
 * DestroyToPool without paying its reward. OnEnable clears the enraged flag and undoes a boost, so
 * a pooled reuse starts normal.
 */
using UnityEngine;

public class GoldeneyeAI : MonoBehaviour
{
    public GameObject effect;
    public GameObject projectile;
    private GameObject proj;
    private bool enraged;
    private bool boosting;
    private EnemyAI scr;
    private void Awake()
    {
        proj = (GameObject)Instantiate(projectile);
        proj.SetActive(false);
        scr = GetComponent<EnemyAI>();
    }
    // Use this for initialization
    void Start()
    {
        transform.position = new Vector3(transform.position.x, Random.Range(0.5f, 1.1f), transform.position.z);
    }

    void OnEnable()
    {
        transform.position = new Vector3(transform.position.x, Random.Range(0.5f, 1.1f), transform.position.z);
        enraged = false;
        if (boosting)
        {
            boosting = false;
            effect.SetActive(false);
            scr.moveSpeed -= 2;
            // Restores jumpPower to 30, not to the value set in the inspector.
            scr.jumpPower = 30;
        }
    }

    void Update()
    {
        // The enraged flag makes this fire once per activation.
        if (transform.position.x < 1.84f && !enraged)
        {
            enraged = true;
            Enrage();
        }
    }

    void Enrage()
    {
        // The integer Random.Range excludes 2, so this picks 0 or 1 with even odds.
        if (Random.Range(0, 2) == 1)
        {
            boosting = true;
            effect.SetActive(true);
            scr.moveSpeed += 2;
            scr.jumpPower = -35;
        }
        else
        {
            proj.transform.position = transform.position;
            proj.SetActive(true);
            GetComponent<CashReward>().isActive = false;
            // SendMessage also reaches EnemyAI's private DestroyToPool; the reward stays inactive
            // while the object is deactivated.
            gameObject.SendMessage("DestroyToPool");
            GetComponent<CashReward>().isActive = true;
        }
    }
}
