/*
 * Snaps a character into this socket and lets listeners know when one arrives or leaves. Start
 * turns the socket's BoxCollider2D off and makes it a trigger, then after 0.2 s receives whatever
 * object is already its first child. ResiveChar parents the character here, makes its Rigidbody2D
 * kinematic, optionally centres it, sets its stance from CharPosition, copies sorting settings
 * onto it and raises SocketTriggered. RemoveChar only re-enables the character's
 * InWaterController, clears Occupied and raises SocketCharRemoved; it does not unparent the
 * character.
 */
using UnityEngine;
using System;

namespace Zalmera
{
	public class CharacterSocket : MonoBehaviour
	{
		/// <summary>
		/// Char position that snaps in here.
		/// </summary>
		public sType CharPosition;
		/// <summary>
		/// When false, the character keeps its world position after being parented here.
		/// </summary>
		public bool	MoveToMiddle = true;
		/// <summary>
		/// Workout from where you move the Y pos. 
		/// If true then it will calculate it from the Poly collider and if false it will use the charcontrollers feet location
		/// </summary>
		public bool FromPolyCollider = true;
		/// <summary>
		/// Set by ResiveChar and cleared by RemoveChar; nothing in this class reads it.
		/// </summary>
		public bool Occupied;

		public Action<Transform> SocketTriggered;
		public Action<Transform> SocketCharRemoved;

		/// <summary>
		/// Assigned in Start, so ResiveChar must not run before Start.
		/// </summary>
		private SortingLayer SL;

		[Header("Sorting order From Element")]
		public Transform SortingOrderFrom;
		[Header("Sorting order From Specific Nr")]
		public int SortingOrderNr;
		public string DefaultSotingLayerName;
		[HideInInspector]
		public float DefaultDepth;
		public AudioClip ReciveSound;

		public void Start()
		{
			DefaultDepth = transform.localPosition.z;
			BoxCollider2D BC2D = GetComponent<BoxCollider2D>();
			SL = SortingLayer.Instance;
			BC2D.enabled = false;
			BC2D.isTrigger = true;
			SetSocketToTarget ();
			// Invoke finds the method by its name, so renaming setChar breaks this call.
			Invoke ("setChar",0.2f);
		}

		public void setChar()
		{
			if (transform.childCount > 0) {
				ResiveChar (transform.GetChild (0));
			}
		}

		/// <summary>
		/// Char must carry InWaterController, Rigidbody2D and CharController. It also needs
		/// ObjectController when MoveToMiddle and FromPolyCollider are both set.
		/// </summary>
		public void ResiveChar(Transform Char)
		{
			if (ReciveSound != null) {
				SoundManager.Instance.Play (SoundManager.SoundType.Effect, ReciveSound.name);
			}
			InWaterController IWS = Char.GetComponent<InWaterController> ();
			Rigidbody2D RB2D = Char.GetComponent<Rigidbody2D> ();
			PolygonCollider2D PC2D = Char.GetComponent<PolygonCollider2D>();
			CharController CC = Char.GetComponent<CharController> ();
			ObjectController OC = Char.GetComponent<ObjectController>();
			// stop wave interruption and make the Rigidbody kinematic
			IWS.InteruptWave = false;
			RB2D.isKinematic = true;
			// set parent to socket
			Char.SetParent(transform);
			if (MoveToMiddle) {
				if (FromPolyCollider) {
					// Shifts the character up by its collider's low point, so a PolyColLowPoint of
					// -0.5 gives a local y of 0.5.
					Char.localPosition = new Vector3 (0, -OC.PolyColLowPoint, 0);
				} else {
					Char.localPosition = new Vector3 (0, 0, 0);
				}
			}
			Occupied = true;
			// Set Animation based on enum
			if (CharPosition == sType.STANDING) {
				CC.ChangeStateTo (CharController.StanceType.STANDING);
			} else if (CharPosition == sType.SITTING) {
				CC.ChangeStateTo (CharController.StanceType.SITTING);
			} else if (CharPosition == sType.SLEEPING) {
				CC.ChangeStateTo (CharController.StanceType.SLEEPING);
			}
				
			// Marks the first child with this socket, which is Char when the socket held no other
			// child.
			SetSocketToTarget ();
			// Change char sorting layer and order
			if (SortingOrderFrom != null) {
				SL.SetSortingOrderTo (Char.transform, SL.GetCurrentSortingOrder (SortingOrderFrom));
				SL.SetSortingLayerTo (Char.transform, SL.GetCurrentSortingLayer (SortingOrderFrom));
			} else if (SortingOrderNr != 0) {
				SL.SetSortingOrderTo (Char.transform, SortingOrderNr);
				SL.SetSortingLayerTo (Char.transform, DefaultSotingLayerName);
			} else {
				// At a world y of 1.234 the order is round(-123.4) = -123, so lower sockets get
				// higher orders.
				SL.SetSortingOrderTo (Char.transform, Mathf.RoundToInt(0 + transform.position.y * -100));
				SL.SetSortingLayerTo (Char.transform, "Elements");
			}
				
			// Send Event
			if (SocketTriggered != null) {
				SocketTriggered(Char);
			}
		}

		private void SetSocketToTarget()
		{
			if (transform.childCount > 0) {
				transform.GetChild (0).GetComponent<CharController> ().InSocket = transform;
			}
		}

		/// <summary>
		/// Rigidbody and parent are left unchanged, so the caller must restore them.
		/// </summary>
		public void RemoveChar(Transform Char)
		{
			if (Char.GetComponent<InWaterController> () != null) {
				Char.GetComponent<InWaterController> ().enabled = true;
			}
			Occupied = false;
			if (SocketCharRemoved != null) {
				SocketCharRemoved(Char);
			}
		}

		public enum sType {
			STANDING,
			SITTING,
			SLEEPING,
		}
	}
}
