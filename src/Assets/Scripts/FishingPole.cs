/*
 * Fishing starts when the rod is released in the hand of a character sitting in a FishingSpot
 * socket. The spot sets inSocket and calls StartFishing, which lowers the bait and schedules a
 * catch after a random delay between GenerateTimer.x and GenerateTimer.y seconds. Pressing the rod
 * cancels that timer. A catch is garbage or a fish hung below GenerateSpot; pressing the catch
 * moves it into the room's object container and starts fishing again.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zalmera {
public class FishingPole : MonoBehaviour {

	public enum animType {
		STARTFISHING,
		STOPFISHING,
		CAUGHT,
		PULLUP,
		LOWERDOWN,
	}

	public Transform[]	Garbage;
	public Transform	Fish;
	public Transform	GenerateSpot;
	public Vector2		GenerateTimer;

	public animType 	anim;

	CharController CC;
	ObjectController OC;
	SortingLayer 	 SL;

	public bool inSocket { get; set; }
	Transform CaughtObject;
	Transform Character;

	/// <summary>
	/// Skin indices not yet handed out, so fish skins repeat only after all have been used.
	/// </summary>
	List<int> FishPool;

	public AudioClip FishingRodDown;
	public AudioClip FishingRodUp;

	void Start () {
		FishPool = new List<int>();
		anim = animType.STARTFISHING;
		OC = GetComponent<ObjectController>();
		SL = SortingLayer.Instance;
		OC.OnObjectMouseUp += HandelOnMouseUp;
		OC.OnObjectMouseDown += StopTimerForFish;
	}

	void HandelOnMouseUp () {
		CC = transform.GetComponentInParent<CharController>();

		if (CC != null) {
			if (CC.InSocket != null) {
				if (CC.InSocket.GetComponent<FishingSpot>() != null ) {
					PlayAnimation(animType.STARTFISHING);
				}
			}	
		}
	}
		

	public void StartFishing () {
		if (inSocket) {
			// While a catch still hangs, nothing new is scheduled; HandleRemoveFish clears
			// CaughtObject first.
			if (CaughtObject == null) {
				PlayAnimation(animType.LOWERDOWN);
				Invoke("CoughtSomething",Random.Range(GenerateTimer.x,GenerateTimer.y));
			}
		}
	}

	public void StopTimerForFish () {
		CancelInvoke("CoughtSomething");
		PlayAnimation(animType.STOPFISHING);
	}

	void HandleRemoveFish () {
		CaughtObject.SetParent(GameManager.Instance.CurrentRoom.GetComponent<BgProperties>().ObjectsContainer);
		CaughtObject.GetComponent<InputManager>().OnInputDown -= HandleRemoveFish;
		CaughtObject = null;
		StartFishing();
	}

	void CoughtSomething () {
		// Integer draw from 0 to 99, so 25 of 100 values give garbage; Garbage must not be empty.
		if (Random.Range(0,100) < 25) {
			CaughtObject = Instantiate(Garbage[Random.Range(0,Garbage.Length)]);
		} else {
			CaughtObject = Instantiate(Fish);
			CaughtObject.GetComponent<FishSkins>().SetSkinTo(GetFishID());
		}
		CaughtObject.SetParent(GenerateSpot);

		SL.SetSortingLayerTo(CaughtObject,SL.GetCurrentSortingLayer(transform));
		SL.SetSortingOrderTo(CaughtObject,SL.GetCurrentSortingOrder(transform));

		// Half the sprite height: a sprite 2 units tall sits 1 unit below the spot.
		var ColliderY = CaughtObject.GetChild(0).transform.GetComponent<SpriteRenderer>().bounds.size.y / 2f;
		CaughtObject.localPosition = new Vector3(0,-ColliderY,0);

		// Unsubscribed in HandleRemoveFish, so each catch triggers removal once.
		CaughtObject.GetComponent<InputManager>().OnInputDown += HandleRemoveFish;

		PlayAnimation(animType.PULLUP);
	}

	public void PlayAnimation (animType PlayThisAnimation) {
		if (PlayThisAnimation == animType.STARTFISHING) {
			transform.GetComponent<Animator>().Play("FishingStart");
			SoundManager.Instance.Play(SoundManager.SoundType.Effect, FishingRodDown.name);
		}

		if (PlayThisAnimation == animType.STOPFISHING) {
			transform.GetComponent<Animator>().Play("Default");
		}

		if (PlayThisAnimation == animType.PULLUP) {
			transform.GetComponent<Animator>().Play("FishingPullUp");
			SoundManager.Instance.Play(SoundManager.SoundType.Effect, FishingRodUp.name);
		}

		if (PlayThisAnimation == animType.LOWERDOWN) {
			transform.GetComponent<Animator>().Play("LowerBate");
			SoundManager.Instance.Play(SoundManager.SoundType.Effect, FishingRodDown.name);
		}

		if (PlayThisAnimation == animType.CAUGHT) {
			transform.GetComponent<Animator>().Play("FishingCaught");
		}
	}

	int GetFishID () {
		if (FishPool.Count == 0) {
			// Refills only when empty: with 3 skins, 0, 1 and 2 come out in random order, then the
			// pool refills.
			for (int n = 0; Fish.GetComponent<FishSkins>().Skins.Length > n; n++) {
				FishPool.Add(n);
			}
		}

		// The upper bound is exclusive for ints, so any stored slot can be drawn.
		var rnd = Random.Range(0,FishPool.Count);
		var val = FishPool[rnd];
		FishPool.RemoveAt(rnd);

		return val;
	}
}
}
