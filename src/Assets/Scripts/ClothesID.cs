/*
 * Switches a piece of clothing between five poses, each with its own sprite and collider setup,
 * and drives its drag and drop through the ObjectController events it subscribes to in Start.
 * Pressing it shows the hanged sprite and turns on every hanging area's collider. While it is
 * held, the spot under HangingPoint is probed for a HangClothes hanger, and the item snaps to the
 * hanger inside a height band. Releasing it hands it to that hanger, applies worn-gear tweaks
 * under a character, or folds it, and then switches the hanging-area colliders off again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Zalmera {

public class ClothesID : MonoBehaviour {

	public enum StateType {
		HANGED,
		STAND,
		SIT,
		SLEEP,
		FOLDED,
	}

	[Header("Setup")]
	[Tooltip("The tag name of the container that will let you hang the clothes in it")]
	public string			CharClotheTag;
	public Transform		HangingPoint;
	public Transform		TheSprite;
	public StateType		CurrentState;
	public CharController.CharType[]		FitsOn;

	[Header("-----------------------------------------")]
	public Sprite			ClotheStand;
	public Sprite 			ClotheSit;
	public Sprite			ClotheSleep;
	public Sprite			ClotheFolded;
	public Sprite			ClotheHanged;

	[Header("Collider setup")]
	public Vector2			FoldedBoxOffset;
	public Vector2			FoldedBoxSize;
	public Vector2			HangedBoxOffset;
	public Vector2			HangedBoxSize;

	[Header("HideElements")]
	public bool 			HideHat;
	public bool				HideGlasses;
	public bool				HideMouth;

	[Header("Parameters")]
	public bool				ScobaGear;
	public float			OnMomSize;
	public float			OnTeenSize;

	Transform 				HoveringOver;

	ObjectController 		OC;
	GameManager				GM;
	/// <summary>
	/// Set in Start only when HangingPoint is assigned; without it every hanging step is skipped.
	/// </summary>
	bool					CanBeHanged;
	/// <summary>
	/// Cleared at the start of every hold frame, so a release hangs the item only if the last hold
	/// frame snapped it.
	/// </summary>
	bool					HangIt;


	void Start () 	{
		SetToState(CurrentState);

		OC = GetComponent<ObjectController>();
		GM = GameManager.Instance;

		if (HangingPoint != null) {
			CanBeHanged = true;
		}

		OC.OnObjectMouseDown += HandleOnObjectMouseDown;
		OC.OnObjectMouseHold += HandleOnObjectMouseHold;
		OC.OnObjectMouseUp   += HandleOnObjectMouseUp;
	}

	void OnDestroy () {
		OC.OnObjectMouseDown -= HandleOnObjectMouseDown;
		OC.OnObjectMouseHold -= HandleOnObjectMouseHold;
		OC.OnObjectMouseUp   -= HandleOnObjectMouseUp;
	}

	void HandleOnObjectMouseDown () {
		if (CanBeHanged) {
			foreach (var T in GM.AllHangingaAreas) {
				T.GetComponent<BoxCollider2D>().enabled = true;	
			}
		}

		SetToState(StateType.HANGED);
	}
	
	void HandleOnObjectMouseHold () {
		HangIt = false;
		if (CanBeHanged) {
			// A zero-length cast collects the colliders at the hanging point itself; the item's
			// own parts are dropped next, so only the first foreign hit is used.
			var raycast = Physics2D.RaycastAll(HangingPoint.position, Vector2.down, 0.0f).ToList();
			var MyParts 	= transform.GetComponentsInChildren<Transform>().ToList();
			var hitList = new List<Transform>();

			foreach ( var hit in raycast) {
				if (!MyParts.Contains(hit.transform)) {
					hitList.Add(hit.transform);
				}
			}

			if (hitList.Count > 0) {
				
				HoveringOver = hitList[0];

				if (HoveringOver.GetComponent<HangClothes>() != null) {
					// Free movement stops while the item is over a hanger; every branch below that
					// does not snap gives movement back.
					OC.CanMove = false;


					// With the hanger at y = 10, the pointer must be below 9 and above 6; the item
					// is then set to y = 10 minus the hanging point's local y, which lines the
					// point up with the hanger at unit scale.
					if (HoveringOver.position.y - 1f > OC.MousePos.y) {
						if (HoveringOver.position.y - 4f  < OC.MousePos.y) {
							transform.position = new Vector3(OC.MousePos.x, HoveringOver.position.y - HangingPoint.localPosition.y,transform.position.z);
							HangIt = true;
						} else {
							OC.CanMove = true;
						}
					} else {
						OC.CanMove = true;
					}
				} else {
					OC.CanMove = true;
				}
			} else {
				OC.CanMove = true;
			}
		}
	}

	void HandleOnObjectMouseUp () {
		if (HangIt) {
			HoveringOver.GetComponent<HangClothes>().PlaceClothe(transform);
		} else {
			var CC = GetComponentInParent<CharController>();
			if (CC != null) {
				if (ScobaGear) {
					if (CC.Character == CharController.CharType.MOM) {
						// Scuba gear on MOM is shrunk to 0.93 and lowered 0.1 inside its parent;
						// gear on other characters only plays the sound.
						transform.localScale = new Vector3(0.93f,0.93f,0.93f);
						transform.localPosition = new Vector3(0f,-0.1f,0f);
					}

					SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Scuba Gear - Put on");
				}
			} else {
				// With no character above it in the hierarchy, the item lies folded.
				SetToState(StateType.FOLDED);
			}

		}

		foreach (var T in GM.AllHangingaAreas) {
			T.GetComponent<BoxCollider2D>().enabled = false;	
		}
	}

	public void SetToState (StateType SetStateTo) {
		CurrentState 		= SetStateTo;
		Sprite 	sprite 		= null;
		BoxCollider2D box	= GetComponent<BoxCollider2D>();
		PolygonCollider2D poly = GetComponent<PolygonCollider2D>();

		// Both colliders go off first: FOLDED turns both on, HANGED only the box, and SIT, SLEEP
		// and STAND leave both off. A zero offset or size keeps the collider's current value.
		poly.enabled	= false;
		box.enabled 	= false;

		if (SetStateTo == StateType.FOLDED) {
			sprite = ClotheFolded;
			box.enabled = true;
			poly.enabled = true;

			if (FoldedBoxOffset != Vector2.zero) {
				box.offset = FoldedBoxOffset;
			}

			if (FoldedBoxSize != Vector2.zero) {
				box.size  = FoldedBoxSize;
			}
			
		}
		else if (SetStateTo == StateType.HANGED) {
			sprite = ClotheHanged;

			box.enabled = true;

			if (HangedBoxOffset != Vector2.zero) {
				box.offset = HangedBoxOffset;
			}
			if (HangedBoxSize != Vector2.zero) {
				box.size  = HangedBoxSize;
			}

			
		}
		else if (SetStateTo == StateType.SIT) {
			sprite = ClotheSit;
		}
		else if (SetStateTo == StateType.SLEEP) {
			sprite = ClotheSleep;
		}
		else if (SetStateTo == StateType.STAND) {
			sprite = ClotheStand;
		}

		TheSprite.GetComponent<SpriteRenderer>().sprite = sprite;
	}

	public IEnumerator FalltoFeet (float from, float to) {
		transform.localScale = new Vector3(1f,1f,1f);
		float counter = 0f;
		float speed   = 0.2f;

		transform.GetComponent<Rigidbody2D>().isKinematic = true;

		while (counter < 1f) {
			counter += speed;

			// Five steps of 0.2 take y from 'from' to 'to' minus PolyColLowPoint; this two-value
			// Vector3 also sets z to 0.
			transform.position = new Vector3(transform.position.x, Mathf.Lerp(from,to
				- transform.GetComponent<ObjectController>().PolyColLowPoint
				,counter));
			yield return null;
		}

		// Order falls as the target rises: to = 2.5 gives -249, and to = 1.0 gives -99.
		SortingLayer.Instance.SetSortingOrderTo(transform,
			- Mathf.RoundToInt(to * 100f - 1)
			);
	}
}
}
