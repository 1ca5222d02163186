/*
 * Keeps the on-screen coin total and spawns floating "+N" gain labels near the player spawn point.
 * redoPool must run before AddCoin, because it finds the spawn point, refreshes the text and fills
 * a pool of inactive labels sized by difficulty. GetPooledObject hands out an inactive label, or
 * grows the pool when none is free. AddCoin updates ApplicationModel.coins and plays a sound only
 * for gains above four, while AddToken creates a fresh token label each time and saves DataControl
 * at once.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class Cash : MonoBehaviour {
	private List<GameObject> pool = new List<GameObject>();
	private GameObject playerSpawn;
	public GameObject gaintext;
	private Text txt;
	private int lootId;
	// Use this for initialization
	void Awake () {
		txt = gameObject.GetComponent<Text> ();
		lootId = AudioCenter.loadSound ("money.ogg");
	}
	
	public void redoPool() {
		playerSpawn = GameObject.Find("PlayerSpawn");
		txt.text = ApplicationModel.coins.ToString();
		pool.Clear();
		// Pool size is 2 labels, 3 when dif is above 0.5, and 4 when above 0.9; for example, dif
		// 0.7 gives 3.
		int i = 2;
		if (ApplicationModel.dif > 0.9f) {
			i = 4;
		}
		else if (ApplicationModel.dif > 0.5f) {
			i = 3;
		}
		for (int j = 0; j < i; j++) {
			GameObject go = (GameObject)Instantiate(gaintext);
			go.SetActive(false);
			pool.Add(go);
		}
	}
	
	public void AddCoin(int amount) {
		if (amount > 0) {
			GameObject go = GetPooledObject();
			Vector3 pos = new Vector3(Random.Range(1.45f, 2.6f), 1.4f, -2f);
			go.transform.position = playerSpawn.transform.position + pos;
			go.GetComponent<TextMesh>().text = "+" + amount;
			go.SetActive (true);
			ApplicationModel.coins += amount;
			txt.text = ApplicationModel.coins.ToString();
			if (amount > 4) {
				AudioCenter.playSound(lootId, ApplicationModel.effectVolume);
			}
		}
	}
	
	public void AddToken(int amount) {
		if (amount > 0) {
			Vector3 pos = new Vector3(Random.Range(1.45f, 2.6f), 1.4f, -2f);
			GameObject go = (GameObject)Instantiate(Resources.Load("Prefabs/TokenGainText", typeof(GameObject)) as GameObject,
					playerSpawn.transform.position + pos, playerSpawn.transform.rotation);
			go.GetComponent<TextMesh>().text = "+" + amount;
			go.SetActive (true);
			DataControl.control.token += amount;
			DataControl.control.Save ();
			AudioCenter.playSound(lootId, ApplicationModel.effectVolume);
		}
	}
	
	public GameObject GetPooledObject() {
		for (int i = 0; i < pool.Count; i ++) {
			// Skips destroyed entries, and labels that are still showing stay busy until they
			// deactivate themselves.
			if (pool[i] != null && !pool[i].activeInHierarchy) {
				return pool[i];
			}
		}
		GameObject go = (GameObject)Instantiate(gaintext);
		pool.Add(go);
		return go;
	}
}
