/*
 * A physics item that passes each touch position to the menu's DustDown while dragged. When DustUp
 * accepts the release position, it plays a sound, hands its bag data to RecoverItem and runs GC.
 * The result of RecoverItem is not checked here.
 */
using UnityEngine;

public class ItemDust : ItemRigibody
{
    public BaseData dustData = null;

    public T GetDustData<T>() where T : BaseData
    {
        return (T)dustData;
    }

	public override void FingerTouchBegin( FingerTouch evt )
	{
		base.FingerTouchBegin( evt );
        RMenuUi.i.DustDown((Vector3)evt.position);
	}
	
	
	public override void FingerTouchMove( FingerTouch evt )
	{
		base.FingerTouchMove( evt );
        RMenuUi.i.DustDown((Vector3)evt.position);
	}
	
	
	public override void FingerTouchEnd( FingerTouch evt )
	{
		base.FingerTouchEnd( evt );

        if (evt == null)
			return;

        if (RMenuUi.i.DustUp((Vector3)evt.position))
        {
            SoundManager.Instance.PlaySound("down_furniture", false);
            RecoverItem(targetData);
            GC();
        }
	}
	
	public override void FingerTouchCancel( FingerTouch evt )
	{
		base.FingerTouchCancel( evt );
		// A cancelled touch is finished like a release, so a drag cancelled at an accepted
		// position still recovers the item.
		FingerTouchEnd( evt );
	}
}
