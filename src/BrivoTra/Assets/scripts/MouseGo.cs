using UnityEngine;

// Base of the scripts that own touchable 3D objects (house, park, sport...).
// Global.GoMouseDown/Move/Up find it up to 4 parents above the touched collider.
public class MouseGo : MonoBehaviour {
    public virtual void MouseDown(Transform tf, Vector3 posi) {
    }

    public virtual void MouseMove(Transform tf, Vector3 posi) {
    }

    public virtual void MouseUp(Transform tf, Vector3 posi) {
    }
}
