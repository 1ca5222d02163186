/*
 * Each time the object is enabled, its Text shows the active scene's name after
 * ApplicationModel.paikkojamentylapi and a dot, so 3 in a scene named Forest gives "3. Forest";
 * the Treasure room shows its name only.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class SetToCleared : MonoBehaviour
{
    private void OnEnable()
    {
        if (SceneManager.GetActiveScene().name != "Treasure room")
        {
            gameObject.GetComponent<Text>().text = ApplicationModel.paikkojamentylapi + ". " + SceneManager.GetActiveScene().name;
        }
        else
        {
            gameObject.GetComponent<Text>().text = SceneManager.GetActiveScene().name;
        }
    }
}
