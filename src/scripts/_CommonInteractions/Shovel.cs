/*
 * Lets a dragged shovel scoop sand and tip it into a target. On every hold event it finds what
 * lies under ShovelPoint. Holding still over sand with an empty shovel schedules FillShovel.
 * Holding still over the target with a loaded shovel schedules FillBucket. Both run 0.1 s later.
 * Mouse movement, a release or having nothing under the point cancels what is pending. The shovel
 * counts as loaded while its sand sprite is enabled.
 */
namespace Zalmera
{
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    public class Shovel : MonoBehaviour
    {
        public string TargetTag;
        public string SandTag;
        public float ActionTime = 1;
        public Transform ShovelPoint;
        public AudioClip ShoveSandSound;
        public AudioClip FillBucketSound;

        ObjectController OC;
        Transform HoveringOver;
        bool FillingBuckit;
        /// <summary>
        /// Set while a fill is scheduled so later hold events don't schedule it again. Cleared when
        /// the fill fires or is cancelled.
        /// </summary>
        bool FillingShovel;
        SpriteRenderer Sand;
        /// <summary>
        /// Mouse position at the previous hold event, compared with the current one to detect
        /// stillness.
        /// </summary>
        Vector2 MousePosition = new Vector2(0, 0);
        Vector2 Treshold = new Vector2(0, 0);

        #region MonoBehaviour methods
        void Start()
        {
            OC = GetComponent<ObjectController>();
            Sand = transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>();
            GetComponent<ObjectController>().OnObjectMouseDown += HandleObjectMouseDown;
            GetComponent<ObjectController>().OnObjectMouseHold += HandleObjectMouseHold;
            GetComponent<ObjectController>().OnObjectMouseUp += HandleObjectMouseUp;
        }

        void OnDestroy()
        {
            GetComponent<ObjectController>().OnObjectMouseDown -= HandleObjectMouseDown;
            GetComponent<ObjectController>().OnObjectMouseHold -= HandleObjectMouseHold;
            GetComponent<ObjectController>().OnObjectMouseUp -= HandleObjectMouseUp;
        }
        #endregion

        #region handlers
        void HandleObjectMouseDown()
        {
            
        }

        void HandleObjectMouseHold()
        {
            List<Transform> MyParts = GetComponentsInChildren<Transform>().ToList();
            List<Transform> firstToBeHit = new List<Transform>();

            // A zero-length cast, so it reports colliders at ShovelPoint itself.
            RaycastHit2D[] hits = Physics2D.RaycastAll(ShovelPoint.position, Vector2.down, 0f);
            foreach (RaycastHit2D hit in hits)
            {
                // Skips the shovel's own colliders; GetComponentsInChildren includes this
                // transform too.
                if (!MyParts.Contains(hit.transform))
                {
                    firstToBeHit.Add(hit.transform);
                }
            }

            HoveringOver = null;
            if (firstToBeHit.Count > 0)
            {
                HoveringOver = firstToBeHit[0];
            }

            // Stillness means exact equality. The pointer must not move at all between two hold
            // events, or the last branch cancels.
            Vector2 MouseDelta = MousePosition - OC.MousePos;
            if (HoveringOver != null)
            {
                if (HoveringOver.tag == TargetTag && MouseDelta == Vector2.zero && Sand.enabled && !FillingBuckit)
                {
                    Invoke("FillBucket", 0.1f);
                    FillingBuckit = true;
                }
                else if (HoveringOver.tag == SandTag && MouseDelta == Vector2.zero && !Sand.enabled && !FillingShovel)
                {
                    Invoke("FillShovel", 0.1f);
                    FillingShovel = true;
                }
                else if (MouseDelta != Vector2.zero)
                {
                    CancelInvoke("FillBucket");
                    CancelInvoke("FillShovel");
                    FillingBuckit = false;
                    FillingShovel = false;
                }
            }
            else
            {
                HandleObjectMouseUp();  // over nothing: what was pending is dropped, as on release
            }
            // Stored last so the next hold compares against this one.
            MousePosition = OC.MousePos;
        }

        void HandleObjectMouseUp()
        {
            CancelInvoke("FillBucket");
            CancelInvoke("FillShovel");
            FillingBuckit = false;
            FillingShovel = false;
        }
        #endregion

        #region Methods

        void FillBucket()
        {
            // Uses HoveringOver as the latest hold event left it, and that object must carry a
            // Bucket.
            HoveringOver.GetComponent<Bucket>().IncrementBucketState(-1);
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, FillBucketSound.name, 1, false, false, true, 0f, null, false);
            // Same renderer as Sand. Hiding it empties the shovel for the next scoop.
            transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = false;
            FillingBuckit = false;
        }

        void FillShovel()
        {
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, ShoveSandSound.name, 1, false, false, true, 0f, null, false);
            transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().enabled = true;
            FillingShovel = false;
        }
        #endregion
    }
}
