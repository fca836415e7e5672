/*
 * Runs a submarine that starts underwater, patrols, surfaces and opens its hatch, then dives again
 * whenever the open hatch reports press or tap input. Closing the hatch switches off the colliders
 * of any character in CharacterSocket, remembering which were on, then starts the dive coroutine.
 * That coroutine ends by reopening the hatch and switching those colliders back on. While diving
 * and surfacing, the submarine and the WaterFoam are scaled by how far the submarine is between y
 * = -8 and its starting height.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace Zalmera
{
	public class Submarine : MonoBehaviour
	{
		public Transform Water;
		public InputManager OpenedDoor;
		public InputManager ClosedDoor;
		public BoxCollider2D CharacterSocket;
		/// <summary>
		/// Colliders that were enabled on the seated character when the hatch closed; only these
		/// are re-enabled when it opens.
		/// </summary>
		private List<BoxCollider2D> BoxColliders;
		public Transform WaterFoam;
		public Transform WaterCover;

		// Use this for initialization
		void Start ()
		{
			BoxColliders = new List<BoxCollider2D> ();
			// Input on the open hatch closes it, so both a press and a tap start a dive.
			OpenedDoor.OnInputDown += HandleOnClosedDoor;
			OpenedDoor.OnInputTap += HandleOnClosedDoor;
			StartCoroutine (YSubStart ());
		}

		void HandleOnOpenedDoor ()
		{
			// The same Door Gameobject contains a SpriteRenderer and a BoxCollider2D
			ClosedDoor.GetComponent<SpriteRenderer> ().enabled = false;
			ClosedDoor.GetComponent<BoxCollider2D> ().enabled = false;
			
			OpenedDoor.GetComponent<SpriteRenderer> ().enabled = true;
			OpenedDoor.GetComponent<BoxCollider2D> ().enabled = true;
			SoundManager.Instance.Play (SoundManager.SoundType.Effect, "Submarine Hatch Open");

			// The list is replaced afterwards so the next close starts with an empty record.
			foreach (BoxCollider2D col in BoxColliders)
				col.enabled = true;
			BoxColliders = new List<BoxCollider2D> ();
		}

		void HandleOnClosedDoor ()
		{
			// The same Door Gameobject contains a SpriteRenderer and a BoxCollider2D
			ClosedDoor.GetComponent<SpriteRenderer> ().enabled = true;
			ClosedDoor.GetComponent<BoxCollider2D> ().enabled = true;
			
			OpenedDoor.GetComponent<SpriteRenderer> ().enabled = false;
			OpenedDoor.GetComponent<BoxCollider2D> ().enabled = false;

			if (CharacterSocket.transform.childCount > 0) {
				// Only the socket's first child is treated as the seated character. Colliders that
				// were already disabled are disabled again but not recorded, so they stay off when
				// the hatch reopens.
				BoxCollider2D[] Cols = CharacterSocket.transform.GetChild (0).GetComponentsInChildren<BoxCollider2D> (false);
				foreach (BoxCollider2D col in Cols) {
					if (col.enabled)
						BoxColliders.Add (col);
					col.enabled = false;
				}
			}
			StartCoroutine (YSubmarge ());
			SoundManager.Instance.Play (SoundManager.SoundType.Effect, "Submarine Hatch Close");
		}

		IEnumerator YSubmarge ()
		{
			Vector3 initPos = transform.position;
			float speed = 3;
			int patrolCounter = 4;
			SoundManager.Instance.Play (SoundManager.SoundType.Effect, "Submarine Going Down v2", 1f, false, false, false, 0f, transform, true);
			// Get in the water
			float distance = transform.position.y + 8;
			float delta = distance;

			while (transform.position.y > -8) {
				transform.Translate (Vector3.down * Time.deltaTime * speed);
				// The foam shrinks with the remaining depth ratio while the submarine scales from
				// 1 down to 0.5. Halfway down, delta / distance = 0.5, which gives a foam scale of
				// 0.5 and a submarine scale of 0.75.
				WaterFoam.localScale = new Vector3 (delta / distance, delta / distance, delta / distance);
				delta -= Time.deltaTime * speed;
				// delta can drop below zero on the last frame, so the scale is held at 0.5 there.
				if (delta > 0)
					transform.localScale = new Vector3 (0.5f + delta / distance / 2, 0.5f + delta / distance / 2, 0.5f + delta / distance / 2);
				else
					transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
				yield return null;
			}
			
			// Disable Foam and hide the Cover
			WaterFoam.localScale = Vector3.zero;
			WaterCover.gameObject.SetActive (false);

			// normalize the scale as well
			transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);

			// Start Patrollling and RadarSounds
			AudioController Sonar = SoundManager.Instance.Play (SoundManager.SoundType.Effect, "Submarine Underwater Sonar v2", 1f, false, true, false, 0f, transform, true);

			while (patrolCounter != 0) {
				patrolCounter--;
				// The sign of the x scale is the facing. A positive scale sweeps left to x = -7
				// and a negative one sweeps right to x = 35. Each sweep ends by flipping the
				// facing, so the four legs alternate.
				if (transform.localScale.x <= 0) {
					while (transform.position.x < 35) {
						transform.Translate (Vector3.right * Time.deltaTime * speed);
						yield return null;
					}
					transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
				} else {
					while (transform.position.x > -7) {
						transform.Translate (Vector3.left * Time.deltaTime * speed);
						yield return null;
					}
					transform.localScale = new Vector3 (-0.5f, 0.5f, 0.5f);
				}

				yield return null;
			}

			// final move back to x spot
			if (transform.position.x - initPos.x < 0)
				while (transform.position.x < initPos.x) {
					transform.Translate (Vector3.right * Time.deltaTime * speed);
					yield return null;
				}
			else {
				while (transform.position.x > initPos.x) {
					transform.Translate (Vector3.left * Time.deltaTime * speed);
					yield return null;
				}
			}

			Sonar.Stop ();

			// Get out of the water
			WaterCover.gameObject.SetActive (true);
			SoundManager.Instance.Play (SoundManager.SoundType.Effect, "Submarine Coming Up v2", 1f, false, false, false, 0f, transform, true);
			// The climb uses the same speed, so delta grows back toward distance and the foam and
			// scale mirror the dive. Once delta reaches distance, the scale is held at 1.
			while (transform.position.y < 1.86f) {
				transform.Translate (Vector3.up * Time.deltaTime * speed);
				delta += Time.deltaTime * speed;
				
				WaterFoam.localScale = new Vector3 (delta / distance, delta / distance, delta / distance);
				
				if (delta < distance)
					transform.localScale = new Vector3 (0.5f + delta / distance / 2, 0.5f + delta / distance / 2, 0.5f + delta / distance / 2);
				else
					transform.localScale = new Vector3 (1, 1, 1);
				yield return null;
			}
			
			// show the foam again
			WaterFoam.localScale = Vector3.one;
			
			// Show OpenedDoor
			HandleOnOpenedDoor ();
		}

		/// <summary>
		/// The opening sequence forces the closed hatch and the submerged state, patrols ten legs,
		/// then surfaces and opens the hatch exactly as after a dive.
		/// </summary>
		IEnumerator YSubStart ()
		{
			// Show ClosedDoor
			ClosedDoor.GetComponent<SpriteRenderer> ().enabled = true;
			ClosedDoor.GetComponent<BoxCollider2D> ().enabled = true;

			// Hide OpenedDoor
			OpenedDoor.GetComponent<SpriteRenderer> ().enabled = false;
			OpenedDoor.GetComponent<BoxCollider2D> ().enabled = false;

			Vector3 initPos = transform.position;
			float speed = 3;
			int patrolCounter = 10;
			// distance is taken from the height the submarine was placed at, before it is moved to
			// -8, so surfacing scales relative to that height.
			float distance = transform.position.y + 8;
			float delta = 0;			// it starts at the bottom, as after a dive
			WaterFoam.localScale = Vector3.zero;
			WaterCover.gameObject.SetActive (false);
			transform.position = new Vector3 (transform.position.x, -8, transform.position.z);
			transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
			
			// Start Patrollling and RadarSounds
			AudioController Sonar = SoundManager.Instance.Play (SoundManager.SoundType.Effect, "Submarine Underwater Sonar v2", 1f, false, true, false, 0f, transform, true);

			while (patrolCounter != 0) {
				patrolCounter--;
				if (transform.localScale.x <= 0) {
					while (transform.position.x < 35) {
						transform.Translate (Vector3.right * Time.deltaTime * speed);
						yield return null;
					}
					transform.localScale = new Vector3 (0.5f, 0.5f, 0.5f);
				} else {
					while (transform.position.x > -7) {
						transform.Translate (Vector3.left * Time.deltaTime * speed);
						yield return null;
					}
					transform.localScale = new Vector3 (-0.5f, 0.5f, 0.5f);
				}
				yield return null;
			}

			// final move back to x spot
			if (transform.position.x - initPos.x < 0)
				while (transform.position.x < initPos.x) {
					transform.Translate (Vector3.right * Time.deltaTime * speed);
					yield return null;
				}
			else {
				while (transform.position.x > initPos.x) {
					transform.Translate (Vector3.left * Time.deltaTime * speed);
					yield return null;
				}
			}
			
			Sonar.Stop ();
			
			// Get out of the water
			WaterCover.gameObject.SetActive (true);
			SoundManager.Instance.Play (SoundManager.SoundType.Effect, "Submarine Coming Up v2", 1f, false, false, false, 0f, transform, true);
			while (transform.position.y < 1.86f) {
				transform.Translate (Vector3.up * Time.deltaTime * speed);
				delta += Time.deltaTime * speed;
				
				WaterFoam.localScale = new Vector3 (delta / distance, delta / distance, delta / distance);
				
				if (delta < distance)
					transform.localScale = new Vector3 (0.5f + delta / distance / 2, 0.5f + delta / distance / 2, 0.5f + delta / distance / 2);
				else
					transform.localScale = new Vector3 (1, 1, 1);
				yield return null;
			}
			
			// show the foam again
			WaterFoam.localScale = Vector3.one;
			
			// Show OpenedDoor
			HandleOnOpenedDoor ();
		}
	}
}
