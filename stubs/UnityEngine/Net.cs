// Part of a stand-in of the Unity 3.5 engine: WWW (real HTTP through HttpClient, file:// from disk), WWWForm, Network.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient(new HttpClientHandler { UseCookies = false });
		sealed class Reply { internal byte[] body; internal Dictionary<string, string> headers; internal string error; }

		readonly Task<Reply> task;
		bool done;
		byte[] body = new byte[0];
		string err;
		Dictionary<string, string> headers = new Dictionary<string, string>();
		AssetBundle bundle;

		public string url { get; }
		public WWW(string url) : this(url, null, null) { }
		public WWW(string url, WWWForm form) : this(url, form.data, form.headers) { }
		public WWW(string url, byte[] postData) : this(url, postData, null) { }
		/// <summary>GET, or POST of the bytes given (form-url-encoded unless the headers say otherwise).</summary>
		public WWW(string url, byte[] postData, Hashtable headers)
		{
			this.url = url;
			if (url.StartsWith("file:", StringComparison.OrdinalIgnoreCase))
			{
				string path = url.StartsWith("file://", StringComparison.OrdinalIgnoreCase) ? Uri.UnescapeDataString(url.Substring(7)) : url.Substring(5);
				try { body = File.ReadAllBytes(path); }
				catch (Exception) { err = "Couldn't open file " + path; }
				done = true;
				return;
			}
			var req = new HttpRequestMessage(postData != null ? HttpMethod.Post : HttpMethod.Get, url);
			if (postData != null)
			{
				req.Content = new ByteArrayContent(postData);
				req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
			}
			if (headers != null)
				foreach (DictionaryEntry h in headers)
				{
					string k = h.Key.ToString(), v = Convert.ToString(h.Value);
					if (req.Headers.TryAddWithoutValidation(k, v) || req.Content == null) continue;
					req.Content.Headers.Remove(k);
					req.Content.Headers.TryAddWithoutValidation(k, v);
				}
			task = Send(req);
			lock (inFlight) inFlight.Add(task);
		}
		static readonly List<Task> inFlight = new List<Task>();
		/// <summary>Waits for the replies in flight, at most the time given (a frame's, as a device's frame lasts while they come).</summary>
		internal static void AwaitReplies(float seconds)
		{
			Task[] due;
			lock (inFlight) { inFlight.RemoveAll(t => t.IsCompleted); due = inFlight.ToArray(); }
			if (due.Length > 0) Task.WaitAll(due, TimeSpan.FromSeconds(seconds));
		}
		static async Task<Reply> Send(HttpRequestMessage req)
		{
			try
			{
				using (var resp = await client.SendAsync(req).ConfigureAwait(false))
				{
					var r = new Reply { body = await resp.Content.ReadAsByteArrayAsync().ConfigureAwait(false), headers = new Dictionary<string, string>() };
					r.headers["STATUS"] = "HTTP/" + resp.Version + " " + (int)resp.StatusCode + " " + resp.ReasonPhrase;
					foreach (var h in resp.Headers) r.headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					foreach (var h in resp.Content.Headers) r.headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
					if (!resp.IsSuccessStatusCode) r.error = (int)resp.StatusCode + " " + resp.ReasonPhrase;
					return r;
				}
			}
			catch (Exception e) { return new Reply { error = (e.InnerException ?? e).Message }; }
		}

		/// <summary>True once the response has arrived; the result is taken over on the calling (frame) thread.</summary>
		public bool isDone
		{
			get
			{
				if (!done && task != null && task.IsCompleted)
				{
					Reply r = task.Result;
					body = r.body ?? new byte[0]; err = r.error; headers = r.headers ?? headers;
					done = true;
				}
				return done;
			}
		}
		/// <summary>
		/// Only 0 or 1 in this stub, unlike Unity, which reports the fraction downloaded so far.
		/// </summary>
		public float progress => isDone ? 1f : 0f;
		public string error => isDone ? err : null;
		public byte[] bytes => isDone ? body : new byte[0];
		public string text => isDone ? TextAsset.Decode(body) : "";
		public Dictionary<string, string> responseHeaders => isDone ? headers : new Dictionary<string, string>();
		/// <summary>A blank texture (of the image's size when the bytes are a PNG).</summary>
		public Texture2D texture { get { var t = new Texture2D(2, 2); t.LoadImage(bytes); return t; } }
		public AudioClip audioClip => GetAudioClip(true);
		/// <summary>
		/// The returned clip is empty and named after the URL; the downloaded bytes and threeD are
		/// ignored, unlike Unity, which decodes the audio.
		/// </summary>
		public AudioClip GetAudioClip(bool threeD) => new AudioClip { objName = Path.GetFileNameWithoutExtension(url) };
		public AudioClip GetAudioClip(bool threeD, bool stream) => GetAudioClip(threeD);
		public AssetBundle assetBundle
		{
			get
			{
				if (bundle == null && isDone && err == null)
					bundle = new AssetBundle { mainAsset = GameObject.Placeholder(Path.GetFileNameWithoutExtension(url.Split('?')[0]), null) };
				return bundle;
			}
		}
		/// <summary>
		/// Does nothing in this stub, unlike Unity, which aborts a download in progress and frees
		/// its data.
		/// </summary>
		public void Dispose() { }
		public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
	}

	public sealed class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
		public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
		public Hashtable headers => new Hashtable { { "Content-Type", "application/x-www-form-urlencoded" } };
		public byte[] data
		{
			get
			{
				var sb = new StringBuilder();
				foreach (var f in fields)
					sb.Append(sb.Length > 0 ? "&" : "").Append(WWW.EscapeURL(f.Key)).Append('=').Append(WWW.EscapeURL(f.Value));
				return Encoding.UTF8.GetBytes(sb.ToString());
			}
		}
	}

	public enum NetworkConnectionError { NoError = 0 }
	public static class Network
	{
		/// <summary>No peer-to-peer networking here: nothing is connected.</summary>
		public static NetworkConnectionError Connect(string IP, int remotePort) => NetworkConnectionError.NoError;
	}
}

namespace UnityEngine.SocialPlatforms
{
	public enum TimeScope { Today, Week, AllTime }
}
