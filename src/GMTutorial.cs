/*
 * Spawns the player at the object named "PlayerSpawn" and then, from a looping coroutine, spawns a
 * unit near the object named "EnemySpawn". When the unit is a boss, it is flagged on its EnemyAI
 * and given a TutorialOnDestroy holding travelPanel, and the loop ends after that one spawn.
 */
using UnityEngine;
using System.Collections;

public class GMTutorial : MonoBehaviour
{
    private GameObject playerSpawn, enemySpawn;
    public GameObject player, travelPanel, bossEnemy;
    public float bossMaxXoffset;
    public float spawnAfterSecond = 30f;
    // Use this for initialization
    void Awake()
    {
        playerSpawn = GameObject.Find("PlayerSpawn");
        enemySpawn = GameObject.Find("EnemySpawn");
        Instantiate(player, playerSpawn.transform.position, playerSpawn.transform.rotation);
        // A percentage of 100 passes every roll, so the boss appears after the first wait if
        // bossEnemy is assigned.
        StartCoroutine(SpawnUnits(bossEnemy, spawnAfterSecond, 100, bossMaxXoffset, true));
    }

    IEnumerator SpawnUnits(GameObject unit, float wait, int percentage, float offset, bool boss)
    {
        while (true)
        { // bosses need wait or aoe resularity for scrolling (GM starttimeoutoffset) to not kill tham all (takes ~4 sec to tutorial start move)
            yield return new WaitForSeconds(wait);

            Vector3 calcPos = new Vector3(Random.Range(0f, offset), 0, 0);

            // Random.Range(1, 101) yields 1 to 100, so a percentage of 25 spawns on 25 of 100
            // rolls; a missing unit skips the spawn but keeps looping.
            if (Random.Range(1, 101) <= percentage && unit)
            {
                GameObject go = Instantiate(unit, enemySpawn.transform.position + calcPos, enemySpawn.transform.rotation);
                if (boss)
                {
                    go.GetComponent<EnemyAI>().boss = true;
                    go.AddComponent<TutorialOnDestroy>();
                    go.GetComponent<TutorialOnDestroy>().travelPanel = travelPanel;
                    go.transform.position = go.transform.position + new Vector3(0f, 0f, -0.005f); // spawnaa edestä
                    break;
                }
            }
        }
    }
}
