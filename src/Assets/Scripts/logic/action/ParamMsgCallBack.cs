/// <summary>
/// 请求返回后回调界面，参数是返回的 JSONObject
/// </summary>
public delegate void ParamMsgCallBack(object param);
