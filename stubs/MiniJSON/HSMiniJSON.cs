// Stand-in for HSMiniJSON.Json, the copy of the MiniJSON helper shipped with the support SDK.
// Forwards to the MiniJSON stand-in.
namespace HSMiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json)
		{
			return MiniJSON.Json.Deserialize(json);
		}
	}
}
