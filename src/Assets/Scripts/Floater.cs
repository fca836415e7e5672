/*
 * Pressing the object resets its scale to 1. While it is held, any object tagged CharIceCream at
 * its position turns off its water handling; otherwise the water handling stays on.
 */
using UnityEngine;

namespace Zalmera {
public class Floater : MonoBehaviour {

	public float TeenageSize;

	InputManager IM;
	ObjectController OC;

	
	void Start () {
		IM = GetComponent<InputManager>();
		IM.OnInputHold += HandleMouseHold;
		IM.OnInputDown += HandleMouseDown;
	}

	void HandleMouseDown () {
		transform.localScale = Vector3.one;
	}

	void HandleMouseHold () {
		var raycast = Physics2D.RaycastAll(transform.position, Vector2.down, 0f);
		GetComponent<InWaterController>().DisableWater = false;

		foreach (var hit in raycast) {
			if (hit.transform.tag == "CharIceCream") {
				GetComponent<InWaterController>().DisableWater = true;
				break;
			} else {
				GetComponent<InWaterController>().DisableWater = false;
			}
		}
	}
}
}
