/*
 * Drives the player's sword. It follows the object in fTO each frame, plays a swing animation with
 * sound, damages objects tagged AI that it touches mid-swing, and gets stuck for 1.2 seconds when
 * it hits the ground collider. While stuck, swings are refused and the scene's stuck bar is shown,
 * and a coroutine clears that state afterwards. Start has to run before Swing or any collision,
 * because it looks up the animation, the ground collider and the sound ids.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class PlayerWeapon : MonoBehaviour
{
	
	private Animation swordAnim;
	public GameObject fTO;
	public bool weaponStuck = false;
	private GameObject groundCollider;
	public ParticleSystem hitParticle;
	public ParticleSystem stuckParticle;
	private SwitchScene SwitchScene;
	private int hitId;
	private int hitgroundId;
	private int stuckId;
	private int attackId;
	private int deathId;
	public float acVolume;

	// Use this for initialization
	void Start()
	{
		swordAnim = GetComponent<Animation>();
		groundCollider = GameObject.Find("GroundCollider");
		SwitchScene = groundCollider.GetComponent<SwitchScene>();
		acVolume = ApplicationModel.effectVolume;
		hitId = AudioCenter.loadSound("HitSword01.ogg");
    hitgroundId = AudioCenter.loadSound("ArmorHitHeavy03.ogg");
		stuckId = AudioCenter.loadSound("HeavyArmorClatter03.ogg");
    attackId = AudioCenter.loadSound("SwingSmall02.ogg");
    deathId = AudioCenter.loadSound("death.ogg");
	} // start

	// Update is called once per frame
	void Update()
	{
		if (fTO) transform.position = new Vector3(fTO.transform.position.x + 0.56f, fTO.transform.position.y - 0.12f, -0.01f);
	} // update

	public void Swing()
	{
		//if the animation isnt already playing and weapon isnt stuck
		if (!swordAnim.isPlaying && !weaponStuck)
		{
			//play sound and animation
      AudioCenter.playSound(attackId, acVolume);
			swordAnim.Play("swing");
		}
	}

  public void deathSound()
  {
      AudioCenter.playSound(deathId, acVolume);
  }

	/// <summary>
	/// This repeats the hit check on each physics step while overlapping an AI collider. It catches
	/// a swing that starts when a target is already inside the trigger, where OnTriggerEnter2D
	/// would not fire. Stopping the swing ends isPlaying, so a single swing hits only once.
	/// </summary>
	void OnTriggerStay2D(Collider2D other)
	{
		if ((other.gameObject.tag == "AI") && swordAnim.isPlaying)
		{
			swordAnim.Stop("swing");
			hitParticle.Play ();
			transform.eulerAngles = new Vector3 (0f, 0f, 0f);
			other.SendMessage ("dmg");
      AudioCenter.playSound(hitId, acVolume);
		}
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		//if hitting enemy
		if ((other.gameObject.tag == "AI") && swordAnim.isPlaying)
		{
			swordAnim.Stop("swing");
			hitParticle.Play ();
			transform.eulerAngles = new Vector3 (0f, 0f, 0f);
			other.SendMessage ("dmg");
      AudioCenter.playSound(hitId, acVolume);
		}
    //if hitting ground AND weapon is not stuck
		else if ((other.gameObject == groundCollider) && !weaponStuck)
		{
			swordAnim.Stop("swing");
			// The weaponStuck check keeps repeated ground contact from restarting the timer.
			// Within this class, only the coroutine clears the flag again.
			weaponStuck = true;
			SwitchScene.ShowStuckBar ();
      AudioCenter.playSound(hitgroundId, acVolume);
      AudioCenter.playSound(stuckId, acVolume);
			StartCoroutine (UnstuckAfter (1.2f));
			stuckParticle.Play (true);
		}
	}//onTriggerEnter2d

	IEnumerator UnstuckAfter(float after)
	{
		yield return new WaitForSeconds (after);
		SwitchScene.HideStuckBar ();
		transform.eulerAngles = new Vector3 (0f, 0f, 0f);
		weaponStuck = false;
		stuckParticle.Stop (true);
	}//unstuckAfter

} // class
