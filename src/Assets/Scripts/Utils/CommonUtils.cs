/*
 * Static helpers that turn loosely typed Hashtable values into typed ones, plus string, Base64,
 * DES, number, random and date helpers. GetVal, ParseInt and ParseFloat share ConvertVal, so text,
 * numbers, booleans, enums, dates and JSON text all follow one set of rules. A failed conversion
 * becomes null and then shows up as the type's default or 0. The shared Random is locked around
 * each use.
 */
using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// 通用工具：取值转换、字符串、日期、随机数、编码
/// </summary>
public static class CommonUtils {
	/// <summary>
	/// System.Random isn't thread-safe, so GetRandom and GetRandomInt lock on this instance.
	/// </summary>
	private static readonly System.Random random = new System.Random();
	// 本地缓存文件的 DES 密钥
	private static readonly byte[] DES_KEY = Encoding.ASCII.GetBytes("d0gC4t#1");
	/// <summary>
	/// DES needs an 8-byte key and IV; a string of another length makes CreateEncryptor throw, and
	/// changing either one leaves existing cached text undecryptable, so DecryptDES returns an
	/// empty string.
	/// </summary>
	private static readonly byte[] DES_IV = Encoding.ASCII.GetBytes("p3tS0c!a");

	#region 取值
	/// <summary>
	/// 从表中取值并转换为 T：数字/布尔/日期/枚举可由文本转换，表与数组可由 JSON 文本转换；无值时为默认值
	/// </summary>
	public static T GetVal<T>(Hashtable table, string key)
	{
		if (table == null || key == null || !table.ContainsKey(key)) {
			return default(T);
		}
		// A missing key and an unconvertible value both give default(T); for example, "abc" read
		// as int gives 0.
		object val = ConvertVal(table[key], typeof(T));
		return val == null ? default(T) : (T)val;
	}

	private static object ConvertVal(object val, Type type)
	{
		if (val == null || type.IsInstanceOfType(val)) {
			return val;
		}
		string s = val as string;
		if (type == typeof(string)) {
			if (val is bool) {
				// Booleans become "1" or "0", which ParseBool reads back as true or false.
				return (bool)val ? "1" : "0";
			}
			return (val is IDictionary || val is IList) ? JSONObject.ToString(val) : Convert.ToString(val, CultureInfo.InvariantCulture);
		}
		if (type == typeof(Hashtable) || type == typeof(ArrayList)) {
			// Only string values are decoded, and a decoded result of the wrong collection type
			// gives null.
			object decoded = s == null ? null : JSONObject.Decode(s);
			return type.IsInstanceOfType(decoded) ? decoded : null;
		}
		if (type == typeof(bool)) {
			// Text goes through ParseBool; numbers are true when they are non-zero, so 2.5 is true
			// and 0 is false.
			return s != null ? ParseBool(s) : (val is IConvertible && Convert.ToDouble(val, CultureInfo.InvariantCulture) != 0);
		}
		if (type == typeof(DateTime)) {
			return DateParse(Convert.ToString(val, CultureInfo.InvariantCulture));
		}
		if (type.IsEnum) {
			// Non-numeric text is matched to a member name, ignoring case, and an unknown name
			// gives null. Numeric text goes through ParseInt, so "2.7" maps to member 2.
			if (s != null && !IsNumeric(s)) {
				try {
					return Enum.Parse(type, s, true);
				} catch (ArgumentException) {
					return null;
				}
			}
			return Enum.ToObject(type, s != null ? ParseInt(s) : Convert.ToInt64(val, CultureInfo.InvariantCulture));
		}
		if (val is IConvertible && typeof(IConvertible).IsAssignableFrom(type)) {
			try {
				if (type == typeof(char)) {
					return Convert.ChangeType(val, type, CultureInfo.InvariantCulture);
				}
				double d;
				if (s == null) {
					d = Convert.ToDouble(val, CultureInfo.InvariantCulture);
				} else if (!double.TryParse(s.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d)) {
					return null;
				}
				if (type == typeof(float) || type == typeof(double) || type == typeof(decimal)) {
					return Convert.ChangeType(d, type, CultureInfo.InvariantCulture);
				}
				// Integer targets are truncated toward zero: "3.9" gives 3 and "-3.9" gives -3.
				// Values out of range throw inside ChangeType and come back as null.
				return Convert.ChangeType(Math.Truncate(d), type, CultureInfo.InvariantCulture);
			} catch (Exception) {
				return null;
			}
		}
		return null;
	}
	#endregion

	#region 字符串
	public static bool IsEmpty(this string str)
	{
		return string.IsNullOrEmpty(str);
	}

	public static bool EqualsIgnoreCase(string a, string b)
	{
		return string.Equals(a, b, StringComparison.OrdinalIgnoreCase);
	}

	/// <summary>
	/// 是否是数字
	/// </summary>
	public static bool IsNumeric(string str)
	{
		double d;
		return !IsEmpty(str) && double.TryParse(str.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d);
	}

