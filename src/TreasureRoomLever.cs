/*
 * Runs a three-coin slot machine that the player works at a lever. Start stuns the player, hides
 * the pause button and rolls the number of spins. Entering the trigger stops all layer-8 scrolling
 * and slides the camera. After that, a right-half tap or the Q key calls hit, which stops the next
 * coin through hitDelay. The hitted flag lets only one coin run at a time. After the third coin
 * the spin pays out, and the board either resets or eventFinished restores scrolling and the pause
 * button.
 */
using UnityEngine;
using System.Collections;

public class TreasureRoomLever : MonoBehaviour {

    /// <summary>
    /// Only OnTriggerEnter2D sets this, to true, and nothing in this class clears it, so input
    /// stays enabled once the player arrives.
    /// </summary>
    private bool isAtLever;
    /// <summary>
    /// Blocks further hits while a coin's hitDelay is running. It is cleared after coins one and
    /// two and when a new spin starts.
    /// </summary>
    private bool hitted;

    public ParticleSystem hitParticle;
    public GameObject coin1, coin2, coin3;
    public Scrolling signpost;
    private GameObject pausbtn;
    /// <summary>
    /// Selects which coin (1 to 3) the next hit stops. Case 3 does not advance it, and hitDelay
    /// resets it to 1.
    /// </summary>
    private int next = 1;
    private int totalwins;
    private int spins;

    /// <summary>
    /// These four count each symbol landed in the current spin. They are reset only when another
    /// spin remains.
    /// </summary>
    private int kilpia;
    private int kolikoit;
    private int timanttei;
    private int kruunuja;
    private PlayerWeapon plwpn;
    public GameObject twtxt, tw;
    private GameObject moneytxt;
    private Cash cash;

    public TextMesh spinstxt;

    // Use this for initialization
    void Start()
    {
        GameObject.Find("Monk(player)(Clone)/Monk").GetComponent<Player>().stunned = true;
        pausbtn = GameObject.Find("GameUI/PauseButton");
        pausbtn.SetActive(false);
        plwpn = GameObject.Find("Monk(player)(Clone)/weapon").GetComponent<PlayerWeapon>();
        moneytxt = GameObject.Find("GameUI/Money/MoneyText");
        cash = moneytxt.GetComponent<Cash>();
        // The integer maximum is exclusive, so spins is between 1 and 10.
        spins = Random.Range(1, 11);
        spinstxt.text = spins + " spins";
        UINoDestroy.GameUI.unlockAchie("ACHIEVEMENT_ID_TREASURE_ROOM");
    }
    
    // Update is called once per frame
    void Update()
    {
        if(Input.touchCount > 0 && isAtLever)
        {
            foreach (Touch t in Input.touches)
            {
                switch (t.phase)
                {
                    case TouchPhase.Began:
                        // Integer division splits the screen, so only a touch on the right half
                        // pulls the lever.
                        if (t.position.x > Screen.width/2)
                        {
                            hit();
                        }
                        break;
                    case TouchPhase.Ended:

                        break;
                    case TouchPhase.Moved:

                        break;
                }
            }
        }
        if(Input.GetKeyDown(KeyCode.Q) && isAtLever)
        {
            hit();
        }
    }

    private void hit()
    {
        if (!hitted) {
            hitted = true;
            plwpn.Swing();
            hitParticle.Play();
            // A hit with next 1 runs coin1 and sets next to 2, then coin2 sets it to 3, and coin3
            // leaves it at 3.
            switch (next)
            {
                case 1:
                    {
                        next += 1;
                        StartCoroutine(hitDelay(coin1));
                        break;
                    }
                case 2:
                    {
                        next += 1;
                        StartCoroutine(hitDelay(coin2));
                        break;
                    }
                case 3:
                    {
                        StartCoroutine(hitDelay(coin3));
                        break;
                    }
            }
        }
    }

