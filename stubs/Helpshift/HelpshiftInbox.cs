// Stand-in for Helpshift.HelpshiftInbox and its message type (support service's Unity SDK). The
// game's own copy of SDK pieces (Game/src/Helpshift) does not declare the message type,
// so it is declared here. The local inbox is always empty.
using System.Collections.Generic;

namespace Helpshift
{
	public class HelpshiftInboxMessage
	{
	}

	public class HelpshiftInbox
	{
		static HelpshiftInbox instance;

		public static HelpshiftInbox getInstance()
		{
			if (instance == null)
				instance = new HelpshiftInbox();
			return instance;
		}

		public List<HelpshiftInboxMessage> GetAllInboxMessages()
		{
			HelpshiftSdk.Log("GetAllInboxMessages");
			return new List<HelpshiftInboxMessage>();
		}
	}
}
