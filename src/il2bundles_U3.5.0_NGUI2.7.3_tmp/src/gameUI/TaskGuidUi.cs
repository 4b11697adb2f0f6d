/*
 * Positions a tutorial guide made of four frame strips around a rectangular opening and one of
 * several arrows. Both methods convert coordinates from a 960×640 layout into screen or camera
 * pixels. Start stores the static instance, moves the guide root under Global and sets its UIRoot
 * to automatic. SetFrame sizes and places the strips and then snaps them to whole pixels, while
 * SetArrow shows at most one arrow.
 */
using UnityEngine;

public class TaskGuidUi : MonoBehaviour {
	public static TaskGuidUi i;
	
	public Transform Panel_frame;
	public Transform Panel_arrow;
	
	public Transform[] child_frame;
	public Transform[] Arrows;
	
	public GameObject GuidUiRoot;
	private UIRoot uiRoot;
	
	
	public Camera uiCamera;
	
	void Start () {
		i = this;
		
		GuidUiRoot.transform.parent = Global.i.transform;
		uiRoot = GuidUiRoot.GetComponent<UIRoot>();
		
		uiRoot.automatic = true;
	}
	
	void OnlyMakePosPixelPerfect(Transform tf) {
		Vector3 pos = tf.localPosition;
		// The y value is rounded and then offset by 0.8.
		pos.y = Mathf.RoundToInt(pos.y) + 0.8f;
		tf.localPosition = pos;
	}
	
	void MakePixelPerfect(Transform tf) {
		Vector3 pos = tf.localPosition;
		pos.x = Mathf.RoundToInt(pos.x);
		pos.y = Mathf.RoundToInt(pos.y);
		pos.z = Mathf.RoundToInt(pos.z);
		tf.localPosition = pos;
		
		Vector3 scale = tf.localScale;
		// Scale is rounded to an even number, for example 7.3 → RoundToInt(3.65)=4 → 8.
		scale.x = Mathf.RoundToInt(scale.x * 0.5f) << 1;
		scale.y = Mathf.RoundToInt(scale.y * 0.5f) << 1;
		scale.z = 1f;
		tf.localScale = scale;
	}
	
	public void SetArrow(int dir, float pos_x, float pos_y) {
		// A dir of -1 hides every arrow, and 0 to 3 shows only Arrows[dir].
		if (dir < -1 || dir > 3) { Debug.LogWarning("out of boundary: [" + dir + "]"); return;}
		foreach (var item in Arrows) {
			item.gameObject.SetActiveRecursively(false);
		}
		
		// For example, pos_x 480 on a 1920-wide screen gives 960.
		float _pos_x = pos_x * Screen.width / 960f;
		float _pos_y = pos_y * Screen.height / 640f;
		
		float arrow_pos_x = Screen.width / 960f;
		float arrow_pos_y = Screen.height / 640f;
		if (dir != -1) {
			Arrows[dir].gameObject.SetActiveRecursively(true);
			Arrows[dir].localScale = new Vector3(arrow_pos_x, arrow_pos_y , 1);
			Arrows[dir].localPosition = new Vector3(_pos_x ,_pos_y, 0);
		}
	}
	
	public void SetFrame(float _width, float _height, float _pos_x, float _pos_y) {
		Rect pixelRect = uiCamera.pixelRect;
		
        float width = pixelRect.width;
        float height = pixelRect.height;
		
		float fw = _width / 960f * width;
		float fh = _height / 640f * height;
		
		float pos_x = _pos_x * width / 960f;
		float pos_y = _pos_y * height / 640f;
		
		float scalex = width;
		float scaley = height;
		
		// The top and bottom strips span the width and sit at ±fh/2, while the side strips are fh
		// tall and sit at ±fw/2. This leaves an fw×fh opening centred on this transform; for
		// example, _width 96 with a camera width of 960 gives fw 96.
		child_frame[0].transform.localScale = new Vector3(scalex * 4f, scaley * 2, 1);
		child_frame[1].transform.localScale = new Vector3(scalex * 4f, scaley * 2, 1);
		child_frame[2].transform.localScale = new Vector3(scalex * 2, fh, 1);
		child_frame[3].transform.localScale = new Vector3(scalex * 2, fh, 1);
		
		child_frame[0].transform.localPosition = new Vector3(0, fh / 2, 0);
		child_frame[1].transform.localPosition = new Vector3(0, -fh / 2, 0);
		child_frame[2].transform.localPosition = new Vector3(-fw / 2, 0, 0);
		child_frame[3].transform.localPosition = new Vector3( fw / 2, 0, 0);
		
		transform.localPosition = new Vector3(pos_x ,pos_y,1);
		
		foreach (var item in child_frame) {
			MakePixelPerfect(item);
		}
		
		OnlyMakePosPixelPerfect(Panel_frame);
	}
}
