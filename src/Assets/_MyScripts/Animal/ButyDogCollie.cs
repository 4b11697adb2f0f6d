/*
 * A BorderCollie variant that, when a finger touch begins on it, toggles NbInfo for the parent of
 * its assigned dog Transform.
 */
using UnityEngine;

public class ButyDogCollie : BorderCollie {
    public Transform dog;
    public void Awake() {

    }
    public void Start() {
        
    }

    public void LateUpdate() {
    }
    #region event handle
    public override void FingerTouchBegin(FingerTouch evt) {
        // Uses dog.parent rather than this object, so the dog field must be assigned before any
        // touch arrives.
        NbInfo.i.Toggle( dog.parent ,true);
    }
    #endregion
}
