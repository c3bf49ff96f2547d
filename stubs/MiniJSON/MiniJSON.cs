// Stand-in for MiniJSON: JSON text to and from Hashtable, ArrayList, string, double, bool and null.
using System;
using System.Collections;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace MiniJSON
{
	public class MiniJSON
	{
		public static object jsonDecode(string json)
		{
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json))
				{
					return ToObject(doc.RootElement);
				}
			}
			catch (Exception)
			{
				return null;
			}
		}

		private static object ToObject(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object:
					Hashtable table = new Hashtable();
					foreach (JsonProperty property in element.EnumerateObject())
					{
						table[property.Name] = ToObject(property.Value);
					}
					return table;
				case JsonValueKind.Array:
					ArrayList list = new ArrayList();
					foreach (JsonElement item in element.EnumerateArray())
					{
						list.Add(ToObject(item));
					}
					return list;
				case JsonValueKind.String:
					return element.GetString();
				case JsonValueKind.Number:
					return element.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}

		public static string jsonEncode(object json)
		{
			StringBuilder builder = new StringBuilder();
			Encode(json, builder);
			return builder.ToString();
		}

		private static void Encode(object value, StringBuilder builder)
		{
			if (value == null)
			{
				builder.Append("null");
			}
			else if (value is bool)
			{
				builder.Append((bool)value ? "true" : "false");
			}
			else if (value is IDictionary)
			{
				string separator = "";
				builder.Append('{');
				foreach (DictionaryEntry entry in (IDictionary)value)
				{
					builder.Append(separator);
					EncodeString(entry.Key.ToString(), builder);
					builder.Append(':');
					Encode(entry.Value, builder);
					separator = ",";
				}
				builder.Append('}');
			}
			else if (value is IList)
			{
				string separator = "";
				builder.Append('[');
				foreach (object item in (IList)value)
				{
					builder.Append(separator);
					Encode(item, builder);
					separator = ",";
				}
				builder.Append(']');
			}
			else if (value is IFormattable && !(value is Enum))
			{
				builder.Append(((IFormattable)value).ToString(null, CultureInfo.InvariantCulture));
			}
			else
			{
				EncodeString(value.ToString(), builder);
			}
		}

		private static void EncodeString(string text, StringBuilder builder)
		{
			builder.Append('"');
			foreach (char c in text)
			{
				switch (c)
				{
					case '"': builder.Append("\\\""); break;
					case '\\': builder.Append("\\\\"); break;
					case '\n': builder.Append("\\n"); break;
					case '\r': builder.Append("\\r"); break;
					case '\t': builder.Append("\\t"); break;
					default:
						if (c < ' ')
						{
							builder.Append("\\u").Append(((int)c).ToString("x4"));
						}
						else
						{
							builder.Append(c);
						}
						break;
				}
			}
			builder.Append('"');
		}
	}
}
