/*
 * Receives items dropped into a container. PlaceItInThis plays a receive sound, copies a sorting
 * layer and order onto the item and parents it under DropZone or the container itself. It then
 * either animates the item down into the container and destroys it, or raises PlacedInContainer.
 * With MultiAccept off, the container's BoxCollider2D stays off until the held item's InputManager
 * reports a press. originalZ records the starting local z and is not read here.
 */
using UnityEngine;
using System.Collections;
using System;

namespace Zalmera
{
	public class ContainerController : MonoBehaviour
	{
		public Transform DropZone;
		public bool DestroyObjects;
		public AudioClip ReciveSound;
		/// <summary>
		/// if true then it can have multiple items in it
		/// </summary>
		[Tooltip("if its true then it can have multiple items in it")]
		public bool MultiAccept = true;

		// sorting layer and order taken from this renderer, if specified here
		[Header("Sorting Info")]
		public SpriteRenderer GetSortingOrder;
		/// <summary>
		/// Give this sorting order to the item
		/// </summary>
		public int GetSortingNr;
		/// <summary>
		/// Raised only when DestroyObjects is false.
		/// </summary>
		public Action<Transform> PlacedInContainer;
		private SortingLayer SL;
		/// <summary>
		/// The last item placed in single-accept mode; each placement overwrites it.
		/// </summary>
		private Transform SingleObj;
		public float originalZ { get; set; }

		/// <summary>
		/// Sets the default z pos for reset
		/// </summary>
		private void Start ()
		{
			originalZ = transform.localPosition.z;
		}

		/// <summary>
		/// Places the item in this container, accepts only one at a time unless MultiAccept is set
		/// </summary>
		/// <param name="obj">Object.</param>
		public void PlaceItInThis (Transform obj)
		{
			if (!MultiAccept) {
				// HandleOnRemove is subscribed to this item's press and switches the collider back
				// on.
				transform.GetComponent<BoxCollider2D>().enabled = false;
				SingleObj = obj;
				SingleObj.GetComponent<InputManager>().OnInputDown += HandleOnRemove;
			}
			// Fetched here rather than in Start, so placement works even before Start has run.
			SL = SortingLayer.Instance;

			if (ReciveSound != null) {
				SoundManager.Instance.Play (SoundManager.SoundType.Effect, ReciveSound.name);
			}

			// Order of choice: first GetSortingOrder's layer and order, then a nonzero
			// GetSortingNr with the item's OriginalSortingLayer, then the container's own values
			// if it or a child has a SpriteRenderer. Otherwise the item's sorting is left
			// unchanged.
			if (GetSortingOrder != null) {
				SL.SetSortingLayerTo (obj, GetSortingOrder.sortingLayerName);
				SL.SetSortingOrderTo (obj, GetSortingOrder.sortingOrder);
			} else if (GetSortingNr != 0) {
				SL.SetSortingLayerTo (obj, obj.GetComponent<ObjectController>().OriginalSortingLayer);
				SL.SetSortingOrderTo (obj, GetSortingNr);
			} else if (transform.GetComponentsInChildren<SpriteRenderer> ().Length > 0) {
				SL.SetSortingLayerTo (obj, SL.GetCurrentSortingLayer (transform));
				SL.SetSortingOrderTo (obj, SL.GetCurrentSortingOrder (transform));
			}

			Transform Target = transform.GetComponent<ContainerController>().DropZone;
			if (Target == null) {
				Target = transform;
			}
			obj.SetParent (Target);

			if (DestroyObjects) {
				// A GarbageCan is notified before the item starts its removal animation.
				if (transform.tag == "GarbageCan") {
					transform.GetComponent<GarbageCan>().GarbageResived();
				}
				StartCoroutine(YMoveToDropZone(obj ,Target));
				obj.GetComponent<PolygonCollider2D> ().enabled = false;
			} else if (PlacedInContainer != null) {
				PlacedInContainer (obj);
			}
		}

		private void HandleOnRemove()
		{
			// Unsubscribes itself, so it runs once per placed item.
			transform.GetComponent<BoxCollider2D>().enabled = true;
			SingleObj.GetComponent<InputManager> ().OnInputDown -= HandleOnRemove;
		}

		/// <summary>
		/// Frame-based rather than time-based. About 10 frames move the item's world position onto
		/// the container, then after 0.2 s about 20 frames slide it 3 units down locally and shrink
		/// it to 0.4 scale before destroying it. At 60 fps the two moves take roughly 0.17 s and
		/// 0.33 s.
		/// </summary>
		private IEnumerator YMoveToDropZone(Transform obj, Transform Container)
		{
			float counter = 0;
			float speed = 0.1f;
			Vector3 startPos = obj.position;
			Vector3 startScale = obj.localScale;

			while (counter < 1) {
				counter += speed;
				obj.position = Vector3.Lerp (startPos, Container.position, counter);
				yield return null;
			}

			// Captured after the reparenting in PlaceItInThis, so it is relative to the drop
			// target.
			startPos = obj.localPosition;
			counter = 0;
			speed = 0.05f;

			yield return new WaitForSeconds(0.2f);

			while (counter < 1) {
				counter += speed;
				obj.localPosition = Vector3.Lerp (startPos, startPos + new Vector3 (0, -3, 0), counter);
				obj.localScale = Vector3.Lerp (startScale, new Vector3 (0.4f, 0.4f, 1), counter)	;
				yield return null;
			}
			Destroy (obj.gameObject);
		}
	}
}
