/*
 * Swims a fish back and forth between a FishContainer's left and right bound markers. Show places
 * it at a given or random point inside the bounds and starts YPatrol in a random direction. Each
 * pass ends by starting a new pass the other way at a random height. LateUpdate forces the
 * Rigidbody2D back to kinematic every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Zalmera
{
	public class Fish : MonoBehaviour
	{
		public Transform Container;
		private FishContainer Corner;
		private Rigidbody2D RB2D;

		void Start()
		{
			RB2D = GetComponent<Rigidbody2D> ();
		}

		void LateUpdate()
		{
			if (!RB2D.isKinematic) {
				RB2D.isKinematic = true;
			} 
		}
			
		public void Show (Vector2 pos, bool randomPos = false)
		{
			Corner = Container.GetComponent<FishContainer>();
			gameObject.SetActive (true);
			float rndX = UnityEngine.Random.Range (Corner.TopLeft.position.x, Corner.TopRight.position.x);
			float rndY = UnityEngine.Random.Range(Corner.TopLeft.position.y, Corner.BottomLeft.position.y);
			// A zero pos counts as "no position", so a fish asked to appear at the origin lands at
			// a random spot.
			if (randomPos || pos == Vector2.zero) {
				transform.position = new Vector3(rndX, rndY, transform.position.z);
			} else {
				transform.position = new Vector3(pos.x, pos.y, transform.position.z);
			}

			int[] Dir = new int[]{ -1, 1 };
			Vector3 direction = new Vector3(Dir[UnityEngine.Random.Range(0, Dir.Length)], 0, 0);

			// The first pass keeps the current height, because RndY is false.
			StartCoroutine(YPatrol(direction, false));
		}

		public void Hide()
		{
			StopCoroutine ("YPatrol");
			gameObject.SetActive (false);
		}

		private IEnumerator YPatrol(Vector3 direction, bool RndY = true)
		{
			GetComponent<SpriteRenderer> ().sortingOrder = 0;
			// Range(0, 100) yields 0–99, so 49 of the 100 values draw the fish at order 2000 and
			// the rest at 0.
			if (UnityEngine.Random.Range(0, 100) > 50) {
				GetComponent<SpriteRenderer> ().sortingOrder = 2000;
			}


			float Rnd = transform.position.y;
			if (RndY) {
				Rnd = UnityEngine.Random.Range (Corner.TopLeft.position.y, Corner.BottomLeft.position.y);
			}
			transform.position = new Vector3 (transform.position.x, Rnd, transform.position.z);
			transform.localScale = new Vector3(direction.x, 1, 1);

			// Direction 1 sets scale x to 1 and moves left past TopLeft; -1 mirrors the sprite and
			// moves right past TopRight, at one unit per second.
			if (direction.x == 1) {
				while(transform.position.x > Corner.TopLeft.position.x) {
					transform.Translate (new Vector3 (-1, 0, 0) * Time.deltaTime);
					yield return null;
				}
			} else {
				while(transform.position.x < Corner.TopRight.position.x) {
					transform.Translate (new Vector3 (1, 0, 0) * Time.deltaTime);
					yield return null;
				}
			}
			// Each pass starts a fresh coroutine for the reversed direction, and the current one
			// then ends.
			StartCoroutine(YPatrol(direction * -1));
		}
	}
}
