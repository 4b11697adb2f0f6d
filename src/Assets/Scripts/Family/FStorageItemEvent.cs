/*
 * Shows one dog's name, level, sex, experience bar and picture as a storage list row, and moves
 * that dog between store 200 and store 1 or 2. The state field picks the direction: 0 puts the dog
 * in, 1 takes it out. Awake sets fonts and clones the photo material before InitUI fills the row
 * from data. InputGetOut updates the StorageMgr lists and refreshes both FStorageUI panels.
 */
using System;
using UnityEngine;

public class FStorageItemEvent : MonoBehaviour
{
    [HideInInspector]
    public int state = 0;
    public TextMesh txt_dogName;
    public TextMesh txt_dogLv;
    public UISprite dogSex;
    public UISlider lvProgress;
    public UITexture dogPhoto;
    public Material photoMat;
    public Transform inOrOut;
    public TextMesh txt_inOrOut;
    public Transform chooseBg;
    public GameData data;

    public void Awake()
    {
        InitFont();
    }
    public void InitFont()
    {
        txt_dogName.font = Global.i.nFont;
        txt_dogName.renderer.material = Global.i.nFontMat;
        txt_dogLv.font = Global.i.nFont;
        txt_dogLv.renderer.material = Global.i.nFontMat;
        txt_inOrOut.font = Global.i.nFont;
        txt_inOrOut.renderer.material = Global.i.nFontMat;
        // The clone lets InitUI set this row's photo texture without changing every row that
        // shares photoMat.
        Material m = Instantiate(photoMat) as Material;
        dogPhoto.material = m;
    }
    public void InitUI()
    {
        txt_dogName.text = data.Name;
        txt_dogLv.text = data.Level.ToString();
        if (data.IsBoy)
        {
            dogSex.spriteName = "sex_b";
        }
        else
        {
            dogSex.spriteName = "sex_g";
        }
        // Cast to float so that, for example, 30 of 120 gives 0.25 rather than integer 0.
        lvProgress.sliderValue = (float)data.DogExp / data.MaxExp;
        dogPhoto.material.mainTexture = ResRef.i.dogPics(data.type);
        Selected(false);
    }
    public void Selected(bool isShow)
    {
        NGUITools.SetActive(chooseBg.gameObject, isShow);
        NGUITools.SetActive(inOrOut.gameObject, isShow);
        if (isShow)
        {
            // Any state other than 0 or 1 leaves the label text unchanged.
            if (state == 0)
            {
                txt_inOrOut.text = LocalLang.PUT_IN;
            }
            else if (state == 1)
            {
                txt_inOrOut.text = LocalLang.GET_OUT;
            }
        }
    }
    void InputGetOut()
    {
        if (state == 0)
        {
            int needJuanXian = 0;
            // Looks up the contribution needed at the family's current storage level, and if no
            // level matches, the requirement stays 0.
            for (int i = 0; i < FDeviceMgrMsg.i.fdeviceMsgDic[0].Count; i++)
            {
                DeviceInfo devI = FDeviceMgrMsg.i.fdeviceMsgDic[0][i];
                if (devI.lv == FamilyMgr.i.self_familyInfo.f_storage_lv)
                {
                    needJuanXian = devI.juanxian;
                    break;
                }
            }
            if (FamilyMgr.i.selfInfo.t_juanxian < needJuanXian)
            {
                TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.JUAN_NOT_ENOUGH, LocalLang.OK);
                return;
            }
            DateTime dt = DateTime.Parse(FamilyMgr.i.self_familyInfo.expire_time);
            DateTime now = DateTime.Now;
            // Put-in is refused once expire_time is at or before the local time.
            if ((dt - now).TotalSeconds <= 0)
            {
                TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FIX_MONEY_LEAD, LocalLang.OK);
                return;
            }
            //超出总容量
            if (StorageMgr.i.fDogListDic[1].Count >= StorageMgr.i.storageMaxDogs[200])
            {
                TipDlg.i.AlertMsg(LocalLang.NO_STORAGE_CAPACITY);
                return;
            }
            //放入仓库
            StorageMgr.i.storageDic[data.store].Remove(data);
            StorageMgr.i.fDogListDic[0].Remove(data);
            data.store = 200;
            StorageMgr.i.fDogListDic[1].Add(data);
            StorageMgr.i.storageDic[data.store].Add(data);
            FStorageUI.i.FreshLeftUI();
            FStorageUI.i.FreshRightUI();
        }
        else if (state == 1)
        {
            // The dog leaves storage first, and the OnlyOneFloor branch adds it back if no floor
            // can take it.
            StorageMgr.i.fDogListDic[1].Remove(data);
            StorageMgr.i.storageDic[200].Remove(data);
            // Floor 1 counts as full at either limit: with 5 dogs and a limit of 5, the dog goes
            // to store 2.
            if (StorageMgr.i.storageDic[1].Count >= DataFactory.MyUserData.liveDogCnt
                || StorageMgr.i.storageDic[1].Count >= StorageMgr.i.storageMaxDogs[1])
            {
                if (DataFactory.MyUserData.OnlyOneFloor)
                {
                    StorageMgr.i.fDogListDic[1].Add(data);
                    // data.store is still 200 here, so this restores the storage entry.
                    StorageMgr.i.storageDic[data.store].Add(data);
                    TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.FLOOR_1_FULL, LocalLang.OK);
                    return;
                }
                else
                {
                    data.store = 2;
                }
            }
            else
            {
                data.store = 1;
            }
            StorageMgr.i.fDogListDic[0].Add(data);
            StorageMgr.i.storageDic[data.store].Add(data);
            FStorageUI.i.FreshRightUI();
            FStorageUI.i.FreshLeftUI();
        }
    }
}
