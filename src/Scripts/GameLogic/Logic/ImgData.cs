/*
 * Derives the local cache path and download URL for one image, audio or asset item from its
 * decoded relative path, version and chosen server; GC drops its texture unless the key belongs to
 * the current or visited user.
 */
using System;

using UnityEngine;

public class ImgData : BaseData
{
    public string key;							// 播放音乐 或者 纹理的key
    private string headUrl;							// 头像
    public int ImgVer;								// 头像版本
    public Texture2D HeadTt;						// 头像texture
    public GameObject go;
    public int LoadCnt;								// 强制重新加载的计数器
    public string imgServer;
	public bool asset = false;							// 当ImgData用作下载资源时，使用false, 否则使用true，在加载前使用缓存路径
	public bool audio = false;
    public LoadCallbackDown callback;						// 传递过来的下载回调
	public ImgData ()
    {
        Init(false);
    }
	public ImgData (bool useCND)
    {
        Init(useCND);
    }
	/// <summary>
	/// The CDN server replaces the download server only when requested, and LoadCnt restarts at 1.
	/// </summary>
	private void Init (bool useCDN) {
        imgServer = UrlMgr.downServer;
		LoadCnt = 1;
		asset = false;
		if (useCDN) imgServer = UrlMgr.cdnServer;
	}

	public bool useCDN {
		// Only true has an effect; assigning false keeps the current server.
		set {
			if (value) 
				imgServer = UrlMgr.cdnServer;
		}
	}

    public string HeadUrl
    {
        get
        {
            return headUrl;
        }
        // Empty input is ignored and the previous path is kept; any other value is stored
        // URL-decoded.
        set
        {
            if (CommonUtils.IsEmpty(value))
            {
                return;
            }
            headUrl = CommonUtils.URLDecode(value);
        }
    }

    //获取native中图片的路径
    public string GetImgNativePath()
    {
		if (CommonUtils.IsEmpty (HeadUrl) || ImgVer == 0) {
			return null;
		}
        // For "a/b.png" with ImgVer 3 this yields rwPath + "a/b.png_3".
        string val = HeadUrl;
        val = val + "_" + ImgVer;
        val = Native.i.rwPath + val;
        return val;
    }

    public string GetPreVerImgNativePath()
    {
        string val = HeadUrl;
		if (CommonUtils.IsEmpty (val) || ImgVer == 0) {
			return null;
		}
        int index = val.IndexOf('.');
        if (index < 0)
        {
            val = val + "_" + (ImgVer);
        }
        else {
            // The previous version goes before the first dot, so "a/b.png" with ImgVer 3 gives
            // "a/b_2.png".
            val = val.Insert(index, "_" + (ImgVer-1));
        }
        val = Native.i.rwPath + val;
        return val;
    }

    public string GetNetPath()
    {
		// Asset and audio items get AssetPrefix between the server and the relative path.
		if (asset || audio)
			return imgServer + MobileNative.i.AssetPrefix + HeadUrl;
		else
        	return imgServer + HeadUrl;
    }

	public void GC()
	{
        if (key == DataFactory.MyUserId || key == DataFactory.VisitUserId)
        {
            return;
        }
		HeadTt = null;
		LoadCnt = 1;
	}
}
