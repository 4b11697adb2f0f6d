public class ShopItem : BaseItem{

    public int nPrice;  //价格     
    public bool isCash; //是否GAGAWA
    public bool isSale;
    public ShopMgr.BUY_TYPE m_nBuyType;	//购物类型
    public string sPrice;//挂牌価格（只在装饰品时临时使用，不使用nPrice的原因是换汇时会造成東方）
    public int money;//折扣後的遛狗币
    public int rmb;//折扣後的RMB
    public int nColorLeaf;//着色叶
    public ShopNewType newType;
    public string prodId;//IAP的商品Id
    public string payJson;//IAP的Json
    public int payChooseType = -1;//IAP的终端的支付类型
}
