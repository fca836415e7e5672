using System;
using UnityEngine;

namespace Zalmera
{
    /// <summary>
    /// This script is needed for elements that are spanwend from a gamobject that has the "SpawnController" script
    /// Attach this script to a gameobject and select SpawnController in the SpawnController script
    /// </summary>
    public class SpawnedElementController : MonoBehaviour
    {
        public string DefaultState = "Default";
        public string DestroyAnimation = "Destroy";

        [Tooltip("The time in seconds after the player did not touched the element to remove the element from scene ," +
                 " if 0 then it wont disappear")]
        public float DestroyAfter;

        public GameObject SpawneBy;
        public int FirstSortingOrder;
        /// <summary>
        /// Ensures OnMovedFromSpawner fires only once, on the first press.
        /// </summary>
        bool FirstMove = true;

        public Action<GameObject> OnMovedFromSpawner;
        public Action<GameObject> OnSpawnedElementDestroy;


        void Start()
        {
            GetComponent<ObjectController>().OnObjectMouseDown += HandleObjectMouseDown;
            GetComponent<ObjectController>().OnObjectMouseUp += HandleObjectMouseUp;
        }

        void OnDestroy()
        {
            GetComponent<ObjectController>().OnObjectMouseDown -= HandleObjectMouseDown;
            GetComponent<ObjectController>().OnObjectMouseUp -= HandleObjectMouseUp;

            // call this for the spawn controller script
            if (OnSpawnedElementDestroy != null)
                OnSpawnedElementDestroy(gameObject);
        }

        void HandleObjectMouseDown()
        {
            if (GetComponent<Animator>() != null)
            {
                GetComponent<Animator>().Play(DefaultState);
            }

            // Only the first press raises OnMovedFromSpawner, so the spawner refills once per
            // element.
            if (FirstMove)
            {
                // call this for the spawn controller script
                if (OnMovedFromSpawner != null)
                    OnMovedFromSpawner(gameObject);
                FirstMove = false;
            }

            // A press cancels any pending destroy countdown.
            if (DestroyAfter != 0)
            {
                CancelInvoke("PlayDistroyAnim");
            }
        }

        void HandleObjectMouseUp()
        {
            // Held in a character hand, the element keeps no countdown. This requires the element
            // to have a parent.
            if (transform.parent.tag == "CharHandL" || transform.parent.tag == "CharHandR") return;

            // DestroyAfter 0 disables automatic removal. Otherwise the countdown restarts on every
            // release.
            if (DestroyAfter != 0)
            {
                Invoke("PlayDistroyAnim", DestroyAfter);
            }
        }

        void PlayDistroyAnim()
        {
            GetComponent<Animator>().Play(DestroyAnimation);
        }

        void DestroyObject()
        {
            Destroy(gameObject);
        }
    }
}
