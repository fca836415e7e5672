/*
 * Moves a butterfly between random LandingPoints. Start places it on one point and schedules a
 * flight after a random whole number of seconds, and a click starts the flight at once. SmoothMove
 * turns the butterfly toward the target and eases it there. It then schedules the next flight.
 */
using UnityEngine;
using System.Collections;

namespace Zalmera
{
    public class Butterfly : MonoBehaviour
    {
        public Transform[] LandingPoints;
        public Vector2 RandomFlyTime;
        public AudioClip flySound;
        AudioController theSound;
        int CurrentPosition;
        int nextPosition;


        void Start()
        {
            CurrentPosition = Random.Range(0, LandingPoints.Length);
            transform.position = LandingPoints[CurrentPosition].position;
            transform.rotation = LandingPoints[CurrentPosition].rotation;

            // Random.Range with ints excludes the upper bound, so a RandomFlyTime of (3.7, 6.2)
            // gives 3, 4 or 5 seconds.
            int Timer = Random.Range((int)RandomFlyTime.x, (int)RandomFlyTime.y);
            Invoke("AutomaticFlying", Timer);
            // The AudioController is made once, attached to the butterfly and set to 3D, and then
            // restarted on each flight.
            theSound = SoundManager.Instance.Init(SoundManager.SoundType.Effect, flySound.name, 1, false, transform, false);
            theSound.MakeIt3D = true;
        }

        void OnMouseDown()
        {
            CancelInvoke("AutomaticFlying");
            AutomaticFlying();
        }
        void AutomaticFlying()
        {
            nextPosition = Random.Range(0, LandingPoints.Length);
            // Rerolls until the target differs from the current point.
            while (nextPosition == CurrentPosition)
            {
                nextPosition = Random.Range(0, LandingPoints.Length);
            }

            StartCoroutine(SmoothMove(nextPosition));
            theSound.Stop();
            theSound.Play();

        }

        IEnumerator SmoothMove(int SpotNr)
        {
            // With the collider off, clicks are ignored during the flight.
            transform.GetComponent<BoxCollider2D>().enabled = false;
            transform.GetComponent<Animator>().Play("Butterfly");

            float t = 0f;
            float dist = Vector3.Distance(LandingPoints[SpotNr].position, transform.position);
            // The flight time is the distance divided by 5, e.g. 10 units take 2 seconds.
            float seconds = dist / 5f;
            Vector3 startpos = transform.position;

            if (transform.position.x > LandingPoints[SpotNr].position.x)
            {
                // The x scale is made positive when flying left and negative when flying right; an
                // equal x keeps the current facing.
                if (transform.localScale.x < 0)
                {
                    transform.localScale = new Vector3(transform.localScale.x * -1,
                        transform.localScale.y, transform.localScale.z);
                }
            }
            else if (transform.position.x < LandingPoints[SpotNr].position.x)
            {
                if (transform.localScale.x > 0)
                {
                    transform.localScale = new Vector3(transform.localScale.x * -1,
                        transform.localScale.y, transform.localScale.z);
                }
            }

            while (t <= 1.0f)
            {
                t += Time.deltaTime / seconds;
                // SmoothStep clamps t, so the last frame lands exactly on the target.
                transform.position = Vector3.Lerp(startpos,
                    LandingPoints[SpotNr].position, Mathf.SmoothStep(0f, 1f, t));
                yield return null;
            }

            yield return new WaitForSeconds(0.5f);
            transform.GetComponent<BoxCollider2D>().enabled = true;
            transform.GetComponent<Animator>().Play("Default");
            CurrentPosition = SpotNr;

            int TimeToFly = Random.Range((int)RandomFlyTime.x, (int)RandomFlyTime.y);
            Invoke("AutomaticFlying", TimeToFly);
        }
    }
}