    private IEnumerator hitDelay(GameObject coin)
    {
        
        // Speed drops by 0.05 on each of the 19 steps, from 1 to 0.05 over about 0.95 s, before
        // the Animator is disabled to freeze the coin.
        for(int i = 0; i < 19; i++)
        {
            
            coin.GetComponent<Animator>().speed -= 0.05f;
            yield return new WaitForSeconds(0.05f);
        }
        coin.GetComponent<Animator>().enabled = false;
        yield return new WaitForSeconds(0.08f);
        // The roll is 0 to 19: 10 to 19 (10 in 20) gives oakshield, 4 to 9 (6 in 20) slotcoin, 1
        // to 3 (3 in 20) slotgem, and only 0 slotcrown.
        int roll = Random.Range(0, 20);
        if (roll > 9)
        {
            coin.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("shields/oakshield", typeof(Sprite));
            kilpia++;
        }
        else if(roll > 3)
        {
            coin.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("slotcoin", typeof(Sprite));
            kolikoit++;
        }
        else if (roll > 0)
        {
            coin.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("slotgem", typeof(Sprite));
            timanttei++;
        }
        else
        {
            coin.GetComponent<SpriteRenderer>().sprite = (Sprite)Resources.Load("slotcrown", typeof(Sprite));
            kruunuja++;
        }
        yield return new WaitForSeconds(0.4f);
        // Only the third coin completes a spin, so coins one and two simply free the lever for the
        // next hit.
        if(coin != coin3)
        {
            hitted = false;
        }
        else
        {
            spins -= 1;
            if (spins == 1) { spinstxt.text = spins + " spin"; }
            else { spinstxt.text = spins + " spins"; }
            // Triples are checked first, then crown counts. Two crowns with a shield pay 931, one
            // crown with two coins pays 47, and a mix with no crown and no triple pays nothing.
            if(kilpia == 3)
            {
                addTotalWins(54);
                cash.AddCoin(54);
            }
            else if (kolikoit == 3)
            {
                addTotalWins(250);
                cash.AddCoin(250);
            }
            else if (timanttei == 3)
            {
                addTotalWins(2250);
                cash.AddCoin(2250);
            }
            else if (kruunuja == 3)
            {
                addTotalWins(54000);
                cash.AddCoin(54000);
            }
            // kruunu 1 jokeri
            else if (kruunuja == 2)
            {
                addTotalWins(931);
                cash.AddCoin(931);
            }
            else if(kruunuja == 1)
            {
                addTotalWins(47);
                cash.AddCoin(47);
            }
            yield return new WaitForSeconds(1.4f);
            // With spins left, the counters and next reset, all three animators restart at speed
            // 1, and the lever unlocks after 0.55 s.
            if(spins > 0)
            {
                kilpia = 0;
                kolikoit = 0;
                timanttei = 0;
                kruunuja = 0;
                next = 1;
                yield return new WaitForSeconds(0.55f);
                coin1.GetComponent<Animator>().enabled = true;
                coin1.GetComponent<Animator>().speed = 1f;
                coin2.GetComponent<Animator>().enabled = true;
                coin2.GetComponent<Animator>().speed = 1f;
                coin3.GetComponent<Animator>().enabled = true;
                coin3.GetComponent<Animator>().speed = 1f;
                hitted = false;
            }
            else
            {
                // hitted stays true here, so the lever ignores input after the last spin.
                eventFinished();
            }
        }
    }
    private void addTotalWins(int amount)
    {
        // The first payout reveals the total display. Later payouts only update the number.
        if (totalwins == 0)
        {
            tw.SetActive(true);
            twtxt.SetActive(true);
        }
        totalwins += amount;
        tw.GetComponent<TextMesh>().text = totalwins.ToString();
        // Totals add up across spins, for example 250 then 931 gives 1181, which passes 999 and
        // unlocks the achievement.
        if(totalwins > 999)
        {
            UINoDestroy.GameUI.unlockAchie("ACHIEVEMENT_ID_BIG_WIN");
        }
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // The !isAtLever check lets only the first contact by a "User"-tagged collider start the
        // event.
        if (other.gameObject.tag == "User" && !isAtLever)
        {
            isAtLever = true;
            GetComponent<Scrolling>().scrollSpeed = 0f;
            signpost.scrollSpeed = 0f;

            // Every active object on layer 8 with a Scrolling component is halted along with this
            // lever and the signpost.
            GameObject[] gameObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
            foreach (GameObject go in gameObjects)
            {
                if (go.layer == 8)
                {
                    if (go.GetComponent<Scrolling>())
                    {
                        go.GetComponent<Scrolling>().scrollSpeed = 0f;
                    }
                }
            }

            // This freezes the entering object's Animator. eventFinished re-enables the Animator
            // on the player's Monk child.
            other.GetComponent<Animator>().enabled = false;
            StartCoroutine(LerpObject(Camera.main.transform));
        }
    }

    /// <summary>
    /// Slides the camera 1.1 units right over one second of scaled time. Vector3.Lerp clamps t to
    /// 0..1, so the final frame lands exactly on end.
    /// </summary>
    private IEnumerator LerpObject(Transform cameraaa)
    {
        float currentTime = 0.0f;
        float timeOfTravel = 1f; //time after object reach a target place 

        Vector3 start = cameraaa.position; //lerp start position
        Vector3 end = cameraaa.position + new Vector3(1.1f, 0, 0); //end position

        while (currentTime <= timeOfTravel) //while currentTime is less than timeOfTravel time
        {
			currentTime += Time.deltaTime; //increase currentTime by time since it’s last update

            float normalizedValue = currentTime / timeOfTravel;
            cameraaa.position = Vector3.Lerp(start, end, normalizedValue); //ALWAYS USE TIME.DELTATIME FOR CALCULATIONS
            yield return null; //wait until next frame
        }
    }
    /// <summary>
    /// Resumes all scrolling at 1.2, unfreezes the player animation, sets Time.timeScale to 4 and
    /// shows the pause button again.
    /// </summary>
    private void eventFinished()
    {
        GetComponent<Scrolling>().scrollSpeed = 1.2f;
        signpost.scrollSpeed = 1.2f;

        GameObject[] gameObjects = FindObjectsOfType(typeof(GameObject)) as GameObject[];
        foreach (GameObject go in gameObjects)
        {
            if (go.layer == 8)
            {
                if (go.GetComponent<Scrolling>())
                {
                    go.GetComponent<Scrolling>().scrollSpeed = 1.2f;
                }
            }
        }
        GameObject.Find("Monk(player)(Clone)/Monk").GetComponent<Animator>().enabled = true;

        Time.timeScale = 4f;
        pausbtn.SetActive(true);
    }
}
