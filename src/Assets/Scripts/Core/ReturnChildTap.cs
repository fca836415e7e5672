using UnityEngine;

namespace Zalmera
{
    /// <summary>
    /// Passes Unity mouse press and release on this collider to listeners, with this transform, so
    /// one handler can tell which child was hit.
    /// </summary>
    public class ReturnChildTap : MonoBehaviour
    {

        //Triggered Action
        public System.Action<Transform> ImTapped; //when clicked, return my Transform
        public System.Action<Transform> ImReleased; //when released, return my transform

        void OnMouseDown()
        {
            //return my object transform in the delegate when touched
            if (ImTapped != null)
                ImTapped(this.transform);
        }

        void OnMouseUp()
        {
            //return my object transform in the delegate when released
            if (ImReleased != null)
                ImReleased(this.transform);
        }

    }
}
