using System.Collections.Generic;
using UnityEngine;

namespace Zalmera
{
    /// <summary>
    /// Spawns prefabs from SpawnThis at this transform, on a timer, after the previous one leaves,
    /// or on request.
    /// </summary>
    public class SpawnController : MonoBehaviour
    {
        [Header("Options")] public GameObject[] SpawnThis;

        [Tooltip("If true It will pick a random element from the SpawnThis array")]
        public bool RandomOne;

        [Tooltip("If true the it will prevent spawning the same element twice")]
        public bool NoDuplicates;

        [Tooltip("If true the counter will start after the last spawned ellement has been destroyed")]
        public bool SpawnOnDestroyed;

        [Tooltip("Set the seconds when you want to generate another object ")]
        public float RespawnTimer;

        /// <summary>
        /// 0 means unlimited, because TotalSpawned is then never incremented.
        /// </summary>
        [Tooltip("Set how many elements can be taken from this spot, 0 means that it is infinite")]
        public int ItemsToSpawn;

        public string SpawnAnimation;

        public Transform SpawnedParent;

        public bool DoNotSpawnAtFirst; //this is used for butterfly 
        public bool ManualSpawn; //this is used for butterfly 

        [Header("Take Sorting Orderd From ")]
        public Transform SortingOrderFrom; //if not null then the sorting layer is copied from this transform

        public int SortingOrderNr;

        int TotalSpawned;
        bool AlreadyOnScene;
        bool LastDestroyed;
        GameObject SelectedSpawn;
        int NextOne = -1;

        [HideInInspector] public List<int> OnScreen;

        void Start()
        {
            // set to true that it can spawn the first time
            LastDestroyed = true;

            // if specified to spawn the elements after a certain amount of seconds insted at the start of the game
            if (DoNotSpawnAtFirst)
            {
                // DoNotSpawnAtFirst waits a full RespawnTimer before the first spawn. ManualSpawn
                // alone spawns nothing here.
                Invoke("SpawnElement", RespawnTimer);
            }
            else if (!ManualSpawn)
            {
                // if not manual spawn then spawn immediatly
                Invoke("SpawnElement", 0.1f);
            }
        }

        void SpawnElement()
        {
            // this is to spawn after a Timer if the elements has been destroyed
            if (SpawnOnDestroyed)
            {
                if (!LastDestroyed)
                {

                    return;
                }
            }
            // this collects the objects that can be spawned by the spawner, 
            SelectedSpawn = NextObject();
            if (ItemsToSpawn != 0)
                TotalSpawned++;

            //check if it exceeds the maximum that it should spawn
            if (TotalSpawned > ItemsToSpawn)
            {
                return;
            }

            // instantiate and reference the spawned gameObject to a variable sp
            GameObject sp = Instantiate(SelectedSpawn, transform.position, transform.rotation);

            // handle the behaviours of the object
            sp.GetComponent<SpawnedElementController>().OnMovedFromSpawner += HandleMovedFromSpawner;
            sp.GetComponent<SpawnedElementController>().OnSpawnedElementDestroy += HandleOnSpawnedElementDestroy;
            sp.GetComponent<SpawnedElementController>().SpawneBy = gameObject;

            // set sorting layers
            if (SortingOrderFrom != null)
            {
                SortingLayer.Instance.SetSortingOrderTo(sp.transform,
                    SortingLayer.Instance.GetCurrentSortingOrder(SortingOrderFrom));
            }
            else if (SortingOrderNr != 0)
            {
                SortingLayer.Instance.SetSortingOrderTo(sp.transform, SortingOrderNr);
            }
            else
            {
                SortingLayer.Instance.CalculateSortingLayerAndNr(sp.transform, false,
                    SortingLayer.Instance.GetCurrentSortingLayer(sp.transform));
            }

            // Registers the object with GameManager before it is moved under SpawnedParent.
            GameManager.Instance.SpawnedObjOnScene.Add(sp);

            // set the instantiated into the correct container
            if (sp != null)
                sp.transform.SetParent(SpawnedParent);

            // play the spawn animations it specified
            if (sp.GetComponent<Animator>() != null && SpawnAnimation != null)
                sp.GetComponent<Animator>().Play(SpawnAnimation);

            // set flag to false so it wont spawn more than 1
            LastDestroyed = false;
        }

        void HandleMovedFromSpawner(GameObject go)
        {
            // Unsubscribes so only the first drag away from the spawner schedules a respawn.
            go.GetComponent<SpawnedElementController>().OnMovedFromSpawner -= HandleMovedFromSpawner;

            if (!ManualSpawn)
            {
                Invoke("SpawnElement", RespawnTimer);
            }
        }

        void HandleOnSpawnedElementDestroy(GameObject DestroyedObj)
        {
            LastDestroyed = true;

            if (SpawnOnDestroyed && !ManualSpawn)
            {
                Invoke("SpawnElement", RespawnTimer);
            }
        }

        GameObject NextObject()
        {
            //getting the object that needs to be spawned
            if (RandomOne)
            {
                // Random picks can repeat the previous element.
                NextOne = Random.Range(0, SpawnThis.Length);
            }
            else
            {
                // NextOne starts at -1, so sequential mode begins at element 0 and wraps after the
                // last.
                NextOne++;
                if (NextOne >= SpawnThis.Length)
                {
                    NextOne = 0;
                }
            }

            return SpawnThis[NextOne];
        }

        public void ManualSpawnElement()
        {
            // Spawns only while this transform has no children.
            if (transform.childCount == 0)
            {
                SpawnElement();
            }
        }

        public void ManualSpawnElementDelayed()
        {
            if (transform.childCount == 0)
            {
                Invoke("SpawnElement", RespawnTimer);
            }
        }
    }
}
