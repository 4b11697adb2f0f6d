/*
 * A category tab cell. Awake gives it its own material copy for the tag texture, InitUI resets the
 * background to the unselected sprite, and Selected switches between the selected and default
 * background sprites.
 */
using UnityEngine;

/* 此脚本为类型子项预制件对应脚本 */
// 此脚本功能：
//   负责初始化ui及处理相关逻辑
    
/* Unity3d GUI组件TypeItem对应的处理脚本，单子项内容，包含商城侧显示类型的子项，背包侧显示横着的还是竖着的*/
public class TypeItemAttr : MonoBehaviour 
{
    public UITexture type_tag;
    public UISprite sprite_selectedbg;

    //此子项对应的类型
    [HideInInspector]
    public int type;

    private const string TYPE_DFT = "typebg";
    private const string TYPE_SLT = "typeslt";

    public Material mat;

    private void Awake()
    {
        // The copy keeps texture changes on this tab from affecting the shared mat.
        type_tag.material = Instantiate(mat) as Material;
    }

	//初始化ui-底图
    public void InitUI() 
	{
        sprite_selectedbg.spriteName = TYPE_DFT;

        switch(type) 
		{
			case 0:
				
				break;
			case 1:
				
				break;
			case 2:
				
				break;
			case 3:
				
				break;
			case 4:
				
				break;
		}
	}

	//是否选中
    public void Selected(bool isSelected) 
	{
        sprite_selectedbg.spriteName = isSelected ? TYPE_SLT : TYPE_DFT;
	}
}
