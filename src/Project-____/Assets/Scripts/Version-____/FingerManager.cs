/*
 * Routes each frame's touches either to UI elements or to scene objects, and sends those objects
 * begin, move, end and cancel messages. Update calls FingerUpdate, which reads Input.touches and
 * dispatches each touch by its phase. On a Began touch a Finger is recorded holding the UI element
 * or the hit collider. Later Moved and Ended touches with the same fingerId find that Finger and
 * reach the same targets, and Ended removes it. A tap that is not on the dog and comes within 0.3
 * seconds of the previous tap is handled as a double tap.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A class for processing finger touching.
/// </summary>
public class FingerManager : MonoBehaviour
{
	/// <summary>
	/// A static instance.
	/// </summary>
	public static FingerManager i;

	/// <summary>
	/// The last time finger touched down.
	/// </summary>
	public float lastTouchTime;

	/// <summary>
	/// Whether is touching the dog.
	/// </summary>
	public bool touchDog;
	/// <summary>
	/// True when the nearest hit on touch-down is an object that ItemManager.CheckDoubleClick
	/// accepts and that is not on the dog layer; it selects the double-tap item branch.
	/// </summary>
	public bool touchItem;

	/// <summary>
	/// A collection of touching fingers.
	/// </summary>
	private List<Finger> fingers;
	
	/// <summary>
	/// Shared out target for UICamera.Raycast and Physics.Raycast; every cast overwrites it, so it
	/// only holds the most recent result.
	/// </summary>
	private RaycastHit hit;
	
	

	/// <summary>
	/// Awake this instance.
	/// </summary>
	public void Awake()
	{
		// Setting this in Awake makes FingerManager.i available to other scripts' Start methods; a
		// later instance replaces the earlier one.
		i = this;
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	public void Start()
	{
		// Seeds the double-tap timer, so a first tap less than 0.3 seconds after Start is checked
		// as a second tap.
		this.lastTouchTime = Time.time;
		this._Start();
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	public void Update()
	{
		this.FingerUpdate();
	}
	
	/// <summary>
	/// In the Sport and Game locales, fingers are still recorded, but scene objects get no Finger
	/// messages and double taps do nothing.
	/// </summary>
	bool IsIgnoreMouse() {
		return Global.i.loc== Locale.Sport || Global.i.loc==Locale.Game;
	}

	/// <summary>
	/// The running start function.
	/// </summary>
	private void _Start()
	{
		// Entries are added on touch-down and removed when the touch ends or is canceled.
		this.fingers = new List<Finger>();
				
	}

	/// <summary>
	/// The finger script entry point.
	/// </summary>
	private void FingerUpdate()
	{
		// When ClickExit returns true, no touches are processed this frame.
		if( MobileNative.i.ClickExit() ) {
			return;
		}

		int touchCount = Input.touchCount;
		for(int i=0;i<touchCount;i++)
		{
			Touch touch = Input.touches[i];
			// A Began touch over an NGUI element stops processing of every remaining touch this
			// frame; touches in other phases fall through.
			if(UICamera.Raycast(touch.position, out hit))
			{
				if(touch.phase == TouchPhase.Began)
				{
					Debug.Log("OnClick NGUI Element");
					return;
				}
			}
			if(touch.phase == TouchPhase.Began) 
			{
				this.FingerTouchBegan(touch);
			}
			else if(touch.phase == TouchPhase.Moved)
			{
				this.FingerTouchMoved(touch);
			}
			else if(touch.phase == TouchPhase.Ended
					|| touch.phase == TouchPhase.Canceled)
			{
				this.FingerTouchEnded(touch);
			}
			else if(touch.phase == TouchPhase.Stationary)
			{
				
			}
		}
	}
	
	/// <summary>
	/// First Shit or Coin object along the touch-down ray. When it is set and differs from the
	/// touched object, Finger messages go to it instead. It is reset on each touch-down that passes
	/// the UI checks.
	/// </summary>
	GameObject shitGo;

	/// <summary>
	/// Deal with the Finger-Touch-Began message from the Finger system core.
	/// </summary>
	/// <param name='evt'>Event.</param>
	private void FingerTouchBegan(Touch evt)
	{
		Finger finger = null;

		// The GUILayer hit test runs first; a hit records a UI finger and skips scene handling.
		GUIElement guiEle = null;
		if(Global.i.actGuiLayer==null) {
			Debug.LogWarning("[FingerManager] GuiLayer is null.");
		} else {
			guiEle = Global.i.actGuiLayer.HitTest(evt.position);
		}
		
		if(guiEle != null) {
			finger = new Finger();
			finger.touch = evt;
			finger.isUI = true;
			finger.guiEle = guiEle;
			
			this.fingers.Add(finger);
			Global.i.UiMouseDown(guiEle, evt.position);
			return;
		}

		if(UICamera.Raycast(evt.position, out hit))
		{

			Debug.Log("OnClick NGUI Element");
			return;
		}
		
		Ray ray = GameUtils.GetRay(evt.position);

				
		///额外获取一次射线碰撞结果
		RaycastHit[] hits = Physics.RaycastAll(ray);
		shitGo = null;
		// Takes the first hit in array order that has a Shit or a Coin component; RaycastAll
		// results are not sorted by distance.
		foreach(RaycastHit hit in hits)
		{
			GameObject go = hit.collider.gameObject;
						
			Shit shit = go.GetComponent<Shit>();
			if(shit == null)
			{
				Coin co = go.GetComponent<Coin>();
				if(co == null)
				{
					continue;
				}
			}
			shitGo = go;
			break;
		}
		
		// If the ray hits nothing, touchDog and touchItem keep their values from the previous
		// touch.
		if(Physics.Raycast(ray, out hit))
		{
			GameObject hitObj = hit.collider.gameObject;
			if(hitObj.layer == Constants.LAYER_DOG)
			{
				this.touchDog = true;
				touchItem = false;
			}
			else if( ItemManager.CheckDoubleClick(hitObj) ) {
				this.touchDog = false;
				touchItem = true;
			}
			else
			{
				this.touchDog = false;
				touchItem = false;
			}
		}

		// For example, taps at 5.00 and 5.20 seconds give 0.20 < 0.3. The reset to zero lasts only
		// on the branches that return; the whistle branch falls through and stores the current
		// time again below.
		if(!this.touchDog
			&& (Time.time - this.lastTouchTime) < 0.3f)
		{
			this.lastTouchTime = 0.0f;
			
			if(IsIgnoreMouse())
				return;
						
			if( !touchItem ) {
				DogMgr.i.Seek2Camera();
				SoundManager.Instance.PlaySound( "whistle" ,false);
			}
			else {
				/// 双击道具
				if(Physics.Raycast(ray, out hit))
				{
					GameObject hitObj = hit.collider.gameObject;
					
					FingerTouch fingerEvent = FingerTouch.fromTouch(evt);
					fingerEvent.hitStartPos = hit.point;
				
					hitObj.SendMessage("DoubleClick", fingerEvent,SendMessageOptions.DontRequireReceiver);
					
				}
				return;
			}			
		}
		
		// Reached for single taps, for taps on the dog, and after a whistle double tap.
		lastTouchTime = Time.time;
		
		if(!Physics.Raycast(ray, out hit))
		{
			return;
		}
		
		GameObject obj = hit.collider.gameObject;
		
		// Objects on layer 15 are skipped before any finger is recorded.
		if( obj.layer==15 ) {
			Debug.Log( string.Empty );
			return;
		}
			
		Debug.Log("[FingerManager] Down: "+obj.name);
		
		// Recomputes touchDog from the nearest hit. A double-clickable object parented directly
		// under Global.i.itemTier also counts.
		if(obj.layer == Constants.LAYER_DOG || (
			obj.transform.parent == Global.i.itemTier && ItemManager.CheckDoubleClick(obj) ) ) {
			this.touchDog = true;
		}
		else
		{
			this.touchDog = false;
		}
		
		finger = new Finger();
		finger.touch = evt;
		finger.colliders.Add(hit.collider);
		
		this.fingers.Add(finger);
		
		// When GoMouseDown returns true, FingerBegin is not sent, but the finger stays recorded,
		// so its moves and its end still reach GoMouseMove and GoMouseUp.
		if(Global.i.GoMouseDown(obj.transform, evt.position) || IsIgnoreMouse()) {
			return;
		}
		
		FingerTouch fTouch = FingerTouch.fromTouch(evt);
		fTouch.hitStartPos = hit.point;
		
		if( shitGo != null && obj != shitGo ) {
			shitGo.SendMessage("FingerBegin", fTouch, SendMessageOptions.DontRequireReceiver);
		} else {
			obj.SendMessage("FingerBegin", fTouch, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// Deal with the Finger-Touch-Moved message form Finger system core.
	/// </summary>
	/// <param name='evt'>Event.</param>
	private void FingerTouchMoved(Touch evt)
	{	
		for(int j=0;j<this.fingers.Count;j++)
		{
			Finger finger = this.fingers[j];
			// Moves go to the colliders captured at touch-down, not to whatever is under the
			// finger now; destroyed colliders compare equal to null and are skipped.
			if(finger.touch.fingerId == evt.fingerId)
			{
				finger.moved = true;
				
				if(finger.isUI) {
					Global.i.UiMouseMove(finger.guiEle, evt.position);
					continue;
				}
				foreach(Collider cld in finger.colliders)
				{
					if(cld == null) {
						continue;
					}
				
					GameObject obj = cld.gameObject;
					
					if(Global.i.GoMouseMove(obj.transform, evt.position) || IsIgnoreMouse()) {
						continue;
					}
				
					FingerTouch fTouch = FingerTouch.fromTouch(evt);
					
					if( shitGo != null && obj != shitGo ) {
						shitGo.SendMessage("FingerMove", fTouch, SendMessageOptions.DontRequireReceiver);
					} else {
						obj.SendMessage("FingerMove", fTouch, SendMessageOptions.DontRequireReceiver);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Deal with the Finger-Touch-Ended message form the Finger system core.
	/// </summary>
	/// <param name='evt'>Evt.</param>
	private void FingerTouchEnded(Touch evt)
	{
		// A fresh RaycastAll decides the ending: a captured collider still under the finger gets
		// FingerEnd, otherwise FingerCancel.
		Ray ray = GameUtils.GetRay(evt.position);

		
		///额外获取一次射线碰撞结果
		RaycastHit[] hits = Physics.RaycastAll(ray);

		for(int i=0;i<this.fingers.Count;)
		{
			Finger finger = this.fingers[i];
			if(finger.touch.fingerId == evt.fingerId)
			{
				if(finger.isUI) {
					Global.i.UiMouseUp(finger.guiEle, evt.position);
				} else {
				foreach(Collider cld in finger.colliders)
				{
					if(cld == null) {
						continue;
					}
					bool noCollider = true;
					
					foreach(RaycastHit hit in hits)
					{
						if(hit.collider == cld)
						{
							noCollider = false;
							
							GameObject obj = cld.gameObject;
							
							if(Global.i.GoMouseUp(obj.transform, evt.position) || IsIgnoreMouse()) {
								continue;
							}
				
							FingerTouch fTouch = FingerTouch.fromTouch(evt);
							
							if( shitGo != null && obj != shitGo ) {
								shitGo.SendMessage("FingerEnd", fTouch, SendMessageOptions.DontRequireReceiver);
							} else {
								obj.SendMessage("FingerEnd", fTouch, SendMessageOptions.DontRequireReceiver);
							}
						}
					}
					
					if(noCollider)
					{
						GameObject obj = cld.gameObject;
						
						if(Global.i.GoMouseUp(obj.transform, evt.position) || IsIgnoreMouse()) {
							continue;
						}
						
						FingerTouch fTouch = FingerTouch.fromTouch(evt);
						
						if( shitGo != null && obj != shitGo ) {
							shitGo.SendMessage("FingerCancel", fTouch, SendMessageOptions.DontRequireReceiver);
						} else {
							obj.SendMessage("FingerCancel", fTouch, SendMessageOptions.DontRequireReceiver);
						}
						
					}
				}
				}
				
				// Swap-with-last removal: i does not advance, so the entry moved into slot i is
				// checked next, and list order is not kept.
				this.fingers[i] = this.fingers[this.fingers.Count - 1];			
				this.fingers.RemoveAt(this.fingers.Count - 1);
			}
			else
			{
				i++;
			}
		}
	}

	public void ManualUp()
	{
		
	}
}
