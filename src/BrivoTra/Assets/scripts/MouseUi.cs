using UnityEngine;

// Base of the scripts that own GUITexture/GUIText elements.
// Global.UiMouseDown/Move/Up find it on the touched element's parent or grandparent.
public class MouseUi : MonoBehaviour {
    public virtual void MouseDown(GUIElement guiE, Vector3 posi) {
    }

    public virtual void MouseMove(GUIElement guiE, Vector3 posi) {
    }

    public virtual void MouseUp(GUIElement guiE, Vector3 posi) {
    }
}
