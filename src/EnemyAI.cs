/*
 * Drives a pooled enemy that drifts left every frame, runs timed jump and shoot sequences set in
 * the inspector, and takes hits from player projectiles. Awake builds one projectile pool per
 * shooting action, and a follow-up step reuses its parent's pool when both fire the same prefab.
 * OnEnable starts one DoAction coroutine per action. Hits arrive through SendMessage("dmg"), so
 * sibling components with their own dmg method react to the same hit. When health runs out or the
 * kill collider is touched, DestroyToPool deactivates the object and restores its health for
 * reuse, while the stun flag blocks jumps and shots during a push-back.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyAI : MonoBehaviour
{
    /// <summary>
    /// Leftward drift in units per second, scaled by Time.deltaTime in Update; other components on
    /// the same object change it at run time.
    /// </summary>
    public float moveSpeed = 0.1f;
    public int jumpPower = 260;
    /// <summary>
    /// A starting value above 1 adds a health indicator, and 0 makes the enemy invulnerable with 99
    /// health.
    /// </summary>
    public int health = 1;
    private Animator anim;
    public bool grounded = false;
    public bool boss;
    /// <summary>
    /// Restored into health by DestroyToPool, so a reused enemy starts with full health.
    /// </summary>
    private int maxHealth = 1;
    /// <summary>
    /// Number of projectiles prebuilt per pool; GetPooledObject grows a pool past this when every
    /// projectile is in flight.
    /// </summary>
    public int projectilePool = 1;
    private bool invulnerable;
    private Rigidbody2D rb2d;
    public GameObject spawner;
    private bool stun;
    public int dmgPush = 130;
    public int hitPush = 230;
    /// <summary>
    /// Found by name in Awake; touching it removes a normal enemy and sends a boss back to the
    /// right.
    /// </summary>
    private GameObject enemyKillCollider;
    public GameObject hpind;
    /// <summary>
    /// Health or invulnerable indicator instance; stays null when health starts at exactly 1.
    /// </summary>
    private GameObject cunit;
    public GameObject[] activateOnActivation;
    /// <summary>
    /// One repeating action: every everySecond seconds it may jump and shoot with force (shootX
    /// plus 0 to randomX, shootY plus 0 to randomY), then runs its follow-up steps in order before
    /// the next cycle.
    /// </summary>
    [System.Serializable]
    public class ActionList
    {
        public bool jump = true;
        public bool shoot = false;
        public GameObject projectile;
        public float shootX = 0;
        public float randomX = 0;
        public float shootY = 0;
        public float randomY = 0;
        public float everySecond = 0;
        public AfterList[] list;

        [HideInInspector]
        public List<GameObject> chosenPool;
    }
    /// <summary>
    /// A follow-up step that runs afterSecond seconds after the step before it.
    /// </summary>
    [System.Serializable]
    public class AfterList
    {
        public bool jump = true;
        public bool shoot = false;
        public GameObject projectile;
        public float shootX = 0;
        public float randomX = 0;
        public float shootY = 0;
        public float randomY = 0;
        public float afterSecond = 0;

        [HideInInspector]
        public List<GameObject> chosenPool;
    }
    public ActionList[] actions;
    /// <summary>
    /// Jump direction, multiplied by jumpPower; the defaults give (-0.5, 1) × 260 = (-130, 260).
    /// </summary>
    public float jumpForceX = -0.5f;
    public float jumpForceY = 1f;

    private int pools;
    private List<GameObject>[] pooledProjs;

    void Awake()
    {
        rb2d = gameObject.GetComponent<Rigidbody2D>();
        anim = gameObject.GetComponent<Animator>();
        // Captured before the health == 0 branch below overwrites health, so DestroyToPool
        // restores the inspector value or 99.
        maxHealth = health;
        enemyKillCollider = GameObject.Find("EnemyKillCollider");
        if(anim)
            anim.SetBool("Grounded", grounded);

        if (health > 1)
        {
            hpind = Resources.Load("Prefabs/HpIndicator", typeof(GameObject)) as GameObject;
            cunit = Instantiate(hpind, transform.position, transform.rotation);
            cunit.GetComponent<HealthIndicator>().target = gameObject;
        }
        else if (health == 0)
        {
            // Invulnerable enemies never run out of health from single hits; DidDMG removes them
            // instead.
            health = 99; maxHealth = 99;
            invulnerable = true;
            hpind = Resources.Load("Prefabs/InvulnerableIndicator", typeof(GameObject)) as GameObject;
            cunit = Instantiate(hpind, transform.position, transform.rotation);
            cunit.GetComponent<HealthIndicator>().target = gameObject;
        }
        
        foreach(var i in actions)
        {
            if (i.shoot) 
            {
                i.chosenPool = CreateProjectilePool(i.projectile);
            }
            foreach (var z in i.list)
            {
                if (z.shoot)
                {
                    // Sharing is allowed only when the parent action shoots, because only then
                    // does it have a pool.
                    if (i.projectile == z.projectile && i.shoot)
                    {
                        z.chosenPool = i.chosenPool;
                    }
                    else
                    {
                        z.chosenPool = CreateProjectilePool(z.projectile);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Instantiates projectilePool inactive copies of the prefab into a new list and returns it;
    /// callers keep the returned list in chosenPool.
    /// </summary>
    List<GameObject> CreateProjectilePool(GameObject poolIt)
    {
        pools++;
        pooledProjs = new List<GameObject>[pools];
        pooledProjs[pools- 1] = new List<GameObject>();
        for (var i = 0; i < projectilePool; i++)
        {
            GameObject obj = (GameObject)Instantiate(poolIt);
            obj.SetActive(false);
            pooledProjs[pools - 1].Add(obj);
        }
        return pooledProjs[pools-1];
    }

    /// <summary>
    /// Runs on every activation from a pool; deactivation stops coroutines, so the action loops
    /// must be restarted here.
    /// </summary>
    void OnEnable()
    {
        foreach (var i in actions)
        {
            StartCoroutine(DoAction(i.jump, i.shoot, i.projectile, i.chosenPool, i.shootX, i.randomX, i.shootY, i.randomY, i.everySecond, i.list));
        }

        if (cunit != null)
        {
            // Puts the indicator at a fixed screen position and refreshes it with the current
            // health.
            cunit.transform.position = new Vector3(15, -3, -8);
            cunit.SetActive(true);
            cunit.SendMessage("SetHp", health);
        }

        foreach (var i in activateOnActivation)
        {
            i.SetActive(true);
        }
    }
    void Update()
    {
        transform.position = new Vector3(transform.position.x - moveSpeed * Time.deltaTime, transform.position.y, transform.position.z);
    }

    /// <summary>
    /// Endless loop for one action; it stops only when the object is deactivated or its coroutines
    /// are stopped.
    /// </summary>
    IEnumerator DoAction(bool jump, bool shoot, GameObject projectile, List<GameObject> pool, float x, float randomX, float y, float randomY, float everySecond, AfterList[] added)
    {
        while (true)
        {
            // Waits before acting, so the first jump comes everySecond seconds after activation.
            yield return new WaitForSeconds(everySecond);
            // Reversing the shared list in place changes which inactive projectile GetPooledObject
            // finds first.
            pool.Reverse();
            if(jump && !stun)
            {
                // Zeroing velocity first makes every jump the same height, whatever motion the
                // enemy had.
                rb2d.velocity = Vector3.zero; rb2d.angularVelocity = 0;
                rb2d.AddForce(new Vector2(jumpForceX, jumpForceY) * jumpPower);
            }

            if(shoot && !stun)
            {
                Shoot(projectile, pool, x + Random.Range(0, randomX), y + Random.Range(0, randomY));
            }

            foreach (var i in added)
            {
                // Delays add up; steps of 0.5 and 0.5 fire 0.5 s and 1 s after the main action.
                yield return new WaitForSeconds(i.afterSecond);
                if (i.jump && !stun)
                {
                    rb2d.velocity = Vector3.zero; rb2d.angularVelocity = 0;
                    rb2d.AddForce(new Vector2(jumpForceX, jumpForceY) * jumpPower);
                }

                if (i.shoot && !stun)
                {
                    Shoot(i.projectile, i.chosenPool, i.shootX + Random.Range(0, i.randomX), i.shootY + Random.Range(0, i.randomY));
                }
            }
        }
    }

    /// <summary>
    /// Takes a projectile from the pool and launches it from the spawner if one is set, otherwise
    /// from the enemy itself.
    /// </summary>
    void Shoot(GameObject projectile, List<GameObject> pool, float x, float y)
    {
        GameObject obj = GetPooledObject(pool, projectile);
        if(spawner)
        {
            obj.transform.position = spawner.transform.position;
        }
        else
        {
            obj.transform.position = transform.position;
        }

        obj.SetActive(true);
        // The x force is negated, so a positive shootX fires to the left, the direction the enemy
        // moves.
        obj.GetComponent<Rigidbody2D>().AddForce(new Vector2(-x, y));
    }

    /// <summary>
    /// Returns the first inactive, non-null entry; if every entry is active it logs, instantiates
    /// another and appends it, so the pool grows.
    /// </summary>
    public GameObject GetPooledObject(List<GameObject> lista, GameObject punit)
    {
        for (int i = 0; i < lista.Count; i++)
        {
            if (lista[i] != null)
            {
                if (!lista[i].activeInHierarchy)
                {
                    return lista[i];
                }
            }
        }
        Debug.Log("Add more " + punit.name + " projectiles to pool");
        GameObject obj = (GameObject)Instantiate(punit);
        lista.Add(obj);
        return obj;
    }

    /// <summary>
    /// Called through SendMessage; each call removes one health point and updates the indicator.
    /// </summary>
    void dmg()
    {
        health--;
        if (cunit != null)
            cunit.SendMessage("SetHp", health);
        if (health <= 0)
        {
            // Adds the reciprocal of ApplicationModel.vaikeustasojako to the score; a value of 2
            // gives 0.5 per kill.
            ApplicationModel.scr += 1f / ApplicationModel.vaikeustasojako;
            DestroyToPool();
        }
        else
        {
            // A hit that doesn't kill knocks the enemy back and stuns it.
            PushBack(dmgPush);
        }
    }

    /// <summary>
    /// Only invulnerable enemies disappear after dealing damage.
    /// </summary>
    void DidDMG()
    {
        if (invulnerable)
            DestroyToPool();
    }

    /// <summary>
    /// Knocks the enemy up and to the right with the given force and stuns it for 1.4 s; a force of
    /// 0 or below does nothing.
    /// </summary>
    public void PushBack(int force)
    {
        if (force > 0)
        {
            rb2d.velocity = Vector3.zero; rb2d.angularVelocity = 0;
            rb2d.AddForce(new Vector2(1, 1) * force);
            StunFor(1.4f);
        }
    }

    private void DestroyToPool()
    {
        // Deactivating stops every coroutine, including StunForTimer, which is why stun is cleared
        // by hand below.
        gameObject.SetActive(false);
        health = maxHealth;
        // isActive is set back to true so the next reuse can give its reward again.
        if (GetComponent<CashReward>())
            GetComponent<CashReward>().isActive = true;

        stun = false;
        if (cunit != null)
            cunit.SetActive(false);
    }

    public void StunFor(float seconds)
    {
        // StartCoroutine can't run on an inactive object, so in that case stun stays set until
        // DestroyToPool clears it.
        stun = true;
        if (gameObject.activeInHierarchy)
            StartCoroutine(StunForTimer(seconds));
    }
    IEnumerator StunForTimer(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        stun = false;
    }

    void OnCollisionEnter2D(Collision2D other)
    {
        if (other.gameObject == enemyKillCollider)
        {
            if (boss)
            {
                // Moves a boss 23 units right so it walks across again instead of being removed.
                transform.position = new Vector3(transform.position.x + 23, transform.position.y, transform.position.z);
            }
            else
            {
                // The reward is switched off before deactivation, so escaping enemies don't pay;
                // DestroyToPool switches it back on.
                if (GetComponent<CashReward>())
                    GetComponent<CashReward>().isActive = false;
                DestroyToPool();
            }
           
        }
        else if (other.gameObject.tag == "User")
        {
            PushBack(hitPush);
        }
        else if (other.gameObject.tag == "UserProjectile")
        {
            // The player projectile goes back to its pool first, then dmg is broadcast to every
            // component on this enemy.
            other.gameObject.GetComponent<EnemyProjectile>().DestroyProj();
            SendMessage("dmg");
        }
    }
}
