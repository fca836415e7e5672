/*
 * Treats its children as visual states and advances whenever a child raises ImTapped. Only the
 * current child's sprite and collider stay enabled. Advancing plays a close sound on reaching
 * state 0 and an open sound otherwise.
 */
using UnityEngine;

namespace Zalmera
{
	public class Umbrella : MonoBehaviour
	{
		public int CurrentState;

		private void Start ()
		{
			// Add a tapevent on each of its childrens and subscribe to them
			for (int idx = 0; idx < transform.childCount; idx++) {
				transform.GetChild (idx).gameObject.AddComponent<ReturnChildTap> ();
				transform.GetChild (idx).gameObject.GetComponent<ReturnChildTap> ().ImTapped += HandleImTapped;
			}
			
			ChangeState (CurrentState);
		}
		
		public void ChangeState (int GoToState = -1)
		{	
			// A non-negative argument jumps to that state silently, as Start does. The default of
			// -1 advances instead: with three children, state 2 goes to 0 and plays the close
			// sound.
			if (GoToState >= 0) {
				CurrentState = GoToState;
			} else {
				CurrentState++;
				if (CurrentState >= transform.childCount)
					CurrentState = 0;
				
				if (CurrentState == 0) {
					SoundManager.Instance.Play (SoundManager.SoundType.Effect, "Parasol - Close");
				} else {
					SoundManager.Instance.Play (SoundManager.SoundType.Effect, "Parasol - Open");
				}
			}

			for (int idx = 0; idx < transform.childCount; idx++) {
				transform.GetChild (idx).GetComponent<SpriteRenderer> ().enabled = false;
				transform.GetChild (idx).GetComponent<BoxCollider2D> ().enabled = false;
			}
			transform.GetChild (CurrentState).GetComponent<SpriteRenderer> ().enabled = true;
			transform.GetChild (CurrentState).GetComponent<BoxCollider2D> ().enabled = true;
		}

		void HandleImTapped (Transform obj)
		{
			ChangeState ();
		}

		void OnDestroy ()
		{
			for (int idx = 0; idx < transform.childCount; idx++) {
				transform.GetChild (idx).gameObject.GetComponent<ReturnChildTap> ().ImTapped -= HandleImTapped;
			}	
		}
	}
}
