// Replacement for UniRate's MiniJSON: Deserialize to Dictionary<string,object> / List<object> / string / long /
// double / bool / null over System.Text.Json, and Serialize of those same shapes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace UniRateMiniJSON
{
	public static class Json
	{
		static readonly JsonSerializerOptions opts = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };

		public static object Deserialize(string json)
		{
			if (json == null) return null;
			try { using var doc = JsonDocument.Parse(json); return Convert(doc.RootElement); }
			catch (JsonException) { return null; }
		}

		static object Convert(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					var d = new Dictionary<string, object>();
					foreach (var p in e.EnumerateObject()) d[p.Name] = Convert(p.Value);
					return d;
				case JsonValueKind.Array:
					var l = new List<object>();
					foreach (var x in e.EnumerateArray()) l.Add(Convert(x));
					return l;
				case JsonValueKind.String: return e.GetString();
				case JsonValueKind.Number: return e.TryGetInt64(out var n) ? n : (object)e.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}

		public static string Serialize(object obj) { var sb = new StringBuilder(); Write(obj, sb); return sb.ToString(); }

		static void Write(object o, StringBuilder sb)
		{
			switch (o)
			{
				case null: sb.Append("null"); break;
				case string s: sb.Append(JsonSerializer.Serialize(s, opts)); break;
				case char c: sb.Append(JsonSerializer.Serialize(c.ToString(), opts)); break;
				case bool b: sb.Append(b ? "true" : "false"); break;
				case IDictionary d:
					sb.Append('{');
					bool first = true;
					foreach (DictionaryEntry kv in d) { if (!first) sb.Append(','); first = false; Write(kv.Key.ToString(), sb); sb.Append(':'); Write(kv.Value, sb); }
					sb.Append('}');
					break;
				case IList l:
					sb.Append('[');
					for (int i = 0; i < l.Count; i++) { if (i > 0) sb.Append(','); Write(l[i], sb); }
					sb.Append(']');
					break;
				case float f: sb.Append(f.ToString("R", CultureInfo.InvariantCulture)); break;
				case double f: sb.Append(f.ToString("R", CultureInfo.InvariantCulture)); break;
				case decimal m: sb.Append(m.ToString(CultureInfo.InvariantCulture)); break;
				case IConvertible n when n.GetTypeCode() >= TypeCode.SByte && n.GetTypeCode() <= TypeCode.UInt64: sb.Append(n.ToString(CultureInfo.InvariantCulture)); break;
				default: Write(o.ToString(), sb); break;
			}
		}
	}
}
