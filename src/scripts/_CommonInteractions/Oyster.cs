/*
 * Opens and closes an oyster on input and keeps one pearl spawned under SpawnPoint. The pearl's
 * collider is enabled only while the oyster is open and outside LockedInRoom. A tap or a release
 * restarts a RegeneratePerleSec timer. When it fires, a new pearl is made if the spawn point is
 * empty and the oyster is closed. On the pearl's first OnMovedFromSpawner event NewPerl is
 * cleared, so later opening and closing no longer touch that pearl.
 */
namespace Zalmera
{
    using UnityEngine;

    public class Oyster : MonoBehaviour
    {
        public GameObject ThePerle;

        public bool ItsOpened = true;
        public Transform SpawnPoint;
        public Transform LockedInRoom;
        public float RegeneratePerleSec = 3f;

        InputManager IM;
        GameManager GM;
        /// <summary>
        /// The pearl still sitting in the spawner; null after its first move away.
        /// </summary>
        GameObject NewPerl;
        bool FirstTimeMoved;
        /// <summary>
        /// False until the first GeneratePerle call, which then spawns no matter what the spawn
        /// point holds or whether the oyster is open.
        /// </summary>
        bool firstStart;

        #region MonoBehaviour methods
        // Use this for initialization
        void Start()
        {
            IM = GetComponent<InputManager>();
            GM = GameManager.Instance;
            IM.OnInputTap += HandleOnObjectMouseTap;
            IM.OnInputDown += HandleOnInputDown;
            IM.OnInputUp += HandleOnInputUp;

            OysterOpen(ItsOpened);
            Invoke("GeneratePerle", 0.1f);
        }

        public void OnDestroy()
        {
            if (NewPerl != null)
            {
                NewPerl.GetComponent<SpawnedElementController>().OnMovedFromSpawner -= HandleOnMovedFromSpawner;
            }
        }
        #endregion

        #region handlers
        private void HandleOnObjectMouseTap()
        {
            // Traced cases: in LockedInRoom an open oyster closes and a closed one stays closed.
            // Elsewhere a closed one opens, and an open one falls to the last branch and closes,
            // so outside that room a tap toggles.
            if (ItsOpened && GM.CurrentRoom == LockedInRoom)
            {
                OysterOpen(false);
            }
            else if (!ItsOpened && GM.CurrentRoom != LockedInRoom)
            {
                OysterOpen(true);
            }
            else if (GM.CurrentRoom != LockedInRoom)
            {
                OysterOpen(false);
            }
            CancelInvoke("GeneratePerle");
            Invoke("GeneratePerle", RegeneratePerleSec);
        }

        private void HandleOnInputDown()
        {
            if (ItsOpened && GM.CurrentRoom == LockedInRoom)
            {
                OysterOpen(false);
            }
        }

        void HandleOnMovedFromSpawner(GameObject obj)
        {
            if (!FirstTimeMoved)
            {
                NewPerl = null;
                FirstTimeMoved = true;
            }
        }

        void HandleOnInputUp()
        {
            CancelInvoke("GeneratePerle");
            Invoke("GeneratePerle", RegeneratePerleSec);
        }
        #endregion

        #region openspawn
        void OysterOpen(bool open)
        {
            if (open)
            {
                transform.GetComponent<Animator>().Play("Open");
                // Opening while in LockedInRoom leaves the pearl's collider as it was.
                if (NewPerl != null && GM.CurrentRoom != LockedInRoom)
                {
                    NewPerl.GetComponent<BoxCollider2D>().enabled = true;
                }
                ItsOpened = true;
            }
            else
            {
                SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Clam Shut", 1, false, false, true, 0f, null, false);
                transform.GetComponent<Animator>().Play("Close");
                if (NewPerl != null)
                {
                    NewPerl.GetComponent<BoxCollider2D>().enabled = false;
                }
                ItsOpened = false;
            }
        }

        private void GeneratePerle()
        {
            if ((SpawnPoint.childCount == 0 && !ItsOpened) || !firstStart)
            {
                firstStart = true;
                NewPerl = Instantiate(ThePerle);
                NewPerl.transform.SetParent(SpawnPoint);
                // The local position written next is what sticks: the pearl ends at the spawn
                // point's origin.
                NewPerl.transform.position = new Vector3(0, 0, 0);
                NewPerl.transform.localPosition = new Vector3(0, 0, 0);
                // Takes the oyster's room from its ObjectController here, while tap and open
                // checks use the game's current room.
                if (GetComponent<ObjectController>().IsInRoom != LockedInRoom && ItsOpened)
                {
                    NewPerl.GetComponent<BoxCollider2D>().enabled = true;
                }
                else
                {
                    NewPerl.GetComponent<BoxCollider2D>().enabled = false;
                }
                // After 0.01 s the pearl copies the oyster's current sorting order and is placed
                // at the origin again.
                Invoke("ResetSortingLayerToParrent", 0.01f);
                NewPerl.GetComponent<SpawnedElementController>().OnMovedFromSpawner += HandleOnMovedFromSpawner;
                // Re-armed so the first move of this new pearl clears NewPerl again.
                FirstTimeMoved = false;
            }
        }

        void ResetSortingLayerToParrent()
        {
            SortingLayer.Instance.SetSortingOrderTo(NewPerl.transform, SortingLayer.Instance.GetCurrentSortingOrder(transform));
            NewPerl.transform.localPosition = new Vector3(0, 0, 0);
        }
        #endregion
    }
}
