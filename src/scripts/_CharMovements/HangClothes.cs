/*
 * Hangs clothing objects as children of this object, lining each child's hanging point up in y and
 * giving all of them one sorting order taken from this object's height. Start waits 0.1 s and then
 * arranges the existing children, and PlaceClothe does the same for a newly attached item. Each
 * arrangement runs SetToSameLayer before SetClotheToPosition, because the first writes z as 0 and
 * the second then replaces it.
 */
namespace Zalmera
{
    using System.Collections;
    using System.Collections.Generic;
    using UnityEngine;

    public class HangClothes : MonoBehaviour
    {
        public int SortingNr { get; set; }

        #region MonoBehaviour methods
        private IEnumerator Start()
        {
            // Lower objects sort in front: y = 1.234 gives round(123.4) = 123, so SortingNr =
            // -123.
            SortingNr = Mathf.RoundToInt(transform.position.y * 100) * -1;
            GetComponent<BoxCollider2D>().enabled = false;
            yield return new WaitForSeconds(0.1f);

            SetToSameLayer();
            SetClotheToPosition();
        }
        #endregion

        #region Public methods
        public void PlaceClothe(Transform obj)
        {
            obj.GetComponent<Rigidbody2D>().isKinematic = true;
            obj.GetComponent<ObjectController>().CheckForTriger = false;
            obj.SetParent(transform);
            obj.localPosition = new Vector3(obj.localPosition.x, obj.localPosition.y, 0);
            SetToSameLayer();
            SetClotheToPosition();
            obj.GetComponent<ClothesID>().SetToState(ClothesID.StateType.HANGED);
            print(obj.GetComponent<ClothesID>().CurrentState);
        }
        #endregion

        #region Private methods
        private void SetToSameLayer()
        {
            foreach (Transform child in transform)
            {
                // Moves each child down by its HangingPoint's local y, so that point comes to y =
                // 0 here.
                child.localPosition = new Vector3(child.localPosition.x, 0 - child.GetComponent<ClothesID>().HangingPoint.localPosition.y, 0);
                SortingLayer.Instance.SetSortingOrderTo(child, SortingNr);
                SortingLayer.Instance.SetSortingLayerTo(child, "Elements");
            }
        }

        public void SetClotheToPosition()
        {
            foreach (Transform child in transform)
            {
                // Depth follows x: x = 50 gives z = 0.5 and x = -20 gives z = 1.2.
                child.localPosition = new Vector3(child.localPosition.x, child.localPosition.y, 1 - child.localPosition.x / 100);
            }
        }
        #endregion
    }
}
