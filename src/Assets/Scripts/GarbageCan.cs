/*
 * Every call to GarbageResived adds one to the count and the queue, and LateUpdate runs TurnDial
 * for one queued item at a time. Each item turns the dial by 230 / 4 = 57.5 degrees and plays a
 * sound for its place in a cycle of four. The fourth item turns the dial back by the full 230
 * degrees and spawns a heart. The queue shrinks only when the animation finishes.
 */
using UnityEngine;
using System.Collections;

namespace Zalmera {

public class GarbageCan : MonoBehaviour {

	public Transform Indicator;
	public GameObject Heart;
	public Transform HeartContainer;

	/// <summary>
	/// The four sounds in TurnDial cover remainders 0 to 3, so they match this value of 4.
	/// </summary>
	int			GarbageNeeded = 4;
	float 		RotationAngle;
	int			GarbageCount;
	bool 		Next;
	bool 		Working;
	int			Queue;

	void Start () {
		Working = false;
		Queue   = 0;
		RotationAngle = 230f / GarbageNeeded;
	}

	void LateUpdate () {
		// Working keeps a second turn from starting until the current one, or the reset after it,
		// has ended.
		if (Queue != 0 && Next && !Working) {
			Working = true;
			StartCoroutine(TurnDial());
		}
	}

	public void GarbageResived () {
		GarbageCount++;
		Queue++;
		Next = true;
	}

	IEnumerator TurnDial () {
		Next = false;
		// With a count of 5 and a queue of 2, this turn is for item 4.
		int Item = GarbageCount - Queue + 1;	// the item this turn is for; later ones wait in the queue
		
		if (Item % GarbageNeeded == 1) {
			SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Fill Trash Can 1");
		}
		if (Item % GarbageNeeded == 2) {
			SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Fill Trash Can 2");
		}
		if (Item % GarbageNeeded == 3) {
			SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Fill Trash Can 3");
		}
		// A remainder of 0 marks every fourth item, so items 4, 8 and so on fill the can.
		if (Item % GarbageNeeded == 0) {
			SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Fill Trash Can 4 - Full");
		}

		float to 	  = Indicator.eulerAngles.z - RotationAngle;
		float from 	  = Indicator.eulerAngles.z;
		float counter = 0f;

		while (counter < 1f) {
			// Steps of 0.1 make each turn last ten frames.
			counter += 100 / 1000f;
			Indicator.eulerAngles = new Vector3(Indicator.eulerAngles.x, Indicator.eulerAngles.y, Mathf.Lerp(from,to,counter));
			yield return null;
		}

		if (Item % GarbageNeeded == 0) {
			StartCoroutine(ResetDial());
			GenerateHeart();
		} else {
			Next    = true;
			Working = false;
			Queue--;	
		}

	}

	IEnumerator ResetDial () {
		float to 	  = Indicator.eulerAngles.z + RotationAngle * GarbageNeeded;
		float from 	  = Indicator.eulerAngles.z;
		float counter = 0f;

		while (counter < 1f) {
			// Steps of 0.03 reach 1 on the 34th frame, so the reset is slower than a turn.
			counter += 30 / 1000f;
			Indicator.eulerAngles = new Vector3(Indicator.eulerAngles.x, Indicator.eulerAngles.y, Mathf.Lerp(from,to,counter));
			yield return null;
		}

		Next 	= true;
		Working = false;
		Queue--;
	}

	void GenerateHeart () {
		var HeartInstaitated = Instantiate(Heart,transform.position, transform.rotation);
		SortingLayer.Instance.SetSortingLayerTo(HeartInstaitated.transform, SortingLayer.Instance.GetCurrentSortingLayer(transform));
		// Hearts are parented to HeartContainer after being placed at the can's position.
		HeartInstaitated.transform.SetParent(HeartContainer);
		StartCoroutine(YShowHeart(HeartInstaitated.transform));
	}

	IEnumerator YShowHeart (Transform obj) {
		float count = 0f;
		float speed = 0.1f;
		var initPos = obj.position;
		var endPos  = obj.position + new Vector3(0f,3f,0f);

		while (count < 1f) {
			count += speed;
			obj.position = Vector3.Slerp(initPos,endPos,count);
			yield return null;
		}
	}
}
}
