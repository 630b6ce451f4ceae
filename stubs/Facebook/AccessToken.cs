// Stand-in for Facebook.Unity.AccessToken of the sign-in service's Unity SDK: the token of the
// local stand-in user, present only while logged in.
using System.Collections.Generic;

namespace Facebook.Unity
{
	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }

		public IEnumerable<string> Permissions { get; private set; }

		internal string TokenString { get; private set; }

		internal AccessToken(string tokenString, IEnumerable<string> permissions)
		{
			TokenString = tokenString;
			Permissions = new List<string>(permissions);
		}
	}
}
