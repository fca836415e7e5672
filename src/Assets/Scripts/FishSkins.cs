/*
 * Handles a caught fish. The fish records its position when it falls into water or hits the
 * falling edge collider. When it drops underwater, it hides every sprite, removes its wave, spawns
 * a heart at the recorded spot rising 3 units, and plays its "Destroy" animation. Pressing it
 * cancels a pending destroy animation. SelfDestroy removes the object.
 */
using UnityEngine;
using System.Collections;

namespace Zalmera {

public class FishSkins : MonoBehaviour {

	public int 				CurrentSkinElement;
	public GameObject		Heart;
	public Sprite[]			Skins;
	Vector3					HeartSpawnPos;

	void Start () 
	{
		GetComponent<ObjectController>().OnFallingInWater += SavePosition;
		GetComponent<ObjectController>().OnFallingEdgeCollHit += SavePosition;

		GetComponent<InputManager>().OnInputDown += HandleMouseDown;
		GetComponent<InputManager>().OnInputUp   += HandleMouseUp;

		GetComponent<InWaterController>().OnDropToUnderwater += HandleOnDropToUnderwater;
	}

	void HandleMouseDown () {
		CancelInvoke("SelfDestoryAnim");
	}

	void HandleMouseUp () {
	}

	void HandleOnDropToUnderwater () {
		foreach (SpriteRenderer render in GetComponentsInChildren<SpriteRenderer>()) {
			render.enabled = false;
		}
		// The heart uses HeartSpawnPos, so a fish that never fired a save event spawns it at the
		// zero vector.
		GetComponent<InWaterController>().removeWavePublic(true);
		GiveHeart();
		SelfDestoryAnim();
	}

	void SavePosition (Transform obj) {
		HeartSpawnPos = transform.position;
	}

	public void SetSkinTo (int index) {
		// Only the first child's renderer changes; the index must lie within Skins.
		transform.GetChild(0).GetComponent<SpriteRenderer>().sprite = Skins[index];
	}

	void SelfDestoryAnim () {
		GetComponent<Animator>().Play("Destroy");
	}

	public void SelfDestroy () {
		Destroy(gameObject);
	}

	void GiveHeart () {
		var HeartInstaitated = Instantiate(Heart,HeartSpawnPos,Quaternion.identity);
		SortingLayer.Instance.SetSortingLayerTo(HeartInstaitated.transform, SortingLayer.Instance.GetCurrentSortingLayer(transform));
		StartCoroutine(YShowHeart(HeartInstaitated.transform));
	}

	IEnumerator YShowHeart (Transform obj) {
		float count = 0f;
		// Ten steps of 0.1 make the rise last about ten frames.
		float speed = 0.1f;
		var initPos = obj.position;
		var endPos  = obj.position + new Vector3(0f,3f,0f);

		while (count < 1f) {
			count += speed;
			obj.position = Vector3.Slerp(initPos,endPos,count);
			yield return null;
		}
	}
}
}
