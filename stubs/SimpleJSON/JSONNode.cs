// Stand-in for SimpleJSON's node: a string or other JSON value; JSONClass is the object node.
using System;
using System.Text.Json;

namespace SimpleJSON
{
	/// <summary>
	/// Keeps text and a quoted flag: strings print JSON-encoded, other values raw; Parse gives an
	/// empty node on any failure.
	/// </summary>
	public class JSONNode
	{
		private string value = "";
		private bool quoted = true;

		public JSONNode()
		{
		}

		public JSONNode(string value, bool quoted = true)
		{
			this.value = value ?? "";
			this.quoted = quoted;
		}

		public virtual string Value
		{
			get { return value; }
			set { this.value = value ?? ""; quoted = true; }
		}

		public virtual JSONNode this[string key]
		{
			get { return new JSONNode(); }
			set { }
		}

		public virtual void Add(string key, JSONNode item)
		{
		}

		public static implicit operator JSONNode(string value)
		{
			return new JSONNode(value);
		}

		public static JSONNode Parse(string json)
		{
			try
			{
				using (JsonDocument doc = JsonDocument.Parse(json))
				{
					return FromElement(doc.RootElement);
				}
			}
			catch (Exception)
			{
				return new JSONNode();
			}
		}

		private static JSONNode FromElement(JsonElement element)
		{
			if (element.ValueKind == JsonValueKind.Object)
			{
				JSONClass node = new JSONClass();
				foreach (JsonProperty property in element.EnumerateObject())
				{
					node.Add(property.Name, FromElement(property.Value));
				}
				return node;
			}
			if (element.ValueKind == JsonValueKind.String)
			{
				return new JSONNode(element.GetString());
			}
			return new JSONNode(element.GetRawText(), false);
		}

		public override string ToString()
		{
			return quoted ? MiniJSON.MiniJSON.jsonEncode(value) : value;
		}
	}
}
