/*
 * Runs the three-bubble fish gift. On EventManager's show event, the object activates and picks
 * three distinct random fish indices from 0 to 21. It places those fish at the bubbles' spawn
 * points and resets the bubbles. Each bubble takes two clicks: the first reveals its fish, and the
 * second picks it, announces the pick and hides the panel.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zalmera
{
    public class UIGiftFishes : MonoBehaviour
    {
        public UIBubbleGift[] bubbles;
        public UIFishes fishes;
        List<int> fishIndexes;

        void Start()
        {
            fishIndexes = new List<int>();
            EventManager.Instance.OnShowBubbleGifts += HandleOnShowBubbleGifts;
            // Hides the panel right after subscribing. The show handler reactivates it later.
            CompleteAnim();
        }

        void OnDestroy()
        {
            EventManager.Instance.OnShowBubbleGifts -= HandleOnShowBubbleGifts;
        }

        void HandleOnShowBubbleGifts()
        {
            gameObject.SetActive(true);
            fishIndexes = new List<int>();

            for (int i = 0; i < 3; i++)
            {
                // The int Random.Range excludes 22. The while loop redraws until the index is
                // unused, so the three picks never repeat. The loop needs at least 22 entries in
                // fishesList.
                int index = Random.Range(0, 22);
                while (fishIndexes.Contains(index))
                {
                    index = Random.Range(0, 22);
                }

                fishIndexes.Add(index);
                fishes.fishesList[index].transform.position = bubbles[i].spawnPoint.transform.position;
            }

            GetComponent<Animator>().Play("show");

            for (int i = 0; i < 3; i++)
            {
                bubbles[i].enabled = true;
                bubbles[i].Show();
            }
        }

        public void OnClick(int index)
        {
            string soundClip = string.Empty;

            // First click: the sound is "Open Fish Tank Prize " plus index + 1, so bubble 0 plays
            // "... 1".
            if (!bubbles[index].Openned)
            {
                soundClip = "Open Fish Tank Prize " + (index + 1);
                fishes.Show(fishIndexes[index]);
                bubbles[index].Openned = true;
            }
            else if (bubbles[index].Openned)
            {
                // Second click: hides after 0.5 s, resets every bubble and passes the picked fish
                // index with the bubble's 2D position.
                soundClip = "Select Fish Tank Prize";
                GetComponent<Animator>().Play("hide");
                Invoke("CompleteAnim", 0.5f);

                for (int i = 0; i < bubbles.Length; i++)
                {
                    bubbles[i].Openned = false;
                }

                EventManager.Instance.TriggerShowNewFish(fishIndexes[index], new Vector2(bubbles[index].transform.position.x, bubbles[index].transform.position.y), true);
            }

            if (soundClip != string.Empty)
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, soundClip);
        }

        /// <summary>
        /// Deactivates the panel and hides every fish chosen in the last round.
        /// </summary>
        void CompleteAnim()
        {
            gameObject.SetActive(false);

            for (int i = 0; i < fishIndexes.Count; i++)
            {
                fishes.Hide(fishIndexes[i]);
            }
        }
    }
}
