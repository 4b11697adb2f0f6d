// 装备升级的一级，来自 xml/Battle
public class EquipmentUpgradeInfo
{
	public int level;
	public int exp;				// 达到该等级所需的装备经验
	public float attrAddPer;	// 属性加成比例
	public int cost;
}
