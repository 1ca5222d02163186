using UnityEngine;

public class TutorialOnDestroy : MonoBehaviour
{
    private GameObject groundCollider, player;
    public GameObject travelPanel;
    void Start()
    {
        player = GameObject.FindWithTag("User");
        groundCollider = GameObject.Find("GroundCollider");
    }
    private void OnDisable()
    {
        if (player)
        {
            groundCollider.GetComponent<GMTutorial>().StopAllCoroutines();     // bosses need wait or aoe resularity for scrolling (GM starttimeoutoffset) to not kill tham all (takes ~4 sec to tutorial start move)
            ApplicationModel.scr = 0f;
            travelPanel.SetActive(true);
        }
    }
}
