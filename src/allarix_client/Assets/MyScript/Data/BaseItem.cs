/*
 * Shared item fields: a StdItem reference, string and int card ids, and type indices, inherited by
 * BagItem, ShopItem and StdItem.
 */
using UnityEngine;

public class BaseItem : BaseData{
    public StdItem std;                     //标准数据
 
    public string sId;                      	//卡片号
	public int nId;							//卡片号（int）
    public int type;
    public int sub;
    public int subSub;
    public int typeIdx;						// 一级类型序号
    public int sTypeIdx;                    // 二级类型序号
    public int subIdx;                      //子类序号
}
