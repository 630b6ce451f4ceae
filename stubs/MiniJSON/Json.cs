// Stand-in for MiniJSON (MiniJSON.Json), a small public JSON helper the game's scripts ship a copy of.
// Hands the work on to Newtonsoft.Json and returns the plain shapes MiniJSON's callers expect:
// Dictionary<string, object>, List<object>, long, double, bool, string and null.
using System.Collections.Generic;
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiniJSON
{
	public static class Json
	{
		static readonly JsonSerializerSettings readSettings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };

		/// <summary>Returns null for null or malformed text, as MiniJSON does.</summary>
		public static object Deserialize(string json)
		{
			if (json == null)
				return null;
			try {
				return ToPlain(JsonConvert.DeserializeObject<JToken>(json, readSettings));
			} catch (JsonException) {
				return null;
			}
		}

		public static string Serialize(object obj)
		{
			return JsonConvert.SerializeObject(obj);
		}

		static object ToPlain(JToken token)
		{
			if (token == null)
				return null;
			switch (token.Type) {
			case JTokenType.Object:
				var dict = new Dictionary<string, object>();
				foreach (var p in (JObject)token)
					dict[p.Key] = ToPlain(p.Value);
				return dict;
			case JTokenType.Array:
				var list = new List<object>();
				foreach (var t in (JArray)token)
					list.Add(ToPlain(t));
				return list;
			case JTokenType.Integer:
				var v = ((JValue)token).Value;
				return v is long ? v : (object)double.Parse(v.ToString(), CultureInfo.InvariantCulture);
			case JTokenType.Float:
				return token.Value<double>();
			case JTokenType.Boolean:
				return token.Value<bool>();
			case JTokenType.Null:
			case JTokenType.Undefined:
				return null;
			default:
				return token.ToString();
			}
		}
	}
}
