/*
 * Carries one download request and its result: where it comes from, where to save it, who to call
 * back, and the WWW that fetched it. The three properties read the bundle, text and error from
 * that WWW once and cache them. Gc releases the cached bundle.
 */
using UnityEngine;

public class DownLoadData
{
	public string url;
	public string savePath;
	public LoadCallback callback;
	public object param;
	public WWW www;
	public DownCallBack downCallback;
	private AssetBundle _asset;
	private string _wwwText;
	private string _wwwError;

	/// <summary>
	/// Cached only once a non-null value is read, so this throws if www is still null, and later
	/// reads keep the first bundle even if www is replaced.
	/// </summary>
	public AssetBundle asset {
		get {
			if(_asset == null){
				_asset = www.assetBundle;
			}
			return _asset;
		}
	}
	public string wwwText{
		get{
			// A null text is not cached, so each read goes back to www until a value comes back;
			// wwwError works the same way.
			if(_wwwText == null){
				_wwwText = www.text;
			}
			return _wwwText;
		}
	}

	public string wwwError{
		get{
			if(_wwwError == null){
				_wwwError = www.error;
			}
			return _wwwError;
		}
	}

	public string error;

	public ImgData imgData;
	/// <summary>
	/// 是否本地文件
	/// </summary>
	public bool isNative = false;

	/// <summary>
	/// Only a bundle already pulled through the asset property is passed to Tool.GcAssetBundle; if
	/// asset was never read, nothing is released.
	/// </summary>
	public void Gc(){
		if(_asset != null){
			Tool.GcAssetBundle (_asset);
		}
	}
}
