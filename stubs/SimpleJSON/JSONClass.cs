// Stand-in for SimpleJSON's JSONClass: a JSON object, its keys kept in order.
using System.Collections.Generic;
using System.Linq;

namespace SimpleJSON
{
	public class JSONClass : JSONNode
	{
		private readonly OrderedDictionary<string, JSONNode> items = new OrderedDictionary<string, JSONNode>();

		public void Add(string key, JSONNode item)
		{
			items[key] = item;
		}

		public override JSONNode this[string key]
		{
			// A missing key gives an empty node, which, unlike SimpleJSON's, does not equal null.
			get { JSONNode n; return items.TryGetValue(key, out n) ? n : new JSONNode(); }
		}

		public override int Count { get { return items.Count; } }

		public override string ToString()
		{
			return "{" + string.Join(",", items.Select(p => new JSONData(p.Key).ToString() + ":" + p.Value.ToString())) + "}";
		}
	}
}
