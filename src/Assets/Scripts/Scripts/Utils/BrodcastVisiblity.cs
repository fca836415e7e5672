/*
 * Tracks whether any camera renders this object and passes each change to OnVisible along with the
 * new state.
 */
using UnityEngine;

namespace Zalmera
{
	public class BrodcastVisiblity : MonoBehaviour
	{
		public System.Action<bool> OnVisible;
		public bool isVisible;
	
		void OnBecameVisible ()
		{
			isVisible = true;
			if (OnVisible != null)
				OnVisible (true);
		}
	
		void OnBecameInvisible ()
		{
			isVisible = false;
			if (OnVisible != null)
				OnVisible (false);
		}
	}
}
