/*
 * Keeps one persistent DataControl that holds player progress and settings, and stores them in
 * save.dat under the persistent data path with BinaryFormatter via the PlayerData snapshot. Awake
 * keeps the first instance across scene loads and destroys later copies. It then loads the save
 * and applies the saved music volume to the two AudioSources on backgroundMusic. Load either reads
 * the file, letting only PlayerData through PlayerDataBinder, or, when no file exists, sets
 * starting values and writes them out at once. Save copies every field into PlayerData and writes
 * the file.
 */
using UnityEngine;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

public class DataControl : MonoBehaviour {

	public static DataControl control;
	public int coin, token;
	public int skinbox;
	public string skin, skins;
	public string wpnskin, wpnskins;
	public string shdskin, shdskins;
	public string pets, glows;
	public string pet, glow;
	public int score1;
	public int score2;
	public int score3;
	public int adIn;
	public float zoomLevel;
	public float musicVol, effectVol;
	public string hssended;
	public string version;

	public GameObject backgroundMusic;
	AudioSource menuMusic, combatMusic;
	
	void Awake () {
		// The first instance becomes control, and Load runs before the volumes are set so the
		// saved musicVol is what gets applied.
		if (control == null) {
			DontDestroyOnLoad(gameObject);
			control = this; 
			Load();
			// Expects at least two AudioSources on backgroundMusic: the first plays menu music,
			// the second combat music.
			AudioSource[] musics = backgroundMusic.GetComponents<AudioSource>();
			menuMusic = musics[0];
			combatMusic = musics[1];
			menuMusic.volume = control.musicVol;
			combatMusic.volume = control.musicVol;
		}
		else if ( control != this ){
			Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Passing 1 selects menu music and any other value selects combat music, with only one source
	/// enabled at a time.
	/// </summary>
	public void changeMusic(int menu){
		if(menu==1){
			combatMusic.enabled=false;
			menuMusic.enabled=true;
		}
		else{
			menuMusic.enabled=false;
			combatMusic.enabled=true;
		}
	}
	//Save or Load game go here
	public void Save() {
		BinaryFormatter bf = new BinaryFormatter();
		FileStream file = File.Open(Application.persistentDataPath + "/save.dat", FileMode.OpenOrCreate);
		
		// Copies each public field into a serializable snapshot; a field added here must also be
		// added to PlayerData and to both branches of Load.
		PlayerData data = new PlayerData();
		data.coin = coin;
		data.token = token;
		data.skinbox = skinbox;
		data.skin = skin;
		data.skins = skins;
		data.wpnskin = wpnskin;
		data.wpnskins = wpnskins;
		data.shdskin = shdskin;
		data.shdskins = shdskins;
		data.pets = pets;
		data.glows = glows;
		data.pet = pet;
		data.glow = glow;
		data.score1 = score1;
		data.score2 = score2;
		data.score3 = score3;
		data.adIn = adIn;
		data.zoomLevel = zoomLevel;
		data.musicVol = musicVol;
		data.effectVol = effectVol;
		data.hssended = hssended;
		data.version = version;

		bf.Serialize(file, data);
		file.Close();
	}
	
	public void Load() {
		if (File.Exists(Application.persistentDataPath + "/save.dat")) {
			BinaryFormatter bf = new BinaryFormatter();
			// With this binder, any type other than PlayerData in the stream throws
			// SerializationException.
			bf.Binder = new PlayerDataBinder();
			FileStream file = File.Open(Application.persistentDataPath + "/save.dat", FileMode.Open, FileAccess.Read);
			PlayerData data;
			// The finally block closes the file even when Deserialize throws, and the exception
			// still propagates to the caller.
			try {
				data = (PlayerData)bf.Deserialize(file);
			} finally {
				file.Close();
			}
			if(data == null){
 				Debug.Log("shiii");
 			}
			
			coin = data.coin;
			token = data.token;
			skinbox = data.skinbox;
			skin = data.skin;
			skins = data.skins;
			wpnskin = data.wpnskin;
			wpnskins = data.wpnskins;
			shdskin = data.shdskin;
			shdskins = data.shdskins;
			pets = data.pets;
			glows = data.glows;
			pet = data.pet;
			glow = data.glow;
			score1 = data.score1;
			score2 = data.score2;
			score3 = data.score3;
			adIn = data.adIn;
			hssended = data.hssended;
			version = data.version;
			zoomLevel = data.zoomLevel;
			musicVol = data.musicVol;
			effectVol = data.effectVol;
		} else { //This here if "No file" IE new game

			// New game: defaults are set and written at once, so the next launch takes the load
			// branch.
			BinaryFormatter bf = new BinaryFormatter();
			FileStream file = File.Create(Application.persistentDataPath + "/save.dat");
			
			PlayerData data = new PlayerData();
			coin = 0;
			token = 0;
			skinbox = 1;
			skin = "monk_2";
			// Owned-item lists hold names wrapped in dots, as ".monk_2." for the equipped monk_2.
			skins = ".monk_2.";
			wpnskin = "sword";
			wpnskins = ".sword.";
			shdskin = "oakshield";
			shdskins = "";
			pet = "";
			glow = "";
			pets = "";
			glows = "";
			score1 = 0;
			score2 = 0;
			score3 = 0;
			adIn = -4;
			zoomLevel = 0;
			musicVol = 0.5f;
			effectVol = 1f;
			hssended="";
			version = "version1";

			data.coin = coin;
			data.token = token;
			data.skinbox = skinbox;
			data.skin = skin;
			data.skins = skins;
			data.wpnskin = wpnskin;
			data.wpnskins = wpnskins;
			data.shdskin = shdskin;
			data.shdskins = shdskins;
			data.pets = pets;
			data.glows = glows;
			data.pet = pet;
			data.glow = glow;
			data.score1 = score1;
			data.score2 = score2;
			data.score3 = score3;
			data.adIn = adIn;
			data.zoomLevel = zoomLevel;
			data.musicVol = musicVol;
			data.effectVol = effectVol;
			data.hssended = hssended;
			data.version = version;

			bf.Serialize(file, data);
			file.Close();
		}
	}
}

/// <summary>
/// A field-for-field copy of DataControl's saved state, marked Serializable so BinaryFormatter can
/// write it.
/// </summary>
[System.Serializable]
class PlayerData {
	public int coin;
	public int token;
	public int skinbox;
	public string skin;
	public string skins;
	public string wpnskin;
	public string wpnskins;
	public string shdskin;
	public string shdskins;
	public string pets;
	public string glows;
	public string pet;
	public string glow;
	public int score1;
	public int score2;
	public int score3;
	public int adIn;
	public float zoomLevel;
	public float musicVol;
	public float effectVol;
	public string hssended;
	public string version;
}

/// <summary>
/// Limits deserialization to PlayerData by matching the full type name only, ignoring assemblyName,
/// and throws on anything else.
/// </summary>
class PlayerDataBinder : SerializationBinder {
	public override System.Type BindToType(string assemblyName, string typeName) {
		if (typeName == typeof(PlayerData).FullName) {
			return typeof(PlayerData);
		}
		throw new SerializationException("Unexpected type in save file: " + typeName);
	}
}
