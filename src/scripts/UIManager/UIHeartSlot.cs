/*
 * Tracks whether one heart bar slot holds a heart; starts empty.
 */
using UnityEngine;

public class UIHeartSlot : MonoBehaviour
{
    bool _isEmpty = true;
    public bool IsEmpty
    {
        get { return _isEmpty; }
        set { _isEmpty = value; }
    }
}
