/*
 * Base for list items that forward NGUI press, drag and scroll events to draggableCamera, so
 * dragging an item moves the view. Events are ignored while the item is disabled, inactive or has
 * no camera.
 */
using UnityEngine;

/// <summary>
/// unity code
/// </summary>
public class BaseDragItem : MonoBehaviour 
{
	public UIDraggableCamera draggableCamera;

	protected virtual void OnPress(bool isPressed)
	{
		 if (enabled && gameObject.active && draggableCamera != null) 
		{
		    
			       draggableCamera.Press(isPressed);
         }
	}
	
	protected virtual void OnDrag(Vector2 delta)
	{
		if (enabled && gameObject.active && draggableCamera != null) 
		{
			draggableCamera.Drag(delta);
		}
	}
	
	 protected virtual void OnScroll(float delta)
	 {
		 if (enabled && gameObject.active && draggableCamera != null) 
		{
			draggableCamera.Scroll(delta);
		}
	 }
}
