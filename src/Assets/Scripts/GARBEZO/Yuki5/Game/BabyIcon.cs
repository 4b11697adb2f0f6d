/*
 * Touching the icon asks to confirm a baby action for the dog named dogName, unless its babyTime
 * is positive; OK opens BabyUI and sends "104", in the own room with that dog's id, when visiting
 * with the interaction record.
 */
using UnityEngine;
using System.Collections.Generic;


public class BabyIcon :ItemBase{
	public string dogName;

	public override void FingerTouchBegin( FingerTouch evt )
	{
		base.FingerTouchBegin( evt );

		GameData dog = DataFactory.GetData<GameData>(dogName);
		if(dog.babyTime>0)return;

		if(Global.i.IsMyRoom){
			MsgConfirmUI.i.Alert(true,(OkFunction)OkFunc,null,"10128");
		}else{
			Dictionary<int,GameData>.ValueCollection vDogs = DataFactory.MyUserData.dogDict.Values;
			InterData interInfo=null;
			bool isPos=false;
			// Uses the first own dog whose interaction record with the visited dog has baby 8 or
			// 9; if there is none, no alert appears.
			foreach (GameData tempData in vDogs)
			{
				interInfo = InterMng.Instance.GetInterData(DataFactory.MyUserId,tempData.dogId ,DataFactory.VisitUserId,dog.dogId);
				if(interInfo.baby==8||interInfo.baby==9){
					isPos=true;
					break;
				}
			}
			if(!isPos)return;
			MsgConfirmUI.i.Alert(true,(OkFunction)OkFunc,interInfo,null,null,"10128");
		}
	}

	private void OkFunc(object param){
		
		if(Global.i.IsMyRoom){
			BabyUI.OpenUI(new object[] {4});
			GameData dog = DataFactory.GetData<GameData>(dogName);
			InterMng.Instance.SendMsg("104", new object[] { "di", dog.dogId});
		}else{
			BabyUI.OpenUI(new object[] {4,param});
			InterData interInfo = (InterData)param;
			InterMng.Instance.SendMsg("104", new object[] { "tu", interInfo.targetUserId, "di", interInfo.dogId,"tdi",interInfo.tDogId});
		}
	}

}
