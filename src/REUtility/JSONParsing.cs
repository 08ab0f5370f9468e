/*
 * Each overload writes the escaped key and a colon, then the value; no commas or braces are added,
 * so the caller places separators. A null string, NaN or infinity is written as null.
 */
using System.Globalization;
using System.Text;

namespace REUtility
{
	/// <summary>
	/// Appends "key":value pairs to a JSON text being built. Numbers are written in the invariant
	/// culture, so a decimal point is always a dot.
	/// </summary>
	public static class JSONParsing
	{
		public static void AppendKeyValueJSONPair(string key, string value, StringBuilder json)
		{
			AppendKey(key, json);
			if (value == null)
			{
				json.Append("null");
			}
			else
			{
				AppendString(value, json);
			}
		}

		public static void AppendKeyValueJSONPair(string key, float value, StringBuilder json)
		{
			AppendKey(key, json);
			// JSON has no NaN or infinity.
			if (float.IsNaN(value) || float.IsInfinity(value))
			{
				json.Append("null");
			}
			else
			{
				// The round-trip format keeps enough digits that the text parses back to the same
				// float.
				json.Append(value.ToString("R", CultureInfo.InvariantCulture));
			}
		}

		public static void AppendKeyValueJSONPair(string key, int value, StringBuilder json)
		{
			AppendKey(key, json);
			json.Append(value.ToString(CultureInfo.InvariantCulture));
		}

		private static void AppendKey(string key, StringBuilder json)
		{
			AppendString(key, json);
			json.Append(':');
		}

		private static void AppendString(string s, StringBuilder json)
		{
			json.Append('"');
			foreach (char c in s)
			{
				switch (c)
				{
				case '"': json.Append("\\\""); break;
				case '\\': json.Append("\\\\"); break;
				case '\n': json.Append("\\n"); break;
				case '\r': json.Append("\\r"); break;
				case '\t': json.Append("\\t"); break;
				case '\b': json.Append("\\b"); break;
				case '\f': json.Append("\\f"); break;
				default:
					if (c < ' ')
					{
						json.Append("\\u").Append(((int)c).ToString("x4"));
					}
					else
					{
						// Characters from space up, non-ASCII included, are copied unescaped.
						json.Append(c);
					}
					break;
				}
			}
			json.Append('"');
		}
	}
}
