/*
 * Sends form-encoded requests to the server and delivers the replies on the main thread. Without
 * Proxy, a request becomes a WWW that CheckTimeOut polls each frame until it is done or past its
 * timeout. With Proxy it runs on a Task through HttpClient, as downloads and uploads always do,
 * and the results are queued in doneQueue for CheckTimeOut to run. Server cookies are kept in one
 * ordered list, stored percent-escaped, and attached to each request as a Cookie header. LogoutGC
 * drops pending WWW requests, queued callbacks, cookies and the proxy.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

/// <summary>
/// HTTP 请求：请求字段以表单（application/x-www-form-urlencoded）POST。
/// 没有代理时用 WWW，每帧由 CheckTimeOut 检查完成与超时；GPRS 代理时在线程中直连。
/// 所有回调都在主线程的 CheckTimeOut 中执行。同时管理发给服务器的 cookie。
/// </summary>
public class HTTPBase
{
    /// <summary>
    /// Read when each request is made, so a change affects only later requests.
    /// </summary>
    public static int TimeoutTime = 30 * 1000;     // 超时（毫秒）
    public static IWebProxy Proxy;                  // GPRS 时的代理

    private class WWWRequest
    {
        public WWW www;
        public ResponseData data;
        public ResponseExecute callback;
        public DateTime startTime;
        public int timeout;
    }

    private static List<WWWRequest> wwwRequests = new List<WWWRequest>();
    /// <summary>
    /// Filled by worker tasks and drained by CheckTimeOut, so every access takes a lock on it.
    /// </summary>
    private static Queue<Action> doneQueue = new Queue<Action>();      // 线程完成后交给主线程的回调
    private static List<KeyValuePair<string, string>> cookies = new List<KeyValuePair<string, string>>();
    /// <summary>
    /// Set by SetCookie whenever it gets a non-empty string, even if no pair in it was kept.
    /// </summary>
    private static bool hasWWWCookie;

    #region cookie
    /// <summary>
    /// 设置服务器下发的 cookie（Set-Cookie 头或登录回复的 cookie 字段）
    /// </summary>
    public static void SetCookie(string cookie)
    {
        if (CommonUtils.IsEmpty(cookie))
        {
            return;
        }
        // Splits on both ';' and ','. The attribute names below are dropped, as are parts with no
        // '=' or starting with it. For example "sid=ab%3D; path=/" keeps only sid, unescaped here
        // to "ab=" and escaped back by SetCookieVal.
        foreach (string part in cookie.Split(';', ','))
        {
            int eq = part.IndexOf('=');
            if (eq <= 0)
            {
                continue;
            }
            string key = part.Substring(0, eq).Trim();
            switch (key.ToLowerInvariant())
            {
                case "path":
                case "domain":
                case "expires":
                case "max-age":
                case "samesite":
                    continue;
            }
            SetCookieVal(key, Uri.UnescapeDataString(part.Substring(eq + 1).Trim()));
        }
        hasWWWCookie = true;
    }

    public static void SetCookieVal(string key, string val)
    {
        // Values are stored escaped, so GetCookie can join them as they are. An existing key
        // (case-sensitive) keeps its place and gets the new value; a new key goes to the end.
        val = Uri.EscapeDataString(val ?? string.Empty);
        for (int i = 0; i < cookies.Count; i++)
        {
            if (cookies[i].Key == key)
            {
                cookies[i] = new KeyValuePair<string, string>(key, val);
                return;
            }
        }
        cookies.Add(new KeyValuePair<string, string>(key, val));
    }

    public static string GetCookie()
    {
        StringBuilder sb = new StringBuilder();
        foreach (KeyValuePair<string, string> kv in cookies)
        {
            if (sb.Length > 0)
            {
                sb.Append("; ");
            }
            // For example, keys a and b give "a=1; b=2".
            sb.Append(kv.Key).Append('=').Append(kv.Value);
        }
        return sb.ToString();
    }

    /// <summary>
    /// 是否收到过服务器下发的 cookie
    /// </summary>
    public static bool HasWWWCookie()
    {
        return hasWWWCookie;
    }
    #endregion

    #region 请求
    /// <summary>
    /// POST 请求，完成或超时后回调
    /// </summary>
    public static void PostDataThread(string url, JSONObject json, ResponseExecute callback)
    {
        // The body is the same query string a GET would append, encoded as UTF-8.
        byte[] body = Encoding.UTF8.GetBytes(GetQuery(json));
        // With a proxy set, the request skips WWW and runs on a worker task.
        if (Proxy != null)
        {
            StartDirect(url, body, json, callback);
            return;
        }
        Hashtable headers = new Hashtable();
        headers["Content-Type"] = "application/x-www-form-urlencoded";
        AddWWW(new WWW(url, body, AddCookieHeader(headers)), json, callback);
    }

    /// <summary>
    /// GET 请求（url 已带参数，见 GetGETUrl）
    /// </summary>
    public static void GetDataThread(string url, JSONObject json, ResponseExecute callback)
    {
        if (Proxy != null)
        {
            StartDirect(url, null, json, callback);
            return;
        }
        AddWWW(new WWW(url, null, AddCookieHeader(new Hashtable())), json, callback);
    }

    /// <summary>
    /// 请求字段接在 url 后
    /// </summary>
    public static string GetGETUrl(string url, JSONObject json)
    {
        string query = GetQuery(json);
        if (query.Length == 0)
        {
            return url;
        }
        // For example "x.php" with fields m=a and v=1 gives "x.php?m=a&v=1"; a url that already
        // has "?" gets "&" instead.
        return url + (url.Contains("?") ? "&" : "?") + query;
    }

    private static string GetQuery(JSONObject json)
    {
        StringBuilder sb = new StringBuilder();
        // Keys and values go through Uri.EscapeDataString in the order they were added, so a space
        // becomes "%20".
        foreach (KeyValuePair<string, string> kv in json.SendFields)
        {
            if (sb.Length > 0)
            {
                sb.Append('&');
            }
            sb.Append(Uri.EscapeDataString(kv.Key)).Append('=').Append(Uri.EscapeDataString(kv.Value));
        }
        return sb.ToString();
    }

    private static Hashtable AddCookieHeader(Hashtable headers)
    {
        // The header is left out entirely when no cookie is stored.
        if (cookies.Count > 0)
        {
            headers["Cookie"] = GetCookie();
        }
        return headers;
    }

    private static void AddWWW(WWW www, JSONObject json, ResponseExecute callback)
    {
        WWWRequest req = new WWWRequest();
        req.www = www;
        req.data = new ResponseData();
        req.data.www = www;
        req.data.sendJson = json;
        req.callback = callback;
        // The timeout is counted from here by CheckTimeOut, not by WWW itself.
        req.startTime = DateTime.Now;
        req.timeout = TimeoutTime;
        wwwRequests.Add(req);
    }

    // 直连：在线程中请求，结果交给主线程
    private static void StartDirect(string url, byte[] body, JSONObject json, ResponseExecute callback)
    {
        ResponseData data = new ResponseData();
        data.sendJson = json;
        // Proxy, timeout and the cookie string are read on the calling thread, so the task never
        // reads the shared static state.
        IWebProxy proxy = Proxy;
        int timeout = TimeoutTime;
        string cookie = GetCookie();
        Task.Run(() =>
        {
            try
            {
                using (HttpClientHandler handler = new HttpClientHandler())
                {
                    handler.Proxy = proxy;
                    handler.UseProxy = proxy != null;
                    // Cookie handling by the handler is off; the Cookie header set below carries
                    // the stored cookies.
                    handler.UseCookies = false;
                    using (HttpClient client = new HttpClient(handler))
                    {
                        client.Timeout = TimeSpan.FromMilliseconds(timeout);
                        HttpRequestMessage msg = new HttpRequestMessage(body == null ? HttpMethod.Get : HttpMethod.Post, url);
                        if (body != null)
                        {
                            msg.Content = new ByteArrayContent(body);
                            msg.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
                        }
                        if (cookie.Length > 0)
                        {
                            msg.Headers.TryAddWithoutValidation("Cookie", cookie);
                        }
                        // Result blocks the worker task, not the main thread, until the reply
                        // arrives or the client timeout ends it.
                        using (HttpResponseMessage res = client.SendAsync(msg).Result)
                        {
                            data.status = res.StatusCode;
                            data.resp = res.Content.ReadAsStringAsync().Result;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Any exception, timeout or not, is reported as status RequestTimeout with the
                // innermost exception's message in respError. A reply with an error status is not
                // an exception and arrives with its own status.
                data.status = HttpStatusCode.RequestTimeout;
                data.respError = e.GetBaseException().Message;
            }
            // The callback is queued for the main thread rather than called here.
            Done(() => callback(data));
        });
    }

    private static void Done(Action action)
    {
        lock (doneQueue)
        {
            doneQueue.Enqueue(action);
        }
    }

    /// <summary>
    /// 每帧调用：完成的 WWW 请求回调，超时的带 respError 回调，线程完成的回调
    /// </summary>
    public static void CheckTimeOut()
    {
        DateTime now = DateTime.Now;
        for (int i = 0; i < wwwRequests.Count; i++)
        {
            WWWRequest req = wwwRequests[i];
            // A request is kept while its WWW is unfinished and younger than its timeout. With the
            // 30000 ms default, one started at time t is dropped at the first check 30 s or more
            // after t.
            if (!req.www.isDone && now.Subtract(req.startTime).TotalMilliseconds < req.timeout)
            {
                continue;
            }
            // i-- keeps the index on the element that moved into this slot.
            wwwRequests.RemoveAt(i--);
            if (!req.www.isDone)
            {
                // A finished WWW leaves respError unset.
                req.data.respError = "timeout";
            }
            if (req.callback != null)
            {
                req.callback(req.data);
            }
        }

        while (true)
        {
            Action action;
            lock (doneQueue)
            {
                if (doneQueue.Count == 0)
                {
                    break;
                }
                action = doneQueue.Dequeue();
            }
            // Called outside the lock, so a callback can queue more work without deadlocking, and
            // that work still runs in this same loop.
            action();
        }
    }
    #endregion

    #region 文件
    /// <summary>
    /// 下载文件到 savePath，失败时 data.error 有值，完成后回调
    /// </summary>
    public static void DownloadFileThread(string url, string savePath, DownCallBack callback, DownLoadData data)
    {
        int timeout = TimeoutTime;
        IWebProxy proxy = Proxy;
        Task.Run(() =>
        {
            try
            {
                using (HttpClientHandler handler = new HttpClientHandler())
                {
                    handler.Proxy = proxy;
                    handler.UseProxy = proxy != null;
                    using (HttpClient client = new HttpClient(handler))
                    {
                        client.Timeout = TimeSpan.FromMilliseconds(timeout);
                        // The whole file is fetched into memory first; the folder and file are
                        // written only after the download succeeds.
                        byte[] bytes = client.GetByteArrayAsync(url).Result;
                        string dir = Path.GetDirectoryName(savePath);
                        if (!string.IsNullOrEmpty(dir))
                        {
                            Directory.CreateDirectory(dir);
                        }
                        File.WriteAllBytes(savePath, bytes);
                    }
                }
            }
            catch (Exception e)
            {
                data.error = e.GetBaseException().Message;
            }
            if (callback != null)
            {
                // With no callback, a failure only sets data.error.
                Done(() => callback(data));
            }
        });
    }

    /// <summary>
    /// 以 multipart/form-data 上传文件（字段 fieldName）和请求字段，回复按普通请求处理
    /// </summary>
    public static void UploadFileThread(string url, string fieldName, string filePath, string mimeType, JSONObject json)
    {
        int timeout = TimeoutTime;
        string cookie = GetCookie();
        IWebProxy proxy = Proxy;
        Task.Run(() =>
        {
            string text = null;
            try
            {
                using (HttpClientHandler handler = new HttpClientHandler { Proxy = proxy, UseProxy = proxy != null })
                using (HttpClient client = new HttpClient(handler))
                using (MultipartFormDataContent form = new MultipartFormDataContent())
                {
                    client.Timeout = TimeSpan.FromMilliseconds(timeout);
                    foreach (KeyValuePair<string, string> kv in json.SendFields)
                    {
                        // Request fields become text parts ahead of the file part.
                        form.Add(new StringContent(kv.Value), kv.Key);
                    }
                    ByteArrayContent file = new ByteArrayContent(File.ReadAllBytes(filePath));
                    file.Headers.TryAddWithoutValidation("Content-Type", mimeType);
                    form.Add(file, fieldName, Path.GetFileName(filePath));
                    HttpRequestMessage msg = new HttpRequestMessage(HttpMethod.Post, url);
                    msg.Content = form;
                    if (cookie.Length > 0)
                    {
                        msg.Headers.TryAddWithoutValidation("Cookie", cookie);
                    }
                    using (HttpResponseMessage res = client.SendAsync(msg).Result)
                    {
                        text = res.Content.ReadAsStringAsync().Result;
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogWarning("[HTTPBase.UploadFileThread] " + filePath + " : " + e.GetBaseException().Message);
                // On failure only a warning is logged, and no reply is parsed.
                return;
            }
            // The reply text is handed to HTTPClientManager.ParseResp on the main thread.
            Done(() => HTTPClientManager.i.ParseResp(text, json, true));
        });
    }
    #endregion

    public static void LogoutGC()
    {
        // Pending WWW requests and queued callbacks are dropped without being called.
        wwwRequests.Clear();
        lock (doneQueue)
        {
            doneQueue.Clear();
        }
        cookies.Clear();
        hasWWWCookie = false;
        Proxy = null;
    }
}
