using UnityEngine;

/// <summary>
/// 标准数据，主要记录商品的具体属性值
/// </summary>
public class StdItem : BaseItem{
	
    public const int SPACE_MASK=0xffff;
    public const int SPACE_ROOM = 1;
    public const int SPACE_YARD = 2;
	public const int VALID=0;	//该道具可用
	public const int INVALID=1;	//该道具不可用
	public string name;			//名称
    public float maxVal;        //最大值
    public string des;          //描述
	public int subVal = 1;		//子属值
    public int lvl;				//等级限制
    public int vip;				//vip限制
    public int isMarket;		//1不可购买（可自由摆放，但用完时不能购买） 0可购买	
	public int addType;			//(0可用 1增加问卷次数，2增加好友，3增加最大养花数，4增加房间大小）
	public int addVal;			//对价格的增益

    public int inSpace;         //可摆放的空间

    public int v;

    public int hw;
    public int vw;

    public int h = -1;           //横坐标
    public float fbxScale = 0.75f;

    public string fbxId;                         //家装Id
    public string iconId;                      //图标Id
    public string pngId;
    public float iconScale = 1;

    public string[] pngIds;			//墙纸Png
    public string[] revIds;			//ReviewFbx

    public string[] equipmentAttrs;//装备属性

    public EquimentIdx eqType;          //装备属性(某性质值增加)

    public bool isBar;

    public float maxDay;                //最大持续时间（天数）
    public float maxMoney;          // 最大遛狗金币
    public string prodId;           // 商品Id
    public string prodPrice;            // 商品价格

	public string amount;               //数量

    public Vector3 bcSize;          //包围盒的尺寸

    public int shakeType;           //震动类型 用于摆放繁忙燈閃爍
    public int houseId;
    public string[] suitIds;			//家装品id数组
    public string[] settleTypes;		//店员状态列表
    public int sitH;
    public int mlval;//魅力值
    public int valid;
    public bool isValid{
        get { return this.valid == VALID; }
    }
}
