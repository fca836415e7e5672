/*
 * Central sound service, reached through the static Instance set in Awake. Each call looks up a
 * clip by name in the array for its SoundType and takes an AudioController from that type's pool
 * or creates one. It then parents the controller to a given transform and configures it. Play also
 * starts the sound unless fading, Init leaves it stopped and outside the pool, and Replace only
 * swaps the clip. The Mute property mutes or unmutes every pooled controller, and new controllers
 * copy its value.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zalmera
{
    /// <summary>
    /// With this script you can add sound to each object and play it
    /// Example : SoundManager.Instance.Play(SoundManager.SoundType.Effect,"LightFireMatch", 1f ,false, false, true);
    ///[SoundType] , [sound name] , [volume,fade,loop,reuse,delay,parent, make3d]
    /// </summary>
    public class SoundManager : MonoBehaviour
    {
		/// <summary>
		/// Set in Awake, which runs before the Start methods that use it; a later SoundManager
		/// waking would overwrite it.
		/// </summary>
		public static SoundManager Instance;

        /// <summary>
        /// Chooses both the clip array to search and the pool to draw from; Music uses audioBgs and
        /// the backgrounds pool.
        /// </summary>
        public enum SoundType
        {
            Music,
            Effect,
            Voice,
        };
		/// <summary>
		/// Clips are matched by name; with duplicate names the last one in the array wins, because
		/// the searches do not stop at the first match.
		/// </summary>
		public AudioClip[] audioVoices;
		public AudioClip[] audioEffs;
		public AudioClip[] audioBgs;

        /// <summary>
        /// Shared by Init and Play and overwritten on each call, so it only refers to the latest
        /// controller handed out.
        /// </summary>
        private AudioController target;

        /// <summary>
        /// Copied onto every controller set up by Init or Play, so sounds started while muted begin
        /// muted.
        /// </summary>
        private bool _isMute;

        // there is also when new sounds are initialized new gameobjects as well
        private List<AudioController> backgrounds = new List<AudioController>();
        /// <summary>
        /// These pools, one per SoundType, keep every controller created here; nothing in this
        /// class removes entries.
        /// </summary>
        private List<AudioController> voices = new List<AudioController>();
        private List<AudioController> effects = new List<AudioController>();

        /// <summary>
        /// Mutes everything
        /// </summary>
        /// <value><c>true</c> if mute; otherwise, <c>false</c>.</value>
        public bool Mute
        {
            get
            {
                return _isMute;
            }

            set
            {
                // Stored before the loop so that later Init and Play calls pick up the new state.
                _isMute = value;
                if (value)
                {
                    StopAll();
                }
                else
                {
                    PlayAll();
                }
            }
        }

        void Awake()
		{
			Instance = this;
		}

        /// <summary>
        /// Looks for the next available sound object else makes a new one
        /// </summary>
        /// <returns> AudioController of an object or a new one </returns>
        /// <param name="list">Backgrounds/Voice/effects</param>
        AudioController GetSoundObj(List<AudioController> list)
        {
            // look if something in pool is available
            foreach (var _var in list)
            {
                // A controller is reused only if it is idle and its Reuse flag is on; Init clears
                // that flag, so controllers made by Init are skipped here unless the flag is set
                // back.
                if (!_var.IsPlaying && _var.Reuse)
                {
                    // Reset so that a looping setting from its last use does not carry over before
                    // the caller sets Loop again.
                    _var.Loop = false;
                    return _var;
                }
            }

            // if not make new instance
            GameObject go = new GameObject();
            // The new controller joins the pool at once, so later calls can reuse it after it
            // stops.
            list.Add(go.AddComponent<AudioController>());
            return go.GetComponent<AudioController>();
        }

        /// <summary>
        /// Only initialtes a sound to an empty game object, create a loop or fade yourself
        /// </summary>
        /// <returns>The AudioController of the made object</returns>
        /// <param name="clipType">Type of sound.</param>
        /// <param name="clipName"> Name of clip.</param>
        /// <param name="volume"> Volume.</param>
        /// <param name="loop">If set to <c>true</c> loop.</param>
        /// <param name="parentObj"> To what object the sound should be attached.</param>
        public AudioController Init(SoundType clipType, string clipName, float volume = 1, bool loop = false, Transform parentObj = null, bool makeIt3D=false)
        {
            // Names that are empty or a single space are refused with a log message and a null
            // result; any other unknown name still gets a controller.
            if (clipName == string.Empty || clipName == " ")
            {
                print ("No sound name!");
                return null;
            }

            if (parentObj == null)
                parentObj = transform;
            

            AudioClip clipToPlay = new AudioClip();

            switch (clipType)
            {
                case SoundType.Voice:
                    {
                        foreach (AudioClip clip in audioVoices)
                        {
                            if (clip.name == clipName)
                            {
                                clipToPlay = clip;
                            }
                        }
                        target = GetSoundObj(voices);
                        target.name = "v_" + clipName;
                        break;
                    }

                case SoundType.Music:
                    {
                        foreach (AudioClip clip in audioBgs)
                        {
                            if (clip.name == clipName)
                            {
                                clipToPlay = clip;
                            }
                        }
                        target = GetSoundObj(backgrounds);
                        target.name = "bg_" + clipName;
                        break;
                    }

                case SoundType.Effect:
                    {
                        foreach (AudioClip clip in audioEffs)
                        {
                            if (clip.name == clipName)
                            {
                                clipToPlay = clip;
                            }
                        }
                        target = GetSoundObj(effects);
                        target.name = "eff_" + clipName;
                        break;
                    }
            }
            // Zeroing the local position puts the sound on the parent, which matters when MakeIt3D
            // is set.
            target.transform.SetParent(parentObj);
            target.transform.localPosition = Vector3.zero;
            target.Mute = _isMute;
            target.Volume = volume;
            target.SoundClip = clipToPlay;
            target.Loop = loop;
            // Marked as not reusable so that the pool keeps it for this caller; Init does not
            // start playback, so the caller plays it, as Butterfly does on each flight.
            target.Reuse = false;
            target.MakeIt3D = makeIt3D;


            return target;
        }


        /// <summary>
        /// Example: Play(Effect, "Tapping Bucket for Sandcastle", 1f, false, false, true, 0, null,
        /// false) searches audioEffs and takes an idle reusable effect controller or a new one. It
        /// parents the controller to the manager and starts it at volume 1, with no loop and no
        /// delay.
        /// </summary>
        public AudioController Play(SoundType clipType, string clipName, float volume = 1, bool fade = false, bool loop = false, bool reuse = true, float delay = 0, Transform parentObj = null, bool makeIt3D = false)
        {
            // safety
            if (clipName == string.Empty || clipName == " ") { print("No sound name!"); return null; }

            // important: you must specify your parent to create a "sound-chain"
            if (parentObj == null)
                parentObj = transform;

            // audioclip init
            AudioClip clipToPlay = new AudioClip();

            switch (clipType)
            {
                case SoundType.Voice:
                    {
                        foreach (AudioClip clip in audioVoices)
                        {
                            if (clip.name == clipName)
                                clipToPlay = clip;
                        }
                        target = GetSoundObj(voices);	//Get Sound Object Voices
                        target.name = "v_" + clipName;
                        break;
                    }

                case SoundType.Music:
                    {
                        foreach (AudioClip clip in audioBgs)
                        {
                            if (clip.name == clipName)
                                clipToPlay = clip;
                        }
                        target = GetSoundObj(backgrounds);	//Get Sound Object Backgrounds
                        target.name = "bg_" + clipName;
                        break;
                    }

                case SoundType.Effect:
                    {
                        foreach (AudioClip clip in audioEffs)
                        {
                            if (clip.name == clipName)
                                clipToPlay = clip;
                        }
                        target = GetSoundObj(effects);	//Get Sound Object Effects
                        target.name = "eff_" + clipName;
                        break;
                    }

                default:
                    // Reached only by a value outside the three named SoundType members.
                    print("No sound with that name");
                    break;
            }

            // setting settings for init
            target.transform.SetParent(parentObj);
            target.transform.localPosition = Vector3.zero;
            target.SoundClip = clipToPlay;
            target.Loop = loop;
            // With reuse true, GetSoundObj can hand this controller out again once it stops
            // playing.
            target.Reuse = reuse;
            target.Mute = _isMute;
            target.Delay = delay;
            target.MakeIt3D = makeIt3D;

            if (!fade)
            {
                target.Volume = volume;
                target.Play();
            }
            else
            {
                // With fade set, the volume argument is not applied and this method does not start
                // playback.
                target.Volume = 0;
            }

            return target;
        }


        /// <summary>
        /// Changes only the clip of the given controller; if no clip in the matching array has that
        /// name, ac keeps its current clip, and playback and pooling are untouched.
        /// </summary>
        public void Replace(AudioController ac, SoundType clipType, string clipName)
        {
            if (clipName == string.Empty || clipName == " ") { print("No sound name!"); return; }
            switch (clipType)
            {
                case SoundType.Voice:
                    {
                        foreach (AudioClip clip in audioVoices)
                        {
                            if (clip.name == clipName)
                                ac.SoundClip = clip;
                        }
                        break;
                    }

                case SoundType.Music:
                    {
                        foreach (AudioClip clip in audioBgs)
                        {
                            if (clip.name == clipName)
                                ac.SoundClip = clip;
                        }
                        break;
                    }

                case SoundType.Effect:
                    {
                        foreach (AudioClip clip in audioEffs)
                        {
                            if (clip.name == clipName)
                                ac.SoundClip = clip;
                        }
                        break;
                    }

                default:
                    print("No sound with that name");
                    break;
            }
        }

        /// <summary>
        /// Sets Mute on every pooled controller without stopping any of them or changing _isMute;
        /// the Mute setter updates both.
        /// </summary>
        public void StopAll()
        {
            foreach (AudioController _var in backgrounds)
            {
                _var.Mute = true;
            }
            foreach (AudioController _var in voices)
            {
                _var.Mute = true;
            }
            foreach (AudioController _var in effects)
            {
                _var.Mute = true;
            }

        }

        /// <summary>
        /// Unmutes every pooled controller, again leaving _isMute as it is.
        /// </summary>
        public void PlayAll()
        {
            foreach (AudioController _var in backgrounds)
            {
                _var.Mute = false;
            }
            foreach (AudioController _var in voices)
            {
                _var.Mute = false;
            }
            foreach (AudioController _var in effects)
            {
                _var.Mute = false;
            }

        }
    }
}
