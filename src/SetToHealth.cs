/*
 * Each time the object is enabled, it shows the health of the Player on the object tagged User,
 * which must exist in the scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class SetToHealth : MonoBehaviour
{
    GameObject player;

    void OnEnable () {
        player = GameObject.FindWithTag("User");
        gameObject.GetComponent<Text>().text = player.GetComponent<Player>().health.ToString();
    }
}
