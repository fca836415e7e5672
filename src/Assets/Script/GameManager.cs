/*
 * Holds scene-wide settings and runtime state behind the static Instance set in Awake. Awake also
 * caps the frame rate at 60, turns off multitouch, adds a SortingLayer component and starts an
 * empty ActiveFishes list. Start plays a sound once after a reset flag stored in PlayerPrefs, then
 * collects sockets, characters, rooms and hanging areas from the scene. It also measures the
 * widths of the three water-effect foam sprites. Changing HeartsCounter or calling AddActiveFishes
 * saves the game through SaveManager each time.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

namespace Zalmera
{
	public class GameManager : MonoBehaviour {

		/// <summary>
		/// Set in Awake; if several instances exist, the last one to wake wins.
		/// </summary>
		public static GameManager Instance;

		[Header("Taged Obj Finder")]
		public String TagName;

		[Header("Room Setup")]
		public Transform CurrentRoom;
		/// <summary>
		/// To have something to compare with 
		/// </summary>
		[Tooltip("To have something to compare with ")]
		public Transform UnderWaterRoom;
		public Transform[] AllRooms;

		[Header("Layer Assignments")]
		public LayerMask IgnoreCollider;
		public LayerMask StayColliderLayer;
		public LayerMask IgnoreColliderForCharacters;

		[Header("Sorting Layers Assignments")]
		public string SortingLayerHolding;

		[Header("Tag Assignments")]
		public List<string> GroundTag;
		public List<string> ShallowWaterTag;
		public List<string> DeepWaterTag;

		[Header("Water Effect Prefabs")]
		public GameObject SmallWater;
		public GameObject MediumWater;
		public GameObject LargeWater;
		public PolygonCollider2D WaterCollider;
		public PolygonCollider2D GroundColider;
		private int _HeartsCounter;
		/// <summary>
		/// Awake replaces it with an empty list, so entries set in the inspector are discarded.
		/// FishContainer reads this list in its Start.
		/// </summary>
		public List<int> ActiveFishes;

		// Filled in runtime, dont touch anything bellow this
		[HideInInspector]
		public bool ClickedOnSomething;
		[HideInInspector]
		public List<GameObject> SpawnedObjOnScene;
		[HideInInspector]
		public float SmallWaterSize, MediumWaterSize, LargeWaterSize;
		/// <summary>
		/// PlayerPrefs key behind GameHasReset.
		/// </summary>
		string KEY_GAME_WAS_RESET 	= "GAME_WAS_RESET";

		[Header("Scene Components")]
		public List<CharacterSocket> AllCharacterSockets;
		public List<BgProperties> AllTheRooms;
		public List<BgProperties> AllContainers;
		public List<HangClothes> AllHangingaAreas;

		[Header("Character Components")]
		public List<CharController> AllCharacters;
		public List<GameObject> AllLeftHandContainers;
		public List<GameObject> AllRightHandContainers;
		public List<GameObject> AllHatContainers;
		public List<GameObject> AllGlassesContainers;
		public List<GameObject> AllMouthContainers;
		public List<GameObject> AllClothesContainers;
		public List<GameObject> AllWaistContainers;
		bool _IsGuiClicked;

		[Header("Global Variables")]
		public float EdgeScrollWidth = 10f;
		public float EdgeScrollSpeed = 0.01f;
		public float GlobalFallingSpeed = 12;

		[HideInInspector]
		public int HeartsCounter {
			get { 
				return _HeartsCounter;
			}
			set { 
				_HeartsCounter = value;
				SaveManager.Instance.SaveTheGame ();
			}
		}
		/// <summary>
		/// Stored as 0 or 1. A missing key reads as 0, so it is false until set.
		/// </summary>
		public bool GameHasReset
		{
			set{ 
				PlayerPrefs.SetInt (KEY_GAME_WAS_RESET, Convert.ToInt32 (value));
			}
			get { 
				return Convert.ToBoolean (PlayerPrefs.GetInt (KEY_GAME_WAS_RESET));
			}
		}

		public bool IsGuiClicked
		{
			set { 
				_IsGuiClicked = value;
			}
			get { 
				return _IsGuiClicked;
			}
		}
		// Use this for initialization
		void Awake () {
			Instance = this;
			Application.targetFrameRate = 60; 
			Input.multiTouchEnabled = false; 
			// Adds the SortingLayer component to this object at run time.
			gameObject.AddComponent<SortingLayer> ();
			ActiveFishes = new List<int> ();
		}

		void Start () {
			if (GameHasReset) {
				// then new Game 
				SoundManager.Instance.Play (SoundManager.SoundType.Effect, "Remake House v4");
				GameHasReset = false;
			}
			GatherData ();
			// Used for water calculations
			SpriteRenderer SRSmall = SmallWater.transform.FindChild ("WhiteFoam").GetComponent<SpriteRenderer>();
			SmallWaterSize = SRSmall.sprite.bounds.max.x - SRSmall.sprite.bounds.min.x;

			SpriteRenderer SRMedium = MediumWater.transform.FindChild ("WhiteFoam").GetComponent<SpriteRenderer>();
			MediumWaterSize = SRMedium.sprite.bounds.max.x - SRMedium.sprite.bounds.min.x;

			SpriteRenderer SRLarge = LargeWater.transform.FindChild ("WhiteFoam").GetComponent<SpriteRenderer>();
			LargeWaterSize = SRLarge.sprite.bounds.max.x - SRLarge.sprite.bounds.min.x;
		}

		/// <summary>
		/// Gathers all scene Data
		/// </summary>
		private void GatherData()
		{
			// Overwrites the inspector lists with every active object of each type. AllContainers
			// and the hand, hat and clothing container lists are not filled here.
			AllCharacterSockets = FindObjectsOfType<CharacterSocket> ().ToList();
			foreach (CharacterSocket socket in AllCharacterSockets) {
				// Every socket needs a parent here; sockets on a Surfboard are deactivated but
				// stay in the list.
				if (socket.transform.parent.GetComponent<Surfboard> () != null) {
					socket.gameObject.SetActive (false);
				}
			}
			AllCharacters = FindObjectsOfType<CharController> ().ToList();

			AllTheRooms = FindObjectsOfType<BgProperties>().ToList();

			AllHangingaAreas = FindObjectsOfType<HangClothes> ().ToList ();
		}

		/// <summary>
		/// Duplicates are allowed, and each call saves the game.
		/// </summary>
		public void AddActiveFishes(int index)
		{
			ActiveFishes.Add (index);
			SaveManager.Instance.SaveTheGame ();
		}
	}
}
