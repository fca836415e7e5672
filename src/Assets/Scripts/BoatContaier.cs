/*
 * When an object is placed in the attached container, moves it onto the container's x and y at a
 * fixed z of -0.03 and gives it the sorting order of the SpriteRenderer on CC.GetSortingOrder.
 */
using UnityEngine;
namespace Zalmera
{
    public class BoatContaier : MonoBehaviour
    {

        ContainerController CC;
        // Use this for initialization
        void Start()
        {
            CC = GetComponent<ContainerController>();
            CC.PlacedInContainer += HandlePlacedInContainer;
        }

        void HandlePlacedInContainer(Transform obj)
        {

            obj.position = new Vector3(transform.position.x, transform.position.y, -0.03f);
            SortingLayer.Instance.SetSortingOrderTo(obj, CC.GetSortingOrder.GetComponent<SpriteRenderer>().sortingOrder);
        }


    }
}
