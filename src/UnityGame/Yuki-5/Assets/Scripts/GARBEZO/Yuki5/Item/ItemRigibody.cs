/*
 * Gives a scene item physics while it falls, snaps it to the dog's floor height once it drops
 * below, and pins it under its parent while caught. Dragging drives a dog: on touch begin, and on
 * every drag move through NewItemMove, it looks up the dog tied to the item and starts or advances
 * its "i_circle" animation by how far the item has moved. Release or re-adding clears that link.
 * The static ItemBase.handItem names the item being held, and subclasses override HandFlag and
 * RecoverItem.
 */
using UnityEngine;
using System.Collections.Generic;

public class ItemRigibody : ItemBase
{
    /// <summary>
    /// Floor-height position where the current circle was started or last restarted; HandItemDO
    /// measures drag distance from it.
    /// </summary>
    private Vector3 startPos = Vector3.zero;
    /// <summary>
    /// Set when HandItemBegin starts the circle and cleared by HandItemUndo, so HandItemDO does not
    /// start it a second time in the same drag.
    /// </summary>
    private bool checkCircleFlag = false;
    private static Dictionary<string, int> ue = null;

	/// <summary>
	/// Returns true only when a free item is found below the floor and snapped there; otherwise it
	/// keeps a caught item in its held pose and returns false.
	/// </summary>
	virtual public bool UpdFunction() 
    {
        if (!this.isCatched && UpdPos() )
		{
			return true;
		}

        UpdCatch();

		return false;
    }

	virtual public bool UpdPos()
	{
        float dogYPos = House.i.GetDogYPos();
        if (this.transform.position.y < dogYPos)
		{
			UpdOnCollision();
			return true;
        }
		
		return false;
	}

	/// <summary>
	/// Physics is switched off before placing, so the item stays at floor height instead of falling
	/// further.
	/// </summary>
	virtual public bool UpdOnCollision()
	{
		rigidbody.useGravity = false;
		rigidbody.isKinematic = true;

		transform.eulerAngles = Vector3.zero;
		Vector3 pos = this.transform.position;
		pos.y = House.i.GetDogYPos();
        this.transform.position = pos;

		return true;
	}

	/// <summary>
	/// A caught item sits at a fixed local offset; if that lands it below world y 3, it is lifted
	/// to 3 above the dog's floor height.
	/// </summary>
	virtual public bool UpdCatch()
	{
		if( this.isCatched )
		{
			transform.localEulerAngles = Vector3.zero;
			transform.localPosition = new Vector3( 0.0f, -5.0f, 5.0f );
			if( transform.position.y < 3 )
			{
				Vector3 pos = this.transform.position;
				pos.y = 3 + House.i.GetDogYPos();
				this.transform.position = pos;
			}

			return true;
		}

		return false;
	}

