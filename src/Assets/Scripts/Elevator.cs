/*
 * Moves a crane between its "Down" and "Up" animations each time the controller's toggle fires,
 * with a matching sound. Every object under Cargo's children tagged "Elevator" loses both
 * colliders while it moves, and EnableObjects restores them. Objects placed in the Cargo container
 * are set to local y = -PolyColLowPoint. Water is sorted on the same layer, one order above the
 * crane.
 */
using UnityEngine;

namespace Zalmera {
public class Elevator : MonoBehaviour {

	public Transform 	Cargo;
	public Transform 	Line;
	public Transform	Controller;

	public Transform	Water;

	[Header("Sorting Setup")]
	public int 			SortingOrder;
	public string 		LayerName;

	SortingLayer		SL;
	ToggleBetweenAnimations TBA;

	void Start () {
		SL = SortingLayer.Instance;

		SL.SetSortingLayerTo(transform, LayerName);
		SL.SetSortingOrderTo(transform, SortingOrder);

		SL.SetSortingLayerTo(Water, LayerName);
		SL.SetSortingOrderTo(Water, SortingOrder + 1);

		TBA = Controller.GetComponent<ToggleBetweenAnimations>();
		TBA.Triggered += MoveElevator;

		Cargo.GetComponent<ContainerController>().PlacedInContainer += HandelPlacedIncontainer;
	}

	void OnDestroy () {
		TBA.Triggered -= MoveElevator;

		Cargo.GetComponent<ContainerController>().PlacedInContainer -= HandelPlacedIncontainer;
	}

	void MoveElevator (ToggleBetweenAnimations.animState State) {
		if (State == ToggleBetweenAnimations.animState.FIRST) {
			GetComponent<Animator>().Play("Down");
			SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Buoy Crane Going Down");
		}
		if (State == ToggleBetweenAnimations.animState.SECOND) {
			GetComponent<Animator>().Play("Up");	
			SoundManager.Instance.Play(SoundManager.SoundType.Effect, "Buoy Crane Going Up");
		}

		// Every object in those groups must carry both collider types, or GetComponent returns
		// null here.
		foreach (Transform child in Cargo) {
			if (child.tag == "Elevator" ) {
				foreach (Transform obj in child) {
					obj.GetComponent<BoxCollider2D>().enabled 	 = false;
					obj.GetComponent<PolygonCollider2D>().enabled = false;
				}
			}
		}
	}

	public void EnableObjects () {
		foreach (Transform child in Cargo) {
			if (child.tag == "Elevator" ) {
				foreach (Transform obj in child) {
					obj.GetComponent<BoxCollider2D>().enabled 	 = true;
					obj.GetComponent<PolygonCollider2D>().enabled = true;
				}
			}
		}
	}

	void HandelPlacedIncontainer (Transform obj) {
		// With PolyColLowPoint = -0.5, the object sits 0.5 above the container origin.
		obj.localPosition = new Vector3(0f,obj.GetComponent<ObjectController>().PolyColLowPoint * -1,0f);
	}
}
}
