/*
 * Shows one priced gift cell: InitItem sets the gift's icon, a fish-stone or gold unit icon
 * depending on whether it is a cash gift, and its price, and click passes the stored BagItem to
 * GiftUp.i.ChooseItem.
 */
using UnityEngine;

public class ItemArr : IgnoreTimeScale
{
    private BagItem data;

    //价格
    public TextMesh txt_price;
    //pic 图片
    public Texture2D fishtone;
    public Texture2D gold;
    public UITexture pic_gift;
    public UITexture pic_unit;
    public Material mat;

    void Awake()
    {
        // Material copies per cell, so each cell can show its own textures.
        pic_gift.material = Instantiate(mat) as Material;
        pic_unit.material = Instantiate(mat) as Material;
    }

    void Start()
    {
        InitFont();
    }

    private void InitFont()
    {
        Tool.InitBtnTextMesh(txt_price);
    }

    public void InitItem(BagItem data)
    {
        // A null item leaves the cell as it was.
        if (data == null)
        {
            return;
        }
        this.data = data;
        if (data.giftIsCash)
        {
            pic_unit.material.mainTexture = fishtone;
        }
        else
        {
            pic_unit.material.mainTexture = gold;
        }
        Store.i.GetIconTt(data.std.iconId, delegate(string path, object obj, object param)
        {
            pic_gift.material.mainTexture = obj as Texture2D;
        });
        txt_price.text = data.giftPrice.ToString();
    }

    private void click()
    {
        GiftUp.i.ChooseItem(data);
    }

    public BagItem GetData()
    {
        return data;
    }
}
