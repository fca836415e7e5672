/*
 * Swaps the sprite on ChangeThis's own SpriteRenderer while this object is held. The
 * ObjectController on the same object drives it: mouse down shows HoldState, and mouse up shows
 * LandState. Start subscribes to the controller's events, and OnDestroy removes the same handlers.
 */
using UnityEngine;

namespace Zalmera
{
    public class OnHoldChangeImage : MonoBehaviour
    {
        public Transform ChangeThis;
        public Sprite HoldState;
        public Sprite LandState;

        ObjectController OC;

        void Start()
        {
            OC = GetComponent<ObjectController>();
            OC.OnObjectMouseDown += HandleMouseDown;
            OC.OnObjectMouseUp += HandleMouseUp;
        }

        void OnDestroy()
        {
            OC.OnObjectMouseDown -= HandleMouseDown;
            OC.OnObjectMouseUp -= HandleMouseUp;
        }

        void HandleMouseDown()
        {
            ChangeThis.GetComponent<SpriteRenderer>().sprite = HoldState;
        }

        void HandleMouseUp()
        {
            ChangeThis.GetComponent<SpriteRenderer>().sprite = LandState;
        }

    }
}
