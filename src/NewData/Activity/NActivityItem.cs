/*
 * Shows one wheel slot. It stores the 1-based slot id and the item id, and fills the icon when
 * Store's asynchronous load delivers a Texture2D; an empty item id marks a cleared slot.
 */
using UnityEngine;

public class NActivityItem : MonoBehaviour
{
	public UITexture itemIcon;
	private string mDataId;
	public int id;
	public NActivityItem()
	{
	}
	
	public void SetItem(int id, string sid)
	{
		this.id = id;
		mDataId = sid;
		StdItem stdItem = ItemMgr.i[sid];
		Store.i.GetIconTt(stdItem.iconId, delegate(string path, object asset, object ps1) {
			Texture2D tex2d = asset as Texture2D;
			if (tex2d != null)
			{
				itemIcon.mainTexture = tex2d;
			}
		}, null);
		itemIcon.gameObject.SetActive(true);
	}
	
	public void ClearItem()
	{
		mDataId = string.Empty;
		itemIcon.mainTexture = null;
		itemIcon.gameObject.SetActive(false);
	}
	
	public string GetItemId()
	{
		return mDataId;
	}
	public int GetId()
	{
		return id;
	}
}
