/*
 * Reacts when the attached ContainerController reports a placed object: it logs the object's name,
 * turns off its PolygonCollider2D and moves it to the origin of its parent.
 */
using UnityEngine;

namespace Zalmera
{
    public class Basket : MonoBehaviour
    {

        void Start()
        {
            GetComponent<ContainerController>().PlacedInContainer += HandelePlacedInContainer;
        }
        void OnDestroy()
        {
            GetComponent<ContainerController>().PlacedInContainer -= HandelePlacedInContainer;
        }
        void HandelePlacedInContainer(Transform Obj)
        {
            print(Obj.name);
            Obj.GetComponent<PolygonCollider2D>().enabled = false;
            Obj.localPosition = Vector3.zero;
        }

    }
}
