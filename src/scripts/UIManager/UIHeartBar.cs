/*
 * Fills a row of heart slots as hearts are collected and lets the gift box open the fish gift when
 * the row is full. Start restores filled slots from GameManager.HeartsCounter. Each HeartCollected
 * event reserves the first empty slot and flies the heart there. The last slot marks the bar full.
 * A click on the full gift box resets the count and slots, then triggers the bubble gift.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Zalmera
{
    public class UIHeartBar : MonoBehaviour
    {
        public Animator giftBoxAnim;
        public UIHeartSlot[] slots;

        bool isVisible;
        bool isBarFull;

        void Start()
        {
            // With HeartsCounter 3, slots 0–2 count as filled, and the rest are hidden and empty.
            for (int i = 0; i < slots.Length; i++)
            {
                if (i >= GameManager.Instance.HeartsCounter)
                {
                    slots[i].gameObject.SetActive(false);
                    slots[i].IsEmpty = true;
                }
                else
                {
                    slots[i].IsEmpty = false;
                }
            }

            // A saved count of 7 restores the full state at once.
            if (GameManager.Instance.HeartsCounter == 7)
                BarFull();

            EventManager.Instance.OnHeartCollected += HandleOnHeartCollected;
            EventManager.Instance.OnAllFishesAreUnlocked += HandleOnAllFishesAreUnlocked;
        }

        void OnDestroy()
        {
            EventManager.Instance.OnHeartCollected -= HandleOnHeartCollected;
            EventManager.Instance.OnAllFishesAreUnlocked -= HandleOnAllFishesAreUnlocked;
        }

        void HandleOnHeartCollected(Transform heart)
        {
            ShowBar(true);

            for (int i = 0; i < slots.Length; i++)
            {
                UIHeartSlot slot = slots[i];

                if (slot.IsEmpty)
                {
                    CancelInvoke("InvokeHideBar");
                    // The slot is marked filled before the flight, so a second heart collected
                    // mid-flight goes to the next slot. A pending auto-hide is cancelled so the
                    // bar stays up.
                    slot.IsEmpty = false;
                    StartCoroutine(YMove(heart, slot.transform, i + 1));
                    break;
                }
            }
        }

        void HandleOnAllFishesAreUnlocked()
        {
            gameObject.SetActive(false);
        }

        /// <summary>
        /// When full, resets the count to 0, triggers the bubble gift, moves the camera to
        /// AllRooms[2] and empties every slot. Otherwise, toggles the bar, blocks the button for
        /// 0.5 s and schedules an auto-hide after 3 s.
        /// </summary>
        public void OnClickGiftBox()
        {
            if (isBarFull)
            {
                isBarFull = false;
                giftBoxAnim.Play("default");
                GameManager.Instance.HeartsCounter = 0;
                EventManager.Instance.TriggerShowBubbleGift();
                CameraControll.Instance.MoveCameraToRoom(GameManager.Instance.AllRooms[2], AlignPos.center, 1);
                ShowBar(false);

                for (int i = 0; i < slots.Length; i++)
                {
                    slots[i].gameObject.SetActive(false);
                    slots[i].IsEmpty = true;
                }
            }
            else
            {
                giftBoxAnim.GetComponent<Button>().interactable = false;
                isVisible = !isVisible;
                ShowBar(isVisible);
                Invoke("InvokeEnableClick", 0.5f);
                Invoke("InvokeHideBar", 3f);
            }
        }

        void InvokeEnableClick()
        {
            giftBoxAnim.GetComponent<Button>().interactable = true;
        }

        void InvokeHideBar()
        {
            // A full bar is never auto-hidden.
            if (isBarFull)
                return;

            ShowBar(false);
        }

        void ShowBar(bool state)
        {
            Animator anim = GetComponent<Animator>();
            // Skips work when the Animator's "isVisible" already matches, so repeated calls don't
            // replay "clicked" or "show".
            if (anim.GetBool("isVisible") == state)
                return;

            giftBoxAnim.Play("clicked");
            anim.Play("show");
            anim.SetBool("isVisible", state);
            isVisible = state;
        }

        IEnumerator YMove(Transform heart, Transform slot, int heartNo)
        {
            // The count rises before the flight, so Heart's under-7 check already includes this
            // heart.
            GameManager.Instance.HeartsCounter++;
            yield return new WaitForSeconds(0.5f);

            float speed = 0f;
            Vector3 from = heart.position;

            while (speed < 1f)
            {
                // Moves in 20 frames of 0.05 after a 0.5 s delay. Then the flying heart is
                // destroyed and the slot shown.
                speed = Mathf.Clamp(speed + 0.05f, 0f, 1f);
                heart.transform.position = Vector3.Lerp(from, slot.transform.position, speed);
                yield return null;
            }

            Destroy(heart.gameObject);
            slot.gameObject.SetActive(true);

            // heartNo is the 1-based slot number, so filling the last slot plays the win sound and
            // marks the bar full.
            if (heartNo == slots.Length)
            {
                CancelInvoke("InvokeHideBar");
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Win Gift Effect");
                BarFull();
            }
            else
            {
                Invoke("InvokeHideBar", 0.5f);
            }
        }

        void BarFull()
        {
            isBarFull = true;
            giftBoxAnim.Play("jump");
        }
    }
}
