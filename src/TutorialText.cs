/*
 * Drives the tutorial prompts. The startBlur coroutine fades out the current text and then shows
 * the next of five messages. At three of those messages it freezes time and sets need to the
 * action expected. Update maps each new touch to Jump, Attack or Shield. Each of those acts only
 * if need matches, then clears need and restores time. The player is cached by object name and
 * stunned on start.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TutorialText : MonoBehaviour {

    private Text txt;
    /// <summary>
    /// The five messages are shown in order through num, and startBlur stops once num reaches
    /// msg.Length.
    /// </summary>
    private string[] msg = new string[5];
    private Color color;
    private bool blur;
    private int num;
    public GameObject ls, rs, canvas;
    private Player pl;
    private PlayerWeapon wpn;
    private PlayerShield shd;
    /// <summary>
    /// Holds the awaited action: 0 for none, 1 for jump, 2 for attack, 3 for shield.
    /// </summary>
    private int need;
    private GameObject huutari;
    private int goodId;
    public float acVolume;

    // Use this for initialization
    void Start ()
    {
        pl = GameObject.Find("Monk").GetComponent<Player>();
        wpn = GameObject.Find("weapon").GetComponent<PlayerWeapon>();
        shd = GameObject.Find("shield").GetComponent<PlayerShield>();
        pl.stunned = true; // right joystick disable
        
        txt = gameObject.GetComponent<Text>();
        color = txt.color;
        msg[0] = "Something is coming !";
        msg[1] = "Tap on the left side of the ground to jump.";
        msg[2] = "Enemy approaching !";
        msg[3] = "Tap on the upper left side to block with the shield.";
        msg[4] = "Tap on the right side to attack.";
        StartCoroutine(startBlur(3f));
        rs.GetComponent<RectTransform>().anchoredPosition = new Vector3(-5f, canvas.GetComponent<RectTransform>().rect.height / 4);
        huutari = GameObject.Find("InvulnerableIndicator(Clone)");
        acVolume = ApplicationModel.effectVolume;
        goodId = AudioCenter.loadSound("open.ogg");

    }
	
	// Update is called once per frame
	void Update ()
    {
        if (blur)
        {
            // At 0.9 per second over the 1.55 s fade, alpha falls from 1 to below zero, hiding the
            // text before the message changes.
            color.a = color.a - 0.9f * Time.deltaTime;
            gameObject.GetComponent<Text>().color = color;
        }
        if (Input.touchCount > 0)
        {
            foreach (Touch t in Input.touches)
            {
                switch (t.phase)
                {
                    case TouchPhase.Began:
                        // Checks run in priority order: the right half attacks, the bottom quarter
                        // jumps, and the rest shields unless the touch is in the top-left corner
                        // (x at most width/12 and y at least 90% of height).
                        if (t.position.x > Screen.width / 2)
                        {
                            Attack();
                        }
                        else if(t.position.y < Screen.height / 4)
                        {
                            Jump();
                        }
                        else if (t.position.x > Screen.width / 12 ||
                            t.position.y < Screen.height - (Screen.height / 10))
                        {
                            Shield();
                        }
                        break;
                    case TouchPhase.Ended:

                        break;
                    case TouchPhase.Moved:

                        break;
                }
            }
        }
    }

    private void Jump()
    {
        // Taps made while no jump prompt is active do nothing, because need is 1 only while the
        // jump prompt is showing.
        if(need == 1) {
            need = 0;
            pl.Jump();
            Time.timeScale = 1f;
            ls.SetActive(false);
            rs.SetActive(false);
            huutari.SetActive(true);
            txt.text = "Good !";
            AudioCenter.playSound(goodId, acVolume);
        }
    }
    private void Attack()
    {
        if(need == 2)
        {
            need = 0;
            wpn.Swing();
            Time.timeScale = 1f;
            ls.SetActive(false);
            rs.SetActive(false);
            txt.text = string.Empty;
            AudioCenter.playSound(goodId, acVolume);
        }

    }
    private void Shield()
    {
        if(need == 3)
        {
            need = 0;
            shd.Shield();
            Time.timeScale = 1f;
            ls.SetActive(false);
            rs.SetActive(false);
            txt.text = "Good ! Patience now !";
            AudioCenter.playSound(goodId, acVolume);
        }
    }

    /// <summary>
    /// WaitForSeconds uses scaled time, so while a prompt holds Time.timeScale at 0 the next wait
    /// stalls until the matching tap sets it back to 1.
    /// </summary>
    IEnumerator startBlur(float after)
    {
        while (true)
        {
            yield return new WaitForSeconds(after);
            blur = true;
            yield return new WaitForSeconds(1.55f);
            blur = false;
            txt.text = msg[num];
            if(num == 1) {
                ls.SetActive(true);
                rs.SetActive(true);
                huutari.SetActive(false);
                Time.timeScale = 0f;
                need = 1;
            }
            else if(num == 3) {
                ls.SetActive(true);
                rs.SetActive(true);
                Time.timeScale = 0f;
                need = 3;
            }
            else if (num == 4) {
                // The attack prompt waits a further 0.9 s before freezing time.
                yield return new WaitForSeconds(0.9f);
                ls.SetActive(true);
                rs.SetActive(true);
                Time.timeScale = 0f;
                need = 2;
            }
            // Alpha returns to 1 so each new message is fully visible until the next fade.
            color.a = 1f;
            gameObject.GetComponent<Text>().color = color;
            num += 1;
            if(num == msg.Length) { break; }
        }
    }
		
}