	/// <summary>
	/// 字符串中是否含有非数字字符（空串也算）
	/// </summary>
	public static bool StrContainChar(this string str)
	{
		if (IsEmpty(str)) {
			return true;
		}
		foreach (char c in str) {
			if (c < '0' || c > '9') {
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// 去掉输入法带入的 8198 号字符（六分之一全角空格）
	/// </summary>
	public static string Replace8198(string str)
	{
		return str == null ? null : str.Replace(((char)8198).ToString(), string.Empty);
	}

	public static string GenUUID()
	{
		return Guid.NewGuid().ToString("N");
	}

	public static string ToString(int val, int toBase)
	{
		return Convert.ToString(val, toBase);
	}

	public static string URLDecode(string str)
	{
		return str == null ? null : WebUtility.UrlDecode(str);
	}

	public static string Base64Encode(string str)
	{
		return Convert.ToBase64String(Encoding.UTF8.GetBytes(str ?? string.Empty));
	}

	/// <summary>
	/// Base64 解码，不是 Base64 时原样返回
	/// </summary>
	public static string Base64Decode(object val)
	{
		string str = val as string;
		if (str == null) {
			return val == null ? string.Empty : val.ToString();
		}
		try {
			return Encoding.UTF8.GetString(Convert.FromBase64String(str));
		} catch (FormatException) {
			// Text that isn't valid Base64 comes back unchanged, so plain text passes through.
			return str;
		}
	}

	public static string EncryptDES(string str)
	{
		using (DES des = DES.Create())
		using (MemoryStream ms = new MemoryStream()) {
			// Disposing the CryptoStream before ms.ToArray flushes the final padded block into ms.
			using (CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(DES_KEY, DES_IV), CryptoStreamMode.Write)) {
				byte[] data = Encoding.UTF8.GetBytes(str ?? string.Empty);
				cs.Write(data, 0, data.Length);
			}
			return Convert.ToBase64String(ms.ToArray());
		}
	}

	/// <summary>
	/// DES 解密，内容不对时返回空串
	/// </summary>
	public static string DecryptDES(string str)
	{
		try {
			using (DES des = DES.Create())
			using (MemoryStream ms = new MemoryStream()) {
				using (CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(DES_KEY, DES_IV), CryptoStreamMode.Write)) {
					// Null input, bad Base64 or a padding error all throw inside the try and give
					// the empty string.
					byte[] data = Convert.FromBase64String(str);
					cs.Write(data, 0, data.Length);
				}
				return Encoding.UTF8.GetString(ms.ToArray());
			}
		} catch (Exception) {
			return string.Empty;
		}
	}
	#endregion

	#region 数值
	/// <summary>
	/// 转为整数，小数取整，不是数字时为 0
	/// </summary>
	public static int ParseInt(string str)
	{
		// "12.9" gives 12 and "1e3" gives 1000; non-numbers and out-of-range values give 0.
		object v = IsEmpty(str) ? null : ConvertVal(str, typeof(int));
		return v == null ? 0 : (int)v;
	}

	/// <summary>
	/// 16进制转整数（可带 0x），不是数字时为 0
	/// </summary>
	public static int ParseInt16(string str)
	{
		if (IsEmpty(str)) {
			return 0;
		}
		str = str.Trim();
		// HexNumber parsing rejects a 0x prefix, so it is stripped first: "0xFF" gives 255. Values
		// above 7FFFFFFF wrap to negative numbers, so "FFFFFFFF" gives -1.
		if (str.StartsWith("0x", StringComparison.OrdinalIgnoreCase)) {
			str = str.Substring(2);
		}
		int v;
		return int.TryParse(str, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v) ? v : 0;
	}

	public static float ParseFloat(string str)
	{
		object v = IsEmpty(str) ? null : ConvertVal(str, typeof(float));
		return v == null ? 0f : (float)v;
	}

	/// <summary>
	/// "1"、"true" 为真
	/// </summary>
	public static bool ParseBool(string str)
	{
		if (IsEmpty(str)) {
			return false;
		}
		str = str.Trim();
		return str == "1" || EqualsIgnoreCase(str, "true");
	}

	/// <summary>
	/// 相减，不小于 0
	/// </summary>
	public static int SubMin0(int val, int sub)
	{
		return Math.Max(0, val - sub);
	}

	/// <summary>
	/// 随机数：从 min 开始、范围为 range
	/// </summary>
	public static float GetRandom(float min, float range)
	{
		lock (random) {
			return min + (float)random.NextDouble() * range;
		}
	}

	/// <summary>
	/// [0, max) 的随机整数
	/// </summary>
	public static int GetRandomInt(int max)
	{
		return GetRandomInt(0, max);
	}

	/// <summary>
	/// [min, max) 的随机整数
	/// </summary>
	public static int GetRandomInt(int min, int max)
	{
		if (max <= min) {
			// An empty range returns min, and so does a reversed one, where Random.Next would
			// throw.
			return min;
		}
		lock (random) {
			return random.Next(min, max);
		}
	}
	#endregion

	#region 日期
	private static readonly string[] DATE_FORMATS = { "yyyy-MM-dd HH:mm:ss", "yyyy-MM-dd H:mm:ss", "yyyy-MM-dd HH:mm", "yyyy-MM-dd", "yyyy/MM/dd HH:mm:ss", "yyyy/MM/dd" };

	/// <summary>
	/// 解析日期，格式不对时为 DateTime.MinValue
	/// </summary>
	public static DateTime DateParse(string str)
	{
		DateTime dt;
		if (IsEmpty(str)) {
			return DateTime.MinValue;
		}
		str = str.Trim();
		// The exact formats are tried first, then a general invariant-culture parse; input both
		// reject gives MinValue.
		if (DateTime.TryParseExact(str, DATE_FORMATS, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt)
			|| DateTime.TryParse(str, CultureInfo.InvariantCulture, DateTimeStyles.None, out dt)) {
			return dt;
		}
		return DateTime.MinValue;
	}

	public static string GetFormatDate(DateTime dt, string format)
	{
		return dt.ToString(format, CultureInfo.InvariantCulture);
	}

	public static bool IsSameDay(DateTime a, DateTime b)
	{
		return a.Date == b.Date;
	}
	#endregion
}
