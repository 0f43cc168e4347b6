// Stand-in for SimpleJSON's leaf node: a string, number, true, false or null, with its text and its JSON form.
using System.Text.Encodings.Web;
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONData : JSONNode
	{
		private readonly string value;
		private readonly string json;

		public JSONData(string value) : this(value, "\"" + JsonEncodedText.Encode(value ?? "", JavaScriptEncoder.UnsafeRelaxedJsonEscaping) + "\"") { }

		internal JSONData(string value, string json)
		{
			this.value = value ?? "";
			this.json = json;
		}

		public override string Value { get { return value; } }
		public override string ToString() { return json; }
	}
}
