/*
 * Per-tick command classes for interactions between the commanded actor (DogTf) and another one
 * (Another, at anotherPos). Start usually builds a path toward anotherPos, sets a squared-distance
 * threshold in distance and starts a matching "_to" animation on Another. DoSomething then runs
 * each tick: it switches on NowBehav, measures waits against Time.time and calls PlayNext once a
 * distance or timer condition is met. End usually plays cmd_ia_end on Another. The circle pair
 * shares static centre and angle fields, and the take-item classes check the bag and send an
 * update message.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Opening sequence: the stand and sit-loop steps each wait 2 seconds before PlayNext, and the
/// one-shot steps keep the timer fresh while they play.
/// </summary>
public class CmdIAStart : CmdIABase
{
	private float preTime;

	public override bool Start()
	{
		// Seeds the timer so the first stand step counts its 2 seconds from the moment the command
		// starts.
		preTime = Time.time;
		CreateCallPath ();
		return base.Start ();
	}

	public override CmdRetState DoSomething()
	{
		// Every DoSomething override here sets setAITime on the state returned by the base.
		var ret = base.DoSomething ();
		ret.setAITime = true;
        switch (NowBehav)
		{
			case ("cmd_ia_start"):
				break;
			case ("cmd_ia_start_stand"):

			    if (Time.time - preTime > 2)
			    {
			        PlayNext();
			    }
				DogScript.RotateTowards(anotherPos);

				break;
			case ("cmd_ia_start_bark"):
			case ("cmd_ia_start_itch"):
			case ("cmd_ia_start_sit_start"):
			case ("cmd_ia_start_sit_end"):
			case ("cmd_ia_start_sit_bark"):
			case ("cmd_ia_start_sit_itch"):
			case ("cmd_ia_start_shakehead"):
				// These steps refresh preTime on every tick they are active, so the 2-second wait
				// in the following stand or sit-loop step counts from when they finish.
				preTime = Time.time;
				DogScript.RotateTowards(anotherPos);
				break;
			case ("cmd_ia_start_sit_loop"):
				if (Time.time - preTime > 2)
				{
					PlayNext();
				}
				break;
		}
				
		return ret;
	}
}

public class CmdIAHold : CmdIABase
{
	private float preTime;

	public override bool Start()
	{
		Vector3 holdPos;
        // The hold spot depends on whose command this is: x 500 when userId is not the local user
        // and x 200 when it is, both at 220. The point then goes through GetWorldPosNearCamera and
        // is dropped to the dog floor height.
        if (userId != DataFactory.MyUserId)
        {
            holdPos = new Vector3(500, 0, 220);
            holdPos = GameUtils.GetWorldPosNearCamera(holdPos);
            holdPos.y = House.i.GetDogYPos();
        }
        else
        {
            holdPos = new Vector3(200, 0, 220);
            holdPos = GameUtils.GetWorldPosNearCamera(holdPos);
            holdPos.y = House.i.GetDogYPos();
        }
		preTime = Time.time;
		BuildPath (holdPos);
		return base.Start();
	}

	public override CmdRetState DoSomething()
	{
		var ret = base.DoSomething ();
		ret.setAITime = true;
	    
        switch (NowBehav)
		{
			case ("cmd_ia_hold_stand"):

			    if (Time.time - preTime > 2)
			    {
			        PlayNext();
			    }
				DogScript.RotateTowards(anotherPos);

				break;
			case ("cmd_ia_hold_bark"):
			case ("cmd_ia_hold_itch"):
			case ("cmd_ia_hold_sit_start"):
			case ("cmd_ia_hold_sit_end"):
			case ("cmd_ia_hold_sit_bark"):
			case ("cmd_ia_hold_sit_itch"):
			case ("cmd_ia_hold_shakehead"):
				preTime = Time.time;
				DogScript.RotateTowards(anotherPos);
                break;
            case ("cmd_ia_hold_sit_loop"):
		        if (Time.time - preTime > 2)
		        {
		            PlayNext();
		        }
		        break;
        }
				
		return ret;
	}
}

public class CmdIAEnd : CmdIABase
{
	public override CmdRetState DoSomething()
	{
		var ret = base.DoSomething ();
		ret.setAITime = true;
		// With interFlag set, only the two selected actors (mySltName and tarSltName) close the
		// interaction. Any other actor just plays the return-to-stand animation.
		if (InterMng.Instance.interFlag)
		{
			if (DogName != InterUI.mySltName && DogName != InterUI.tarSltName)
			{
				AnimationManager.PlayTargetAnimation(DogTf, BehavBase.cmd_ia_end_to_stand);
				return ret;
			}

			// Clearing interFlag here means later ticks take the else branch below.
			InterMng.Instance.interFlag = false;
			InterUI.i.SetMenuVisible(true);
			InterUI.single = false;
		}
		else
		{
            // While InterUI reports an interaction still running, this returns early without
            // playing any animation, so the return to stand is deferred to a later tick.
            if(InterUI.i != null && InterUI.i.intering)
                return ret;
			AnimationManager.PlayTargetAnimation(DogTf, BehavBase.cmd_ia_end_to_stand);		
		}
		return ret;
	}
	
	public override bool End()
	{
		return base.End();
	}
}

public class CmdIAEndToStand : CmdIABase
{
    public override CmdRetState DoSomething()
    {
        var ret = base.DoSomething();
        ret.setAITime = true;
        // Each tick plays the AutoNext animation from this command's data, using the
        // AnimationManager instance for this dog.
        AnimationManager.GetInstance(DogName).PlayTargetAnimation(DogMgr.i.GetDog(DogName).animation, cmdBaseData.AutoNext);
        return ret;
    }
}

public class CmdIAHello : CmdIABase
{
	public override bool Start()
	{
		// Returning false when there is no partner happens before base.Start runs.
		if (Another == null)
			return false;
	    // The default target is 120 units in front of the active camera, in camera space. Outside
	    // the own room the target is instead 60 units to whichever side of the partner faces that
	    // camera point. Example: partner at x 300 and camera point at x 100 gives a target at x
	    // 240.
	    Vector3 toPos = Global.i.actCamera.TransformPoint(new Vector3(0, 0, 120));
		if (!Global.i.IsMyRoom)
		{
			if (anotherPos.x > toPos.x)
			{
				toPos = anotherPos + new Vector3(-60, 0, 0);
			}
			else
			{
				toPos = anotherPos + new Vector3(+60, 0, 0);
			}
		}
		toPos.y = House.i.GetDogYPos();
		BuildPath (toPos);
		PlayAnotherAnim ("cmd_ia_hello_to");
		return base.Start();
	}

	public override CmdRetState DoSomething()
	{
		var ret = base.DoSomething ();
		ret.setAITime = true;
		switch (NowBehav)
		{
			case ("cmd_ia_hello_bark"):

				DogScript.RotateTowards(anotherPos);

				break;
	    }
				
		return ret;
	}

	/// <summary>
	/// Waits half the bark clip's length and then calls PlayAnotherNext on the partner, so the
	/// partner's response starts partway through this bark.
	/// </summary>
	private IEnumerator StartAnotherBark()
	{
		string animName = BehavBase.GetBehavBaseData(BehavBase.cmd_ia_hello_bark).Anim;

		yield return new WaitForSeconds (DogTf.animation [animName].length / 2);

		PlayAnotherNext ("cmd_ia_hello_to");
	}

	public override bool BehavStart ()
	{
		var flag = base.BehavStart ();
		switch (NowBehav)
		{
			case (BehavBase.cmd_ia_hello_bark):
				// The coroutine runs on Global.i, so its lifetime is tied to that object and not
				// to this command.
				Global.i.StartCoroutine(StartAnotherBark());
				break;
        }				

		return flag;
	}

	public override bool End()
	{
		PlayAnotherAnim ("cmd_ia_end");

		return base.End();
	}
}

public class CmdIAHelloTo : CmdIABase
{
	public override CmdRetState DoSomething()
	{
		var ret = base.DoSomething ();
		ret.setAITime = true;
		switch (NowBehav)
		{
			case ("cmd_ia_hello_to"):
				DogScript.RotateTowards(anotherPos);
				break;
		}
				
		return ret;
    }

	public override bool End()
	{
		PlayAnotherAnim ("cmd_ia_end");

		return base.End();
	}
}

public class CmdIASmell : CmdIABase
{
	private float preSmellTime;

	public override bool Start()
	{
		// base.Start runs first and its result is ignored. Success here depends only on a partner
		// being present.
		base.Start ();
		if (Another == null)
			return false;

		BuildPath (anotherPos);

		// distance is compared with squared magnitudes. With both scales at 1, the test below uses
		// 4000 × 1.8 = 7200, which is about 84.9 units.
		distance = 4000f * scale * anotherScale;

		return true;
	}

	public override CmdRetState DoSomething()
	{
		var ret = base.DoSomething ();
		ret.setAITime = true;
		switch (NowBehav)
		{
			case (BehavBase.cmd_ia_smell):
				if ((DogTf.position - anotherPos).sqrMagnitude < distance * 1.8f)
				{
					// Clearing the follow points stops the remaining path once the actor is close
					// enough, before the next behaviour begins.
					FollowScript.ClearPoints ();
					PlayNext ();
					
					preSmellTime = Time.time;
				}
				break;
			case (BehavBase.cmd_ia_smell_loop):
				if (Time.time - preSmellTime > 5)
				{
					PlayNext ();
					
					// Stops sound channel 1, the looping smell sound started in BehavStart.
					SoundManager.Instance.StopSound(1);
				}
				break;
			default:
				// Any other behaviour keeps preSmellTime fresh, so the 5-second loop timer
				// measures from entering the loop.
				preSmellTime = Time.time;
				break;
		}
				
		return ret;
	}

	public override bool BehavStart ()
	{
		var flag = base.BehavStart ();
		switch (NowBehav)
		{
			case (BehavBase.cmd_ia_smell):
				PlayAnotherAnim ("cmd_ia_smell_to");
				break;
			case (BehavBase.cmd_ia_smell_start):
				SoundManager.Instance.PlaySound("smell", true);
				break;
		}

		return flag;
	}

	public override bool End()
	{
		SoundManager.Instance.StopSound (1);

		PlayAnotherAnim ("cmd_ia_end");

		return base.End();
	}
}

public class CmdIASmellTo : CmdIABase
{
	private float preSmellTime;

	public override bool Start()
	{
		preSmellTime = Time.time;
		return base.Start ();
	}

	public override CmdRetState DoSomething()
	{
		var ret = base.DoSomething ();
		ret.setAITime = true;
		switch (NowBehav)
		{
			case (BehavBase.cmd_ia_smell_to_loop):
				if (Time.time - preSmellTime > 5)
				{
					PlayNext ();
				}
				break;
			default:
				// Any behaviour other than the loop refreshes the timer, so the loop lasts about 5
				// seconds from its start. The actor turns toward the partner on every tick
				// regardless of behaviour.
				preSmellTime = Time.time;
				break;
		}
		DogScript.RotateTowards (anotherPos);
		return ret;
	}
}

public class CmdIAStandup : CmdIABase
{
	private float preStandupTime;
	/// <summary>
	/// Makes sure the partner's follow-up animation is triggered only once per loop.
	/// </summary>
	private bool played;

	public override bool Start()
	{
		base.Start ();
		played = false;
		if (Another == null)
			return false;

		BuildPath (anotherPos);

		// 2500 × 1 × 1 gives a reach of 50 units, compared against the squared distance.
		distance = 2500f * scale * anotherScale;

		PlayAnotherAnim ("cmd_ia_standup_to");

		return true;
	}
	
	public override CmdRetState DoSomething()
	{
		var ret = base.DoSomething ();
		ret.setAITime = true;
		switch (NowBehav)
		{
			case (BehavBase.cmd_ia_standup):
				if ((DogTf.position - anotherPos).sqrMagnitude < distance)
				{
					FollowScript.ClearPoints ();
					PlayNext ();
				}
				break;
			case (BehavBase.cmd_ia_standup_loop):
				// At 2 seconds into the loop the partner is advanced once, guarded by played. At 3
				// seconds this actor moves on.
				if (Time.time - preStandupTime > 3)
				{
					PlayNext ();
				}
				else if (!played && (Time.time - preStandupTime > 2))
				{
					PlayAnotherNext("cmd_ia_standup_to");
					played = true;
				}
				break;
			default:
				// Other behaviours keep the timer current, so the loop's 2- and 3-second marks
				// count from when the loop is entered.
				preStandupTime = Time.time;
				break;
		}
		
		return ret;
	}
}

public class CmdIAPKStandup : CmdIABase
{
    private float preStandupTime;
    private bool played;

    public override bool Start()
    {
        base.Start();
        played = false;
        if (Another == null)
            return false;

        BuildPath(anotherPos);

        distance = 2500f * scale * anotherScale;

        PlayAnotherAnim("cmd_ia_pk_standup");

        return true;
    }

    public override CmdRetState DoSomething()
    {
        var ret = base.DoSomething();
        ret.setAITime = true;
        switch (NowBehav)
        {
            case (BehavBase.cmd_ia_pk_standup):
                if ((DogTf.position - anotherPos).sqrMagnitude < distance)
                {
                    FollowScript.ClearPoints();
                    PlayNext();
                }
                break;
            // This reuses the ordinary standup loop behaviour, but advances the partner with the
            // PK standup name.
            case (BehavBase.cmd_ia_standup_loop):
                if (Time.time - preStandupTime > 3)
                {
                    PlayNext();
                }
                else if (!played && (Time.time - preStandupTime > 2))
                {
                    PlayAnotherNext(BehavBase.cmd_ia_pk_standup);
                    played = true;
                }
                break;
            default:
                preStandupTime = Time.time;
                break;
        }

        return ret;
    }

    public override bool End()
    {
        // The end panel is shown only in PK or m_bIsBaiNian mode, before base.End runs.
        if (InterUI.isPK || InterUI.m_bIsBaiNian)
        {
            InterItem.ShowEnd();
        }
        return base.End();
    }
}

public class CmdIAPKRound : CmdIABase
{
    public override bool Start()
    {
        base.Start();
        if (Another == null)
            return false;

        BuildPath(anotherPos);

        distance = 2500f * scale * anotherScale;

        PlayAnotherAnim("cmd_ia_pk_round");

        return true;
    }

    public override bool End()
    {
        if (InterUI.isPK || InterUI.m_bIsBaiNian)
        {
            InterItem.ShowEnd();
        }
        return base.End();
    }
}

public class CmdIAPKFgt : CmdIABase
{
    public override bool Start()
    {
        base.Start();
        if (Another == null)
            return false;

        BuildPath(anotherPos);

        distance = 2500f * scale * anotherScale;

        PlayAnotherAnim("cmd_ia_pk_fgt");

        return true;
    }

    public override bool End()
    {
        if (InterUI.isPK || InterUI.m_bIsBaiNian)
        {
            InterItem.ShowEnd();
        }
        return base.End();
    }
}

public class CmdIAStandupTo : CmdIABase
{
	private float preStandupTime;
	
	public override bool Start()
	{
		base.Start ();
		return true;
	}
	
	public override CmdRetState DoSomething()
	{
		var ret = base.DoSomething ();
		ret.setAITime = true;
		switch (NowBehav)
		{
			case (BehavBase.cmd_ia_standup_to):
				DogScript.RotateTowards(anotherPos);
				break;
			case (BehavBase.cmd_ia_standup_loop):
				if (Time.time - preStandupTime > 2)
				{
					PlayNext ();
				}
				break;
			default:
				preStandupTime = Time.time;
				break;
		}
		
		return ret;
	}
}

public class CmdIACircle : CmdIABase
{
	/// <summary>
	/// pos and iAngle are static and read by CmdIACircleTo, so both circling actors share one
	/// centre and angle. Start resets them, and pos == zero and iAngle == 0 act as "not yet
	/// computed" markers.
	/// </summary>
	public static Vector3 pos;
	public static float iAngle;
	private float circleTime;

	public override bool Start()
	{
		base.Start ();
		iAngle = 0;
		if (Another == null)
			return false;

		BuildPath (anotherPos);
		
		distance = 3000f * scale * anotherScale;
		
		PlayAnotherAnim ("cmd_ia_circle_to");

		pos = Vector3.zero;
		return true;
	}
	
	public override CmdRetState DoSomething()
	{
		CmdRetState ret = base.DoSomething ();
		ret.setAITime = true;
		switch (NowBehav)
		{
			case (BehavBase.cmd_ia_circle):
				if ((DogTf.position - anotherPos).sqrMagnitude < distance)
				{
					circleTime = Time.time;
					FollowScript.ClearPoints ();
					PlayNext ();
					PlayAnotherNext("cmd_ia_circle_to");

					if (pos == Vector3.zero)
					{
						// The centre is the midpoint between the two actors, at floor height.
						// Example: actor at (100,y,0) and partner at (0,y,0) give a centre of
						// (50,y,0).
						pos = anotherPos + (DogTf.position - anotherPos) / 2;
						pos.y = House.i.GetDogYPos();
					}

					if (iAngle == 0)
					{
						Vector3 nowPos = DogTf.position;
						nowPos.y = House.i.GetDogYPos();

						Vector3 tip = nowPos - pos;
						Vector3 fwrd = Vector3.forward;
						// Vector3.Angle returns only 0–180 degrees, so a negative x offset is
						// mapped to 360 minus the angle to get the full turn. In the example, tip
						// (50,0,0) gives 90°, which becomes π/2 radians.
						iAngle = Vector3.Angle(fwrd, tip);
						if (tip.x < fwrd.x)
						{
							iAngle = 360 - iAngle;
						}
						CmdIACircleTo.iAngle = 360 - iAngle;
						iAngle *= Mathf.Deg2Rad;
					}
				}
				break;
			case (BehavBase.cmd_ia_circle_loop):
				// After 5 seconds of circling, both actors play cmd_ia_end and the tick returns
				// before any more movement.
				if (Time.time - circleTime > 5)
				{
					AnimationManager.PlayTargetAnimation (DogTf, BehavBase.cmd_ia_end);

					PlayAnotherAnim (BehavBase.cmd_ia_end);

					return ret;
				}
				
				float radius = 30;
				
				// The position on a circle of radius 30 is centre + (sin a, 0, cos a) × 30. At a =
				// π/2 this is (80,y,0) in the example above. Each tick adds 0.04 radians, so a
				// full lap takes about 157 ticks.
				Vector3 fromPos = pos + Vector3.right * radius * Mathf.Sin(iAngle) + Vector3.forward * radius * Mathf.Cos(iAngle);
				GameUtils.SimpleMove (DogTf.gameObject, fromPos, 1, true);
				
				iAngle += 0.04f;
				
				// The actor faces a point 1 radian further along the circle, which keeps it
				// pointing along its direction of travel.
				Vector3 toPos = pos + Vector3.right * radius * Mathf.Sin(iAngle + 1) + Vector3.forward * radius * Mathf.Cos(iAngle + 1);
				DogScript.RotateTowards (toPos);
				break;
		}
				
		return ret;
	}
}

public class CmdIACircleTo : CmdIABase
{
	private float circleTime;
	public static Vector3 pos;
	public static float iAngle;

	public override bool Start()
	{
		base.Start ();
		return true;
	}
	
	public override CmdRetState DoSomething()
	{
		var ret = base.DoSomething ();
		ret.setAITime = true;
		switch (NowBehav)
		{
			case (BehavBase.cmd_ia_circle_loop):
				// This instance's angle is recomputed each tick as the leader's angle plus π,
				// which places it on the opposite side of the same circle. It only advances as
				// CmdIACircle.iAngle advances.
				iAngle = Mathf.PI + CmdIACircle.iAngle;
				pos = CmdIACircle.pos;
				
				float radius = 30;
				
				Vector3 fromPos = pos + Vector3.right * radius * Mathf.Sin(iAngle) + Vector3.forward * radius * Mathf.Cos(iAngle);
				GameUtils.SimpleMove (DogTf.gameObject, fromPos, 1, true);

				Vector3 toPos = pos + Vector3.right * radius * Mathf.Sin(iAngle + 1) + Vector3.forward * radius * Mathf.Cos(iAngle + 1);
				DogScript.RotateTowards (toPos);
				break;
		}

		return ret;
	}
}

public class CmdIATakeItem : CmdIABase
{
	protected int itemSub;
	protected string itemSubName;
	protected ItemBase itemBase;
	protected int dogDataState;
	protected string cmd;
	private float sitTime;

	/// <summary>
	/// The bag is checked here and again in Start. Only this check also closes the InterItem panel
	/// when the item is missing.
	/// </summary>
	public override bool Condition ()
	{
		var ret = base.Condition ();

		// itemSub and itemSubName come from the subclass PreCondition, so that must run before
		// Condition and Start.
		BagItem theItem = BagMgr.i.GetDataBySub (itemSub, FilterFood);
		if (theItem == null)
		{
			MsgConfirmUI.i.Alert("10078", itemSubName);
			InterItem.Close();

			return false;
		}

		return ret;
	}

	public override bool Start()
	{
		base.Start ();

		BagItem theItem = BagMgr.i.GetDataBySub (itemSub, FilterFood);
		if (theItem == null)
		{
			MsgConfirmUI.i.Alert("10078", itemSubName);
			return false;
		}

		// The found bag entry is bound to an item object, which is then attached to the actor's
		// mouth transform and carried along the path.
		itemBase = ItemManager.GetItem<ItemBase> (theItem.sId, theItem.key);
		itemBase.targetData = theItem;
		itemBase.CatchItem (DogScript.MouthCubeTf);

		// 6400 with unit scales gives a hand-over reach of 80 units.
		distance = 6400f * scale * anotherScale;

		return true;
	}

	bool FilterFood(BaseItem item){
		// Keeps items whose sub equals a fixed value and whose nId, after masking, equals a fixed
		// pattern.
		return item.sub == 0x30100000 && (item.nId & 0x301F0000) == 0x30130000;
		}
	
	public override CmdRetState DoSomething()
	{
		var ret = base.DoSomething ();
		ret.setAITime = true;
		switch (NowBehav)
		{
			case ("cmd_ia_take_food"):
			case ("cmd_ia_take_water"):
				if ((DogTf.position - anotherPos).sqrMagnitude < distance)
				{
					FollowScript.ClearPoints ();
					PlayNext ();

					// On arrival the item is released into the item tier and handed to the
					// partner, and the actor's target data and target transform are pointed at it.
					itemBase.ReleseItem (Global.i.itemTier);
					itemBase.DogTf = Another;
					DogScript.targetData = itemBase.targetData;
					DogScript.TargetItem = itemBase.transform;
				}
				break;
			case ("cmd_ia_take_food_sit_start"):
			case ("cmd_ia_take_food_sit_bark"):
			case ("cmd_ia_take_food_sit_itch"):
			case ("cmd_ia_take_water_sit_start"):
			case ("cmd_ia_take_water_sit_bark"):
			case ("cmd_ia_take_water_sit_itch"):

				// The sit steps keep sitTime fresh, so the sit loop waits 3 seconds from its own
				// start.
				sitTime = Time.time;
					
				break;
			case ("cmd_ia_take_food_sit_loop"):
			case ("cmd_ia_take_water_sit_loop"):
				if (Time.time - sitTime > 3)
				{
					PlayNext();;
				}
				break;
		}
				
		return ret;
	}

	public override bool BehavStart ()
	{
		var sFlag = base.BehavStart ();
		switch (NowBehav)
		{
			case (BehavBase.cmd_ia_take_food):
				// The path to the partner is built when the walking behaviour begins, not in
				// Start.
				BuildPath(anotherPos);
				break;
			case (BehavBase.cmd_ia_take_water):
				BuildPath(anotherPos);
				break;
		}
		
		return sFlag;
	}

	public bool SendMsg()
	{
		int stateView = 0;

		if(CommonUtils.IsEmpty(cmd))
		{
			return false;    
		}
		
		InterXMLData sData = InterMng.GetInterXMLData(cmd);
		if(sData == null)
		{
			return false;
		}
		
		// dogDataState 1, 2 and 3 select vals[0], vals[1] and vals[2]. Any other value leaves
		// stateView at 0 and sends nothing, though the method still returns true. It returns false
		// only when cmd is empty or has no XML data.
		switch (dogDataState)
		{
		case 1:
			stateView = sData.vals[0];
			break;
		case 2:
			stateView = sData.vals[1];
			break;
		case 3:
			stateView = sData.vals[2];
			break;
		}
		
		if(stateView != 0 && Another != null) 
		{
			InterMng.Instance.SendUpdMsg(iGameData, tGameData, sData.type, sData.id, stateView);
		}

		return true;
	}
}

public class CmdIATakeFood : CmdIATakeItem
{
	public override void PreCondition ()
	{
		base.PreCondition ();

		itemSub = 0x30100000;
		itemSubName = LocalLang.CommConst.STR_SUB_TTEM_FOOD;
		cmd = "cmd_ia_take_food";
		// Reads the partner's hunger state through Another.name. This runs in PreCondition, before
		// the null check in PreStart.
		dogDataState = DataFactory.GetData<GameData>(Another.name).GetHungerState ();
	}
	
	public override bool PreStart()
	{
		if(Another == null)
			return false;

		return base.PreStart ();
	}

	public override bool Start ()
	{
		bool flag = base.Start ();
		PlayAnotherAnim ("cmd_ia_take_food_to");

		return flag;
	}

	public override bool EndStart(float speed)
	{
		// The update message is sent before base.EndStart runs.
		SendMsg ();
		return base.EndStart (speed);
	}
}

public class CmdIATakeFoodTo : CmdIABase
{
	public override CmdRetState DoSomething()
	{
		CmdRetState ret = base.DoSomething();

		ret.setAITime = true;

		return ret;
	}
}

public class CmdIATakeWater : CmdIATakeItem
{
	public override void PreCondition ()
	{
		base.PreCondition ();

		itemSub = 0x30200000;
		itemSubName = LocalLang.CommConst.STR_SUB_TTEM_WATER;
		cmd = "cmd_ia_take_water";
		// Same as the food variant but reads the partner's water state, which SendMsg then maps to
		// a value.
		dogDataState = DataFactory.GetData<GameData>(Another.name).GetWaterState ();
	}
	
	public override bool PreStart()
	{
		if(Another == null)
			return false;

		return base.PreStart ();
	}

	public override bool Start ()
	{
		bool flag = base.Start ();
		PlayAnotherAnim ("cmd_ia_take_water_to");

		return flag;
	}

	public override bool EndStart(float speed)
	{
		SendMsg ();
		return base.EndStart (speed);
	}
}

public class CmdIATakeWaterTo : CmdIABase
{
	public override CmdRetState DoSomething()
	{
		CmdRetState ret = base.DoSomething();
		
		ret.setAITime = true;
		
		return ret;
	}
}

public class CmdIAHugBase : CmdIABase
{
	protected float hugTime;
	protected bool isLeft;
	public override bool Start()
	{
		// Sets the 50-unit reach (at unit scales) before base.Start. Subclasses that override
		// Start call this after building their path.
		distance = 2500f * scale * anotherScale;
		
		return base.Start();
	}
}

public class CmdIAHug : CmdIAHugBase
{
	public override bool Start()
	{
		if (Another == null)
			return false;

		BuildPath (anotherPos);

		PlayAnotherAnim ("cmd_ia_hug_to");

		return base.Start();
	}

	public override CmdRetState DoSomething()
	{
		var ret = base.DoSomething ();
		ret.setAITime = true;
		switch (NowBehav)
		{
			case ("cmd_ia_hug"):
				DogScript.RotateTowards(anotherPos);

				if ((DogTf.position - anotherPos).sqrMagnitude < distance)
				{
					PlayNext ();
					PlayAnotherNext ("cmd_ia_hug_to");
					hugTime = Time.time;
				}

				break;
			case ("cmd_ia_hug_start"):
				DogScript.RotateTowards(anotherPos);

				// isLeft is set when this actor is to the right of the partner in x. It decides
				// which x gap ends the forward step.
				if (DogTf.position.x > anotherPos.x)
				{
					isLeft = true;
				}

				break;
			case ("cmd_ia_hug_forward"):
				DogScript.RotateTowards(anotherPos);

				if (isLeft)
				{
					// When approaching from the right, the actor stops once it is within 17 units
					// in x. From the left, it stops once the gap rises above -10.
					if (DogTf.position.x - anotherPos.x < 15 + 2)
					{
						PlayNext ();
						PlayAnotherNext ("cmd_ia_hug_to");
					}
				}
				else
				{
					if (DogTf.position.x - anotherPos.x > -10)
					{
						PlayNext ();
						PlayAnotherNext ("cmd_ia_hug_to");
					}
				}

				// Moves forward at 20 units per second. hugTime is refreshed every forward tick,
				// so the 5-second hug loop counts from the last forward frame.
				DogTf.Translate (Vector3.forward * Time.deltaTime * 20f);
				hugTime = Time.time;
				break;
			case ("cmd_ia_hug_loop"):
				if (Time.time - hugTime > 5)
				{
					PlayNext ();

					PlayAnotherNext ("cmd_ia_hug_to");
				}
				break;
			case ("cmd_ia_hug_end"):
				// Backs off at 15 units per second while the end behaviour plays.
				DogTf.Translate (Vector3.forward * Time.deltaTime * -15f);

				break;
		}

		return ret;
	}
    public override bool PreEnd()
    {
        // PreEnd reports a user task step before the base PreEnd runs.
        TaskManager.TaskExecute((int)TaskMess.MsgType.User, 1);
        return base.PreEnd();
    }
}

public class CmdIAHugTo : CmdIAHugBase
{
	public override CmdRetState DoSomething()
	{
		var ret = base.DoSomething ();
		ret.setAITime = true;
		switch (NowBehav)
		{
			case ("cmd_ia_hug_to"):
				DogScript.RotateTowards(anotherPos);

				break;
			case ("cmd_ia_hug_to_start"):
				DogScript.RotateTowards(anotherPos);

				if (DogTf.position.x > anotherPos.x)
				{
					isLeft = true;
				}

				break;
			case ("cmd_ia_hug_to_forward"):
				DogScript.RotateTowards(anotherPos);

				// The partner steps forward at 10 units per second, half this actor's speed, while
				// facing the actor.
				DogTf.Translate (Vector3.forward * Time.deltaTime * 10f);

				break;
			case ("cmd_ia_hug_to_loop"):
				break;
			case ("cmd_ia_hug_to_end"):
				DogTf.Translate (Vector3.forward * Time.deltaTime * -15f);

				break;
		}

		return ret;
	}
}

public class CmdIALick : CmdIABase
{
	private float preLickTime;

	public override bool Start()
	{
		if (Another == null)
			return false;

		BuildPath (anotherPos);

		distance = 2000f * scale * anotherScale;

		PlayAnotherAnim ("cmd_ia_lick_to");

		return base.Start();
	}
	
	public override CmdRetState DoSomething()
	{
		CmdRetState ret = base.DoSomething ();
		ret.setAITime = true;
		switch (NowBehav)
		{
			case (BehavBase.cmd_ia_lick):
				// With unit scales the reach is 2000 × 1.8 = 3600, which is 60 units.
				if ((DogTf.position - anotherPos).sqrMagnitude < distance * 1.8f)
				{
					FollowScript.ClearPoints ();
					PlayNext ();
				}

				break;
			case (BehavBase.cmd_ia_lick_start):
				// The start step keeps refreshing preLickTime, so the loop lasts 5 seconds from
				// its own start.
				preLickTime = Time.time;

				break;
			case (BehavBase.cmd_ia_lick_loop):
				if (Time.time - preLickTime > 5)
				{
					PlayNext ();
				}

				break;
		}

		return ret;
	}

	public override bool BehavStart ()
	{
		// Unlike the other BehavStart overrides, this one advances the partner before calling
		// base.BehavStart.
		switch (NowBehav)
		{
			case (BehavBase.cmd_ia_lick_start):
				PlayAnotherNext ("cmd_ia_lick_to");
				break;
		}
		
		return base.BehavStart ();
    }

    public override bool PreEnd()
    {
        TaskManager.TaskExecute((int)TaskMess.MsgType.User, 1);
        return base.PreEnd();
    }

    public override bool End()
	{
		PlayAnotherAnim ("cmd_ia_end");

		return base.End();
	}
}

public class CmdIALickTo : CmdIABase
{
	public override CmdRetState DoSomething()
	{
		var ret = base.DoSomething ();
		ret.setAITime = true;
		return ret;
	}

	public override bool End()
	{
		PlayAnotherAnim ("cmd_ia_end");
		return base.End();
	}
}

public class CmdIAIntimate : CmdIABase
{
	private float intimateTime;

	public override bool Start()
	{
		if (Another == null)
			return false;

		BuildPath (anotherPos);

		distance = 4000f * scale * anotherScale;

		PlayAnotherAnim ("cmd_ia_intimate_to");

		return base.Start();
	}

	public override CmdRetState DoSomething()
	{
		var ret = base.DoSomething ();
		ret.setAITime = true;
		switch (NowBehav)
		{
			case (BehavBase.cmd_ia_intimate):
				if ((DogTf.position - anotherPos).sqrMagnitude < distance)
				{
					FollowScript.ClearPoints ();
					PlayNext ();

					intimateTime = Time.time;
				}

				break;
			case (BehavBase.cmd_ia_intimate_start):
				// After 5 seconds of the start step, the partner is sent to cmd_ia_end and sound
				// channel 2 is stopped. NowBehav is not advanced here.
				if (Time.time - intimateTime > 5)
				{
					PlayAnotherAnim ("cmd_ia_end");

					SoundManager.Instance.StopSound (2);
				}
				break;
		}
		return ret;
	}

	public override bool BehavStart ()
	{
		var flag = base.BehavStart ();
		switch (NowBehav)
		{
			case (BehavBase.cmd_ia_intimate_start):
				PlayAnotherNext ("cmd_ia_intimate_to");

				
				// Plays the looping intimate sound on channel 2. The timeout above and End both
				// stop that channel.
				SoundManager.Instance.PlaySound ("intimate", true, 2);
				break;
		}
				
		return flag;
	}

    public override bool PreEnd()
    {
        TaskManager.TaskExecute((int)TaskMess.MsgType.User, 1);
        return base.PreEnd();
    }
    public override bool End()
	{
		PlayAnotherAnim ("cmd_ia_end");
		SoundManager.Instance.StopSound (2);
		return base.End();
	}
}
