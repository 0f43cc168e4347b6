// Stand-in for SimpleJSON's JSONArray: a JSON array.
using System.Collections.Generic;
using System.Linq;

namespace SimpleJSON
{
	public class JSONArray : JSONNode
	{
		internal readonly List<JSONNode> items = new List<JSONNode>();

		public override JSONNode this[int index]
		{
			// SimpleJSON's missing-index node equals null; this empty node does not.
			get { return index >= 0 && index < items.Count ? items[index] : new JSONNode(); }
		}

		public override int Count { get { return items.Count; } }

		public override string ToString()
		{
			return "[" + string.Join(",", items.Select(n => n.ToString())) + "]";
		}
	}
}
