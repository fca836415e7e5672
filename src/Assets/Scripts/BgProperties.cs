/*
 * Holds per-background settings and, on Start, moves the background to z = farClipPlane − 11 of
 * the main camera, e.g. 989 for a far plane of 1000.
 */
using UnityEngine;

namespace Zalmera
{
    public class BgProperties : MonoBehaviour
    {
        public AlignPos CameraStart;
        public Transform ObjectsContainer;

        public AudioClip AmbientSounds;

        [Header("Properties")] public bool Scrollable = true;
        public bool RepeatSound = true;

        void Start()
        {
            transform.position = new Vector3(transform.position.x, transform.position.y,
                Camera.main.farClipPlane - 11f);
        }
    }
}
