using UnityEngine;

namespace Zalmera {
/// <summary>
/// The game's events: components subscribe to the actions, the Trigger methods raise them.
/// </summary>
public class EventManager : MonoBehaviour {

	public static EventManager Instance;

	public System.Action<Transform, AlignPos, float> OnMoveCamToRomm;
	public System.Action<int> OnDropObject;
	public System.Action<int, Vector2, bool> OnShowNewFish;
	public System.Action OnShowBubbleGifts;
	public System.Action<Transform> OnHeartCollected;
	public System.Action OnAllFishesAreUnlocked;

	void Awake () {
		Instance = this;
	}

	public void TriggerMoveCamToRomm(Transform targetRoom, AlignPos align, float speed) {
		if (OnMoveCamToRomm != null) OnMoveCamToRomm (targetRoom, align, speed);
	}

	public void TriggerDropObject(int index) {
		if (OnDropObject != null) OnDropObject (index);
	}

	public void TriggerShowNewFish(int index, Vector2 pos, bool addFishToSave) {
		if (OnShowNewFish != null) OnShowNewFish (index, pos, addFishToSave);
	}

	public void TriggerShowBubbleGift() {
		if (OnShowBubbleGifts != null) OnShowBubbleGifts ();
	}

	public void TriggerHeartCollected(Transform heart) {
		if (OnHeartCollected != null) OnHeartCollected (heart);
	}
}
}
