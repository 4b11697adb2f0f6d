/*
 * A physics item that passes each touch position to the menu's PackDown while dragged. On release,
 * if PackUp or CatShopUI.Pack accepts the position, it plays a sound and steps task 17, then calls
 * RecoverItem with its bag data.
 */
using UnityEngine;

public class ItemPack : ItemRigibody
{
	public override void FingerTouchBegin( FingerTouch evt )
	{
		base.FingerTouchBegin( evt );
        RMenuUi.i.PackDown((Vector3)evt.position);
	}
	
	
	public override void FingerTouchMove( FingerTouch evt )
	{
		base.FingerTouchMove( evt );
        RMenuUi.i.PackDown((Vector3)evt.position);
	}
	
	
	public override void FingerTouchEnd( FingerTouch evt )
	{
		base.FingerTouchEnd( evt );

        if (evt == null)
			return;

        if (RMenuUi.i.PackUp((Vector3)evt.position) || CatShopUI.Pack(evt.position) )
        {
            SoundManager.Instance.PlaySound("down_furniture", false);
            TaskManager.TaskExecute(17, 1);
            // Unlike the dust item, GC runs only when RecoverItem succeeds, although the sound and
            // the task step fire whenever either check accepts.
            if (RecoverItem(targetData))
            {
                GC();
            }
        }
	}

    //点不了click
    public void ReleasePack()
    {
        RMenuUi.i.PackUp(Vector3.zero);
    }

	public override void FingerTouchCancel( FingerTouch evt )
	{
		base.FingerTouchCancel( evt );
		FingerTouchEnd( evt );
	}
}
