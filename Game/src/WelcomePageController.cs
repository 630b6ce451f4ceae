/*
 * Opens the HelpShift inbox on enable whenever unread messages exist.
 */
using UnityEngine;

public class WelcomePageController : MonoBehaviour {

	void OnEnable()
	{
		if(HelpShift.Manager.GetCountOfUnreadMessages() > 0)
		{
			HelpShift.Manager.ShowInbox();
		}
	}
}
