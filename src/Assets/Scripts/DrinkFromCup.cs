/*
 * While held, the cup counts time over any hovered object tagged CharMouth. After one
 * uninterrupted second there, it plays the drinking sound and returns its animator to "Default".
 * Drink keeps a single pending call and stays set after it fires, so each stay over a mouth drinks
 * once; leaving the mouth cancels and rearms.
 */
using UnityEngine;

namespace Zalmera {
public class DrinkFromCup : MonoBehaviour {

	ObjectController OC;
	bool Drink;

	
	void Start () {
		OC = GetComponent<ObjectController>();

		OC.OnObjectMouseHold += HandleObjectMouseDown;
	}

	void OnDestroy () {
		OC.OnObjectMouseHold -= HandleObjectMouseDown;		
	}

	void HandleObjectMouseDown () {
		Transform DrinkFromThis = null;
		foreach (Transform i in OC.NowHoveringOver) {
			if (i.tag == "CharMouth") {
				DrinkFromThis = i;
			}
		}

		if (DrinkFromThis != null) {
			if (!Drink) {
				Drink = true;
				Invoke("Drinking",1f);
			}
		}
		else {
			CancelInvoke("Drinking");
			Drink = false;
		}
	}

	void Drinking () {
		SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Drinking from Container");

		if (!transform.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Default")) {
			transform.GetComponent<Animator>().Play("Default");
		}
	}
}
}
