/*
 * Swings a shark side to side around its start x and plays surface and submerge animations around
 * a ten-second patrol at random intervals. Start schedules StartThePatrol, which schedules
 * StopPatrol, which schedules StartThePatrol again, so the cycle repeats.
 */
namespace Zalmera
{
    using UnityEngine;

    public class SharkPatrol : MonoBehaviour
    {
        public float PatrolDistance;
        public Transform Fins;
        public Vector2 RandomTime;
        public Transform SharkUnderwater;

        /// <summary>
        /// Centre of the swing, fixed at Start.
        /// </summary>
        float InitX = 0;
        float position = 0;

        #region MonoBehaviour methods
        void Start()
        {
            InitX = transform.position.x;
            SortingLayer.Instance.CalculateSortingLayerAndNr(transform, false, "Elements");

            Invoke("StartThePatrol", Random.Range(RandomTime.x, RandomTime.y));
        }

        private void StartThePatrol()
        {
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Shark in Water v2", 1, false, false, true, 0f, transform, true);
            GetComponent<Animator>().Play("Surface");
            // The underwater animation's direction follows the way the shark faces at that moment.
            if (transform.localScale.x > 0)
            {
                SharkUnderwater.GetComponent<Animator>().Play("sharkpatrolleft");
            }
            else
            {
                SharkUnderwater.GetComponent<Animator>().Play("sharkpatrolright");
            }

            Invoke("StopPatrol", 10f);
        }

        private void StopPatrol()
        {
            SharkUnderwater.GetComponent<Animator>().Play("Default");
            GetComponent<Animator>().Play("Submerge");
            Invoke("StartThePatrol", Random.Range(RandomTime.x, RandomTime.y));
        }

        void LateUpdate()
        {
            
            // sin(0.4 t) gives a full swing about every 2π/0.4 ≈ 15.7 s, between InitX −
            // PatrolDistance and InitX + PatrolDistance.
            position = Mathf.Sin(Time.time * 0.4f);
            transform.position = new Vector3(InitX - position * PatrolDistance, transform.position.y, transform.position.z);

            // The ±0.99 bands flip the facing only near the turning points. Between them the scale
            // keeps its last value.
            if (position > 0.99)
            {
                transform.localScale = new Vector3(-1, 1, 1);
            }
            else if (position < -0.99)
            {
                transform.localScale = new Vector3(1, 1, 1);
            }
        }
        #endregion
    }
}
