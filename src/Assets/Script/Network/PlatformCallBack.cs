// 平台 API 的回复：json 为平台返回的数据，preJson 为发给平台的参数
public delegate void PlatformCallBack(JSONObject json, JSONObject preJson);
