/*
 * While held, the object looks at the first thing it hovers over. If that thing is tagged TagName,
 * the object plays FoundAnimation, pins SnapToTargetPoint to the target's child named PivotName,
 * starts the pour sound once, and one second later plays TargetAnimation on the target. Hovering
 * over nothing, over a wrong tag, or releasing runs resetState, which undoes all of this.
 */
using UnityEngine;

namespace Zalmera {
public class FillCup : MonoBehaviour {

	public string 	TagName;
	public string	PivotName;
	public string	FoundAnimation;
	public string	TargetAnimation;

	Transform		HoveringOver;
	Transform 		TagedTarget;
	Vector3			SnapInitPos;

	public Transform	SnapToTargetPoint;

	bool 			StartedPouring;
	AudioController AC;

	
	void Start () {
		// Read before any reparenting, so resetState can restore the original local spot.
		SnapInitPos = SnapToTargetPoint.localPosition;

		AC = SoundManager.Instance.Init(SoundManager.SoundType.Effect,"Pour Drink");

		GetComponent<ObjectController>().OnObjectMouseHold += HandleObjectMouseHold;
		GetComponent<ObjectController>().OnObjectMouseUp   += HandleObjectMouseUp;
	}

	void OnDestroy () {
		GetComponent<ObjectController>().OnObjectMouseHold -= HandleObjectMouseHold;
		GetComponent<ObjectController>().OnObjectMouseUp   -= HandleObjectMouseUp;
	}

	Transform LastTagedTarget;

	void HandleObjectMouseHold () {
		var Hovering = transform.GetComponent<ObjectController>().NowHoveringOver;
		var Found 	 = false;

		if (Hovering.Count > 0) {
			HoveringOver = Hovering[0];
		} else {
			resetState();
			return;
		}

		if (HoveringOver.tag == TagName) {
			// A new target restarts the pour, even if no reset happened in between.
			if (LastTagedTarget != HoveringOver) {
				StartedPouring = false;
			}
			LastTagedTarget = HoveringOver;

			// A target change drops the timer meant for the previous target.
			if (TagedTarget != HoveringOver) {
				CancelInvoke("FoundAnimationFinished");
				TagedTarget = HoveringOver;
			}

			Found = true;

			transform.GetComponent<Animator>().Play(FoundAnimation);
		}

		if (Found) {
			SnapToTargetPoint.SetParent(HoveringOver.FindChild(PivotName));
			SnapToTargetPoint.localPosition = new Vector3(0,0,0);

			// Runs once per pour, so holding over the same target does not restart the sound or
			// the timer every frame.
			if (!StartedPouring) {
				StartedPouring = true;
				AC.Stop();
				AC.Play();
				Invoke("FoundAnimationFinished",1f);

			}

		} else {
			resetState();
		}
	}

	void HandleObjectMouseUp () {
		resetState();
	}

	void resetState () {
		SnapToTargetPoint.SetParent(transform);	
		SnapToTargetPoint.localPosition = SnapInitPos;

		transform.GetComponent<Animator>().Play("Default");
		CancelInvoke("FoundAnimationFinished");
		AC.Stop();
		StartedPouring = false;
	}

	void FoundAnimationFinished () {
		TagedTarget.GetComponent<Animator>().Play(TargetAnimation);			
	}
}
}
