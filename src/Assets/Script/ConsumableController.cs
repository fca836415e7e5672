/*
 * Steps a held item through consumption stages while it hovers over an eating area. Start
 * subscribes to the ObjectController's mouse events and shows the sprite for CurrentState without
 * playing a sound. While the first hovered object has a tag in EatingAreas, one stage advance is
 * scheduled after EatingSpeed seconds, and SentTick stops a second one from being queued. Past the
 * last sprite the item is hidden and its colliders are turned off. It is destroyed on release, and
 * a spawner that created it is asked for a delayed replacement.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zalmera
{
	public class ConsumableController : MonoBehaviour
	{
		public Transform SpriteTarget;
		/// <summary>
		/// Consumable state, every state goes to the next
		/// </summary>
		public Sprite[] Sprites;
		/// <summary>
		/// The clip at index i plays when entering stage i+1.
		/// </summary>
		public AudioClip[] SoundStage;
		public int CurrentState;
		public List<string> EatingAreas;
		/// <summary>
		/// The speed of eating item, default is 1s
		/// </summary>
		public float EatingSpeed = 1f;
		/// <summary>
		/// Disables Last stage if we kinda wanna have to items at once, like dough
		/// </summary>
		public bool DontConsumeLast;
		ObjectController OC;
		/// <summary>
		/// True while a stage advance is queued; cleared by ChangeState, by release and by hovering
		/// outside the eating areas.
		/// </summary>
		bool SentTick;
		/// <summary>
		/// Set only at the last stage; the object is removed on mouse up, not when that stage is
		/// reached.
		/// </summary>
		bool DestroyIt;

		private void Start ()
		{
			OC = GetComponent<ObjectController>();
			OC.OnObjectMouseDown += HandleOnObjectMouseDown;
			OC.OnObjectMouseHold += HandleOnObjectMouseHold;
			OC.OnObjectMouseUp += HandleOnObjectMouseUp;
			ChangeState(CurrentState);
			DestroyIt = false;
		}

		private void HandleOnObjectMouseDown()
		{
			// Paired with the false call on mouse up.
			OC.MoveTargetAreas (true, EatingAreas);
		}

		private void HandleOnObjectMouseHold()
		{
			if (OC.NowHoveringOver.Count > 0) {
				foreach (string Tag in EatingAreas) {
					// Only NowHoveringOver[0] is checked. A tag that is in the list while SentTick
					// is already set does nothing.
					if (OC.NowHoveringOver [0].tag == Tag && !SentTick) {
						Invoke ("InvokeChangeState", EatingSpeed);
						SentTick = true;
					} else if (!EatingAreas.Contains (OC.NowHoveringOver [0].tag)) {
						CancelInvoke ("InvokeChangeState");
						SentTick = false;
					}
				}
			}
		}

		private void HandleOnObjectMouseUp()
		{
			CancelInvoke ("InvokeChangeState");
			SentTick = false;
			OC.MoveTargetAreas (false, EatingAreas);
			if (DestroyIt) {
				if (GetComponent<SpawnedElementController>() != null) {
					GetComponent<SpawnedElementController> ().SpawneBy.GetComponent<SpawnController> ().ManualSpawnElementDelayed ();
				}
				Destroy(gameObject);
			}
		}

		private void InvokeChangeState()
		{
			ChangeState ();
		}

		/// <summary>
		/// disables the collider and hides the sprite when the last consumable stage is achieved
		/// </summary>
		private void ChangeState(int state = -1)
		{
			bool SoundPlay = true;
			// A negative state advances one stage with sound; an explicit state, as Start passes,
			// jumps there silently.
			if (state < 0) {
				CurrentState++;
			} else {
				SoundPlay = false;
				CurrentState = state;
			}

			// With 3 clips, advancing to stage 2 plays SoundStage[1].
			if (SoundPlay && SoundStage.Length > CurrentState) {
				DestroyIt = false;
				print ("Sound = " + SoundStage [CurrentState-1]);
				SoundManager.Instance.Play (SoundManager.SoundType.Effect, SoundStage [CurrentState-1].name);
			}
			
			// With 3 sprites, stages 0–2 show a sprite and stage 3 means the item is consumed.
			if (CurrentState < Sprites.Length) {
				SpriteTarget.GetComponent<SpriteRenderer>().sprite = Sprites[CurrentState];
			} else {
				// With DontConsumeLast set, the last sprite stays and the item is never flagged
				// for destruction.
				if (!DontConsumeLast) {
					DestroyIt = true;
					SpriteTarget.GetComponent<SpriteRenderer> ().enabled = false;
					GetComponent<BoxCollider2D> ().enabled = false;
					GetComponent<PolygonCollider2D> ().enabled = false;
					// Requires SoundOverWrite, BoxCollider2D and PolygonCollider2D on this object.
					GetComponent<SoundOverWrite> ().DisableLand = true;
					GetComponent<SoundOverWrite> ().DisableWater = true;

					// Uses >= so that, with 3 clips, reaching stage 3 still plays SoundStage[2],
					// which the check above skips.
					if (SoundPlay && SoundStage.Length >= CurrentState) {
						print ("Sound = " + SoundStage [CurrentState-1]);
						SoundManager.Instance.Play (SoundManager.SoundType.Effect, SoundStage [CurrentState-1].name);
					}
				}
			}
			SentTick = false;
		}
	}
}
