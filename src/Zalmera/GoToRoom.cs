using UnityEngine;

namespace Zalmera {
/// <summary>
/// A room arrow: a tap, or an object held over it, moves the camera to the target room.
/// </summary>
public class GoToRoom : MonoBehaviour {

	public Transform TargetRoom;
	public AlignPos AlignCamera = AlignPos.center;
	public float Speed = 1f;

	void OnMouseDown () {
		MoveCameraToRoom ();
	}

	public void MoveCameraToRoom () {
		GameManager.Instance.CurrentRoom = TargetRoom;
		EventManager.Instance.TriggerMoveCamToRomm (TargetRoom, AlignCamera, Speed);
	}
}
}
