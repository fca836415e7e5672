/*
 * Plays a named Animator state on press and replays a prepared effect sound on release. After
 * PlayForSec seconds it returns to the "Default" state. The press also raises GameManager's
 * ClickedOnSomething flag until release.
 */
using UnityEngine;

namespace Zalmera
{
public class ClickPlayAnim : MonoBehaviour {
	
	public string TheAnimation;
	public float PlayForSec;
	public AudioClip PlaySound;
	public AudioClip SecondarySound;
	AudioController AController;
	
	void Start() {
		AController = SoundManager.Instance.Init(SoundManager.SoundType.Effect , PlaySound.name);
	}
	void OnMouseDown() {
		GameManager.Instance.ClickedOnSomething = true;
		GetComponent<Animator>().Play(TheAnimation);
		// A PlayForSec of zero leaves the animation running, with no scheduled return.
		if (PlayForSec != 0) {
			Invoke("StopAnimation",PlayForSec);
		}
	}
	
	
	void OnMouseUp() {
		AController.Stop();
		AController.Play();
		GameManager.Instance.ClickedOnSomething = false;
	}
	
	void StopAnimation() {
		AController.Stop();
		GetComponent<Animator>().Play("Default");
	}
	
	public void PlayTheSound() {
		AController.Play();
	}
	
	public void PlaySecondarySound() {
		if (SecondarySound != null) SoundManager.Instance.Play(SoundManager.SoundType.Effect, SecondarySound.name);
	}
}
}
