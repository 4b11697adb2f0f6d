/*
 * Washing commands built on CmdBehavBase. CmdWash plays a looping wash sound on channel 2 for the
 * local user's dog and 3 otherwise, shows the clean overlay, and reports DogScript.CleanDO as
 * addFlag each frame. End stops the sound, clears bubbles and target, hides the overlay, and calls
 * TaskExecute(20, 1) only for another user's dog.
 */
using UnityEngine;

public class CmdWashStand : CmdBehavBase
{
	public CmdWashStand() {}
		
	public override CmdRetState DoSomething()
	{
		CmdRetState cmdRetState = base.DoSomething();
		// WashStand has no Start or End of its own; each frame it only sets setAITime and calls
		// DogScript.WashStand.
		cmdRetState.setAITime = true;
		DogScript.WashStand();
		return cmdRetState;
	}
}

//正常洗澡命令
public class CmdWash : CmdBehavBase
{
	public CmdWash() {}
	
	public override bool Start()
	{
		base.Start();
		//洗澡音效
		if(userId == DataFactory.MyUserId){
			SoundManager.Instance.PlaySound("wash", true, 2);
		}else{
			SoundManager.Instance.PlaySound("wash", true, 3);
		}
		
		DogScript.InitAddTf("other/fbx/Textures/add_clean");
		Tool.ActComp(true, DogScript.DogAddValTf);
		return true;
	}
	
	public override CmdRetState DoSomething()
	{
		CmdRetState cmdRetState = base.DoSomething();
		cmdRetState.setAITime = true;
		cmdRetState.doFlag = true;
		cmdRetState.addFlag = DogScript.CleanDO();
		return cmdRetState;
	}

	public override bool End()
	{
		SoundManager.Instance.StopSound(1);
		DogScript.ClearTarget(2);
		DogScript.ClearPaopao();
		if(DogScript != null && DogScript.DogAddValTf != null)
			Tool.ActComp(false, DogScript.DogAddValTf);
		if(userId != DataFactory.MyUserId) {
			TaskManager.TaskExecute(20, 1);
		}
		return base.End();
	}
}

public class CmdWashEnd : CmdBehavBase
{
	public CmdWashEnd() {}
}
