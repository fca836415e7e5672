/*
 * Puts this box into an accepted character's ice-cream container when it is released over one, and
 * makes the box kinematic there.
 */
namespace Zalmera
{
    using System.Collections.Generic;
    using UnityEngine;

    public class RegectIcecreamBox : MonoBehaviour
    {
        ObjectController OC;
        /// <summary>
        /// Only these four character types take the box.
        /// </summary>
        List<CharController.CharType> AcceptableChars;

        #region MonoBehaviour methods
        void Start()
        {
            AcceptableChars = new List<CharController.CharType>();
            AcceptableChars.Add(CharController.CharType.DAD);
            AcceptableChars.Add(CharController.CharType.ICECREAMGUY);
            AcceptableChars.Add(CharController.CharType.LIFEGUARD);
            AcceptableChars.Add(CharController.CharType.MOM);
            OC = GetComponent<ObjectController>();
            OC.OnObjectMouseUp += HandelObjectUp;
        }
        #endregion

        #region handlers
        private void HandelObjectUp()
        {
            if(OC.NowHoveringOver.Count > 0)
            {
                foreach (Transform obj in OC.NowHoveringOver)
                {
                    // Expects the hovered object's parent to carry a CharController. The loop does
                    // not stop at a match, so with several matches the box ends in the last one.
                    if(obj.tag == "CharIceCream" && AcceptableChars.Contains(obj.parent.GetComponent<CharController>().Character))
                    {
                        transform.SetParent(obj);
                        obj.GetComponent<ContainerController>().PlaceItInThis(transform);
                        transform.GetComponent<Rigidbody2D>().isKinematic = true;
                    }
                }
            }
        }
        #endregion
    }
}
