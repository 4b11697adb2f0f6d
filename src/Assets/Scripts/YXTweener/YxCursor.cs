using UnityEngine;

public class YxCursor : MonoBehaviour
{
	static YxCursor mInstance;

	public  Camera uiCamera;
	Transform mTrans;
	[HideInInspector]
	public GameObject obj;

	void Awake ()
	{
		mInstance = this;
		mTrans = transform;

		if (uiCamera == null)
			uiCamera = NGUITools.FindCameraForLayer(gameObject.layer);
	}

	void OnDestroy ()
	{
		mInstance = null;
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (obj != null)
		{
			if (Input.touches.Length <=0)
				return;

			Touch t = Input.GetTouch(0);
			 // Update the position
			Vector3 pos = new Vector3(t.position.x,t.position.y,0);
            if (uiCamera != null)
			{
				// Since the screen can be of different than expected size, we want to convert
				// mouse coordinates to view space, then convert that to world position.
				pos.x = Mathf.Clamp01(pos.x / Screen.width);
				pos.y = Mathf.Clamp01(pos.y / Screen.height);
				mTrans.position = uiCamera.ViewportToWorldPoint(pos);

				// For pixel-perfect results
				if (uiCamera.isOrthoGraphic)
				{
					mTrans.localPosition = NGUIMath.ApplyHalfPixelOffset(mTrans.localPosition, mTrans.localScale);
				}
			}
			else
			{
				// Simple calculation that assumes that the camera is of fixed size

				pos.x -= Screen.width * 0.5f;
				pos.y -= Screen.height * 0.5f;
				mTrans.localPosition = NGUIMath.ApplyHalfPixelOffset(pos, mTrans.localScale);
			}
		}
	}

	public static void Clear ()
	{
		Set(null);
	}

	public static void Set (GameObject obj)
	{
		if (mInstance != null)
		{
			mInstance.obj = obj;

			if (obj != null)
			{
				Transform t = obj.transform;

				t.parent = mInstance.transform;
				t.localPosition = Vector3.zero;
				t.localRotation = Quaternion.identity;
				t.localScale = Vector3.one;
				
				// Set the layer to be the same as the cursor
				obj.layer = mInstance.gameObject.layer;

				// Update the position immediately
				mInstance.Update();
			}
		}
	}
}
