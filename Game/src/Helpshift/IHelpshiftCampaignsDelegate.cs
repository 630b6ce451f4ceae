/*
 * Callbacks for the start and end of campaign sessions and for the unread message count.
 */
namespace Helpshift
{
	public interface IHelpshiftCampaignsDelegate
	{
		void sessionBegan();
		void sessionEnded();
		void didReceiveUnreadMessagesCount(int count);
	}
}
