/*
 * A click or drop here hands the dragged team item to its own join handler, then clears the drag.
 */
#region
using UnityEngine;
#endregion

public class TeamMidPanel : MonoBehaviour
{
	

	void OnClick()
	{
		if(TeamUI.i.curDragTeamItem != null)
		{
			OnDrop();
		}
	}

	void OnDrop()
	{
		if(TeamUI.i.curDragTeamItem != null)
		{
			TeamItem item = TeamUI.i.curDragTeamItem.GetComponent<TeamItem>();
			if(item != null)
			{
				item.OnClickJoin(TeamUI.i.curDragTeamItem);
				TeamUI.i.curDragTeamItem = null;
				
			}
		}
	}
}
