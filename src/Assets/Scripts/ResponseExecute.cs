/// <summary>
/// HTTP 请求完成后的回调
/// </summary>
public delegate void ResponseExecute(ResponseData data);
