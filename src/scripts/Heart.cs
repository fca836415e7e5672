/*
 * Makes a collectible heart clickable and lets it move toward a transform.
 */
using System.Collections;
using UnityEngine;

namespace Zalmera
{
    public class Heart : MonoBehaviour
    {
        [HideInInspector]
        public float creationTime;
        [HideInInspector]
        public bool ToCollect;

        bool isVisible;

        public System.Action OnHeartClick;

        bool isClickEnabled = true;

        public void OnMouseDown()
        {
            if (!isClickEnabled)
                return;

            // Collection only happens while GameManager's heart count is under 7. Clicks are then
            // disabled so the heart fires once, moved to the UI sorting layer at order 10, and
            // announced through EventManager and OnHeartClick.
            if (GameManager.Instance.HeartsCounter < 7)
            {
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Get Heart");
                isClickEnabled = false;
                GetComponent<Animator>().Play("clicked");
                SpriteRenderer sprite = GetComponent<SpriteRenderer>();
                sprite.sortingLayerName = "UI";
                sprite.sortingOrder = 10;

                EventManager.Instance.TriggerHeartCollected(transform);

                if (OnHeartClick != null)
                    OnHeartClick();
            }
        }

        public void MoveTo(Transform target)
        {
            StartCoroutine(YMoveTo(target));
        }

        IEnumerator YMoveTo(Transform target)
        {
            Vector3 from = transform.position;
            float counter = 0f;

            while (counter < 1f)
            {
                // Adds 0.05 per frame, so the move takes 20 frames. The target's position is
                // re-read each frame, so the heart follows a moving target.
                counter = Mathf.Clamp(counter + 0.05f, 0f, 1f);
                transform.position = Vector3.Lerp(from, target.transform.position, counter);
                yield return null;
            }
        }
    }
}
