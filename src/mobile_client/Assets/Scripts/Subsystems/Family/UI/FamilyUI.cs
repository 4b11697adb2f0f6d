/*
 * Controls the root object of the family feature, which lives in its own "Family" level. OpenUI
 * loads that level. For CN it first fetches the level through Store and loads it in the callback.
 * Awake registers the instance and parents it under Global, and Start shows the main page. FreshUI
 * returns to the main page and hides every subpanel. GC and LogouGC clear the family managers, and
 * GC also destroys the root.
 */
using UnityEngine;

public class FamilyUI : MonoBehaviour {
    /// <summary>
    /// Blocks repeated OpenUI calls while the level loads or is open; only OnDestroy resets it.
    /// </summary>
    private static bool isInOpenState = false;
    private static FamilyUI _i = null;
    public static FamilyUI i {
        get { return FamilyUI._i; } 
    }

    private static ResCallback no;
    public static void OpenUI() {
        if (isInOpenState) {
            return;
        }
        if (FamilyUI._i == null) {
            isInOpenState = true;
            if (LocalLang.myLang == MyLang.CN) {
                Store.i.GetLevelObject("level/Family", delegate(string path, object obj, object param) {
                    Native.i.LoadLv("Family");
                }, null);
            } else {
                Native.i.LoadLv("Family");
            }
        }
    }
    [HideInInspector]
    public bool isAct {
        get { return gameObject.active; }
    }

    void Awake() {
        Store.i.UnLoadLevelObject("Family");
        FamilyUI._i = this;
        // Parented under Global's transform.
        transform.parent = Global.i.transform;
    }
    void Start() {
        FMainPageUI.OpenUI();
        BgClose.SetTarget(transform);
    }

    public void FreshUI() {
        BgClose.SetTarget(transform);
        FMainPageUI.OpenUI();
        // Each subpanel's static i must already be set here, or these calls fail.
        FJuanXianUI.i.SetAwake(false);
        FMemberLookUI.i.SetAwake(false);
        FMembermgrUI.i.SetAwake(false);
        FDeviceMgrUI.i.SetAwake(false);
        FStorageUI.i.SetAwake(false);
        FamilyMgrUI.i.SetAwake(false);
        FUpgradeUI.i.SetAwake(false);
        FPostMgrUI.i.SetAwake(false);
        FDelcareUI.i.SetAwake(false);
        FamilyAssignUI.i.SetAwake(false);
    }

    public void GC() { 
        FamilyMembersMgr.GC();
        FamilyPostMgr.GC();
        FDeviceMgrMsg.GC();
        FMainPageMgr.GC();
        FUpgradeMgr.GC();
        Store.i.ClearRes();
		Destroy(gameObject);
    }
    //清除家族系统数据
    public static void LogouGC() {
        // Unlike GC, this also clears FamilyMgr and destroys no object.
        FamilyMgr.GC();
        FamilyMembersMgr.GC();
        FamilyPostMgr.GC();
        FDeviceMgrMsg.GC();
        FMainPageMgr.GC();
        FUpgradeMgr.GC();
    }
    public void OnDestroy() {
        // Clearing both statics lets a later OpenUI load the level again.
        isInOpenState = false;
        FamilyUI._i = null;
        Destroy(gameObject);
    }
}
