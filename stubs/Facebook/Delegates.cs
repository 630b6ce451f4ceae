// Stand-in for the delegate types and enums of the sign-in service's Unity SDK (Facebook.Unity)
// that the game's scripts name.
namespace Facebook.Unity
{
	public delegate void InitDelegate();

	public delegate void HideUnityDelegate(bool isUnityShown);

	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum HttpMethod
	{
		GET,
		POST,
		DELETE
	}

	public enum OGActionType
	{
		SEND,
		ASKFOR,
		TURN
	}
}
