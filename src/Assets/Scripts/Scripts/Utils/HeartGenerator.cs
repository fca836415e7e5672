/*
 * Spawns a Heart as a child of this object, and spawns another Timer seconds after a heart reports
 * a click. Each new heart takes its sorting order from this object's height, or from
 * TakeOrderNrFrom when that is set. Its z depth matches that order unless DontCalcZ is set.
 */
using UnityEngine;

namespace Zalmera
{
	public class HeartGenerator : MonoBehaviour
	{
		public GameObject Heart;
		public float Timer;
		GameObject theHeart;
		public SpriteRenderer TakeOrderNrFrom;
		public bool DontCalcZ;
	
		// Use this for initialization
		void Start ()
		{
			GenerateHeart ();
			theHeart.GetComponent<Heart> ().OnHeartClick += HandleHeartClick;
		}

		void HandleHeartClick ()
		{
			// Cancelling first means repeated clicks restart the wait instead of queuing several
			// spawns.
			CancelInvoke ("GenerateHeart");
			Invoke ("GenerateHeart", Timer);
		}
	
		void GenerateHeart ()
		{
			theHeart = Instantiate (Heart);
			// Lower objects sort in front: y = 1.5 gives -150 and y = -2 gives 200.
			int SortIndex = Mathf.FloorToInt (transform.position.y * -100);
			if (TakeOrderNrFrom != null)
				SortIndex = TakeOrderNrFrom.sortingOrder;
		
			SortingLayer.Instance.SetSortingOrderTo (theHeart.transform, SortIndex);
			if (!DontCalcZ)
				theHeart.transform.position = new Vector3 (theHeart.transform.position.x, theHeart.transform.position.y, -0.001f * SortingLayer.Instance.GetCurrentSortingOrder (theHeart.transform));
			theHeart.transform.SetParent (transform);
			theHeart.transform.localPosition = new Vector3 (0, 0, theHeart.transform.position.z);
			theHeart.GetComponent<Heart> ().OnHeartClick += HandleHeartClick;
		}
	}
}
