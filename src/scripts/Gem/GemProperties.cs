/*
 * Hides and reveals the first child of each spawner according to a chest's animation state. Start
 * listens to the chest and schedules one SpawnGem after a second, which spawns through every
 * spawner and hides each first child. When the chest reports SECOND, those children are hidden and
 * a later spawn is scheduled with 49-in-100 odds. Any other state shows the children and cancels a
 * pending spawn.
 */
namespace Zalmera
{
    using UnityEngine;

    public class GemProperties : MonoBehaviour
    {
        public ToggleBetweenAnimations Chest;
        public SpawnController[] Spawners;
        public Vector2 randomTime;

        void Start()
        {
            Chest.Triggered += HandleOnTrigger;
            Invoke("SpawnGem", 1);
        }

        private void HandleOnTrigger(ToggleBetweenAnimations.animState state)
        {
            float val = Random.Range(randomTime.x, randomTime.y);
            if (state == ToggleBetweenAnimations.animState.SECOND)
            {
                foreach (SpawnController item in Spawners)
                {
                    if (item.transform.childCount != 0)
                        item.transform.GetChild(0).gameObject.SetActive(false);
                }
                // Random.Range with ints excludes 100, so only 51 to 99 pass: 49 of the 100
                // outcomes.
                if(Random.Range(0, 100) > 50)
                Invoke("SpawnGem", val);
            }
            else
            {
                foreach (SpawnController item in Spawners)
                {
                    if (item.transform.childCount != 0)
                        item.transform.GetChild(0).gameObject.SetActive(true);
                }
                CancelInvoke("SpawnGem");
            }
        }

        void SpawnGem()
        {
            foreach (SpawnController item in Spawners)
            {
                item.ManualSpawnElement();
                if (item.transform.childCount > 0)
                    item.transform.GetChild(0).gameObject.SetActive(false);
            }
        }
    }
}
