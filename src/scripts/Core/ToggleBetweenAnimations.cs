/*
 * Toggles an Animator between two named states on each click, plays the matching optional sound
 * effect and reports the new state through Triggered.
 */
using UnityEngine;

namespace Zalmera
{
public class ToggleBetweenAnimations : MonoBehaviour {

	public string First = "Open";
	public string Second = "Close";
	public AudioClip FirstSound;
	public AudioClip SecondSound;
	
	public animState CurrentState;

	public System.Action<animState> Triggered;

	public  enum animState
	{
		DEFAULT = 0,
		FIRST   = 1,
		SECOND  = 2	
	}
	
    /// <summary>
    /// When true, clicks still set the GameManager click flag but change no animation or state.
    /// </summary>
    [HideInInspector]
    public bool disable = false;
    
	//toggles between the two animations on click
	void OnMouseDown()
	{
        // Set on press and cleared in OnMouseUp, so GameManager sees a click in progress even when
        // disable is true.
        GameManager.Instance.ClickedOnSomething = true;


		if (! disable)
		{
			// DEFAULT or SECOND plays First, and FIRST plays Second, so repeated clicks go DEFAULT
			// → FIRST → SECOND → FIRST.
			if (CurrentState != animState.FIRST) 
			{
				this.transform.GetComponent<Animator>().Play(First);
				if (FirstSound != null)
					SoundManager.Instance.Play(SoundManager.SoundType.Effect, FirstSound.name);
				
				CurrentState  = animState.FIRST;
			}
			//Its second or in default
			else if (CurrentState != animState.SECOND) 
			{
				this.transform.GetComponent<Animator>().Play(Second);
				if (SecondSound != null)
					SoundManager.Instance.Play(SoundManager.SoundType.Effect, SecondSound.name);
					
				CurrentState  = animState.SECOND;
			}
			
			if (Triggered != null)
				Triggered(CurrentState);
		}
	}

    void OnMouseUp()
    {
        GameManager.Instance.ClickedOnSomething = false;
    }

}
}
