/*
 * On each hit, throws a shrinking number of slimes from the enemy's position: amount on the first
 * hit, one fewer on each later hit, reset when the enemy is reused. Awake prebuilds amount +
 * amount - 1 slimes; with amount 3 that is 5, enough for the first two hits (3 + 2) before the
 * pool has to grow.
 */
using System.Collections.Generic;
using UnityEngine;

public class ThrowUnitsOnDmg : MonoBehaviour
{
    public GameObject slime;
    private int defAmount;
    public int amount = 3;
    private List<GameObject> pool = new List<GameObject>();
    private void Awake()
    {
        defAmount = amount;
        for (var i = 0; i < amount + amount - 1; i++)
        {
            GameObject obj = (GameObject)Instantiate(slime);
            obj.SetActive(false);
            pool.Add(obj);
        }
    }

    void OnEnable()
    {
        amount = defAmount;
    }

    void dmg()
    {
        GameObject obj;
        for (int i = 0; i < amount; i++)
        {
            obj = GetPooledObject();
            obj.transform.position = transform.position;
            obj.SetActive(true);

            // Force x ranges from 80 to 330 and y from 168 to 264, so slimes fly right and up.
            obj.GetComponent<Rigidbody2D>().AddForce(new Vector2(300 + Random.Range(-220f, 30), 240 + Random.Range(-72f, 24f)));
        }
        // Once amount reaches 0 or below, the loop above throws nothing.
        amount--;
    }

    /// <summary>
    /// Returns the first inactive, non-null slime; slimes still active from earlier hits are
    /// skipped, and a new one is instantiated and appended when none is free.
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

        GameObject obj = (GameObject)Instantiate(slime);
        pool.Add(obj);
        return obj;
    }
}
