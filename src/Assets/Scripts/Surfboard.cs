/*
 * Switches a board between a land form and a floating form that shows a character socket, based on
 * the water and ground around it. A press forces the land form, and a release casts rays to choose
 * a form. An OnFallingEdgeCollHit report on DeepWater makes it float. A tap while afloat slides it
 * right until its edge leaves WaterCollider. Each form sets the sprite, the collider shapes and
 * the polygon low point that the rays start from.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Zalmera
{
	[RequireComponent(typeof(InWaterController))]
	public class Surfboard : MonoBehaviour
	{
		public SpriteRenderer TheSprite;
		public Sprite ChangeTo;
		public Transform Socket;
		public Vector2 LeftRightLimits;
		public LayerMask GroundCollider;
		public PolygonCollider2D WaterCollider;
		
		ObjectController OC;
		InWaterController IWC;
		BoxCollider2D BC2D;
		SortingLayer SL;
		InputManager IM;
		
		/// <summary>
		/// Collider and sprite values captured in Start so that the land form can be restored.
		/// </summary>
		Vector2 DefaultOffset;
		Vector2 DefaultSize;
		Sprite DefaultSprite;
		bool StopPatrol;
		bool IsInWater;
		bool StopDrift;
		float boardOffset;
		Coroutine SlideRoutine;
		
		// Use this for initialization
		void Start ()
		{
			OC = GetComponent<ObjectController> ();
			IWC = GetComponent<InWaterController> ();
			IM = GetComponent<InputManager> ();
			BC2D = transform.GetComponent<BoxCollider2D> ();
			DefaultOffset = BC2D.offset;
			DefaultSize = BC2D.size;
			DefaultSprite = TheSprite.sprite;
			
			IM.OnInputUp += HandleOnMouseUp;
			IM.OnInputDown += HandleOnMouseDown;
			IM.OnInputTap += HandleOnMouseTap;
			
			OC.OnFallingEdgeCollHit += HandlenFallingEdgeCollHit;
			IWC.OnGround += HandleOnGround;
			
			if (!IsInWater)
				Socket.GetComponent<BoxCollider2D> ().enabled = false;

			// A zero-length ray returns only colliders at the board's low point, so a board placed
			// on DeepWater runs the release logic to choose its form.
			RaycastHit2D[] RHarray = Physics2D.RaycastAll (new Vector2 (transform.position.x, transform.position.y + OC.PolyColLowPoint), Vector2.down, 0);
			foreach (RaycastHit2D hit in RHarray) {
				// Change the sprite if it's over DeepWater
				if (hit.transform.tag == "DeepWater") {
					HandleOnMouseUp ();
					break;
				}
			}
		}
		
		void HandleOnMouseDown ()
		{
			ChangeState (false);
			if (IWC.Water != null) {
				// Stopping the slide and detaching the water object keeps the water from being
				// carried along while the board is held.
				StopDrift = true;
				if (SlideRoutine != null)
					StopCoroutine (SlideRoutine);
				IWC.Water.transform.parent = null;
			}
		}
		
		void HandleOnMouseUp ()
		{
			// see if there is ground Right below it
			bool Direct = false;
			// Ground within 10 units directly below keeps the land form that was set on press.
			RaycastHit2D[] Directhits = Physics2D.RaycastAll (new Vector2 (transform.position.x, transform.position.y + OC.PolyColLowPoint), Vector2.down, 10, GameManager.Instance.IgnoreCollider);
			foreach (RaycastHit2D hit in Directhits) {
				if (hit.transform.tag == "Ground") {
					Direct = true;
					break;
				}
			}
			
			RaycastHit2D[] Lefthits = Physics2D.RaycastAll (new Vector2 (transform.position.x, transform.position.y + OC.PolyColLowPoint), Vector2.left, 20, GameManager.Instance.IgnoreCollider);
			RaycastHit2D[] Righthits = Physics2D.RaycastAll (new Vector2 (transform.position.x, transform.position.y + OC.PolyColLowPoint), Vector2.right, 20, GameManager.Instance.IgnoreCollider);

			float LeftDist = 0;
			float RightDist = 0;
			
			if (!Direct) {
				foreach (RaycastHit2D hit in Lefthits) {
					if (hit.transform.tag == "DeepWater") {
						LeftDist = hit.distance;
						break;
					}
				}
				
				foreach (RaycastHit2D hit in Righthits) {
					if (hit.transform.tag == "Ground") {
						RightDist = hit.distance;
						break;
					}
				}

				// The nearer of DeepWater on the left and Ground on the right wins: DeepWater at 3
				// and Ground at 5 gives the floating form. A tie also floats, including the case
				// where neither is found and both distances stay 0.
				if (LeftDist < RightDist) {
					ChangeState (true);
				} else if (LeftDist > RightDist) {
					ChangeState (false);
				} else {
					ChangeState (true);
				}
			}

		}
		
		void HandlenFallingEdgeCollHit (Transform objHit)
		{
			if (objHit.tag == "DeepWater")
				ChangeState (true);
		}
		
		void HandleOnGround ()
		{
			// Kick the character out to the ground
			if (Socket.GetComponent<CharacterSocket> ().Occupied) {
				Transform Char = Socket.GetChild (0);
				Char.SetParent (Char.GetComponent<ObjectController> ().SetDefaultParent);
				Socket.GetComponent<CharacterSocket> ().RemoveChar (Char);
			}
		}
		
		void HandleOnMouseTap ()
		{
			if (IsInWater) {
				// if its currentlydriftingto the shore or castaway, stop it before takig it out.
				if (IWC.Water != null) {
					StopDrift = true;
					if (SlideRoutine != null)
						StopCoroutine (SlideRoutine);
					IWC.Water.transform.parent = null;
				}
				// The flag is cleared after stopping so the new slide can run.
				StopDrift = false;
				// The probe point sits at the sprite's right edge, so the slide stops once that
				// edge leaves the water.
				boardOffset = TheSprite.sprite.bounds.max.x;
				SlideRoutine = StartCoroutine (SlideToShore ());
			}
		}
		
		void ChangeState (bool InWater)
		{
			if (InWater) {
				IsInWater = true;
				TheSprite.sprite = ChangeTo;
				transform.GetComponent<PolygonCollider2D> ().offset = new Vector2 (0, 1.94f);
				// 999 seeds a minimum search over the polygon's local points: with y values of
				// -0.5 and 0.3, the low point becomes -0.5. The collider offset is not added.
				OC.PolyColLowPoint = 999;
				foreach (Vector2 polyVert in GetComponent<PolygonCollider2D> ().points)
					if (OC.PolyColLowPoint > polyVert.y)
						OC.PolyColLowPoint = polyVert.y;
				
				BC2D.offset = new Vector2 (-0.1f, 0);
				BC2D.size = new Vector2 (4.8f, 1.05f);
				Socket.gameObject.SetActive (true);
				
			} else {
				IsInWater = false;
				TheSprite.sprite = DefaultSprite;
				transform.GetComponent<PolygonCollider2D> ().offset = new Vector2 (0, 0.0f);
				OC.PolyColLowPoint = 999;
				foreach (Vector2 polyVert in GetComponent<PolygonCollider2D> ().points)
					if (OC.PolyColLowPoint > polyVert.y)
						OC.PolyColLowPoint = polyVert.y;
				BC2D.offset = DefaultOffset;
				BC2D.size = DefaultSize;
				BC2D.enabled = true;
				
				// kick whatever is on it
				if (Socket.childCount > 0) {
					Transform ChildT = Socket.GetChild (0);
					// The ejected child goes back into the current room's object container with
					// its physics and colliders restored, and is marked as in deep water.
					ChildT.SetParent (GameManager.Instance.CurrentRoom.GetComponent<BgProperties> ().ObjectsContainer);
					// unfreez him and restore colliders
					ChildT.GetComponent<Rigidbody2D> ().isKinematic = false;
					ChildT.GetComponent<PolygonCollider2D> ().enabled = true;
					ChildT.GetComponent<InWaterController> ().DeepWater = true;
					ChildT.GetComponent<ObjectController> ().CheckForTriger = true;
					// empty the socket of him
					Socket.GetComponent<CharacterSocket> ().RemoveChar (ChildT);
				}
				
				Socket.gameObject.SetActive (false);
				
				SortingLayer.Instance.CalculateSortingLayerAndNr (transform, false, "Elements");
			}
		}
		
		IEnumerator SlideToShore ()
		{
			if (IWC.Water != null) {
				// Parenting the water object to the board makes it move along with the board
				// during the slide.
				IWC.Water.transform.SetParent (transform);
			}
			while (WaterCollider.OverlapPoint(transform.position + new Vector3 (boardOffset, 0, 0)) && !StopDrift) {
				// The step is per frame, so the speed follows the frame rate: 0.03 per frame at 60
				// frames per second is 1.8 units per second.
				transform.position += new Vector3 (0.03f, 0, 0);
				yield return null;
			}
			
			if (IWC.Water != null) {
				IWC.Water.transform.parent = null;
			}
		}
	}
}
