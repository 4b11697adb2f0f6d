/*
 * A singleton direction pad for moving things. Static Act loads the "NPaintUI" level when no
 * instance exists, with isLoadLv stopping repeated loads, and otherwise activates the pad. Awake
 * moves it under Global and registers i, and Start hides it and then activates it. While active,
 * Update hides it once Constants.paintHideTime seconds pass with no input, and each button press
 * resets that timer. iPostRender draws PaintMgr's target mesh with the house paint material.
 */
using UnityEngine;

public class NPaintUI : BaseUI 
{
	public GameObject up;
	public GameObject down;
	public GameObject left;
	public GameObject right;
	
	private bool _isAct;
	private bool isAct 
	{
		get 
		{
			return _isAct;
		}
		set 
		{
			// Updated before the equality check, so calling Act on a panel that is already active
			// still restarts the hide timer.
			prevTime = Time.time;
			
			if(_isAct == value) 
			{
				return;
			}
			
			_isAct = value;
			
			if(value) 
			{
				Tool.NGUIActive(true, gameObject);
				isTime = true;
			}else {
				_Unact();
				isTime = false;
				// Deactivating clears PaintMgr's target unless PaintTier reports a click.
				if(!PaintTier.i.isClick) {
					PaintMgr.i.SwitchTar(null, null);
				}
			}
			
			// Plays only on a real state change, because equal values return early.
			SoundManager.ClickBtn();
		}
	}
	
	public static NPaintUI i;
	private static bool isLoadLv;
	
	private bool isTime;
	private float prevTime;	//上一次操作的时刻
	
	public void Awake() 
	{
		transform.parent = Global.i.transform;
		i = this;
	}
	
	public static void Act() 
	{
		if(i == null) 
		{
			if(isLoadLv) 
			{
				return;
			}
			// Set before loading so that Act calls made during the load don't start a second one.
			// LogoutGC and Gc reset it.
			isLoadLv = true;
			Native.i.LoadLv("NPaintUI");
		}else {
			i.isAct = true;
		}
	}
	
	public static void Unact() 
	{
		if(i == null) 
		{
			return;
		}
		i.isAct = false;
	}
	
	public static void iPostRender() 
	{
		if(i == null) 
		{
			return;
		}
		i.PostRender();
	}
	
	public static void LogoutGC() 
	{
		isLoadLv = false;
	}
	
	public void Start() 
	{
		_Unact();
		isAct = true;
	}
	
	private void _Unact() 
	{
		Tool.NGUIActive(false, gameObject);
		base.gameObject.active = true;
	}

	public void Update() 
	{
		if(isTime) 
		{
			Time2Hide();
		}
	}
	
	//给按钮使用的
	public override void MouseDown(GUIElement guiE, Vector3 posi) 
	{
		if(guiE == up) 
		{
			SoundManager.ClickBtn();
		}else if(guiE == down){
			SoundManager.ClickBtn();
		}else if(guiE == left){
			SoundManager.ClickBtn();
		}else if(guiE == right){
			SoundManager.ClickBtn();
		}
	}
	/// <summary>
	/// MouseUp always calls PaintMgr layout moves, whatever the location, unlike OnClickFunc.
	/// </summary>
	public override void MouseUp(GUIElement guiE, Vector3 posi) 
	{
		if(guiE == up) 
		{
			PaintMgr.i.LayoutFwd();
			prevTime = Time.time;
		}else if(guiE == down){
			PaintMgr.i.LayoutBack();
			prevTime = Time.time;
		}else if(guiE == left){
			PaintMgr.i.LayoutLeft();
			prevTime = Time.time;
		}else if(guiE == right){
			PaintMgr.i.LayoutRight();
			prevTime = Time.time;
		}
	}

	private void PostRender() 
	{
		Transform tf = PaintMgr.i.tarTf;
		Mesh mesh = PaintMgr.i.tarMesh;

		// Drawing is skipped when there is no target transform or mesh, or while PaintTier shows
		// an icon.
		if(tf == null || PaintTier.i.icon != null || mesh == null) 
		{
			return;
		}

		// Pass 0 of the paint material must be set before DrawMeshNow, or the mesh draws with
		// whatever pass was active.
		House.i.paintMat.SetPass(0);
		Graphics.DrawMeshNow(mesh, tf.position, tf.rotation);
	}

	
	private void Time2Hide() 
	{
		// For example, with paintHideTime 3 and the last action at 10.0, the pad hides on the
		// first Update at 13.0 or later.
		if(Time.time - prevTime < Constants.paintHideTime) 
		{
			return;
		}
		isAct = false;
	}
	
	private void Gc() 
	{
		Tool.Destroy(this);
		isLoadLv = false;
	}

    public void OnClickFunc(GameObject go)
    {
        if (go == up)
        {
			// In the Park, the buttons move things through ParkMgr. Elsewhere they run PaintMgr
			// layout moves.
			if(Global.i.loc == Locale.Park)
			{
				ParkMgr.i.MoveUp();
			}else
			{
				PaintMgr.i.LayoutFwd();
				
			}
            prevTime = Time.time;
        }
        else if (go == down)
        {
			if(Global.i.loc == Locale.Park)
			{
				ParkMgr.i.MoveDown();
			}else
			{
				PaintMgr.i.LayoutBack();
			}
            prevTime = Time.time;
        }
        else if (go == left)
        {
			if(Global.i.loc == Locale.Park)
			{
				ParkMgr.i.MoveLeft();
			}else
			{
				PaintMgr.i.LayoutLeft();
			}
            prevTime = Time.time;
        }
        else if (go == right)
        {
			if(Global.i.loc == Locale.Park)
			{
				ParkMgr.i.MoveRight();
			}else
			{
				PaintMgr.i.LayoutRight();
			}
            prevTime = Time.time;
        }
    }
}
