using UnityEngine;

namespace Zalmera {
/// <summary>
/// One pooled sound player of the SoundManager, over an AudioSource on its object.
/// </summary>
public class AudioController : MonoBehaviour {

	public bool Reuse { get; set; }
	public float Delay { get; set; }

	AudioSource source;

	AudioSource Source {
		get {
			if (source == null) source = GetComponent<AudioSource> ();
			if (source == null) source = gameObject.AddComponent<AudioSource> ();
			return source;
		}
	}

	public bool IsPlaying { get { return Source.isPlaying; } }
	public bool Loop { set { Source.loop = value; } }
	public bool Mute { set { Source.mute = value; } }
	public float Volume { set { Source.volume = value; } }
	public AudioClip SoundClip { set { Source.clip = value; } }
	public bool MakeIt3D { set { Source.spatialBlend = value ? 1f : 0f; } }

	public void Play () {
		Source.PlayDelayed (Delay);
	}

	public void Stop () {
		Source.Stop ();
	}
}
}
