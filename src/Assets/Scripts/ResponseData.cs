using System.Net;
using UnityEngine;

/// <summary>
/// 一次 HTTP 请求的结果：WWW 方式时看 www，直连（GPRS 代理）方式时看 status 与 resp
/// </summary>
public class ResponseData
{
    public JSONObject sendJson;     // 发出的请求
    public WWW www;                 // WWW 方式的请求
    public HttpStatusCode status;   // 直连方式的状态
    public string resp;             // 直连方式的回复文本
    public string respError;        // 超时或连接错误

    private string _wwwText;

    public string wwwText
    {
        get
        {
            if (_wwwText == null && www != null && www.isDone)
            {
                _wwwText = www.text;
            }
            return _wwwText;
        }
    }

    public void GC()
    {
        www = null;
        sendJson = null;
        resp = null;
        _wwwText = null;
    }
}
