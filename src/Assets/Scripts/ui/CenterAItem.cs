/*
 * Shows one achievement row: fills a title, a progress text, a content text and a cup texture from
 * the achievement data of the owner or the visited user, and places and scrolls six GUI elements
 * as one unit. InitTexts must run before FreshData, InitPos or DragV, since txtTitle and
 * txtProcess are only set there.
 */
using System;
using UnityEngine;
using static LocalLang;

public class CenterAItem {
	public string achieveType;
	
	public GUITexture bgGui, guiAVal, bgCup;
	public GUIText txtContent;
	private GUIText txtTitle, txtProcess;
	
	public void InitTexts(Transform parent)
	{
		//文字数目上限18,txtTitle上限11
		txtContent  = GameUtils.GetGUIText(parent, "txtContent", CustomColor.COLOR_ORG, TextAnchor.MiddleLeft);
		txtTitle = GameUtils.GetGUIText(parent, "txtTitle", CustomColor.COLOR_ORG, TextAnchor.MiddleLeft);
		txtProcess = GameUtils.GetGUIText(parent, "txtProcess", CustomColor.COLOR_ORG, TextAnchor.MiddleCenter);
	}

	public void FreshData() {
		string userID = DataFactory.MyUserId;
		// Outside the player's own room, the row shows the visited user's progress.
		if (!Global.i.IsMyRoom) {
			userID = DataFactory.VisitUserId;
		}
		AchieveData ad = DataFactory.GetData<AchieveData>(userID);
		AchieveProp prop = AchieveManager.GetAchieveProp(achieveType);
		AchieveItem nextItem = prop.GetNextAchieveItem(ad.GetTargetVal(achieveType));

		AchieveItem currItem = prop.GetAchieveItem(ad.GetTargetVal(achieveType));

		if (currItem != null) {
			// Only levels 0 to 3 change the cup; any other level keeps the previous texture.
			switch (currItem.lvl) {
			case 0:
				bgCup.texture = CenterUI.i.bgCupNone;
				break;
			case 1:
				bgCup.texture = CenterUI.i.bgCupCopper;
				break;
			case 2:
				bgCup.texture = CenterUI.i.bgCupSliver;
				break;
			case 3:
				bgCup.texture = CenterUI.i.bgCupKing;
				break;
			}
		}

		// No next item means the top level is reached, and this branch then relies on currItem
		// being non-null.
		if (nextItem == null) {
			txtTitle.text = currItem.Name;
			txtProcess.text = AchieveConst.PROCESS_COMPLETE;
			txtContent.text = Tool.BreakLine(AchieveConst.ACHIEVE_TOP, 42);
		} else {
			txtTitle.text = nextItem.Name;
			// With a target value of 7 and a next Val of 10, this gives PROCESS_PREFIX followed by
			// "7/10".
			txtProcess.text = AchieveConst.PROCESS_PREFIX + ad.GetTargetVal(achieveType) + "/" + nextItem.Val;
			txtContent.text = Tool.BreakLine(AchieveConst.ACHIEVE_TARGET + string.Format(prop.content, nextItem.Val), 42);
		}
	}

	public void InitPos(float posX, float posY)
	{
		Tool.GuiEHV(bgGui, posX, posY);
		Tool.GuiEHV(guiAVal, posX + 350, posY + 70);
		Tool.GuiEHV(bgCup, posX + 5, posY + 5);
		Tool.GuiEHV(txtTitle, posX + 140, posY + 100);
		Tool.GuiEHV(txtProcess, posX + 480, posY + 100);
		Tool.GuiEHV(txtContent, posX + 160, posY + 40);
		Tool.DepthComp(23010, bgGui, guiAVal, bgCup, txtContent, txtTitle, txtProcess);
	}

	/// <summary>
	/// Every element moves by the same delta, which keeps the offsets set in InitPos.
	/// </summary>
	public void DragV(float v) {
		Tool.GuiEDeltaV(bgGui, v);
		Tool.GuiEDeltaV(guiAVal, v);
		Tool.GuiEDeltaV(bgCup, v);
		Tool.GuiEDeltaV(txtTitle, v);
		Tool.GuiEDeltaV(txtProcess, v);
		Tool.GuiEDeltaV(txtContent, v);
	}
	
	public void GC()
	{
	}
}
