using System;

/// <summary>
/// 资源请求回调对象封装
/// </summary>
public class CallBackData{
    /// <summary>
    /// 资源加载成功之后的回调
    /// </summary>
	public ResCallback cb;
    /// <summary>
    /// 资源回调的参数，instance为true不使用此参数
    /// </summary>
	public object param;
    /// <summary>
    /// 资源key，如果是指GameObject类型的instance。记住了会有两个key指向同一个资源
    /// </summary>
	public string path;
    /// <summary>
    /// 资源异步加载路径，通常是一个url
    /// </summary>
	public string netPath;
    /// <summary>
    /// 资源版本
    /// </summary>
    public int version;
    /// <summary>
    /// 是否实例化，gameobject
    /// </summary>
	public bool instance;
    /// <summary>
    /// 资源数据，没赶上的资源数据
    /// </summary>
	public ImgData imgData;
    /// <summary>
    /// 资源类型
    /// </summary>
	public Type type;

	public CallBackData(
		ResCallback cb,
		object param,
		string path,
		string netPath,
        int ver,
		bool inst,
		Type type)
	{
		this.cb = cb;
		this.param = param;
		this.path = path;
		this.netPath = netPath;
        this.version = ver;
		this.instance=inst;
		this.type=type;
	}
}
