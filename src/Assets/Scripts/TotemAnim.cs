/*
 * Cross-fades through the Eyes renderers in order, fading the current eye out while the next fades
 * in. It then pauses three seconds and moves on, wrapping from the last eye back to the first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TotemAnim : MonoBehaviour {

	public SpriteRenderer[] Eyes;
	int CurrentEye;
	
	// Use this for initialization
	void Start () {
		CurrentEye = 0;
		StartCoroutine(EyeAnimatiaon());
	}
	
	IEnumerator EyeAnimatiaon() {
		float currentAlpha = Eyes[CurrentEye].color.a;
		float targetAlpha = 0;
		float count = 0;
		int NextSprite = CurrentEye+1;
		if (NextSprite == Eyes.Length) NextSprite = 0;
		
		while (count < 1){			
			Eyes[CurrentEye].color = new Color(Eyes[CurrentEye].color.r, Eyes[CurrentEye].color.g, Eyes[CurrentEye].color.b, Mathf.Lerp(1, 0, count));
			Eyes[NextSprite].color = new Color(Eyes[NextSprite].color.r, Eyes[NextSprite].color.g, Eyes[NextSprite].color.b, Mathf.Lerp(0, 1, count));
			// Steps of 0.01 per frame make each fade about 100 frames long, whatever the elapsed
			// time.
			count += 0.01f;
			yield return null;
		}
		CurrentEye++;
		if (CurrentEye == Eyes.Length) CurrentEye = 0;
		
		yield return new WaitForSeconds(3);
		StartCoroutine(EyeAnimatiaon());
	}
}
