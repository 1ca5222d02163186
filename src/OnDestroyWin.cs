/*
 * The boss's mark: when the boss leaves play while the player still lives, the place is won.
 */
using UnityEngine;

public class OnDestroyWin : MonoBehaviour
{
    public int score;
    private GameObject groundCollider, player;

    void Start()
    {
        player = GameObject.FindWithTag("User");
        groundCollider = GameObject.Find("GroundCollider");
    }

    private void OnDisable()
    {
        if (player)
        {
            ApplicationModel.scr += score / ApplicationModel.vaikeustasojako;
            ApplicationModel.paikkojamentylapi += 1;
            ApplicationModel.baseDif += ApplicationModel.increment;
            groundCollider.GetComponent<SwitchScene>().WonToClear();
        }
    }
}