    virtual public void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.layer == (int)Constants.LAYER_FLOOR || collision.gameObject.layer == (int)Constants.LAYER_GROUND)
        {
            this.transform.localRotation = Quaternion.AngleAxis(0, Vector3.up);
        }
    }

    /// <summary>
    /// After base cleanup, message 10014 with the item name is shown when the bag count is zero or
    /// less; the reference is then dropped so a later call skips the alert.
    /// </summary>
    public override void GC()
    {
        base.GC();
        if (targetData != null && targetData.num <= 0)
        {
            MsgConfirmUI.i.Alert("10014", targetData.std.name);
        }
        targetData = null;
    }

	/// <summary>
	/// A newly placed item falls from rest under gravity, and any dog link left from an earlier
	/// drag is cleared.
	/// </summary>
	public override void AddItemToScene(BagItem itemData, Vector3 pos)
	{
		base.AddItemToScene( itemData, pos );
        rigidbody.useGravity = true;
        rigidbody.isKinematic = false;
        if (!rigidbody.isKinematic)
        {
            rigidbody.velocity = Vector3.zero;
            rigidbody.angularVelocity = Vector3.zero;
        }

        HandItemUndo();
	}
	
	public override void FingerTouchBegin( FingerTouch evt )
	{
		base.FingerTouchBegin( evt );
        HandItemBegin();
	}
	
	
	public override void FingerTouchMove( FingerTouch evt )
	{
		base.FingerTouchMove( evt );
	}
	
	
	public override void FingerTouchEnd( FingerTouch evt )
	{
		base.FingerTouchEnd( evt );
        HandItemUndo();
	}

    /// <summary>
    /// Needs begin set and HandFlag true, and claims handItem even when no dog is found. The circle
    /// starts only if the dog is not busy and not already circling.
    /// </summary>
    private void HandItemBegin()
    {
        if (!begin || !HandFlag())
        {
            return;
        }
        ItemBase.handItem = this;
        handItemDogTf = GetHandTf(targetData);
        if (handItemDogTf == null)
        {
            return;
        }

        if (!handItemDogTf.GetComponent<BaseDogScript>().IsBusing())
        {
            CmdData cmdTemp = DataFactory.GetData<CmdData>(handItemDogTf.name);
            if (cmdTemp.NowState != "i_circle")
            {
                checkCircleFlag = true;
                Vector3 pos = this.transform.position;
                pos.y = House.i.GetDogYPos();
                startPos = pos;
                if (AnimationManager.GetInstance(handItemDogTf.name).PlayTargetAnimation(handItemDogTf.animation, "i_circle"))
                {
                    handItemDogTf.GetComponent<BaseDogScript>().TargetItem = this.transform;
                    handItemDogTf.GetComponent<BaseDogScript>().targetData = targetData;
                    handItemDogTf.GetComponent<CursorHit>().handSomething = true;
                    handItemDogTf.GetComponent<CursorHit>().itemPos = transform.position;
                }
                return;
            }
        }
    }


    /// <summary>
    /// Called on every drag move. If nothing is held yet, it claims the item and defers to
    /// HandItemBegin.
    /// </summary>
    public void HandItemDO()
    {
        if (!HandFlag())
        {
            return;
        }
        if (ItemBase.handItem == null)
        {
            ItemBase.handItem = this;
            HandItemBegin();
            return;
        }
        if (handItemDogTf == null)
        {
            return;
        }

        if(!handItemDogTf.GetComponent<BaseDogScript>().IsBusing())
        {
            handItemDogTf.GetComponent<CursorHit>().itemPos = transform.position;
            Vector3 pos = this.transform.position;
            pos.y = House.i.GetDogYPos();
            CmdData cmdTemp = DataFactory.GetData<CmdData>(handItemDogTf.name);
            // Starts the circle once per drag if HandItemBegin did not.
            if (!checkCircleFlag && cmdTemp.NowState != "i_circle")
            {
                startPos = pos;
                if (AnimationManager.GetInstance(handItemDogTf.name).PlayTargetAnimation(handItemDogTf.animation, "i_circle"))
                {
                    handItemDogTf.GetComponent<BaseDogScript>().TargetItem = this.transform;
                    handItemDogTf.GetComponent<BaseDogScript>().targetData = targetData;
                    handItemDogTf.GetComponent<CursorHit>().handSomething = true;
                    handItemDogTf.GetComponent<CursorHit>().itemPos = transform.position;
                }
                return;
            }
            if (cmdTemp.NowState == "i_circle")
            {
                switch (cmdTemp.NowBehav)
                {
                    case "i_circle_wind":
                        // In the wind behaviour, moving the item more than 10 units from startPos
                        // advances to the sit start; for example, offsets of 8 and 7 give a
                        // squared length of 113, above 100.
                        Vector3 pos2 = (pos - startPos);
                        if (pos2.sqrMagnitude > 100)
                        {
                            AnimationManager.GetInstance(handItemDogTf.name).PlayTargetAnimation(handItemDogTf.animation, cmdTemp.NowState, "i_circle_sit_start");
                        }
                        break;
                    default:
                        // Otherwise, once the dog is more than about 31.6 units from the item
                        // (squared distance 1000), the circle restarts from the item's new
                        // position.
                        if ((handItemDogTf.position - pos).sqrMagnitude > 1000)
                        {
                            startPos = pos;
                            AnimationManager.GetInstance(handItemDogTf.name).PlayTargetAnimation(handItemDogTf.animation, cmdTemp.NowState, "i_circle_start");
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// Clears the held item and the dog's cursor link but keeps handItemDogTf.
    /// </summary>
    public void HandItemUndo()
    {
        checkCircleFlag = false;
        ItemBase.handItem = null;
        if (handItemDogTf != null)
        {
            handItemDogTf.GetComponent<CursorHit>().handSomething = false;
            handItemDogTf.GetComponent<CursorHit>().itemPos = Vector3.zero;
        }
    }

    override public void NewItemMove(Vector3 pos)
    {
        base.NewItemMove(pos);		
        // Depth grows with screen height: half the screen height gives 0.5 * 200 + 150 = 250, the
        // bottom edge 150 and the top edge 350. So the floor of 100 below only affects positions
        // under the screen.
        pos.z = (pos.y / Screen.height) * 200f + 150f;
        if (pos.y < 3)
        {
            pos.y = 3 + House.i.GetDogYPos();
        }
        if (pos.z < 100)
        {
            pos.z = 100;
        }

		Vector3 wPos = GameUtils.GetWorldPosNearCamera(pos);

		if( wPos.y < 3 )
		{
			wPos.y = 3 + House.i.GetDogYPos();
		}

        int[] range = House.i.actScope;
		// actScope holds x minimum, x maximum and z minimum. Because of the else chain, z is only
		// raised when x was already within range.
		if( wPos.x < range[0] )
		{
			wPos.x = range[0];
		}
		else if( wPos.x > range[1] )
		{
			wPos.x = range[1];
		}
		else if( wPos.z < range[2] )
		{
			wPos.z = range[2];
		}

        this.transform.position = wPos;
        HandItemDO();
    }

    /// <summary>
    /// Subclasses return false to keep the item from driving a dog.
    /// </summary>
    virtual public bool HandFlag()
    { return true; }

    /// <summary>
    /// The base version reports success without doing anything; ItemPack uses the result to decide
    /// whether to run GC.
    /// </summary>
    virtual public bool RecoverItem(object param)
    { return true; }
}
