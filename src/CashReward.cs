/*
 * Pays out a random coin drop through the Cash component when this object is disabled, unless it
 * is flagged inactive, the "User" tagged object is gone, or the application is quitting.
 */
using UnityEngine;

public class CashReward : MonoBehaviour {
	private GameObject moneytxt;
	private GameObject player;
	private Cash cash;
	public bool isActive=true;
	public int minDrop=1;
	public int maxDrop=1; //random between this values inclusive.
	private bool quitting;
	void Start () {
		player = GameObject.FindWithTag("User");
		moneytxt = GameObject.Find("GameUI/Money/MoneyText");
		cash = moneytxt.GetComponent<Cash>();
	}
	
	void OnApplicationQuit() {
		quitting = true;
	}
	
	void OnDisable() {
		if (player && isActive && !quitting) {
			// Integer Random.Range excludes its upper bound, so the +1 makes maxDrop itself
			// reachable.
			cash.AddCoin(Random.Range(minDrop, maxDrop+1));
		}
	}
}
