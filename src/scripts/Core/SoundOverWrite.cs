/*
 * Gives an object its own clips for mouse down, mouse up, drop landing, landing and water, each
 * with a flag to disable it.
 */
using UnityEngine;

namespace Zalmera
{
public class SoundOverWrite : MonoBehaviour {

	public AudioClip MouseDown;
	public AudioClip MouseUp;
	public AudioClip DropLand;
	public AudioClip Land;
	public AudioClip Water;

	public bool DisableMouseDown;
	public bool DisableMouseUp;
	public bool DisableDropLand;
	public bool DisableLand;
	public bool DisableWater;
	
}
}
