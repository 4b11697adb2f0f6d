/*
 * Drives one dog cell in the kennel list. It shows the dog's name, level, sex, experience bar and
 * picture, and on selection shows the move buttons that fit its state and the current floor. state
 * 0 is a dog on a floor and 100 a dog in storage. The button handlers move the GameData between
 * StorageMgr's lists, set its store and ask StorageUI to refresh the affected views. These moves
 * leave StorageMgr.dogStoreDic unchanged, so SetOriginalLayer can still undo them.
 */
using UnityEngine;

public class StorageItem : MonoBehaviour
{
    /// <summary>
    /// 0 for a dog on a floor, 100 for one in storage; Selected and UpButton branch on it, and any
    /// other value shows only the selection background.
    /// </summary>
    [HideInInspector]
    public int state;
    [HideInInspector]
    public bool isSelected;
    public TextMesh dogName;
    public TextMesh dogLv;
    public UISprite dogSex;
    public UISlider lvProgress;
    public UITexture dogPhoto;
    public Material photoMat;
    public Transform upOrDown;
    public TextMesh txtUpDown;
    public Transform storeDog;
    public TextMesh txtStoreDog;
    public Transform chooseBg;

    /// <summary>
    /// Must be set before InitUI; the button handlers move this same object between lists.
    /// </summary>
    public GameData gameData;

    void Awake()
    {
        InitFont();
    }

    public void InitFont()
    {
        dogName.font = Global.i.nFont;
        dogName.renderer.material = Global.i.nFontMat;

        dogLv.font = Global.i.nFont;
        dogLv.renderer.material = Global.i.nFontMat;

        txtUpDown.font = Global.i.nFont;
        txtUpDown.renderer.material = Global.i.nFontMat;

        txtStoreDog.font = Global.i.nFont;
        txtStoreDog.renderer.material = Global.i.nFontMat;

        // Each cell gets its own copy of photoMat, so setting the texture in InitUI changes only
        // this cell's picture.
        Material mat = Instantiate(photoMat) as Material;
        dogPhoto.material = mat;
    }

    public void InitUI()
    {
        dogName.text = gameData.Name;
        dogLv.text = gameData.Level.ToString();
        if (gameData.IsBoy)
        {
            dogSex.spriteName = "sex_b";
        }
        else
        {
            dogSex.spriteName = "sex_g";
        }
        // Fill ratio of the bar: 30 experience out of a 120 maximum gives 0.25.
        lvProgress.sliderValue = gameData.DogExp / (float)gameData.MaxExp;

        int type = gameData.type;
        dogPhoto.material.mainTexture = ResRef.i.dogPics(type);
    }

    /// <summary>
    /// Shows the background and then, depending on state and floor, the up/down and put-in buttons
    /// with their labels; for state 0 on a floor other than 1 or 2, only the background appears.
    /// </summary>
    public void Selected(bool onSelected)
    {
        if (onSelected)
        {

            NGUITools.SetActive(chooseBg.gameObject,true);

            //如果选择的狗在空巢里
            switch (state)
            {
                case 0:
                    if (StorageMgr.i.floor == 1)
                    {
                        if (DataFactory.MyUserData.OnlyOneFloor)
                        {
                            //只有一个窝。容纳2只狗
                            //那么1楼是没有向上和保颜
                            NGUITools.SetActive(upOrDown.gameObject,false);
                            //所以保颜放角落上
                            NGUITools.SetActive(storeDog.gameObject,true);
                            storeDog.GetComponentInChildren<TextMesh>().text = LocalLang.PUT_IN; 
                        }
                        else
                        {
                            //第一层有向上和保颜
                            NGUITools.SetActive(upOrDown.gameObject,true);
                            upOrDown.GetComponentInChildren<TextMesh>().text = LocalLang.FixUi.tip_upstairs;
                            NGUITools.SetActive(storeDog.gameObject,true);
                            storeDog.GetComponentInChildren<TextMesh>().text = LocalLang.PUT_IN;
                        }
                    }
                    else if(StorageMgr.i.floor == 2)
                    {
                        NGUITools.SetActive(upOrDown.gameObject,true);
                        upOrDown.GetComponentInChildren<TextMesh>().text = LocalLang.FixUi.tip_downstairs;
                        NGUITools.SetActive(storeDog.gameObject,true);
                        storeDog.GetComponentInChildren<TextMesh>().text = LocalLang.PUT_IN;
                    }
                    break;

                case 100:

                    // A stored dog gets only the take-out action, which reuses the upOrDown
                    // button.
                    NGUITools.SetActive(upOrDown.gameObject,true);
                    upOrDown.GetComponentInChildren<TextMesh>().text = LocalLang.GET_OUT;

                    NGUITools.SetActive(storeDog.gameObject,false);
                    break;
            }
        }
        else
        {
            NGUITools.SetActive(chooseBg.gameObject,false);
            NGUITools.SetActive(upOrDown.gameObject,false);
            NGUITools.SetActive(storeDog.gameObject,false);
        }
    }

