/*
 * Runs a singleton capture mode. OpenUi records whether the capture started from the menu or from
 * a button, then sets IsAct; its setter hides every listed interactive transform (plus the ParkUi
 * root when one exists) and shows this panel, or reverses both when cleared. OnCapture hides the
 * button group, deletes any earlier file in the album path and asks Unity to write ScreenShot.png.
 * Update then polls until that file exists and passes it to cropping or to the preview UI, by the
 * recorded type, before leaving capture mode. The static members all go through the instance that
 * Awake stores.
 */
using UnityEngine;
using System;
using System.IO;
using System.Collections.Generic;

public class ScreenShot : MonoBehaviour
{
    public enum Type
    {
        ON_MENU = 0,
        ON_BTN = 1,
    }

	public GameObject gameO_btns;
    private Type type;
    public Transform[] trans_interactivesPermanent;
    private List<Transform> trans_interactives;
    Dictionary<int, Dictionary<int, bool>> gameO_states = new Dictionary<int, Dictionary<int, bool>>();
    private static ScreenShot _i;
    public static ScreenShot i
    {
        get
        {
            return _i;
        }
    }
    #region Unity lifecycle

    void Awake()
    {
        // Awake relies on Global.i already existing, since the panel is reparented under its
        // transform.
        transform.parent = Global.i.transform;
        _i = this;
        trans_interactives = new List<Transform>();
    }

    public static void OpenUi(Type type)
    {
        if (i != null)
        {
            i.type = type;
            i.IsAct = true;
        }
    }

    /// <summary>
    /// The setter returns early on an unchanged value, so SetShow runs only on a real change;
    /// calling Hide twice re-enables the interactives once.
    /// </summary>
    public bool IsAct
    {
        get { return isAct; }
        set
        {
            if (value == isAct)
            {
                return;
            }
            isAct = value;
            SetShow(isAct);
        }
    }

    void Start()
    {
		
	}

    #endregion

    #region Private methods

    /// <summary>
    /// Walks descendants depth-first, storing each one's active flag in the shared dictionary keyed
    /// by instance ID, so a parent's entry is written before its children's.
    /// </summary>
    private void InitTransformstatesAndUnAct(Transform trans, Dictionary<int, bool> dic)
    {
        if (trans == null || dic == null)
        {
            return;
        }
        for (int i = 0; i < trans.GetChildCount(); i++)
        {
            Transform trans_child = trans.GetChild(i);
            dic[trans_child.gameObject.GetInstanceID()] = Tool.IsObjActive(trans_child.gameObject);
            if (trans_child.GetChildCount() > 0)
            {
                InitTransformstatesAndUnAct(trans_child, dic);
            }
        }
    }

    private void UnAct()
    {
        InitInteractives();
        gameO_states.Clear();
        foreach (Transform trans in trans_interactives)
        {
            Tool.SetActiveSelf(trans.gameObject, false);
        }
    }

    private void InitInteractives()
    {
        trans_interactives.Clear();
        // The list is rebuilt on each entry so ParkUi is included only when it currently exists;
        // Act reuses this same list on exit.
        trans_interactives.AddRange(trans_interactivesPermanent.Clone() as Transform[]);
        if (ParkUi.i != null)
        {
            trans_interactives.Add(ParkUi.i.transform);
        }
    }

    private void UnAct(Transform trans)
    {
        if (trans == null || trans.GetChildCount() <= 0)
        {
            return;
        }
        Dictionary<int, bool> dic_name_state = new Dictionary<int, bool>();
        InitTransformstatesAndUnAct(trans, dic_name_state);
        gameO_states[trans.gameObject.GetInstanceID()] = dic_name_state;
    }

    private void Act()
    {
        foreach (Transform trans in trans_interactives)
        {
            Tool.SetActiveSelf(trans.gameObject, true);
        }
    }

    /// <summary>
    /// A child whose ID is absent from the map is switched off, and an empty or null map returns
    /// without touching anything.
    /// </summary>
    private void Act(Transform trans, Dictionary<int, bool> dic)
    {
        if (trans == null || dic == null || dic.Count == 0)
        {
            return;
        }
        for (int i = 0; i < trans.GetChildCount(); i++)
        {
            Transform trans_child = trans.GetChild(i);
            Tool.SetActiveSelf(trans_child.gameObject, dic.ContainsKey(trans_child.gameObject.GetInstanceID())
                                                       ? dic[trans_child.gameObject.GetInstanceID()]
                                                       : false);

            if (trans_child.GetChildCount() > 0)
            {
                Act(trans_child, dic);
            }
        }
    }

    #endregion

    #region Action

    private void SetShow(bool show)
    {
        if (show)
        {
            UnAct();
            NGUITools.SetActive(gameObject, true);
        }
        else
        {
            Act();
            NGUITools.SetActive(gameObject, false);
        }

    }

    void OnCancel()
    {
        IsAct = false;
    }

    void OnCapture()
    {
        CaptureScreenShot();
    }
    string screenShotPath = string.Empty;
    private bool isAct;
    private string time;
    private bool needCallback = false;

    void CaptureScreenShot()
    {
        NGUITools.SetActive(gameO_btns, false);
        DateTime dt = DateTime.Now;
        // The invariant format info keeps the dot separators whatever the device locale; this
        // string goes to the preview UI.
        time = dt.ToString("yyyy.MM.dd", System.Globalization.DateTimeFormatInfo.InvariantInfo);
        screenShotPath = Native.i.ablumPath + "ScreenShot.png";
        if (File.Exists(screenShotPath))
        {
            File.Delete(screenShotPath);
        }
        // The screenshot is written after this call returns, so needCallback defers the follow-up
        // work to Update.
        Application.CaptureScreenshot("ScreenShot.png");
        needCallback = true;
    }

    void Update()
    {
        // The delete done before capturing keeps an older file from satisfying this check too
        // early.
        if (needCallback && File.Exists(screenShotPath))
        {
            needCallback = false;
            if (type == Type.ON_MENU)
            {
                Native.i.CropScreenShot(screenShotPath);
                Debug.LogError("[CaptureScreenShot]:" + screenShotPath);
            }
            else if (type == Type.ON_BTN)
            {
                ScreenShotShow.OpenUi(screenShotPath, time);
            }
            IsAct = false;
        }
    }
    #endregion

    #region Static

    /// <summary>
    /// Reports false rather than failing when no instance has been created yet.
    /// </summary>
    public static bool InScreenShot()
    {
        if (i == null)
        {
            return false;
        }
        return i.isAct;
    }

    public static void Hide()
    {
        if (i != null)
        {
            i.IsAct = false;
        }
    }

    #endregion
}
