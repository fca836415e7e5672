using UnityEngine;

namespace Zalmera
{
	/// <summary>
	/// Spawns fish inside its bounds. TopLeft to TopRight gives the x range, and TopLeft to
	/// BottomLeft gives the y range.
	/// </summary>
	public class FishContainer : MonoBehaviour
	{
		public GameObject fishes;

		[Header("Bounds")]
		public Transform TopLeft;
		public Transform TopRight;
		public Transform BottomLeft;
		public Transform BottomRight;
		// Use this for initialization
		void Start () 
		{
			// subscribe to the event
			EventManager.Instance.OnShowNewFish += HandleOnShowNewFish;
			// retreve all saved fishes
			foreach (int saved in GameManager.Instance.ActiveFishes) {
				// Saved fish are respawned at random positions and are not added to the save a
				// second time.
				HandleOnShowNewFish (saved, Vector2.zero, false);
			}
		}

		void OnDestroy ()
		{
			// unsubscribe from the event
			EventManager.Instance.OnShowNewFish -= HandleOnShowNewFish;
		}


		void HandleOnShowNewFish (int index, Vector2 pos, bool AddFishToSave)
		{
			GameObject item = Instantiate (fishes);
			item.GetComponent<Fish> ().Container = transform;
			item.GetComponent<ObjectController> ().SetDefaultParent = transform;
			item.transform.SetParent(transform);
			item.GetComponent<Fish> ().Show(pos);
			// The animator state name is built from the index, so index 3 plays "fish_3".
			item.GetComponent<Animator> ().Play ("fish_" + index);
			// Add the fish to the save
			if (AddFishToSave) {
				GameManager.Instance.AddActiveFishes (index);
			}
		}
	}
}
