/*
 * Raises GameManager's IsGuiClicked flag while a drag that began on this UI element lasts, and
 * clears it when the drag ends.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Zalmera
{
	public class ScrollDetection : MonoBehaviour, IEventSystemHandler, IBeginDragHandler, IEndDragHandler {

	    // Event delegated when the cursor drags the Panel
	    
	    
	    public void OnBeginDrag(PointerEventData data){
	      
	       
	        GameManager.Instance.IsGuiClicked = true;
	    }

	    public void OnEndDrag(PointerEventData data){
	       
	        GameManager.Instance.IsGuiClicked = false;
	    }
	    
	}
}
