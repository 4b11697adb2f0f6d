/*
 * A detail popup for one item. ShowItemDetail stores the item and activates the panel, but fills
 * in content only for ShopItems: icon, price (same currency order as the grid cells), name and
 * wrapped description. It then checks in turn whether the user can afford the item at the sale-off
 * price, meets the VIP level and meets the level. The first check that fails writes a tip and
 * hides the buy button. ClickFunc acts on the stored item: buy, close, or open the bone shop.
 */
using UnityEngine;

public class ItemDetailUI : MonoBehaviour
{
    public UITexture detailPic;
    public Transform detailMoney;
    public UISprite detailMoneyTag;
    public TextMesh detailMoneyTxt;
    public TextMesh detailNameTxt;
    public TextMesh detailDesTxt;
    public TextMesh detailConTxt;
    public TextMesh detailBuyTxt;
    public TextMesh detailGetBoneTxt;

    public Transform btnBuy;
    public Transform btnClose;
    public Transform btnGetBone;

    //钱币标识
    public const string SPRITE_NAME_BONES = "bone";
    public const string SPRITE_NAME_COIN = "coin";
    public const string SPRITE_NAME_RMB = "money";
    public const string SPRITE_NAME_Q_DOT = "q_dot";

    // 最大显示字数
    public const int DES_WIDTH = 18;

    private BaseItem item;      // 预览的物品

    public Material mat;


    public void Awake()
    {
        // A per-instance material copy, so the icon texture set later does not change the shared
        // mat.
        detailPic.material = Instantiate(mat) as Material;

        detailBuyTxt.text = LocalLang.UITxtConst.BTNBUY;
        detailGetBoneTxt.text = LocalLang.CommConst.STR_BONE; 
    }

    public void ShowItemDetail(BaseItem item)
    {
        this.item = item;
        // 显示物品详情界面
        Tool.NGUIActive(gameObject, true);
        
        // Any other item type opens the panel with the previous content left in place.
        if(item is ShopItem)
        {
            ShopItem dItem = item as ShopItem;

            Debug.Log("ShowItemDetail:" + dItem.sId);

            // The texture is replaced only when the result is a Texture2D, so a failed load keeps
            // the old picture.
            Store.i.GetIconTt(dItem.std.iconId, (path, ret, param1) =>
            {
                Texture2D texture = ret as Texture2D;
                if (texture != null)
                {
                    detailPic.material.mainTexture = texture;
                }
            }, null);

            if (PayAction.IsPayItem(dItem))
            {
                if (Native.i.myPlat == MyPlat.WEB_QQ)
                {
                    detailMoneyTag.spriteName = SPRITE_NAME_Q_DOT;
                }
                else
                {
                    detailMoneyTag.spriteName = SPRITE_NAME_RMB;
                }
                detailMoneyTxt.text = dItem.std.prodPrice;
            }
            else if (dItem.isCash)
            {
                detailMoneyTag.spriteName = SPRITE_NAME_BONES;
                detailMoneyTxt.text = dItem.rmb.ToString();
            }
            else
            {
                detailMoneyTag.spriteName = SPRITE_NAME_COIN;
                detailMoneyTxt.text = dItem.money.ToString();
            }

            detailNameTxt.text = dItem.std.name;
            // An empty description leaves the previous item's description text on screen.
            if (!string.IsNullOrEmpty(dItem.std.des))
            {
                detailDesTxt.text = Tool.BreakLine(dItem.std.des, DES_WIDTH);
            }
            // The tip and both buttons are reset before the checks, so no state carries over from
            // the last item shown.
            detailConTxt.text = string.Empty;
            Tool.NGUIActive(btnBuy, true);
            Tool.NGUIActive(btnGetBone, false);

            // SHOP_DISPEAR items skip every check, so the buy button stays visible.
            if (dItem.type == Constants.SHOP_DISPEAR)
            {
                return;
            }

            bool isCanUse = true;

            if (dItem.isCash)
            {
                // Cost is floor(price × saleOff), with a minimum of 1. For example, rmb 5 at
                // saleOff 0.1 gives floor(0.5) = 0, so 1. Rmb 25 at saleOff 0.8 gives 20.
                int costBone = Mathf.FloorToInt(dItem.rmb * ShopMgr.i.saleOff);
                if (costBone <= 0)
                {
                    costBone = 1;
                }
                // Too few bones swaps buy for the get-bone button.
                if (DataFactory.MyUserData.allRMB < costBone)
                {
                    detailConTxt.text = LocalLang.ConfirmUi.rmbTip;
                    Tool.NGUIActive(btnBuy, false);
                    Tool.NGUIActive(btnGetBone, true);
                    isCanUse = false;
                }

            }
            else
            {
                int costCoin = Mathf.FloorToInt(dItem.money * ShopMgr.i.saleOff);
                if (costCoin <= 0)
                {
                    costCoin = 1;
                }
                // Too few coins hides both buttons.
                if (DataFactory.MyUserData.gameMoney < costCoin)
                {
                    detailConTxt.text = LocalLang.ConfirmUi.payTip;
                    Tool.NGUIActive(btnBuy, false);
                    Tool.NGUIActive(btnGetBone, false);
                    isCanUse = false;
                }
            }

            // Because isCanUse guards both branches, only the first failing check's tip is shown.
            // The VIP check comes before the level check.
            if (isCanUse && DataFactory.MyUserData.vipLvl < dItem.std.vip)
            {
                detailConTxt.text = string.Format(LocalLang.ConfirmUi.vipTip, dItem.std.vip);
                Tool.NGUIActive(btnBuy, false);
                Tool.NGUIActive(btnGetBone, false);
                isCanUse = false;
            }
            else if (isCanUse && DataFactory.MyUserData.level < dItem.std.lvl)
            {
                // The level tip is formatted with the required level and the user's level, then
                // wrapped at width 22.
                detailConTxt.text = Tool.BreakLine(string.Format(LocalLang.ConfirmUi.lvTip, dItem.std.std.lvl, DataFactory.MyUserData.level),
                    22);
                Tool.NGUIActive(btnBuy, false);
                Tool.NGUIActive(btnGetBone, false);
                isCanUse = false;
            }
        }
    }


    //点击事件
    public void ClickFunc(GameObject obj)
    {
        Transform tf = obj.transform;
        if (tf == btnBuy)
        {
            // Bone-priced items are bought at once. Other items go through a confirmation dialog
            // that calls BuyItem with the stored item.
            if (PayAction.IsBone(item))
            {
                BuyItem(item);
            }
            else
            {
                MsgConfirmUI.i.Alert(true, BuyItem, item, null, null, "10279", item.std.name);
            }
        }
        else if (tf == btnClose)
        {
            Tool.NGUIActive(gameObject, false);
        }
        else if (tf == btnGetBone)
        {
            // Gc and OnHouse run before the bone shop opens.
            PaintMgr.i.Gc();
            BagMgr.i.OnHouse();
            
            CatShopUI.OpenUIBone(null);
        }
    }

    private void BuyItem(object param)
    {
        // Buys by shop id. The parameter is cast as ShopItem, which gives null for other types.
        ShopItem sitem = param as ShopItem;
        ShopMgr.i.BuyItem(sitem.sId);
    }
    
}
