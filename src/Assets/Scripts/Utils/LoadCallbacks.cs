using UnityEngine;

// Callbacks of GameUtils' downloads.
public delegate void ImgCall(string key, Texture tt, object param);		// a picture, by its key
public delegate void LoadCallback(WWW res, object param);				// a finished WWW
public delegate void DownCallBack(DownLoadData data);					// a file saved by HTTPBase
public delegate void LoadCallbackDown(DownLoadData data);				// a resource of ImgData loaded
