/*
 * Moves a racket ball in one of two endless coroutine loops. Deactivating the object halts them.
 * Bounce hops the ball up and down on one point. BounceBetween arcs it back and forth between two
 * points, and each leg starts a fresh coroutine with the direction reversed.
 */
namespace Zalmera
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class RacketBall : MonoBehaviour
    {
        public AudioClip Sound1;
        public AudioClip Sound2;

        #region Public methods
        public void Bounce(Vector3 pos)
        {
            gameObject.SetActive(true);
            StartCoroutine(YBounce(pos));
        }

        public void BounceBetween(Vector3 pos1, Vector3 pos2)
        {
            gameObject.SetActive(true);
            StartCoroutine(YBounceBetween(pos1, pos2, true));
        }

        public void RemoveBall()
        {
            StopCoroutine("YBounce");
            gameObject.SetActive(false);
        }
        #endregion

        #region coroutines
        IEnumerator YBounce(Vector3 pos)
        {
            transform.position = pos;

            Vector3 from = transform.position;
            // Launched at 10 units/s against 30 units/s² gravity, the ball peaks about 100/60 ≈
            // 1.67 units above the point and comes back after about 0.67 s.
            Vector3 velocity = Vector3.up * 10f;
            Vector3 gravity = Vector3.down * 30.0f;

            Vector3 newPos = from;
            while (true)
            {

                newPos += velocity * Time.deltaTime;
                transform.position = newPos;

                velocity += gravity * Time.deltaTime;
                newPos = transform.position;
                // Whenever the ball drops to or below its start height it is relaunched at the
                // same speed and Sound1 plays.
                if (newPos.y <= from.y)
                {
                    velocity = Vector3.up * 10f;
                    SoundManager.Instance.Play(SoundManager.SoundType.Effect, Sound1.name, 1, false, false, true, 0f, null, false);
                }
                yield return null;
            }
        }

        IEnumerator YBounceBetween(Vector3 pos1, Vector3 pos2, bool bounce)
        {
            float count = 0;
            // The step per frame is a quarter of the inverse distance, so a leg takes about 4 ×
            // distance frames. Points 2 units apart give 0.125 per frame and 8 frames.
            float speed = 1 / Vector3.Distance(pos1, pos2) / 4;
            if (bounce)
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, Sound1.name, 1, false, false, true, 0f, null, false);
            else
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, Sound2.name, 1, false, false, true, 0f, null, false);
            while (count < 1)
            {
                count = count + speed;
                float Yoffset = Mathf.PI * count;
                // The arc adds sin(π·count)·3, peaking 3 units above the straight line at mid-leg.
                // Lerp clamps count at 1.
                if (bounce)
                    transform.position = new Vector3(Mathf.Lerp(pos1.x, pos2.x, count), Mathf.Lerp(pos1.y, pos2.y, count) + Mathf.Sin(Yoffset) * 3, transform.position.z);
                else
                    transform.position = new Vector3(Mathf.Lerp(pos2.x, pos1.x, count), Mathf.Lerp(pos2.y, pos1.y, count) + Mathf.Sin(Yoffset) * 3, transform.position.z);
                yield return null;
            }
            // The flag flips on each leg, so Sound1 and Sound2 alternate.
            StartCoroutine(YBounceBetween(pos1, pos2, !bounce));
        }
        #endregion
    }
}
