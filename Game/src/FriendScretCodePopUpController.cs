/*
 * Popup where the player enters a friend's secret code to add that friend. Opening it clears the
 * input and the message label. CheckFriendCode either warns about an empty code or sends the code
 * to the server. On success it closes the popup, marks the friends ranking as stale and rebuilds
 * the friends list.
 */
using System;
using UnityEngine;

public class FriendScretCodePopUpController : IxraLiaPopup
{
	// NOTES: FriendSecretCode -> Container -> Input_Code
	[SerializeField]
	private UIInput uiinput;
	// NOTES: FriendSecretCode -> Container -> Label - Not Found
	[SerializeField]
	private UILabel uilabel;

	[SerializeField]
	private FriendsScreenController friendscontroller;

	public override void TransitionIn(Action callback = null)
	{
		base.TransitionIn(callback);

		ResetLabel();
	}

	public override void TransitionOut(Action callback = null)
	{
		base.TransitionOut(callback);
	}

	private void ResetLabel()
	{
		uiinput.value = null;
		uilabel.text = String.Empty;
	}

	public void CheckFriendCode()
	{
		// An empty input only shows a warning; no request is made.
		if (uiinput.value == null || String.IsNullOrEmpty(uiinput.value))
		{
			Singleton<Menu>.Instance.UpdateErrorMessage(
				Singleton<Game>.Instance.TranslateString("warning_label"),
				Singleton<Game>.Instance.TranslateString("friend_secret_empty_label"),
				null,
				true,
				"OK",
				true
				);
		}
		else
		{
			Singleton<Menu>.Instance.ShowProcessingPopup(true);
			// On success HomePage transitions in when the main leaderboard is active outside a
			// tournament, and the friends screen reloads; either outcome hides the processing
			// popup.
			Singleton<Endpoints>.Instance.SecretCodeInvite(uiinput.value,
				() =>
				{
					CloseFriensSecretCodePopUp();
					Singleton<Game>.Instance.FriendsRankingInvalidated = true;
					if (!Singleton<Game>.Instance.isTournament && Singleton<Game>.Instance.isMainLeaderboard)
					{
						Singleton<Menu>.Instance.TransitionKeys("HomePage", TransitionState.In);
					}

					friendscontroller.ShowFriendsList();
					Singleton<Menu>.Instance.ShowProcessingPopup(false);
				},
				() => Singleton<Menu>.Instance.ShowProcessingPopup(false)
				);
		}
	}

	private void CloseFriensSecretCodePopUp()
	{
		Singleton<Menu>.Instance.TransitionKeys("FriendSecretCode", TransitionState.Out);
	}
}
