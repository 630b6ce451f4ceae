/*
 * Receives the identifier of the inbox message whose push notification was clicked.
 */
namespace Helpshift
{
	public interface IHelpshiftInboxPushNotificationDelegate
	{
		
		
		
		void OnInboxMessagePushNotificationClicked(string messageIdentifier);
	}
}
