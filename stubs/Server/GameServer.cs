// Stand-in of the game's server: a plain HTTP server on 127.0.0.1. It answers the client's commands (form-encoded
// POSTs of m, cmd and the command's fields) from a small in-memory state, and serves the root XML and the downloads
// from the game's data folder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Server
{
	public sealed partial class GameServer : IDisposable
	{
		readonly Dictionary<string, Action<Req>> commands = new Dictionary<string, Action<Req>>();
		HttpListener listener;
		DataFiles data;

		public GameServer(int port)
		{
			Port = port;
			State = new ServerState();
			AddBoot(); AddHouse(); AddPark(); AddShop(); AddMarket(); AddBattle(); AddFamily(); AddTasks();
		}

		/// <summary>The port; with 0 given, a free one picked by Start.</summary>
		public int Port { get; private set; }
		public string Url => "http://127.0.0.1:" + Port + "/";
		/// <summary>Everything the server holds: players, dogs, bags, money, friends, families, lots...</summary>
		public ServerState State { get; }
		/// <summary>The fields of every command received, in order (a copy).</summary>
		public List<Dictionary<string, string>> Received
		{
			get { lock (State) return new List<Dictionary<string, string>>(received); }
		}
		readonly List<Dictionary<string, string>> received = new List<Dictionary<string, string>>();
		/// <summary>The game's data folder (src/Assets/Resources): files served, versions, prices and items read from it.</summary>
		public string DataFolder
		{
			get { return Data.Folder; }
			set { data = new DataFiles(value); }
		}
		internal DataFiles Data => data ?? (data = new DataFiles(DataFiles.FindFolder()));

		public void Start()
		{
			if (Port == 0)
			{
				var probe = new TcpListener(IPAddress.Loopback, 0);
				probe.Start();
				Port = ((IPEndPoint)probe.LocalEndpoint).Port;
				probe.Stop();
			}
			listener = new HttpListener();
			listener.Prefixes.Add(Url);
			listener.Start();
			Task.Run(Loop);
		}

		public void Dispose()
		{
			var l = listener;
			listener = null;
			if (l != null && l.IsListening) l.Close();
		}

		async Task Loop()
		{
			while (listener != null)
			{
				HttpListenerContext ctx;
				try { ctx = await listener.GetContextAsync().ConfigureAwait(false); }
				catch (Exception) { return; }
				_ = Task.Run(() => Serve(ctx));
			}
		}

		void Serve(HttpListenerContext ctx)
		{
			var rq = ctx.Request;
			var rs = ctx.Response;
			byte[] body;
			try
			{
				if (rq.HttpMethod == "POST")
				{
					var raw = new MemoryStream();
					rq.InputStream.CopyTo(raw);
					var form = ParseForm(rq.Url.Query.TrimStart('?'));
					byte[] file = null;
					string type = rq.ContentType ?? "";
					if (type.StartsWith("multipart/form-data")) file = ParseMultipart(raw.ToArray(), type.Substring(type.IndexOf("boundary=") + 9).Trim('"'), form);
					else foreach (var kv in ParseForm(Encoding.UTF8.GetString(raw.ToArray()))) form[kv.Key] = kv.Value;
					body = Encoding.UTF8.GetBytes(Answer(form, CookieOf(rq.Headers["Cookie"], "sid"), file));
					rs.ContentType = "application/json; charset=utf-8";
				}
				else
				{
					string path = Uri.UnescapeDataString(rq.Url.AbsolutePath).TrimStart('/');
					lock (State) State.Files.TryGetValue(Path.GetFileName(path), out body);
					body = body ?? Data.Download(path);
					if (body == null) rs.StatusCode = 404;
					body = body ?? new byte[0];
				}
			}
			catch (Exception e)
			{
				rs.StatusCode = 500;
				body = Encoding.UTF8.GetBytes(e.ToString());
			}
			try
			{
				rs.ContentLength64 = body.Length;
				rs.OutputStream.Write(body, 0, body.Length);
				rs.Close();
			}
			catch (Exception) { }
		}

		/// <summary>Answers one command (its form fields) for the player of this session; the reply as JSON.</summary>
		public string Answer(Dictionary<string, string> form, string session, byte[] file = null)
		{
			lock (State)
			{
				received.Add(form);
				var r = new Req(form, State, Data) { File = file };
				r.U = State.BySession(session);
				Action<Req> h;
				if (!commands.TryGetValue(r.M, out h)) r.Fail("404");
				else if (r.U == null && r.M != "h" && r.M != "l") r.Fail("99");
				else
					try
					{
						if (r.U != null) Carried(r);
						h(r);
					}
					catch (Exception e)
					{
						// a command this stand-in cannot make sense of fails, and says why on the console
						Console.Error.WriteLine("[Server] " + string.Join("&", form) + ": " + e);
						r.Fail("500");
					}
				return Json(r.R);
			}
		}

		void On(string m, Action<Req> h) => commands[m] = h;

		// coins, exp and the like that the client collects and carries on any command
		static void Carried(Req r)
		{
			var u = r.U;
			u.Gm += r.I("agm");
			u.Exp += r.I("uexp");
			u.Level = r.Data.Level(u.Exp);
			var d = u.Dog(r.I("di"));
			if (d == null || r.I("dexp") <= 0) return;
			d.Exp += r.I("dexp");
			d.Level = r.Data.Level(d.Exp);
		}

		/// <summary>Tells a player that the server changed his money where the reply's handler does not read it: a money message
		/// (10009, "your coins and bones changed"; the change as its param) for his news poll, whose reply carries his money
		/// ("md"), read with that message (as with 10057 and 90001).</summary>
		internal static void MoneyNews(Player to, long change) => Post(to, to, 5, "10009", change.ToString());

		static Dictionary<string, string> ParseForm(string s)
		{
			var f = new Dictionary<string, string>();
			foreach (var p in s.Split('&'))
			{
				if (p.Length == 0) continue;
				int eq = p.IndexOf('=');
				string k = eq < 0 ? p : p.Substring(0, eq), v = eq < 0 ? "" : p.Substring(eq + 1);
				f[Uri.UnescapeDataString(k.Replace('+', ' '))] = Uri.UnescapeDataString(v.Replace('+', ' '));
			}
			return f;
		}

		// the text parts go into the form; the file part's bytes are returned
		static byte[] ParseMultipart(byte[] body, string boundary, Dictionary<string, string> form)
		{
			byte[] file = null;
			var text = Encoding.Latin1.GetString(body);
			foreach (var part in text.Split("--" + boundary))
			{
				int head = part.IndexOf("\r\n\r\n");
				if (head < 0) continue;
				string h = part.Substring(0, head), v = part.Substring(head + 4);
				if (v.EndsWith("\r\n")) v = v.Substring(0, v.Length - 2);
				var n = Regex.Match(h, "[; ]name=\"?([^\";\r\n]*)");
				if (!n.Success) continue;
				string name = n.Groups[1].Value;
				if (h.Contains("filename=")) file = Encoding.Latin1.GetBytes(v);
				else form[name] = Encoding.UTF8.GetString(Encoding.Latin1.GetBytes(v));
			}
			return file;
		}

		static string CookieOf(string header, string name)
		{
			foreach (var part in (header ?? "").Split(';'))
			{
				int eq = part.IndexOf('=');
				if (eq > 0 && part.Substring(0, eq).Trim() == name) return Uri.UnescapeDataString(part.Substring(eq + 1).Trim());
			}
			return null;
		}

		#region JSON
		/// <summary>JSON of a reply. Numbers go out as JSON strings: the client casts many fields straight to string and converts the rest.</summary>
		public static string Json(object o)
		{
			var sb = new StringBuilder();
			Write(o, sb);
			return sb.ToString();
		}

		static void Write(object o, StringBuilder sb)
		{
			if (o == null) sb.Append("null");
			else if (o is bool) sb.Append((bool)o ? "true" : "false");
			else if (o is DateTime) Str(Time((DateTime)o), sb);
			else if (o is string || o is IConvertible) Str(Convert.ToString(o, CultureInfo.InvariantCulture), sb);
			else if (o is IDictionary)
			{
				sb.Append('{');
				bool first = true;
				foreach (DictionaryEntry e in (IDictionary)o)
				{
					if (!first) sb.Append(',');
					first = false;
					Str(e.Key.ToString(), sb);
					sb.Append(':');
					Write(e.Value, sb);
				}
				sb.Append('}');
			}
			else if (o is IEnumerable)
			{
				sb.Append('[');
				bool first = true;
				foreach (var x in (IEnumerable)o)
				{
					if (!first) sb.Append(',');
					first = false;
					Write(x, sb);
				}
				sb.Append(']');
			}
			else Str(o.ToString(), sb);
		}

		static void Str(string s, StringBuilder sb)
		{
			sb.Append('"');
			foreach (char c in s)
			{
				if (c == '"' || c == '\\') sb.Append('\\').Append(c);
				else if (c < ' ') sb.Append("\\u").Append(((int)c).ToString("x4"));
				else sb.Append(c);
			}
			sb.Append('"');
		}
		#endregion

		public static string Time(DateTime t) => t.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
		public static string B64(string s) => Convert.ToBase64String(Encoding.UTF8.GetBytes(s ?? ""));
	}

	/// <summary>One command: its fields, the player who sent it, and the reply being made (rm "0" unless it fails).</summary>
	public sealed class Req
	{
		public readonly Dictionary<string, string> F;
		public readonly Dictionary<string, object> R = new Dictionary<string, object> { ["rm"] = "0" };
		public readonly ServerState St;
		public readonly DataFiles Data;
		public Player U;
		/// <summary>The file of an upload, if any.</summary>
		public byte[] File;

		public Req(Dictionary<string, string> f, ServerState st, DataFiles data)
		{
			F = f;
			St = st;
			Data = data;
		}

		public string M => S("m");
		public string Cmd => S("cmd");
		public bool Has(string k) => F.ContainsKey(k);
		public string S(string k)
		{
			string v;
			return F.TryGetValue(k, out v) ? v : "";
		}
		public int I(string k)
		{
			double d;
			return double.TryParse(S(k), NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (int)d : 0;
		}
		/// <summary>A field the client sends base64-encoded, decoded.</summary>
		public string T(string k)
		{
			try { return Encoding.UTF8.GetString(Convert.FromBase64String(S(k))); }
			catch (FormatException) { return S(k); }
		}
		public object this[string k]
		{
			get { object v; return R.TryGetValue(k, out v) ? v : null; }
			set { R[k] = value; }
		}
		public bool Fail(string rm = "1")
		{
			R["rm"] = rm;
			return false;
		}
		/// <summary>Takes money from the player: false (and the reply fails) when short.</summary>
		public bool Pay(long gm, long rmb)
		{
			if (U.Gm < gm || U.Rmb + U.BindRmb < rmb) return Fail("2");
			U.Gm -= gm;
			long b = Math.Min(U.BindRmb, rmb);
			U.BindRmb -= b;
			U.Rmb -= rmb - b;
			return true;
		}
	}
}
