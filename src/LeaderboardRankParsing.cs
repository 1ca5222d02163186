/*
 * Draws leaderboard rows into fixed Text slots and uses the Text on its own object for status
 * messages. GetLBData clears the view, fills the top-five slots through dataParse and fills the
 * player's row through yourDataParse.
 */
using UnityEngine.UI;
using UnityEngine;

public class LeaderboardRankParsing : MonoBehaviour {

    public GameObject topthings;

    public Text[] field = new Text[15];

    public Text[] yourstats = new Text[3];
    
    /// <summary>
    /// Copies the entries into field in order and writes null entries as empty text. Null or empty
    /// input shows "No data found" instead.
    /// </summary>
    public void dataParse(string[] rankers)
    {
        int indexor = 0;
        GetComponent<Text>().text = string.Empty;
        if (rankers != null && rankers.Length > 0)
        {
            foreach (string ranker in rankers)
            {
                if (ranker == null)
                {
                    field[indexor].text = string.Empty;
                }
                else
                {
                    field[indexor].text = ranker;
                }
                indexor++;
            }
        }
        else
        {
            GetComponent<Text>().text = "No data found";
        }
    }
    /// <summary>
    /// Shows topthings and clears the status text whatever was passed. GetLBData always passes
    /// three strings.
    /// </summary>
    public void yourDataParse(string[] datastats)
    {
        int indexor = 0;
        if (datastats.Length > 0)
        {
            foreach (string stat in datastats)
            {
                yourstats[indexor].text = stat;
                indexor++;
            }
        }
        topthings.SetActive(true);
        GetComponent<Text>().text = string.Empty;
    }
    public void clearTheBoard()
    {
        for(int x = 0; x < field.Length; x++)
        {
            field[x].text = string.Empty;
        }
        yourstats[0].text = string.Empty;
        yourstats[1].text = string.Empty;
        yourstats[2].text = string.Empty;
    }

    public void noConnection()
    {
        GetComponent<Text>().text = "CONNECTION ERROR";
    }
}
