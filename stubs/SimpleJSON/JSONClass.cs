// Stand-in for SimpleJSON's object node: keys kept in the order they were first set.
using System.Collections.Generic;

namespace SimpleJSON
{
	/// <summary>
	/// A missing key reads as an empty node; ToString writes JSON pairs.
	/// </summary>
	public class JSONClass : JSONNode
	{
		private readonly Dictionary<string, JSONNode> items = new Dictionary<string, JSONNode>();

		public override JSONNode this[string key]
		{
			get
			{
				JSONNode node;
				return items.TryGetValue(key, out node) ? node : new JSONNode();
			}
			set { items[key] = value ?? new JSONNode(); }
		}

		public override void Add(string key, JSONNode item)
		{
			this[key] = item;
		}

		public override string ToString()
		{
			List<string> parts = new List<string>();
			foreach (KeyValuePair<string, JSONNode> item in items)
			{
				parts.Add(MiniJSON.MiniJSON.jsonEncode(item.Key) + ":" + item.Value);
			}
			return "{" + string.Join(",", parts) + "}";
		}
	}
}
