/*
 * Plays a rewarded video ad when the button is pressed and gives the reward through menuObject
 * only when the ad plays to the end.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

[RequireComponent(typeof(Button))]
public class UnityAdsButton : MonoBehaviour
{
    private Button m_Button;
    public string placementId = "rewardedVideo";
    public GMMenu menuObject;
    private bool playin;

    private void Start()
    {
        m_Button = GetComponent<Button>();
        if (m_Button)
        {
            m_Button.onClick.AddListener(ShowAd);
        }
    }
    private void Update()
    {
        if (m_Button)
        {
            // Checked every frame, so the button can be clicked only while the placement has an ad
            // ready.
            m_Button.interactable = Advertisement.IsReady(placementId);
        }
    }

    private void ShowAd()
    {
        // playin blocks a second Show until the result callback arrives, and the callback clears
        // it for every outcome.
        if (!playin)
        {
            playin = true;
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult;
            Advertisement.Show(placementId, options);
        }
    }
    private void HandleShowResult(ShowResult result)
    {
        // Skipped and failed views are only logged and give no reward.
        if (result == ShowResult.Finished)
        {
            Debug.Log("Video completed - Offer a reward to the player");
            menuObject.RewardBox();
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");

        }
        else if (result == ShowResult.Failed)
        {
            Debug.LogError("Video failed to show");
        }
        playin = false;
    }
}
