// Stand-in for MiniJSON (the Procurios-based Hashtable/ArrayList variant): writes a value as JSON text.
// Objects are IDictionary (Hashtable), arrays are IList (ArrayList); strings, numbers, bools and null
// are written as themselves, anything else as its string.
using System;
using System.Collections;
using System.Globalization;
using System.Text;

public class MiniJSON
{
	public static string JsonEncode(object json)
	{
		StringBuilder sb = new StringBuilder();
		Write(json, sb);
		return sb.ToString();
	}

	static void Write(object value, StringBuilder sb)
	{
		if (value == null) {
			sb.Append("null");
		} else if (value is string || value is char) {
			WriteString(value.ToString(), sb);
		} else if (value is bool) {
			sb.Append((bool)value ? "true" : "false");
		} else if (value is IDictionary) {
			IDictionary dict = (IDictionary)value;
			sb.Append('{');
			bool first = true;
			foreach (DictionaryEntry e in dict) {
				if (!first) sb.Append(',');
				first = false;
				WriteString(e.Key.ToString(), sb);
				sb.Append(':');
				Write(e.Value, sb);
			}
			sb.Append('}');
		} else if (value is IList) {
			sb.Append('[');
			bool first = true;
			foreach (object o in (IList)value) {
				if (!first) sb.Append(',');
				first = false;
				Write(o, sb);
			}
			sb.Append(']');
		} else if (value is IConvertible && ((IConvertible)value).GetTypeCode() >= TypeCode.SByte && ((IConvertible)value).GetTypeCode() <= TypeCode.Decimal) {
			sb.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
		} else {
			// Any other value is written as its quoted string in this stub, unlike MiniJSON's
			// Procurios-based encoder, which fails on such a value and makes JsonEncode return
			// null.
			WriteString(value.ToString(), sb);
		}
	}

	static void WriteString(string s, StringBuilder sb)
	{
		sb.Append('"');
		foreach (char c in s) {
			switch (c) {
			case '"': sb.Append("\\\""); break;
			case '\\': sb.Append("\\\\"); break;
			case '\b': sb.Append("\\b"); break;
			case '\f': sb.Append("\\f"); break;
			case '\n': sb.Append("\\n"); break;
			case '\r': sb.Append("\\r"); break;
			case '\t': sb.Append("\\t"); break;
			default:
				if (c < ' ' || c > '~') sb.Append("\\u").Append(((int)c).ToString("x4"));
				else sb.Append(c);
				break;
			}
		}
		sb.Append('"');
	}
}
