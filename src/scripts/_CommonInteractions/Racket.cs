/*
 * Drives a racket ball from racket pickups and releases. Each LateUpdate checks whether the racket
 * hangs from a character's hand. On each pickup it moves its subscriptions to that character,
 * marks itself in hand and refreshes the ball. UpdateBall reads IsInHand from both RacketOne and
 * RacketTwo, not only from this racket. Pressing on the racket or on the holding character removes
 * the ball. A landing or a release clears AlreadyChecked, so the next LateUpdate binds again.
 */
namespace Zalmera
{
    using UnityEngine;

    public class Racket : MonoBehaviour
    {
        public Transform RacketOne;
        public Transform RacketTwo;
        public Transform RacketBall;
        public bool IsInHand;
        public bool bounceBall;

        ObjectController OC;
        bool CharIsHeld;
        Vector3 BouncePointOne;
        Vector3 BouncePointTwo;
        RacketBall RacketB;
        bool PreventBounce;
        bool CharMoved = true;
        /// <summary>
        /// Keeps LateUpdate from binding on every frame while the racket stays in the same hand.
        /// </summary>
        bool AlreadyChecked;
        CharController CharHoldingIt;

        #region MonoBehaviour methods
        void Start()
        {
            OC = GetComponent<ObjectController>();
            RacketB = RacketBall.GetComponent<RacketBall>();
            AlreadyChecked = false;
            OC.OnObjectMouseDown += HandleMouseDown;
            OC.OnObjectMouseUp += HandleMouseUp;
        }

        void OnDestroy()
        {
            if (CharHoldingIt != null)
                CharHoldingIt.GetComponent<InputManager>().OnInputDown -= HandleCharDown;
        }

        void LateUpdate()
        {
            if (transform.parent.tag == "CharHandL" || transform.parent.tag == "CharHandR")
            {
                if (!AlreadyChecked)
                {
                    // The previous holder's handlers come off first, so a racket passed to another
                    // character stops reacting to the old one.
                    if (CharHoldingIt != null)
                    {
                        CharHoldingIt.GetComponent<InputManager>().OnInputDown -= HandleCharDown;
                        CharHoldingIt.GetComponent<ObjectController>().OnFallingEdgeCollHit -= HandleCharLanded;
                    }
                    CharHoldingIt = GetComponentInParent<CharController>();
                    CharHoldingIt.GetComponent<InputManager>().OnInputDown += HandleCharDown;
                    CharHoldingIt.GetComponent<ObjectController>().OnFallingEdgeCollHit += HandleCharLanded;
                    IsInHand = true;
                    UpdateBall();
                    AlreadyChecked = true;
                }
            }
        }
        #endregion

        #region handlers
        private void HandleCharDown()
        {
            RacketB.RemoveBall();
        }

        void HandleMouseDown()
        {
            RacketB.RemoveBall();
        }

        void HandleCharLanded(Transform obj)
        {
            AlreadyChecked = false;
        }

        void HandleMouseUp()
        {
            IsInHand = false;
            AlreadyChecked = false;
            // If the other racket is still held, the ball bounces on it alone. If neither is held,
            // no branch runs and the ball stays as the mouse-down left it.
            UpdateBall();
        }
        #endregion

        void UpdateBall()
        {
            // Bounce points are read once per call, so the ball keeps the positions from that
            // moment. Each racket needs a child named BouncePoint.
            BouncePointOne = RacketOne.Find("BouncePoint").position;
            BouncePointTwo = RacketTwo.Find("BouncePoint").position;

            bool OneInHand = RacketOne.GetComponent<Racket>().IsInHand;
            bool TwoInHand = RacketTwo.GetComponent<Racket>().IsInHand;
            if (OneInHand && TwoInHand)
            {
                RacketB.BounceBetween(BouncePointOne, BouncePointTwo);
            }
            else if (OneInHand)
            {
                RacketB.Bounce(BouncePointOne);
            }
            else if (TwoInHand)
            {
                RacketB.Bounce(BouncePointTwo);
            }
        }
    }
}
