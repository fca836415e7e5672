using UnityEngine;




#if UNITY_IOS
using UnityEngine.SocialPlatforms.GameCenter;
#endif
using System.Collections.Generic;

namespace Zalmera {
/// <summary>
/// Handles saving and loading for the project.
/// </summary>


public class SaveManager : MonoBehaviour {

	static public SaveManager Instance;

	string KEY_SAVE = "SAVE";
	public enum SaveKeys {KEY_HEARTS, KEY_FISH }
	Save LocalSaveSlot;

	void Awake () {		
		Instance = this;
		print ("has save " +  PlayerPrefs.HasKey (KEY_SAVE));
		if (PlayerPrefs.HasKey (KEY_SAVE) == false) {
			SaveTheGame ();
			LoadTheGame ();
		} else {
			LoadTheGame ();
		}
	}


	public void SaveTheGame() {
		print ("########## SAVE GAME");
		LocalSaveSlot = new Save ();
		Set(LocalSaveSlot, SaveKeys.KEY_HEARTS, GameManager.Instance.HeartsCounter);
		if (GameManager.Instance.ActiveFishes.Count == 0) {
			Set(LocalSaveSlot, SaveKeys.KEY_FISH, "20|13|7|15");	
		} else {
			string fishIDs = string.Empty;
			foreach (int fishID in GameManager.Instance.ActiveFishes) {
				fishIDs += fishID + "|";
			}
			Set(LocalSaveSlot, SaveKeys.KEY_FISH, fishIDs);	
		}
		print ("######################" + GetString(LocalSaveSlot, SaveKeys.KEY_FISH, string.Empty) );
		string stringSave = Utils.Serialize(LocalSaveSlot);
		PlayerPrefs.SetString(KEY_SAVE,stringSave);
	}

	public void LoadTheGame() {
		print ("########## LOAD GAME");
		Save LoadedSlot = Utils.Deserialize<Save> (PlayerPrefs.GetString(KEY_SAVE));
		string fishIDs = GetString(LoadedSlot, SaveKeys.KEY_FISH, string.Empty);
		string[] Fishes = fishIDs.Split(new char[]{'|'}, System.StringSplitOptions.RemoveEmptyEntries);
		GameManager.Instance.ActiveFishes = new List<int> ();
		foreach (string fishID in Fishes) {
			GameManager.Instance.ActiveFishes.Add (int.Parse (fishID));
		}
		GameManager.Instance.HeartsCounter = GetInt(LoadedSlot, SaveKeys.KEY_HEARTS, 0);
	}

	#region local slot savers
	void Set(Save slot, SaveKeys key, object val) {
		if (val is string) {
			if(!slot.stringDictionary.ContainsKey(key.ToString())) {
				slot.stringDictionary.Add(key.ToString(),(string)val);
			} else {
				slot.stringDictionary[key.ToString()] = (string)val;
			}
		} else if (val is int) {
			if(!slot.intDictionary.ContainsKey(key.ToString())) {
				slot.intDictionary.Add(key.ToString(),(int)val);
			} else {
				slot.intDictionary[key.ToString()] = (int)val;
			}
		} else if (val is float) {
			if(!slot.floatDictionary.ContainsKey(key.ToString())) {
				slot.floatDictionary.Add(key.ToString(),(float)val);
			} else {
				slot.floatDictionary[key.ToString()] = (float)val;
			}
		} else if (val is bool) {
			if(!slot.boolDictionary.ContainsKey(key.ToString())) {
				slot.boolDictionary.Add(key.ToString(),(bool)val);
			} else {
				slot.boolDictionary[key.ToString()] = (bool)val;
			}
		}
	}

	bool GetBool(Save slot, SaveKeys key, bool defaultVal) {
		if(slot.boolDictionary.ContainsKey(key.ToString()))
			return slot.boolDictionary[key.ToString()];
		return defaultVal;
	}

	int GetInt(Save slot, SaveKeys key, int defaultVal) {
		if(slot.intDictionary.ContainsKey(key.ToString()))
			return slot.intDictionary[key.ToString()];
		return defaultVal;
	}

	float GetFloat(Save slot, SaveKeys key, float defaultVal) {
		if(slot.floatDictionary.ContainsKey(key.ToString()))
			return slot.floatDictionary[key.ToString()];
		return defaultVal;
	}

	string GetString(Save slot, SaveKeys key, string defaultVal) {
		if(slot.stringDictionary.ContainsKey(key.ToString()))
			return slot.stringDictionary[key.ToString()];
		return defaultVal;
	}
	#endregion
}
}
