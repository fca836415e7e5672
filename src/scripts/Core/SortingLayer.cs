using UnityEngine;
using System.Linq;

namespace Zalmera
{
public class SortingLayer : MonoBehaviour 
{

	/// <summary>
	/// Whichever instance runs Awake last becomes the shared instance.
	/// </summary>
	public static SortingLayer Instance;

	void Awake()
	{
		Instance = this;
	}

	public int GetCurrentSortingOrder(Transform obj)
	{
		// Returned when neither the object nor its children have a SpriteRenderer.
		int currentSortingOrder = -1988;
		var renderers = obj.GetComponentsInChildren<SpriteRenderer>().ToList();
		
		// GetComponentsInChildren includes the root, so this is the root's order if it has a
		// renderer.
		if (renderers.Count > 0)
			currentSortingOrder = renderers[0].sortingOrder;

		return currentSortingOrder;
	}

	public string GetCurrentSortingLayer(Transform obj)
	{
		string sortingLayerName = "Error: No Sprite Renderer found";

		//if there is no sprite renderer on the root, look in the children
		if (obj.GetComponent<SpriteRenderer>() == null)
		{
			var childRenderers = obj.GetComponentsInChildren<SpriteRenderer>();
			if (childRenderers.Length > 0)
				sortingLayerName = childRenderers[0].sortingLayerName;
		}
		else//the root has a sprite renderer
			sortingLayerName = obj.GetComponent<SpriteRenderer>().sortingLayerName;
		
		return sortingLayerName;
	}

	public void SetSortingOrderTo(Transform obj, int OrderNr)
	{
		var renderers = obj.GetComponentsInChildren<SpriteRenderer>().ToList();
		foreach (SpriteRenderer sr in renderers) 
			sr.sortingOrder = OrderNr;
	}


	public void SetSortingLayerTo(Transform obj, string name)
	{
		var renderers = obj.GetComponentsInChildren<SpriteRenderer>().ToList();
		
		foreach (SpriteRenderer sr in renderers)
			sr.sortingLayerName = name;
		
		//if theres a sprite on the ROOt, not in children
		if (obj.GetComponent<SpriteRenderer>() != null)
			obj.GetComponent<SpriteRenderer>().sortingLayerName = name;
	}

	/// <summary>
	/// Orders sprites by the object's base, so a lower base draws in front. A base at y 1.25 gives
	/// order -125, and y -2 gives 200.
	/// </summary>
	public void CalculateSortingLayerAndNr(Transform obj, bool PredictFallingPosition = false, string SortingLayerName = "Elements")
	{
		float SortingOrderNr = 0f;

		Vector3 predictedPosOfObject = obj.position;

		// Starts high so any collider point replaces it. Without a PolygonCollider2D the offset is
		// 0.
		float AddToY = 999f;
		//if PolygonCollider exists
		if (obj.GetComponent<PolygonCollider2D>() != null)
		{
			
			//i need the lowest point automatically
			foreach (Vector2 point in obj.GetComponent<PolygonCollider2D>().points)
			{
				// Keeps the lowest collider point, which serves as the object's base.
				if (AddToY > point.y)
					AddToY = point.y;
			}

			//if Object COntroller is not null use the old Z Depth
			if (obj.GetComponent<ObjectController>() != null)
				predictedPosOfObject = new Vector3(predictedPosOfObject.x, predictedPosOfObject.y + AddToY, obj.GetComponent<ObjectController>().OriginalZDept);
			else
				predictedPosOfObject = new Vector3(predictedPosOfObject.x, predictedPosOfObject.y + AddToY, obj.position.z);


		}
		else
		{
			AddToY = 0f;
		}
		
		if (PredictFallingPosition)
		{
			//chars fly, so not them
			if (obj.GetComponent<CharController>() == null)
			{
				//DOWN
				var hits = Physics2D.RaycastAll(predictedPosOfObject, Vector3.down, Mathf.Infinity, GameManager.Instance.IgnoreColliderForCharacters);
				foreach (var hit in hits)
				{
					// Only the first hit is used. Physics2D orders RaycastAll hits by distance, so
					// this is the nearest surface below.
					predictedPosOfObject = hit.point;
					break;
				}
			}
		   
		   
			
				// Reached when the position is still the object's own, for example with no
				// collider and no ground hit. The stay layer is then tried.
				if (predictedPosOfObject == obj.position)
				{

					//OR CHECK IF THEY STAYED ON SOMETHING
					var hits = Physics2D.RaycastAll(predictedPosOfObject, Vector3.down, Mathf.Infinity,GameManager.Instance.StayColliderLayer);
					foreach (var hit in hits)
					{
						predictedPosOfObject = hit.point;
						break;
					}

				}
			
		
			
		}
		
		//set based on distance / 100 to have layoers (order)
		SortingOrderNr = predictedPosOfObject.y * 100 * -1;
		
		
		
		//UPDATE RENDERERS
		var renderers = obj.GetComponentsInChildren<SpriteRenderer>().ToList();
		foreach (SpriteRenderer spriteRenderer in renderers)
		{
			spriteRenderer.sortingLayerName = SortingLayerName;
			// The cast truncates toward zero, so -125.7 becomes -125.
			spriteRenderer.sortingOrder = (int)SortingOrderNr;
		}
		
	}

}
}
