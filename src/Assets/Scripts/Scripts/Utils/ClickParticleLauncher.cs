using UnityEngine;

namespace Zalmera
{
public class ClickParticleLauncher : MonoBehaviour {
	
	public ParticleSystem ParticleEffect;
	public AudioClip[] particleSound;
	AudioController AController;
	
	bool IsPlaying;
	int	soundNr;
	
	// Use this for initialization
	void Start () {
		soundNr = 0;
		StopParticle();
	}
	
	/// <summary>
	/// Clicks are ignored while an effect is running. StopParticle clears IsPlaying once the
	/// effect's duration has passed.
	/// </summary>
	void OnMouseDown() {
		if (!IsPlaying) {
			ParticleEffect.Play();
			IsPlaying = true;
			Invoke("StopParticle", ParticleEffect.duration);
			
			// if there is a range of sounds, play them according to which click it is
			if (soundNr == particleSound.Length) soundNr = 0;
			if (particleSound != null && particleSound.Length > 0) {
				AController = SoundManager.Instance.Play(SoundManager.SoundType.Effect,particleSound[soundNr].name);
			}
			soundNr++;
		}
	}
	
	void StopParticle() {
		ParticleEffect.Stop();
		IsPlaying = false;
	}
}
}
