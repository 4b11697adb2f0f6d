/*
 * An abstract MonoBehaviour that requires each subclass to handle finger touch begin, move, end
 * and cancel, and animation start, end and interrupt notices.
 */
using UnityEngine;

public abstract class AbstractBaseBehaviour : MonoBehaviour
{
    public abstract void FingerTouchBegin(FingerTouch evt);

    public abstract void FingerTouchMove(FingerTouch evt);

    public abstract void FingerTouchEnd(FingerTouch evt);

    public abstract void FingerTouchCancel(FingerTouch evt);

	public abstract void PlayAnimNoticeEnd(AnimState param);

    public abstract void PlayAnimNoticeStart(AnimState param);

    public abstract  void PlayAnimNoticeInterrupt(AnimState param);

}
