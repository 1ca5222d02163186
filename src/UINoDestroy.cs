/*
 * Keeps one overlay object alive across scene loads and sends all online game-service work through
 * Unity's Social API, with Play Games behind it. Awake claims the single static GameUI instance,
 * hides it, activates Play Games, tries to sign in and then loads the menu scene. The settings
 * screen calls signIn, signOut and checkStatusSettings, which switch the same three buttons and a
 * name label. GetLBData first posts the average rank through postTopRating, then starts two
 * separate score loads whose callbacks fill a LeaderboardRankParsing view. Score posts and
 * achievement calls ignore their results.
 */
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SocialPlatforms;
using UnityEngine.SceneManagement;

public class UINoDestroy : MonoBehaviour
{
    /// <summary>
    /// Every scene reaches the overlay through this instance. The first Awake sets it, and it stays
    /// set because its object is marked to survive scene loads.
    /// </summary>
    public static UINoDestroy GameUI;
    public GameObject blackScreen;
    public GameObject deadText;
    public GameObject stuckBar;
    public GameObject travelPanel;
    public GameObject hearts;
    public GameObject score;

    public GameObject travelingToText;
    public GameObject travelLocationText;
    public GameObject yesRetire;
    /// <summary>
    /// The two travel texts' anchored positions are captured in Awake so that rearrangeText can put
    /// the texts back after they have been moved.
    /// </summary>
    private Vector3 travelingToTextStart;
    private Vector3 travelLocationTextStart;
    public GameObject pauseButton;
    public GameObject pausedScreen;

    private void Awake()
    {
        // The first instance becomes GameUI and survives scene loads. Any later copy, such as one
        // placed in a scene that is loaded again, destroys its own object, so only one overlay
        // exists.
        if (GameUI == null)
        {
            DontDestroyOnLoad(gameObject);
            GameUI = this;
        }
        else if (GameUI != this)
        {
            Destroy(gameObject);
            return;
        }
        travelingToTextStart = travelingToText.GetComponent<RectTransform>().anchoredPosition3D;
        travelLocationTextStart = travelLocationText.GetComponent<RectTransform>().anchoredPosition3D;

        // The overlay starts hidden and stays off until some caller activates GameUI again.
        GameUI.gameObject.SetActive(false);

        // Play Games must be initialized and activated before any Social call, because Activate
        // makes it the Social.Active platform that signOut casts to.
        PlayGamesClientConfiguration conf = new PlayGamesClientConfiguration.Builder().Build();
        PlayGamesPlatform.InitializeInstance(conf);
        PlayGamesPlatform.Activate();

        // Both branches end in the menu scene. A failed sign-in still loads it, so the game starts
        // without an account.
        if (Social.localUser.authenticated)
        {
            SceneManager.LoadScene("menu");
        }
        else
        {
            Social.localUser.Authenticate((bool success) =>
            {
                SceneManager.LoadScene("menu");
            });
        }
    }

    public void retire()
    {
        // An object named GroundCollider that carries SwitchScene must exist in the current scene.
        // If it doesn't, Find returns null and the next line throws.
        GameObject ground = GameObject.Find("GroundCollider");
        ground.GetComponent<SwitchScene>().DeadToMenu(0f);
    }

    public void rearrangeText()
    {
        travelingToText.GetComponent<RectTransform>().anchoredPosition3D = travelingToTextStart;
        travelLocationText.GetComponent<RectTransform>().anchoredPosition3D = travelLocationTextStart;
    }

    public void signIn(GameObject inbuttoni, GameObject outbuttoni, GameObject achbuttoni, Text txt)
    {
        // The sign-in button is hidden at once so it can't be pressed twice while the request is
        // pending. The callback shows it again only on failure.
        inbuttoni.SetActive(false);
        txt.text = "...";
        Social.localUser.Authenticate((bool success) =>
        {
            if (success)
            {
                txt.text = Social.localUser.userName;
                outbuttoni.SetActive(true);
                achbuttoni.SetActive(true);
            }
            else
            {
                txt.text = "Not signed in";
                inbuttoni.SetActive(true);
            }
        });
    }
    /// <summary>
    /// Unlike signIn, this runs synchronously: the buttons and label go straight to the signed-out
    /// state that checkStatusSettings shows. The cast needs Awake to have activated Play Games.
    /// </summary>
    public void signOut(GameObject inbuttoni, GameObject outbuttoni, GameObject achbuttoni, Text txt)
    {
        outbuttoni.SetActive(false);
        achbuttoni.SetActive(false);
        ((PlayGamesPlatform)Social.Active).SignOut();
        txt.text = "Not signed in";
        inbuttoni.SetActive(true);
    }

