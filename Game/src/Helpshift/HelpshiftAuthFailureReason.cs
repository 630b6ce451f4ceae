/*
 * Codes for why Helpshift authentication failed; zero, the default, means no token.
 */
namespace Helpshift
{
	public enum HelpshiftAuthFailureReason
	{
		AUTH_TOKEN_NOT_PROVIDED = 0,
		INVALID_AUTH_TOKEN = 1
	}
}
