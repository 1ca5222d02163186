/*
 * Speeds the enemy up on every hit by a fixed step of two-thirds of its starting speed; a start of
 * 3 becomes 5, then 7.
 */
using UnityEngine;

public class GetmsOndmg : MonoBehaviour
{
    private EnemyAI enemyAI;
    private float baseSpeed;
    private void Awake()
    {
        enemyAI = gameObject.GetComponent<EnemyAI>();
        baseSpeed = enemyAI.moveSpeed / 1.5f;
    }

    void dmg()
    {
        enemyAI.moveSpeed += baseSpeed;
    }
}
