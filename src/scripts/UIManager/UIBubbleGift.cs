/*
 * Shows a gift bubble as closed (frame 0) and switches to frame 1 on pointer down. Needs at least
 * two frames.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Zalmera
{
    public class UIBubbleGift : MonoBehaviour, IPointerDownHandler
    {
        /// <summary>
        /// Set and cleared by UIGiftFishes to track the reveal step.
        /// </summary>
        public bool Openned { get; set; }
        public Image[] frames;
        public Transform spawnPoint;

        void Start()
        {
            Show();
        }

        public void Show()
        {
            frames[0].enabled = true;
            frames[1].enabled = false;
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            frames[0].enabled = false;
            frames[1].enabled = true;
        }

    }
}