    /// <summary>
    /// A type of 1 loads the best-run board and any other value loads the best-rank board. A region
    /// scrollbar value of exactly 1 switches from the public collection to the social one. The
    /// close button stays hidden until the top-five callback runs, and every branch of that
    /// callback shows it again.
    /// </summary>
    public void GetLBData(Text title, LeaderboardRankParsing parser, int type, Scrollbar region, GameObject closeBtn)
    {
        parser.clearTheBoard();
        closeBtn.SetActive(false);
        parser.topthings.SetActive(false);
        postTopRating();
        LeaderboardCollection collection = LeaderboardCollection.Public;

        if (region.value == 1)
        {
            collection = LeaderboardCollection.Social;
        }

        string id = GPGSIds.leaderboard_best_rank;

        if (type == 1)
        {
            id = GPGSIds.leaderboard_best_run;
            title.text = "Best Run";
        }
        else
        {
            title.text = "Best Rank";
        }

        // A player-centred load of one row fills the separate "You" line. It is filled only when
        // the player ranks below fifth: rank 12 gives "12.", the score and "You". At rank 3 the
        // player is already in the top five, so three empty strings are passed, which clear the
        // line.
        PlayGamesPlatform.Instance.LoadScores(id, LeaderboardStart.PlayerCentered, 1, collection, LeaderboardTimeSpan.AllTime, (LeaderboardScoreData data) =>
        {
            string[] rankTexts = new string[] { string.Empty, string.Empty, string.Empty };

            if (data.Valid && data != null && data.PlayerScore.rank > 5)
            {
                rankTexts[0] = data.PlayerScore.rank + ".";
                rankTexts[1] = data.PlayerScore.formattedValue;
                rankTexts[2] = "You";
            }
            parser.yourDataParse(rankTexts);
        });

        // This request runs separately from the one above, and the two callbacks may arrive in
        // either order.
        PlayGamesPlatform.Instance.LoadScores(id, LeaderboardStart.TopScores, 5, collection, LeaderboardTimeSpan.AllTime, (LeaderboardScoreData data) =>
        {
            int mones = 0;
            if (data.Valid)
            {
                // Score entries carry only user IDs, so all names are resolved in one LoadUsers
                // call before the board is drawn.
                List<string> userIDs = new List<string>();
                foreach (IScore score in data.Scores)
                {
                    userIDs.Add(score.userID);
                }
                if (userIDs.Count != 0)
                {
                    Social.LoadUsers(userIDs.ToArray(), (users) =>
                    {
                        // Each score takes three slots (rank, value, name), so five scores need
                        // 15. For example, the leader fills [0] with "1.", [1] with its formatted
                        // score and [2] with its name. Slots that stay null are blanked by
                        // dataParse.
                        string[] rankTexts = new string[15];
                        foreach (IScore score in data.Scores)
                        {
                            IUserProfile user = FindUser(users, score.userID);
                            rankTexts[mones] = score.rank + ".";
                            mones++;
                            rankTexts[mones] = score.formattedValue + "";
                            mones++;
                            rankTexts[mones] = user != null ? user.userName : "Anonymous";
                            mones++;
                        }
                        closeBtn.SetActive(true);
                        region.gameObject.SetActive(true);
                        region.interactable = true;
                        parser.dataParse(rankTexts);
                    });
                }
                else
                {
                    closeBtn.SetActive(true);
                    region.gameObject.SetActive(true);
                    region.interactable = true;
                    // A valid board with no scores passes null, which dataParse shows as its
                    // no-data message.
                    parser.dataParse(null);
                }
            }
            else
            {
                // An invalid response shows the connection error, and only the close button is
                // shown again.
                parser.noConnection();
                closeBtn.SetActive(true);
            }
        });
    }
    /// <summary>
    /// Searches the profiles one by one and returns null when no ID matches; the caller then shows
    /// "Anonymous".
    /// </summary>
    private IUserProfile FindUser(IUserProfile[] users, string userid)
    {
        foreach (IUserProfile user in users)
        {
            if (user.id == userid)
            {
                return user;
            }
        }
        return null;
    }

    public void showAc()
    {
        if (Social.localUser.authenticated)
        {
            Social.ShowAchievementsUI();
        }
    }

    public string GetUserID()
    {
        return Social.localUser.id;
    }

    public bool UserIsLoggedIn()
    {
            if (Social.localUser.authenticated)
            {
                return true;
            }
            return false;
    }

    /// <summary>
    /// Sets the buttons and label from the current sign-in state without any network call. The two
    /// outcomes match the end states of signIn and signOut.
    /// </summary>
    public void checkStatusSettings(GameObject inbuttoni, GameObject outbuttoni, GameObject achbuttoni, Text txt)
    {
        if (Social.localUser.authenticated)
        {
            txt.text = Social.localUser.userName;
            inbuttoni.SetActive(false);
            outbuttoni.SetActive(true);
            achbuttoni.SetActive(true);
        }
        else
        {
            txt.text = "Not signed in";
            outbuttoni.SetActive(false);
            achbuttoni.SetActive(false);
            inbuttoni.SetActive(true);
        }
    }

    /// <summary>
    /// Posts the integer average of the three stored scores, and only once score3 is positive. For
    /// example, 10, 20 and 31 sum to 61, and 61 / 3 truncates to 20.
    /// </summary>
    public void postTopRating()
    {
        int score1 = DataControl.control.score1;
        int score2 = DataControl.control.score2;
        int score3 = DataControl.control.score3;
        if (score3 > 0)
        {
            int rating = Mathf.RoundToInt(score1 + score2 + score3) / 3;

            // hssended ties the rank board to one account. While it is empty, the current ID is
            // stored and saved before posting; after that, only the same account posts.
            if (DataControl.control.hssended.Length < 1 || DataControl.control.hssended.Equals(Social.localUser.id))
            {
                DataControl.control.hssended = Social.localUser.id;
                DataControl.control.Save();
                Social.ReportScore(rating, GPGSIds.leaderboard_best_rank, (bool success) =>
                {
                });
            }
        }
    }
    public void postRun(int score)
    {
        Social.ReportScore(score, GPGSIds.leaderboard_best_run, (bool success) =>
        {
        });
    }
    public void unlockAchie(string achie)
    {
        // A progress value of 100.0 marks the achievement as fully complete in the Social API.
        Social.ReportProgress(achie, 100.0, (bool success) =>
        {
        });
    }
    public void upAchie(string achie, int steps)
    {
        // Adds steps to an incremental achievement instead of completing it outright.
        PlayGamesPlatform.Instance.IncrementAchievement(achie, steps, (bool success) =>
        {
        });
    }
}
