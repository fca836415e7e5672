/*
 * Links a character socket to fishing. When a character enters, every FishingPole whose parent is
 * tagged CharHandR is marked in socket and starts fishing; when the character leaves, those rods
 * are cleared and stopped. A character already under the spot at Start counts as entering.
 */
using UnityEngine;

namespace Zalmera {
public class FishingSpot : MonoBehaviour {

	void Start () {
		GetComponent<CharacterSocket>().SocketTriggered 	+= HandleSocketTrigger;
		GetComponent<CharacterSocket>().SocketCharRemoved += SocketCharRemoved;

		if (transform.childCount > 0) {
			// Only the first child is treated as a seated character.
			HandleSocketTrigger(transform.GetChild(0));
		}
	}

	void HandleSocketTrigger (Transform Char) {
		foreach (Transform child in Char.GetComponentsInChildren<Transform>()) {
			if (child.GetComponent<FishingPole>() != null) {
				if (child.parent.tag == "CharHandR") {
					child.GetComponent<FishingPole>().inSocket = true;
					child.GetComponent<FishingPole>().StartFishing();
				}
			}
		}
	}

	void SocketCharRemoved (Transform Char) {
		foreach (Transform child in Char.GetComponentsInChildren<Transform>()) {
			if (child.GetComponent<FishingPole>() != null) {
				if (child.parent.tag == "CharHandR") {
					child.GetComponent<FishingPole>().inSocket = false;	
					child.GetComponent<FishingPole>().StopTimerForFish();
				}
			}
		}
	}
}
}