    /// <summary>
    /// Button callback: upOrDown goes to UpButton, and storeDog moves the dog into storage.
    /// </summary>
    void OnClickButtons(GameObject t)
    {
        if (t.transform == upOrDown)
        {
            UpButton();
        }
        else if (t.transform == storeDog)
        {

            // Storage counts as full once its count reaches storage_maxdogs: with a limit of 5 and
            // 5 dogs stored, the alert shows and nothing moves.
            if (StorageMgr.i.storageDic[100].Count >= DataFactory.MyUserData.storage_maxdogs)
            {
                TipDlg.i.AlertMsg(LocalLang.NO_STORAGE_CAPACITY);
                return;
            }

            // The dog also leaves fDogListDic[0], which mirrors both floors, so the merged view
            // stays in step; a floor other than 1 or 2 moves nothing.
            switch(StorageMgr.i.floor)
            {
                case 1:
                    gameData.store = 100;
                    StorageMgr.i.storageDic[100].Add(gameData);
                    StorageMgr.i.storageDic[1].Remove(gameData);
                    StorageMgr.i.fDogListDic[0].Remove(gameData);
                    StorageUI.i.FreshStorage();
                    StorageUI.i.FreshFirstFloor();
                    break;
                case 2:
                    gameData.store = 100;
                    StorageMgr.i.storageDic[100].Add(gameData);
                    StorageMgr.i.storageDic[2].Remove(gameData);
                    StorageMgr.i.fDogListDic[0].Remove(gameData);
                    StorageUI.i.FreshStorage();
                    StorageUI.i.FreshSecondFloor();
                    break;
            }
        }
    }

    /// <summary>
    /// Moves a floor dog between floors 1 and 2, or takes a stored dog out to the current floor.
    /// </summary>
    void UpButton()
    {
        switch (state)
        {
            case 0:
                if (StorageMgr.i.floor == 1)
                {
                    if (DataFactory.MyUserData.OnlyOneFloor)
                    {
                        TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.NOT_OPEN_2_FLOOR, LocalLang.OK);
                        return;
                    }
                    else
                    {
                        // Floor-to-floor moves leave fDogListDic[0] alone because it already holds
                        // both floors.
                        gameData.store = 2;
                        StorageMgr.i.storageDic[1].Remove(gameData);
                        StorageMgr.i.storageDic[2].Add(gameData);
                        StorageUI.i.FreshFirstFloor();
                    }
                    
                }
                else
                {
                    gameData.store = 1;
                    StorageMgr.i.storageDic[2].Remove(gameData);
                    StorageMgr.i.storageDic[1].Add(gameData);
                    StorageUI.i.FreshSecondFloor();
                }
                break;
            case 100:
              
                    // Removed first; the one-floor refusal on floor 2 adds the dog back at the end
                    // of the list and returns before FreshStorage, with store still 100.
                    StorageMgr.i.storageDic[100].Remove(gameData);
                    
                    if(StorageMgr.i.floor == 1)
                    {
                        gameData.store = 1;
                        StorageMgr.i.storageDic[1].Add(gameData);
                        // A dog taken out of storage also joins the merged floor list.
                        StorageMgr.i.fDogListDic[0].Add(gameData);
                        
                        StorageUI.i.FreshFirstFloor();
                    }
                    else
                    {
                        if(DataFactory.MyUserData.OnlyOneFloor)
                        {
                            StorageMgr.i.storageDic[100].Add(gameData);
                            
                            TipDlg.i.AlertMsg(LocalLang.CommConst.STR_PROMPT, LocalLang.NOT_OPEN_2_FLOOR, LocalLang.OK);
                            return;
                        }
                        else
                        {
                            gameData.store = 2;
                            StorageMgr.i.storageDic[2].Add(gameData);
                            StorageMgr.i.fDogListDic[0].Add(gameData);
                            
                            StorageUI.i.FreshSecondFloor();
                        }
                        
                    }
                    StorageUI.i.FreshStorage();
            
                break;
        }
    }
}
