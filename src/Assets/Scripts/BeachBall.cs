/*
 * Adds a fading vertical bounce to the ball when the ObjectController reports a falling-edge hit
 * on an object tagged Ground while IsOnFloor is false. The coroutine runs three half-sine arcs of
 * shrinking height, one step per frame, then restores the start height. It reads x and z each
 * frame, so other motion is kept.
 */
using UnityEngine;
using System.Collections;
namespace Zalmera
{
    public class BeachBall : MonoBehaviour
    {

        ObjectController OC;
        // Use this for initialization
        void Start()
        {
            OC = GetComponent<ObjectController>();
            OC.OnFallingEdgeCollHit += HandleOnFallingEdgeCollHit;
        }

        void HandleOnFallingEdgeCollHit(Transform objLandedOn)
        {
            // Both the tag test and the IsOnFloor check must pass; a hit on any other surface
            // gives no bounce.
            if (objLandedOn.tag == "Ground" && !OC.IsOnFloor)
            {
                StartCoroutine(YLandingBounce());
            }
        }

        IEnumerator YLandingBounce()
        {
            // Every arc is measured from this height, read once when the bounce starts.
            float posY = transform.position.y;
            float count = 0f;

            while (count < Mathf.PI)
            {
                count += 0.2f;
                // Mathf.Lerp clamps its t, so once count reaches 1 the height is exactly posY plus
                // the sine term; before that the offset is scaled down, e.g. count 0.2 gives 0.2 ×
                // sin(0.2) ≈ 0.04.
                transform.position = new Vector3(
                                               transform.position.x,
                                               Mathf.Lerp(
                                                   posY,
                                                   posY + Mathf.Sin(count) * 1f,
                                                   count
                                               ),
                                               transform.position.z
                                           );

                yield return null;
            }
            // The second arc is half as high and uses steps of 0.25, so it takes 13 frames against
            // 16 for the first.
            count = 0f;
            while (count < Mathf.PI)
            {
                count += 0.25f;
                transform.position = new Vector3(
                                               transform.position.x,
                                               Mathf.Lerp(
                                                   posY,
                                                   posY + Mathf.Sin(count) * 0.5f,
                                                   count
                                               ),
                                               transform.position.z
                                           );

                yield return null;
            }

            count = 0f;
            while (count < Mathf.PI)
            {
                count += 0.3f;
                transform.position = new Vector3(
                                               transform.position.x,
                                               Mathf.Lerp(
                                                   posY,
                                                   posY + Mathf.Sin(count) * 0.1f,
                                                   count
                                               ),
                                               transform.position.z
                                           );

                yield return null;
            }
            // The last step of each arc passes π (3.2, 3.25, 3.3), where the sine is slightly
            // negative, so this puts the ball back at the start height.
            transform.position = new Vector3(transform.position.x, posY, transform.position.z);


        }
    }
}
