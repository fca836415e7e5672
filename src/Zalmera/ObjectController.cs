/*
 * Makes a scene object draggable by pointer through InputManager events subscribed in Start. On
 * press it records the grab offset, switches its sprites to a holding layer, disables its own
 * colliders and pulls matching container targets nearer the camera. While held it follows the
 * pointer, clamped so its sprites stay inside the camera edges, and can start a room change after
 * resting over a GoToRoom for one second. On release it probes below its bottom edge for ground or
 * water, drops into a container whose tag is in PlaceIn, or falls under physics until
 * OnTriggerEnter2D catches it. Throughout, z is kept as OriginalZDept minus 0.001 per
 * sorting-order step.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Zalmera {

/// <summary>
/// Start fetches these three components with GetComponent and uses them without null checks, so
/// these attributes keep them present.
/// </summary>
[RequireComponent (typeof (PolygonCollider2D))]
[RequireComponent (typeof (BoxCollider2D))]
[RequireComponent (typeof (Rigidbody2D))]

public class ObjectController : MonoBehaviour {

	/// <summary>
	/// Refreshed on every hold frame by HoveringOver. HandleOnInputUp, CheckIfArrow and
	/// SoundLauncher treat element 0 as the main hovered object.
	/// </summary>
	[HideInInspector]
	public List<Transform> NowHoveringOver;
	[HideInInspector]
	public string OriginalSortingLayer;
	[HideInInspector]
	public bool HoldingObject;
	/// <summary>
	/// When left null, DecideParent fills it in, and HandleOnInputDown reparents the object here
	/// for the drag.
	/// </summary>
	[Tooltip("Leave this empty if you want to take the current parrent as default")]
	public Transform SetDefaultParent;		//	Leave value empty if you want it to take the current parrent as default
	public Transform IsInRoom;
	[HideInInspector]
	public Transform ObjectIsOn;
	[HideInInspector]
	public float OriginalZDept;
	[HideInInspector]
	public Vector2 MousePos;
	/// <summary>
	/// Y of the lowest polygon vertex in collider-local space, added to the world y to place
	/// raycasts at the object's bottom edge.
	/// </summary>
	[HideInInspector]
	public float PolyColLowPoint;
	[HideInInspector]
	public bool IsInHand;
	[HideInInspector]
	public Transform LastCharHeld;
	public bool flipInLeftHand;
	public bool PreventMoveRoom;

	Transform DragThis;
	Rigidbody2D objRB2D;
	PolygonCollider2D PolyCol;
	BoxCollider2D BoxCol;

	/// <summary>
	/// Pointer world position at the first press; HandleOnInputUp compares it with the last
	/// MousePos to tell whether the pointer never moved.
	/// </summary>
	Vector2 InitClick;
	Vector3 InitPos;
	float BringItToTheTop;
	bool ObjectPlacedInSomething;
	/// <summary>
	/// True while a delayed HoverMoveCamera call is pending, so CheckIfArrow doesn't reschedule it
	/// on every hold frame.
	/// </summary>
	bool GoToRoomSent;
	GoToRoom GoToRoomElement;

	/// <summary>
	/// Only the colliders that were enabled at press time, so release re-enables exactly those and
	/// leaves already-disabled ones off.
	/// </summary>
	List<BoxCollider2D> BColliders;
	List<PolygonCollider2D> PColliders;
	Vector2 CharNoOffset;
	CameraControll CC;
	/// <summary>
	/// Per-press sprite extents relative to the pivot, packed by CalculateBounds and read by
	/// ClampInScreenBounds.
	/// </summary>
	Vector4 spriteBounds;
	PlaySoundEvent SoundEvent;

	[Header("Settings")]
	[Tooltip("Toggles the RigidBody2D Freez rotation on Z axes")]
	public bool FreezRotation = true;
	[Tooltip("toggle this if you want the object to stay in tha position where you placed it on screen from the editor")]
	public bool DontFallAtStart = true;
	[Tooltip("Toggles the BoxCollider2D isTrigger state for you so you wont forget it ")]
	public bool BoxColTrigger = true;
	[Tooltip("Incase You dont want to give a sortingOrder Uncheck this ")]
	public bool CalcOrderNr = true;
	[Tooltip("List of tag names that this object can be placed in")]
	[Header("Place In Settings")]
	public List<string> PlaceIn;
	[HideInInspector]
	public float YoffsetValue = 1;
	/// <summary>
	/// Set true on press and cleared by CheckIfTapped 0.1 s later, so a release inside that window
	/// counts as a tap.
	/// </summary>
	bool IsItATap = true;
	[HideInInspector]
	public bool IsOnFloor = true;
	[HideInInspector]
	public bool CanMove = true;
	[Header("Play Animations On")]
	public string ClickAnimName;
	public string ReleaseAnimName;

	public System.Action OnObjectStart;
	public System.Action OnObjectMouseDown;
	public System.Action OnObjectMouseHold;
	public System.Action OnObjectMouseUp;
	public System.Action OnObjectMouseTap;
	public System.Action<Transform> OnFallingEdgeCollHit;
	public System.Action<Transform> OnFallingInWater;

	/// <summary>
	/// Armed on release when the object didn't land on ground or water. OnTriggerEnter2D acts only
	/// while it is true and clears it on the first accepted hit; the next press also clears it.
	/// </summary>
	public bool CheckForTriger { get; set; }

	// Use this for initialization
	void Start () {
		DragThis = transform;
		PolyCol = DragThis.GetComponent<PolygonCollider2D> ();
		BoxCol = DragThis.GetComponent<BoxCollider2D> ();
		objRB2D = DragThis.GetComponent<Rigidbody2D> ();

		objRB2D.gravityScale = GameManager.Instance.GlobalFallingSpeed;
		objRB2D.freezeRotation = FreezRotation;
		// Kinematic at start keeps a placed object where it was put until physics is released in
		// HandleOnInputUp.
		objRB2D.isKinematic = DontFallAtStart;
		objRB2D.collisionDetectionMode = CollisionDetectionMode2D.Continuous;
		BoxCol.isTrigger = BoxColTrigger;
		CC = Camera.main.GetComponent<CameraControll> ();


		// Seeded high so the first vertex replaces it; for vertex y values 0.3 and -0.5 the result
		// is -0.5.
		PolyColLowPoint = 999;
		foreach (Vector2 polyVert in PolyCol.points ) {
			if (PolyColLowPoint > polyVert.y) {
				PolyColLowPoint = polyVert.y;
			}
		}


		DecideParent (DragThis);
		BringItToTheTop = Camera.main.transform.position.z + 1;
		OriginalSortingLayer = SortingLayer.Instance.GetCurrentSortingLayer (DragThis);
		OriginalZDept = DragThis.position.z;

		// For sorting order 20, z becomes OriginalZDept - 0.02, so a higher order gives a smaller
		// z.
		if (CalcOrderNr) {	
			SortingLayer.Instance.CalculateSortingLayerAndNr (DragThis, !IsOnFloor, OriginalSortingLayer);
			DragThis.position = new Vector3 (DragThis.position.x, DragThis.position.y, OriginalZDept + -0.001f * SortingLayer.Instance.GetCurrentSortingOrder (DragThis));
		}

		if (OnObjectStart != null) OnObjectStart ();

		// All drag behaviour arrives only through these four subscriptions.
		GetComponent<InputManager> ().OnInputDown += HandleOnInputDown;
		GetComponent<InputManager> ().OnInputHold += HandleOnInputHold;
		GetComponent<InputManager> ().OnInputUp += HandleOnInputUp;
		GetComponent<InputManager> ().OnInitInputDown += HandleOnInitInputDown;
	}

	/// <summary>
	/// Stores the grab offset; for an object at (2,1) clicked at (1.5,0.5), clickOffset is
	/// (0.5,0.5). That keeps the grabbed point under the pointer instead of snapping the pivot to
	/// it.
	/// </summary>
	private void HandleOnInitInputDown() 
	{
		MousePos = Camera.main.ScreenToWorldPoint (new Vector2 (Input.mousePosition.x, Input.mousePosition.y));
		this.InitClick = MousePos;
		this.InitPos = transform.position;
		this.clickOffset = (Vector2)transform.position - MousePos;
	}

	Vector2 clickOffset;

	private void HandleOnInputDown() 
	{
		CheckForTriger = false;
		// Measured once per press against the current position, so the clamp offsets stay valid
		// while dragging.
		spriteBounds = CalculateBounds ();
		if (LastCharHeld != null ) LastCharHeld.GetComponent<CharController> ().HideInMenu (DragThis);
		GameManager.Instance.ClickedOnSomething = true;
		// Kinematic so gravity doesn't pull the object while it is held.
		objRB2D.isKinematic = true;
		HoldingObject = true;
		IsItATap = true;
		Invoke ("CheckIfTapped", 0.1f);
		IsInHand = true;
		// Own colliders go off until release; raycasts then miss them, and the object can't
		// collide while moving.
		GetActiveElement ();
		DragThis.position = new Vector3 (DragThis.position.x, DragThis.position.y, DragThis.position.z);

		foreach (SpriteRenderer sr in DragThis.GetComponentsInChildren<SpriteRenderer>().ToList()) 
		{
			sr.sortingLayerName = GameManager.Instance.SortingLayerHolding;
		}
		DragThis.SetParent (SetDefaultParent);
		// Turned back on straight after GetActiveElement, so the main polygon stays active during
		// the drag; HoveringOver skips it through its MyParts filter.
		PolyCol.enabled = true;
		MoveTargetAreas (true);
		if (ClickAnimName != string.Empty && DragThis.GetComponent<Animator> () != null) {
			DragThis.GetComponent<Animator> ().Play (ClickAnimName);
		}

		IsOnFloor = false;

		// Characters aren't lifted; other objects rise by YoffsetValue over about 0.1 s.
		if (GetComponent<CharController> () == null) {
			StartCoroutine ("FingerOffset");
		}


		SoundLauncher (PlaySoundEvent.MOUSEDOWN);

		if (OnObjectMouseDown != null) OnObjectMouseDown ();
	}

	float fingerOffset = 0f;

	private void HandleOnInputHold() 
	{

		MousePos = Camera.main.ScreenToWorldPoint (new Vector2 (Input.mousePosition.x, Input.mousePosition.y));
		NowHoveringOver = HoveringOver ();
		CheckIfArrow ();
		if (CanMove) 
		{
			// For pointer (4,2), offset (0.5,0.5) and fingerOffset 1, the target is (4.5,3.5)
			// before clamping.
			float moveX = MousePos.x + this.clickOffset.x;
			float moveY = MousePos.y + this.clickOffset.y + fingerOffset;

			Vector3 clampedPosition = ClampInScreenBounds(moveX, moveY);

			// ClampInScreenBounds returns z 0, so the current z is kept here.
			DragThis.position = new Vector3 (clampedPosition.x, clampedPosition.y, DragThis.position.z);


		}
		if (OnObjectMouseHold != null) OnObjectMouseHold ();
	}

	/// <summary>
	/// Order matters: colliders come back first, then the bottom-edge probe decides floor or water,
	/// then container placement, then falling and reparenting. Callbacks and the drop event fire
	/// last.
	/// </summary>
	public void HandleOnInputUp() 
	{
		DisableColliders (false);
		if (transform.GetComponent<InWaterController>() != null) 
		{
			transform.GetComponent<InWaterController>().DisableWater = false;
			// An IceCream object as the first hovered element keeps water handling off.
			if (NowHoveringOver.Count > 0 && NowHoveringOver[0].tag == "IceCream") {
				transform.GetComponent<InWaterController>().DisableWater = true;
			}
		}
		// Equal only when no hold frame moved the pointer; FallBackToPos then eases out the finger
		// lift vertically.
		if (InitClick == MousePos && transform.GetComponent<ContainerController>() == null) {
			StartCoroutine(FallBackToPos());
		}
		IsInHand = false;

		SoundLauncher (PlaySoundEvent.MOUSEUP);

		CancelInvoke ("CheckIfTapped");
		ObjectPlacedInSomething = false;
		ObjectIsOn = null;
		GameManager GM = GameManager.Instance;

		// Probes from the bottom edge rather than the pivot, so the surface under the object's
		// base decides where it lands.
		var Hover = HoveringOver (true);
		if (Hover.Count > 0) 
		{
			foreach (Transform hoverTransform in Hover) 
			{
				// && binds tighter than ||, so the SandArea exclusion applies only to ground tags;
				// any shallow or deep water tag always counts.
				if (GM.GroundTag.Contains (hoverTransform.tag) && hoverTransform.tag != "SandArea"  || 
					GM.ShallowWaterTag.Contains(hoverTransform.tag) || 
					GM.DeepWaterTag.Contains(hoverTransform.tag)) {
					ObjectIsOn = hoverTransform.transform;
					IsOnFloor = true;
					CheckForTriger = false;
					if (hoverTransform.transform.tag == "DeepWater") 
					{
						SoundLauncher (PlaySoundEvent.WATER);	
					} 
					else 
					{
						SoundLauncher (PlaySoundEvent.LAND);		
					}
					SortingLayer.Instance.CalculateSortingLayerAndNr (DragThis, !IsOnFloor, OriginalSortingLayer);
					if (OnFallingEdgeCollHit != null) OnFallingEdgeCollHit (hoverTransform.transform);
					break;
				} 
				// Set for each hit that doesn't match before one that does; a match resets it to
				// false, so it ends true only when nothing matched.
				CheckForTriger = true;
			}
		} else 
		{
			CheckForTriger = true;	
		}

		// Uses the pivot-based list from the last hold frame, not the bottom-edge probe. The first
		// hovered tag in PlaceIn that has a ContainerController takes the object.
		foreach (Transform hovered in NowHoveringOver) {
			if (PlaceIn.Contains (hovered.tag) && hovered.GetComponent<ContainerController> () != null) {
				hovered.GetComponent<ContainerController> ().PlaceItInThis (DragThis);
				ObjectPlacedInSomething = true;
				if (transform.GetComponent<InWaterController>() != null)
				{
					transform.GetComponent<InWaterController>().DisableWater = true;
				}
				break;
			} 
		}

		// If the object wasn't placed and isn't on the floor, physics is released so it falls
		// until OnTriggerEnter2D stops it. Either way it moves into the current room's
		// ObjectsContainer.
		if (!ObjectPlacedInSomething) {
			if (!IsOnFloor) {
				objRB2D.isKinematic = false;
			} 
			DragThis.SetParent (GM.CurrentRoom.GetComponent<BgProperties> ().ObjectsContainer);
			DragThis.position = new Vector3 (DragThis.position.x, DragThis.position.y, OriginalZDept + -0.001f * SortingLayer.Instance.GetCurrentSortingOrder (DragThis));
		}

		// Runs after reparenting so IsInRoom reflects the new parent; SetDefaultParent is filled
		// only if still null.
		DecideParent (DragThis);

		HoldingObject = false;
		MoveTargetAreas (false);
		if (ReleaseAnimName != string.Empty && DragThis.GetComponent<Animator> () != null) {
			DragThis.GetComponent<Animator> ().Play (ReleaseAnimName);
		}


		// Since CheckIfTapped was cancelled above, IsItATap still true means the release came
		// within 0.1 s of the press.
		if (this.IsItATap && OnObjectMouseTap != null) OnObjectMouseTap ();
		if (OnObjectMouseUp != null) OnObjectMouseUp ();

		EventManager.Instance.TriggerDropObject(this.gameObject.GetInstanceID());
		// Releasing stops any pending room move scheduled by CheckIfArrow.
		CancelInvoke ("HoverMoveCamera");
	}

	void GetActiveElement()
	{
		BColliders = new List<BoxCollider2D> ();
		PColliders = new List<PolygonCollider2D> ();

		foreach (BoxCollider2D col in GetComponentsInChildren<BoxCollider2D> ())
		{
			if (col.enabled) BColliders.Add(col);
		}
		foreach (PolygonCollider2D col in GetComponentsInChildren<PolygonCollider2D> ())
		{
			if (col.enabled) PColliders.Add(col);
		}
		DisableColliders (true);
	}

	void DisableColliders (bool disable )
	{
		foreach (var el in BColliders) 
		{ 
			el.enabled =!disable;
		}
		foreach (var el in PColliders) 
		{ 
			el.enabled =!disable;
		}
	}

	/// <summary>
	/// Casts 20 units down from the bottom edge on the IgnoreColliderForCharacters mask. The
	/// entered collider is accepted only if nothing is hit or it is the first surface below, so
	/// colliders brushed from the side don't stop the fall.
	/// </summary>
	public void OnTriggerEnter2D(Collider2D col){

		if (CheckForTriger) {
			bool PassColChecker = false;
			RaycastHit2D hit = Physics2D.Raycast(new Vector2(DragThis.position.x,DragThis.position.y + PolyColLowPoint), Vector2.down, 20f, GameManager.Instance.IgnoreColliderForCharacters);
			if (hit.collider ==null) 
			{
				PassColChecker = true;
			}
			else if (hit.transform == col.transform) 
			{
				PassColChecker = true;
			}
			if (PassColChecker) {
				CheckForTriger = false;
				SortingLayer.Instance.CalculateSortingLayerAndNr (DragThis, !IsOnFloor, OriginalSortingLayer);
				objRB2D.isKinematic = true;
				DragThis.position = new Vector3 (DragThis.position.x, DragThis.position.y, OriginalZDept + -0.001f * SortingLayer.Instance.GetCurrentSortingOrder (DragThis));

				// DeepWater gives no drop sound here. Both callbacks still fire on every accepted
				// hit.
				if (col.transform.tag != "DeepWater") 
				{
					SoundLauncher (PlaySoundEvent.DROPLAND);	
				}

				if (OnFallingEdgeCollHit != null) OnFallingEdgeCollHit	(col.transform);
				if (OnFallingInWater != null) OnFallingInWater (col.transform);

			}
		}
	}

	/// <summary>
	/// A zero-length RaycastAll works as a point query at RayPos. Hits come back in RaycastAll
	/// order with every transform of this object removed.
	/// </summary>
	public List<Transform> HoveringOver(bool CalcFromPolyCol = false)
	{
		Vector3 RayPos = DragThis.position;
		if (CalcFromPolyCol) {
			RayPos = new Vector3 (DragThis.position.x, DragThis.position.y + PolyColLowPoint, DragThis.position.z);
		}
		var forSureHits = Physics2D.RaycastAll (RayPos, DragThis.TransformDirection (Vector3.down), 0f);
		List<RaycastHit2D>  hits = forSureHits.ToList ();
		List<Transform> hoverElement = new List<Transform> ();
		List<Transform> MyParts = DragThis.GetComponentsInChildren<Transform> ().ToList();
		foreach(RaycastHit2D hit in hits)
		{
			if (!MyParts.Contains (hit.transform)) 
			{
				hoverElement.Add (hit.transform);
			}
		}
		return hoverElement;
	}

	/// <summary>
	/// For each tag, only objects that have both a BoxCollider2D and a ContainerController are
	/// moved. They go 0.02 nearer than originalZ, or back to originalZ when false. A single-accept
	/// container that already has a child is left alone. FindGameObjectsWithTag throws for an
	/// undefined tag, so every entry must be a defined tag.
	/// </summary>
	public void MoveTargetAreas(bool MoveCloserToCamera = true, List<string> TaggedTargets = null)
	{
		if (TaggedTargets == null) {
			TaggedTargets = PlaceIn;
		}
		print ("## NAME: " + this.gameObject.name);
		foreach (string el in TaggedTargets) {
			foreach (GameObject o in GameObject.FindGameObjectsWithTag(el).ToList<GameObject>()) {
				if (o.GetComponent<BoxCollider2D> () != null && o.GetComponent<ContainerController> () != null) {
					if (MoveCloserToCamera) {
						if (o.GetComponent<ContainerController> ().MultiAccept == false && o.transform.childCount > 0) {

						} else {
							o.transform.localPosition = new Vector3 (o.transform.localPosition.x, o.transform.localPosition.y, o.GetComponent<ContainerController> ().originalZ - 0.02f);
						}
					} else {
						o.transform.localPosition = new Vector3 (o.transform.localPosition.x, o.transform.localPosition.y, o.GetComponent<ContainerController> ().originalZ);
					}
				}
			}
		}
	}

	void CheckIfTapped ()
	{
		IsItATap = false;
	}

	/// <summary>
	/// Only the first hovered element counts. Hovering a GoToRoom schedules the move for one second
	/// later, and hovering anything else cancels it. With nothing hovered the state is left as it
	/// is.
	/// </summary>
	void CheckIfArrow ()
	{
		if (NowHoveringOver.Count > 0 && PreventMoveRoom == false) {
			if (NowHoveringOver[0].GetComponent<GoToRoom>() != null) 
			{
				GoToRoomElement = NowHoveringOver[0].GetComponent<GoToRoom>();
				if (!GoToRoomSent) {
					Invoke ("HoverMoveCamera", 1f);
					GoToRoomSent = true;
				}
			} 
			else 
			{
				GoToRoomElement = null;
				if (GoToRoomSent) {	
					GoToRoomSent = false;
					CancelInvoke("HoverMoveCamera");
				}
			}
		}
	}

	/// <summary>
	/// Clears the flag so that hovering another GoToRoom can schedule a new move.
	/// </summary>
	void HoverMoveCamera() {
		GoToRoomElement.MoveCameraToRoom ();
		GoToRoomSent = false;
	}


	/// <summary>
	/// Walks up from obj, searching each level and its subtree for BgProperties. The first one
	/// found sets IsInRoom and, if unset, SetDefaultParent. At the root with nothing found, only
	/// SetDefaultParent changes, to the current room's container.
	/// </summary>
	void DecideParent(Transform obj) {
		BgProperties[] BP = obj.GetComponentsInChildren<BgProperties> ();
		if (BP.Length > 0) {
			if (SetDefaultParent == null) {
				SetDefaultParent = BP [0].ObjectsContainer;
			}
			IsInRoom = BP [0].transform;
		} else {
			if (obj.parent != null) {
				DecideParent (obj.parent);
			} else {
				SetDefaultParent = GameManager.Instance.CurrentRoom.GetComponent<BgProperties> ().ObjectsContainer;
			}
		}
	}

	public enum PlaySoundEvent { MOUSEDOWN, MOUSEUP, DROPLAND, LAND, WATER };

	/// <summary>
	/// Silent while a CharacterSocket is the first hovered element. SoundOverWrite clip names
	/// replace the defaults, and a Disable flag clears a sound only when no clip is given. LAND and
	/// DROPLAND stay silent over a container with ReciveSound. An empty name plays nothing.
	/// </summary>
	public void SoundLauncher(PlaySoundEvent playEvent)
	{
		if (NowHoveringOver.Count > 0 && NowHoveringOver [0].GetComponent<CharacterSocket> () != null) {
			return;
		}
		string Do_MouseDown = string.Empty,
		Do_MouseUp = string.Empty, 
		Do_Land = "Generic Item Drop Sound",
		Do_DropLand = "Generic Item Drop Sound", 
		Do_Water = "Item Drop on Water",
		Play = string.Empty;

		SoundOverWrite SO = GetComponent<SoundOverWrite> ();
		if (SO != null) 
		{
			if (SO.MouseDown != null) {
				Do_MouseDown = SO.MouseDown.name;
			} else if (SO.DisableMouseDown) {
				Do_MouseDown = string.Empty;
			}
			if (SO.MouseUp != null) {
				Do_MouseUp = SO.MouseUp.name;
			} else if (SO.DisableMouseUp) {
				Do_MouseUp = string.Empty;
			}
			if (SO.Land != null) {
				Do_Land = SO.Land.name;
			} else if (SO.DisableLand) {
				Do_Land = string.Empty;
			}
			if (SO.DropLand != null) {
				Do_DropLand = SO.DropLand.name;
			} else if (SO.DisableDropLand) {
				Do_DropLand = string.Empty;
			}
			if (SO.Water != null) {
				Do_Water = SO.Water.name;
			} else if (SO.DisableWater) {
				Do_Water = string.Empty;
			}
		}

		switch (playEvent) {
		case PlaySoundEvent.MOUSEDOWN:
			Play = Do_MouseDown;
			break;
		case PlaySoundEvent.MOUSEUP:
			Play = Do_MouseUp;
			break;
		case PlaySoundEvent.LAND:
			if (NowHoveringOver.Count > 0 && NowHoveringOver [0].GetComponent<ContainerController> () != null && NowHoveringOver [0].GetComponent<ContainerController> ().ReciveSound != null) {
				break;
			}
			Play = Do_Land;
			break;
		case PlaySoundEvent.DROPLAND:
			if (NowHoveringOver.Count > 0 && NowHoveringOver [0].GetComponent<ContainerController> () != null && NowHoveringOver [0].GetComponent<ContainerController> ().ReciveSound != null) {
				break;
			}
			Play = Do_DropLand;
			break;
		case PlaySoundEvent.WATER:
			Play = Do_Water;
			break;
		}
		if (Play != string.Empty) {
			SoundManager.Instance.Play (SoundManager.SoundType.Effect, Play, 1, false, false, true, 0, null, false);
		}

	}

	/// <summary>
	/// t rises by 10 per second, so at 60 fps about 0.167 per frame and the lift completes in
	/// roughly six frames. Lerp clamps t, so the final value is exactly YoffsetValue.
	/// </summary>
	IEnumerator FingerOffset() 
	{
		float t = 0.0f;
		while ( t <= 1.0f ) 
		{
			t += Time.deltaTime * 10f;
			fingerOffset = Mathf.Lerp (0, YoffsetValue, t);
			yield return null;
		}
	}

	/// <summary>
	/// With pivot x 0, sprite x from -1 to 2 and camera x from -10 to 10, spriteBounds.x is -2 and
	/// .y is -1, so x is clamped to [-9, 8] and the whole sprite stays visible.
	/// </summary>
	Vector3 ClampInScreenBounds (float moveX, float moveY)
	{
		Vector3 setPosition = new Vector3 (Mathf.Clamp (moveX, CC.CamTopLeft.x - spriteBounds.y, CC.CamTopRight.x + spriteBounds.x), 
			Mathf.Clamp (moveY, CC.CamBottomLeft.y + spriteBounds.w, CC.CamTopLeft.y - spriteBounds.z), 0f);
		return setPosition;
	}

	/// <summary>
	/// Unites the world bounds of enabled sprite renderers and returns (pivot minus right edge,
	/// left edge minus pivot, top minus pivot, pivot minus bottom) as x, y, z, w.
	/// </summary>
	Vector4 CalculateBounds()
	{
		Vector4 size = new Vector4 (-99999, -99999, 99999, 99999);

		foreach (SpriteRenderer sr in GetComponentsInChildren<SpriteRenderer>()) 
		{
			if (sr.enabled == true) {
				if (sr.bounds.max.x > size.x) {
					size = new Vector4 (sr.bounds.max.x, size.y, size.z, size.w);
				}
				if (sr.bounds.max.y > size.y) {
					size = new Vector4 (size.x, sr.bounds.max.y, size.z, size.w);
				}

				if (sr.bounds.min.x < size.z) {
					size = new Vector4 (size.x, size.y, sr.bounds.min.x, size.w);
				}
				if (sr.bounds.min.y < size.w) {
					size = new Vector4 (size.x, size.y, size.z, sr.bounds.min.y);
				}
			}
		}

		float maxYOffset = size.y - transform.position.y;
		float minYOffset = transform.position.y - size.w;
		float minXOffset = transform.position.x - size.x;
		float maxXOffset = size.z - transform.position.x;

		return new Vector4 (minXOffset, maxXOffset, maxYOffset, minYOffset);
	}

	/// <summary>
	/// Eases y from its current value back to InitPos.y over about 0.1 s, keeping x and z.
	/// Afterwards z is recomputed from sorting order unless the new parent is a container.
	/// </summary>
	IEnumerator FallBackToPos() 
	{
		float count = 0f;
		Vector3 pos = transform.position;
		while (count < 1) 
		{
			count += Time.deltaTime * 10f;
			transform.position = new Vector3(pos.x, Mathf.Lerp(pos.y, InitPos.y, count), pos.z);
			yield return null;
		}
		if (transform.parent.GetComponent<ContainerController>() == null) 
		{
			DragThis.position = new Vector3 (DragThis.position.x, DragThis.position.y, OriginalZDept + -0.001f * SortingLayer.Instance.GetCurrentSortingOrder (DragThis));
		}
	}
}
}
