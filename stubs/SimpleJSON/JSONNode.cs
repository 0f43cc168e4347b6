// Stand-in for SimpleJSON's JSONNode: a JSON value; this base kind is the empty node that a missing key or index reads as (Value "", AsInt 0, Count 0).
using System.Globalization;

namespace SimpleJSON
{
	public class JSONNode
	{
		public virtual JSONNode this[string key] { get { return new JSONNode(); } }
		public virtual JSONNode this[int index] { get { return new JSONNode(); } }
		public virtual string Value { get { return ""; } }
		public virtual int Count { get { return 0; } }

		public int AsInt
		{
			get { double d; return double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? (int)d : 0; }
		}

		public bool AsBool
		{
			get { bool b; return bool.TryParse(Value, out b) ? b : AsInt != 0; }
		}

		// The node written as JSON.
		public override string ToString() { return ""; }

		public static implicit operator JSONNode(string s) { return new JSONData(s); }
	}
}
