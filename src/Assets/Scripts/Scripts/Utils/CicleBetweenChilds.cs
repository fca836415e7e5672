/*
 * Shows one child sprite at a time, starting with the child at CurrentState, and moves to the next
 * child on each click, wrapping back to the first. Every child needs a SpriteRenderer.
 */
using UnityEngine;

namespace Zalmera
{
public class CicleBetweenChilds : MonoBehaviour {

	
	public int CurrentState;
	
	// Use this for initialization
	void Start () {
		SetFlagTo(CurrentState);
		SortingLayer.Instance.CalculateSortingLayerAndNr(transform, false, "Elements");
	}
	


	void OnMouseDown() {
		// With three children, a click from state 2 wraps back to state 0.
		CurrentState++;
		if (CurrentState >= transform.childCount)
			CurrentState = 0;
			
		SetFlagTo(CurrentState);
	}
	
	void SetFlagTo(int SetTo) {
		for (int idx=0; idx < transform.childCount; idx++) {
			transform.GetChild(idx).GetComponent<SpriteRenderer>().enabled = false;
		}
		transform.GetChild(SetTo).GetComponent<SpriteRenderer>().enabled = true;
	}
}
}
