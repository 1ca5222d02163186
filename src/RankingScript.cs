/*
 * Shows up to three saved scores, each with a tier badge, plus an overall tier from their average.
 * Start reads score1 to score3 from the shared DataControl.control instance. For each positive
 * score, it loads a sprite from Resources at "ranks/<tier>" and writes the number into the
 * matching text. getRankString supplies the lowercase tier name for every sprite path.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;


public class RankingScript : MonoBehaviour
{

    /// <summary>
    /// Slots are paired by number with score1 to score3; each object needs a Text or Image
    /// component.
    /// </summary>
    public GameObject scoretxt1;
    public GameObject scoretxt2;
    public GameObject scoretxt3;
    public GameObject rank1;
    public GameObject rank2;
    public GameObject rank3;
    /// <summary>
    /// These four objects form the overall-rating panel, which is filled only when the third score
    /// is positive.
    /// </summary>
    public GameObject rankbg;
    public GameObject ranktxt;
    public GameObject rankname;
    public GameObject rankicon;



    // Use this for initialization
    void Start ()
    {

        int pisteet = DataControl.control.score1;
        int pisteet2 = DataControl.control.score2;
        int pisteet3 = DataControl.control.score3;

        // Scores of zero or less leave that slot's sprite and text as set in the scene.
        if (pisteet > 0)
        {
            rank1.GetComponent<Image>().sprite = (Sprite)Resources.Load("ranks/" + getRankString(pisteet), typeof(Sprite));
            scoretxt1.GetComponent<Text>().text = pisteet.ToString();
        }

        if (pisteet2 > 0)
        {
            rank2.GetComponent<Image>().sprite = (Sprite)Resources.Load("ranks/" + getRankString(pisteet2), typeof(Sprite));
            scoretxt2.GetComponent<Text>().text = pisteet2.ToString();
        }

        if (pisteet3 > 0)
        {
            rank3.GetComponent<Image>().sprite = (Sprite)Resources.Load("ranks/" + getRankString(pisteet3), typeof(Sprite));
            scoretxt3.GetComponent<Text>().text = pisteet3.ToString();
        }

        if (pisteet3 > 0)
        {
            // The sum becomes a float and rounds back unchanged, so the division by 3 is integer
            // and truncates: 100+200+250=550 gives 183, which is Silver.
            int ratingAve = Mathf.RoundToInt(pisteet + pisteet2 + pisteet3) / 3;

            ranktxt.GetComponent<Text>().text = ratingAve.ToString();
            rankicon.GetComponent<Image>().sprite = (Sprite)Resources.Load("ranks/" + getRankString(ratingAve), typeof(Sprite));

            // These are the same exclusive thresholds as getRankString, with capitalised names for
            // display and an RGBA background tint.
            if (ratingAve > 600)
            {
                rankname.GetComponent<Text>().text = "Diamond";
                rankbg.GetComponent<Image>().color = new Vector4(0.45f, 0.8f, 1.0f, 0.9f);
            }

            else if (ratingAve > 450)
            {
                rankname.GetComponent<Text>().text = "Platinum";
                rankbg.GetComponent<Image>().color = new Vector4(0.5f, 0.8f, 0.8f, 0.8f);
            }
            else if (ratingAve > 300)
            {
                rankname.GetComponent<Text>().text = "Gold";
                rankbg.GetComponent<Image>().color = new Vector4(0.93f, 0.93f, 0.1f, 0.9f);
            }
            else if (ratingAve > 150)
            {
                rankname.GetComponent<Text>().text = "Silver";
                rankbg.GetComponent<Image>().color = new Vector4(0.6f, 0.6f, 0.6f, 0.9f);
            }
            else
            {
                rankname.GetComponent<Text>().text = "Bronze";
                rankbg.GetComponent<Image>().color = new Vector4(0.85f, 0.5f, 0.22f, 0.9f);
            }
            
        }


    }

    /// <summary>
    /// Bounds are exclusive: 600 gives "platinum", 151 gives "silver", and zero or negative gives
    /// "bronze".
    /// </summary>
    string getRankString(int pisteet)
    {
        if (pisteet > 600)
            return "diamond";
        else if (pisteet > 450)
            return "platinum";
        else if (pisteet > 300)
            return "gold";
        else if (pisteet > 150)
            return "silver";
        else
            return "bronze";
    }

}
