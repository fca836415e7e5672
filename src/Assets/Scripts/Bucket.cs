/*
 * Drives a sand bucket that fills in visible stages and flips once full to leave a sand shape. The
 * stages are the StageContainer children, and IncrementBucketState shows them up to CurrentState.
 * If the bucket is held still over an object tagged SandAreaTag at its last stage, a flip is
 * scheduled after FlipBucketAfter seconds. Moving or releasing the bucket cancels it.
 * FlipTheBuckit empties the state and locks movement. AnimationLeaveShape drops the shape, and
 * AnimationFinished unlocks the bucket.
 */
using UnityEngine;
using System.Collections.Generic;
namespace Zalmera
{
    public class Bucket : MonoBehaviour
    {
        /// <summary>
        /// Start passes this value to IncrementBucketState, so the inspector value sets the first
        /// visible stage.
        /// </summary>
        public int CurrentState;
        public Transform StageContainer;
        public Transform SandShape;
        public string SandAreaTag;
        ObjectController OC;
        Vector2 OldPos;
        /// <summary>
        /// Stays the zero vector, so comparing OldPos − MousePos with it tests whether the mouse
        /// moved since the previous hold callback.
        /// </summary>
        Vector2 Treshold;
        /// <summary>
        /// True while a flip is pending, so the Invoke is scheduled only once for each still
        /// period.
        /// </summary>
        bool CalledAlready;
        public float FlipBucketAfter = 2f;

        List<Transform> Stages = new List<Transform>();

        void Start()
        {
            OC = GetComponent<ObjectController>();
            Treshold = new Vector2(0, 0);

            for (int i = 0; i <= StageContainer.childCount - 1; i++)
            {
                Stages.Add(StageContainer.GetChild(i));
            }


            IncrementBucketState(CurrentState);

			GetComponent<ObjectController>().OnObjectMouseHold += HandleOnObjectMouseHold;
			GetComponent<ObjectController>().OnObjectMouseUp += HandleOnObjectMouseUp;
        }

        void OnDestroy()
        {
            GetComponent<ObjectController>().OnObjectMouseHold -= HandleOnObjectMouseHold;
            GetComponent<ObjectController>().OnObjectMouseUp -= HandleOnObjectMouseUp;
        }

        void HandleOnObjectMouseHold()
        {
            // Only the tag of the first hovered object is checked.
            if (OC.NowHoveringOver.Count == 0) return;

            if (OC.NowHoveringOver[0].tag == SandAreaTag)
            {
                if (OldPos - OC.MousePos == Treshold && CurrentState == StageContainer.childCount - 1 && !CalledAlready)
                {
                    Invoke("FlipTheBuckit", FlipBucketAfter);
                    CalledAlready = true;
                }

                else if (OldPos - OC.MousePos != Treshold && CalledAlready)
                {
                    CancelInvoke("FlipTheBuckit");
                    CalledAlready = false;
                }

                // OldPos is refreshed only while the bucket is over the sand area.
                OldPos = OC.MousePos;
            }
        }

        void HandleOnObjectMouseUp()
        {
            CancelInvoke("FlipTheBuckit");
            CalledAlready = false;
        }

        void FlipTheBuckit()
        {
            CurrentState = 0;
            OC.CanMove = false;
            GetComponent<Animator>().Play("Flip");
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Tapping Bucket for Sandcastle", 1f, false, false, true, 0, null, false);
        }

        public void AnimationFinished()
        {
            OC.CanMove = true;
            CalledAlready = false;
            IncrementBucketState(0);
        }

        public void AnimationLeaveShape()
        {
            Transform newTransform = Instantiate(SandShape);
            newTransform.SetParent(transform);

            // Parenting to the bucket first makes this local position the bucket's own spot,
            // nudged back on z; the next SetParent keeps that world position inside the room's
            // container.
            newTransform.localPosition = new Vector3(0, 0, 0.001f);
            newTransform.SetParent(GameManager.Instance.CurrentRoom.GetComponent<BgProperties>().ObjectsContainer);
            newTransform.gameObject.SetActive(true);
            newTransform.GetComponent<SelfDistroy>().CallTimedDestroy();

            SortingLayer.Instance.CalculateSortingLayerAndNr(newTransform, false, SortingLayer.Instance.GetCurrentSortingLayer(newTransform));
        }

        public void IncrementBucketState(int SetStateTo = -1)
        {

            if (SetStateTo == -1)
            {
                CurrentState++;
                // Example with four stages: state 2 becomes 3, and a further call stays at 3; an
                // explicit SetStateTo value is not clamped.
                CurrentState = Mathf.Clamp(CurrentState, 0, Stages.Count - 1);
            }
            else
            {
                CurrentState = SetStateTo;
            }

            for (var i = 0; i < Stages.Count; i++)
            {
                if (i <= CurrentState)
                {
                    Stages[i].gameObject.GetComponent<SpriteRenderer>().enabled = true;
                }
                else
                {
                    Stages[i].gameObject.GetComponent<SpriteRenderer>().enabled = false;
                }
            }

        }
    }
}
