/*
 * Marks the gift box full and plays "jump", or returns the Animator to "default".
 */
using UnityEngine;

namespace Zalmera
{
    public class UIGiftBox : MonoBehaviour
    {
        internal bool isBarFull;

        void Start()
        {

        }

        void OnDestroy()
        {

        }

        void HandleOnHeartBarComplete()
        {
            isBarFull = true;
            GetComponent<Animator>().Play("jump");
        }

        void CompleteAnimJump()
        {
        }

        void CompleteAnimClick()
        {
            GetComponent<Animator>().Play("default");
        }
    }
}
