/*
 * Carries one request and its reply. Add records a field in sendData and its key in sendKeys,
 * while JustAdd writes only to sendData. SendFields and SendDataJosn therefore see only Add keys,
 * but GetSend can read both. ParseRecdJosn fills recdData from the reply text. A small JSON writer
 * and a recursive-descent reader come with it; the reader builds Hashtable, ArrayList, string,
 * bool, null, int, long and double values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

/// <summary>
/// 一次请求与它的回复：Add 的键值发给服务器，JustAdd 的只留在客户端（回调、道具对象等），
/// 服务器回复的 JSON 解析后放在 RecdData 里。
/// </summary>
public class JSONObject
{
    private Hashtable sendData = new Hashtable();       // Add 与 JustAdd 的全部值
    /// <summary>
    /// A List keeps insertion order, and Add checks it so that each key appears once.
    /// </summary>
    private List<string> sendKeys = new List<string>(); // 发给服务器的键（按添加顺序）
    private Hashtable recdData = new Hashtable();

    public Hashtable RecdData
    {
        get { return recdData; }
    }

    public string SendDataJosn
    {
        get
        {
            // Goes through a Hashtable, so key order in the JSON is not that of sendKeys.
            Hashtable t = new Hashtable();
            foreach (string k in sendKeys)
            {
                t[k] = sendData[k];
            }
            return ToString(t);
        }
    }

    public string RecdDataJosn
    {
        get { return ToString(recdData); }
    }

    /// <summary>
    /// 发给服务器的字段
    /// </summary>
    public void Add(object key, object val)
    {
        // Keys are turned into invariant text, so Add(5, x) and GetSend("5") refer to the same
        // field.
        string k = Convert.ToString(key, CultureInfo.InvariantCulture);
        if (!sendKeys.Contains(k))
        {
            sendKeys.Add(k);
        }
        sendData[k] = val;
    }

    /// <summary>
    /// 只在客户端保存的值
    /// </summary>
    public void JustAdd(string key, object val)
    {
        // On a key already passed to Add, this replaces the value that is sent.
        sendData[key] = val;
    }

    public bool SendHasKey(string key)
    {
        return sendData.ContainsKey(key);
    }

    public bool RecdHasKey(string key)
    {
        return recdData.ContainsKey(key);
    }

    public T GetSend<T>(string key)
    {
        return CommonUtils.GetVal<T>(sendData, key);
    }

    public T GetRecd<T>(string key)
    {
        return CommonUtils.GetVal<T>(recdData, key);
    }

    public string GetRecdBase64Decode(string key)
    {
        return CommonUtils.Base64Decode(GetRecd<string>(key));
    }

    /// <summary>
    /// 发送的字段，值转为文本（表和数组转为 JSON）
    /// </summary>
    public List<KeyValuePair<string, string>> SendFields
    {
        get
        {
            List<KeyValuePair<string, string>> list = new List<KeyValuePair<string, string>>();
            foreach (string k in sendKeys)
            {
                object v = sendData[k];
                // Strings pass as they are, null becomes "", tables and lists become JSON, and
                // other values become invariant text, so 1.5 is "1.5" under any locale.
                string s = (v is string || v == null) ? (string)v : (v is IDictionary || v is IList) ? ToString(v) : Convert.ToString(v, CultureInfo.InvariantCulture);
                list.Add(new KeyValuePair<string, string>(k, s ?? string.Empty));
            }
            return list;
        }
    }

    /// <summary>
    /// 把服务器回复解析进本对象，不是 JSON 对象时返回 null
    /// </summary>
    public JSONObject ParseRecdJosn(string text)
    {
        Hashtable t = Decode(text) as Hashtable;
        if (t == null)
        {
            return null;
        }
        // recdData is replaced only on success; on bad text the old data stays and null is
        // returned.
        recdData = t;
        return this;
    }

    public static JSONObject Parse(string text)
    {
        return new JSONObject().ParseRecdJosn(text);
    }

    public override string ToString()
    {
        return SendDataJosn;
    }

    #region JSON 编码
    public static string ToString(object obj)
    {
        if (obj == null)
        {
            // Null gives an empty string, not "null"; nulls nested inside Encode do give "null".
            return string.Empty;
        }
        StringBuilder sb = new StringBuilder();
        Encode(obj, sb);
        return sb.ToString();
    }

    private static void Encode(object obj, StringBuilder sb)
    {
        if (obj == null)
        {
            sb.Append("null");
        }
        else if (obj is string || obj is char)
        {
            // Tested before IEnumerable, which a string also is, so text is not written as an
            // array of characters.
            EncodeString(obj.ToString(), sb);
        }
        else if (obj is bool)
        {
            // Tested before IConvertible, whose text would be "True".
            sb.Append((bool)obj ? "true" : "false");
        }
        else if (obj is Enum)
        {
            // Also before IConvertible, so an enum is written as its number rather than its name.
            sb.Append(Convert.ToInt64(obj));
        }
        else if (obj is IConvertible && !(obj is DateTime))
        {
            // DateTime is left out here and ends in the last branch as quoted ToString text.
            sb.Append(Convert.ToString(obj, CultureInfo.InvariantCulture));
        }
        else if (obj is IDictionary)
        {
            sb.Append('{');
            bool first = true;
            foreach (DictionaryEntry e in (IDictionary)obj)
            {
                if (!first) sb.Append(',');
                first = false;
                EncodeString(Convert.ToString(e.Key, CultureInfo.InvariantCulture), sb);
                sb.Append(':');
                Encode(e.Value, sb);
            }
            sb.Append('}');
        }
        else if (obj is IEnumerable)
        {
            sb.Append('[');
            bool first = true;
            foreach (object o in (IEnumerable)obj)
            {
                if (!first) sb.Append(',');
                first = false;
                Encode(o, sb);
            }
            sb.Append(']');
        }
        else
        {
            EncodeString(obj.ToString(), sb);
        }
    }

    private static void EncodeString(string s, StringBuilder sb)
    {
        sb.Append('"');
        foreach (char c in s)
        {
            switch (c)
            {
                case '"': sb.Append("\\\""); break;
                case '\\': sb.Append("\\\\"); break;
                case '\n': sb.Append("\\n"); break;
                case '\r': sb.Append("\\r"); break;
                case '\t': sb.Append("\\t"); break;
                case '\b': sb.Append("\\b"); break;
                case '\f': sb.Append("\\f"); break;
                default:
                    if (c < ' ')
                    {
                        sb.Append("\\u").Append(((int)c).ToString("x4"));
                    }
                    else
                    {
                        sb.Append(c);
                    }
                    break;
            }
        }
        sb.Append('"');
    }
    #endregion

    #region JSON 解析：对象为 Hashtable，数组为 ArrayList，整数为 int/long，小数为 double
    /// <summary>
    /// 解析 JSON 文本，格式错误时返回 null
    /// </summary>
    public static object Decode(string text)
    {
        // Null or empty text gives null, the same as bad text.
        if (string.IsNullOrEmpty(text))
        {
            return null;
        }
        int pos = 0;
        try
        {
            object val = ParseValue(text, ref pos);
            SkipWhite(text, ref pos);
            // Only whitespace may follow the value, so "{} x" gives null.
            return pos == text.Length ? val : null;
        }
        catch (FormatException)
        {
            // The parsers below report every error by throwing this exception.
            return null;
        }
    }

    private static void SkipWhite(string s, ref int pos)
    {
        while (pos < s.Length && char.IsWhiteSpace(s[pos])) pos++;
    }

    private static object ParseValue(string s, ref int pos)
    {
        SkipWhite(s, ref pos);
        if (pos >= s.Length) throw new FormatException();
        char c = s[pos];
        if (c == '{')
        {
            Hashtable t = new Hashtable();
            pos++;
            SkipWhite(s, ref pos);
            // The empty object is handled before the loop, because the loop needs a key first.
            if (pos < s.Length && s[pos] == '}') { pos++; return t; }
            while (true)
            {
                SkipWhite(s, ref pos);
                if (pos >= s.Length || s[pos] != '"') throw new FormatException();
                string key = ParseString(s, ref pos);
                SkipWhite(s, ref pos);
                if (pos >= s.Length || s[pos] != ':') throw new FormatException();
                pos++;
                // A repeated key keeps its last value.
                t[key] = ParseValue(s, ref pos);
                SkipWhite(s, ref pos);
                if (pos < s.Length && s[pos] == ',') { pos++; continue; }
                if (pos < s.Length && s[pos] == '}') { pos++; return t; }
                // Anything other than ',' or '}' after a value, including the end of the text,
                // fails.
                throw new FormatException();
            }
        }
        if (c == '[')
        {
            ArrayList a = new ArrayList();
            pos++;
            SkipWhite(s, ref pos);
            if (pos < s.Length && s[pos] == ']') { pos++; return a; }
            while (true)
            {
                a.Add(ParseValue(s, ref pos));
                SkipWhite(s, ref pos);
                if (pos < s.Length && s[pos] == ',') { pos++; continue; }
                // "[1,]" fails: after the comma, ParseValue meets ']' and finds no number.
                if (pos < s.Length && s[pos] == ']') { pos++; return a; }
                throw new FormatException();
            }
        }
        if (c == '"')
        {
            return ParseString(s, ref pos);
        }
        // Literals are matched by prefix, so "trueX" reads true and then fails at X in the caller.
        if (string.CompareOrdinal(s, pos, "true", 0, 4) == 0) { pos += 4; return true; }
        if (string.CompareOrdinal(s, pos, "false", 0, 5) == 0) { pos += 5; return false; }
        if (string.CompareOrdinal(s, pos, "null", 0, 4) == 0) { pos += 4; return null; }

        int start = pos;
        while (pos < s.Length && "+-0123456789.eE".IndexOf(s[pos]) >= 0) pos++;
        string num = s.Substring(start, pos - start);
        int i;
        long l;
        double d;
        // The narrowest type comes first: "5" gives int, "3000000000" long, and "1.5" and "1e3"
        // double, since Integer style rejects '.' and exponents.
        if (int.TryParse(num, NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
        if (long.TryParse(num, NumberStyles.Integer, CultureInfo.InvariantCulture, out l)) return l;
        if (double.TryParse(num, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return d;
        throw new FormatException();
    }

    private static string ParseString(string s, ref int pos)
    {
        StringBuilder sb = new StringBuilder();
        // Skips the opening quote.
        pos++;
        while (pos < s.Length)
        {
            char c = s[pos++];
            if (c == '"')
            {
                return sb.ToString();
            }
            if (c != '\\')
            {
                sb.Append(c);
                continue;
            }
            if (pos >= s.Length) break;
            c = s[pos++];
            switch (c)
            {
                case 'n': sb.Append('\n'); break;
                case 'r': sb.Append('\r'); break;
                case 't': sb.Append('\t'); break;
                case 'b': sb.Append('\b'); break;
                case 'f': sb.Append('\f'); break;
                case 'u':
                    if (pos + 4 > s.Length) throw new FormatException();
                    sb.Append((char)int.Parse(s.Substring(pos, 4), NumberStyles.HexNumber));
                    pos += 4;
                    break;
                // Any other escaped character, such as '/', is kept as itself.
                default: sb.Append(c); break;
            }
        }
        // An unterminated string, or a backslash at the end of the text, fails.
        throw new FormatException();
    }
    #endregion
}
