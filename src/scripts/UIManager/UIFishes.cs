/*
 * Starts with every child fish hidden, then shows or hides a fish by child index.
 */
using UnityEngine;

namespace Zalmera
{
    public class UIFishes : MonoBehaviour
    {
        public Transform[] fishesList;

        void Start()
        {
            foreach (Transform child in transform)
                child.gameObject.SetActive(false);
        }

        public void Show(int index)
        {
            transform.GetChild(index).gameObject.SetActive(true);
        }

        public void Hide(int index)
        {
            transform.GetChild(index).gameObject.SetActive(false);
        }
    }
}
