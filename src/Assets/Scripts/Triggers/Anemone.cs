/*
 * A click closes the anemone with a sound and reopens it after OpenAfterSec seconds, and
 * alreadyClicked ignores clicks until then. GameManager.Instance.ClickedOnSomething stays true
 * from press to release.
 */
using UnityEngine;
namespace Zalmera
{
    public class Anemone : MonoBehaviour
    {
        public float OpenAfterSec = 3f;
        bool alreadyClicked;

        void OnMouseDown()
        {
            GameManager.Instance.ClickedOnSomething = true;
            // Clicks while the anemone is closed still set ClickedOnSomething but do not restart
            // the timer.
            if (!alreadyClicked)
            {
                GetComponent<Animator>().Play("Close");
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Sea Anemone Close", 1f, false, false, true, 0, null, false);
                Invoke("OpenState", OpenAfterSec);
                alreadyClicked = true;
            }
        }
        void OnMouseUp()
        {
            GameManager.Instance.ClickedOnSomething = false;
        }
        void OpenState()
        {
            GetComponent<Animator>().Play("Open");
            SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Sea Anemone Open", 1f, false, false, true, 0, null, false);
            alreadyClicked = false;
        }
    }
}
