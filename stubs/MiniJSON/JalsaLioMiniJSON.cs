// Stand-in for JalsaLio.MiniJSON.Json, the copy of the MiniJSON helper that the JalsaLio JSON helper
// (JalsaLio) uses. Forwards to the MiniJSON stand-in.
namespace JalsaLio.MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			return global::MiniJSON.Json.Deserialize(json);
		}

		public static string Serialize(object obj)
		{
			return global::MiniJSON.Json.Serialize(obj);
		}
	}
}
