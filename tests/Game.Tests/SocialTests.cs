/*
 * Drives the host's friends, inbox, challenge and news screens with typed commands and checks both
 * the described screen text and the social singletons' state. Each test creates a new Play, which
 * clears the player's prefs and saved server state and starts a new server, brings the player to
 * the home screen, and then sends commands; disposing the Play resets the engine. "send" calls a
 * method on a named object, "wait" advances time, and "type" enters text into a field. Assertions
 * search Play.Screen, which holds "object/label: text" lines and bracketed screen names that the
 * tests expect to disappear once a screen closes.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SocialTests
{
	[Fact]
	public void Friends_SecretCodeAddsAFriend_FavouriteAndRemove()
	{
		using (Play play = new Play().ToHome().Do("send Open OpenFriends", "wait 3"))
		{
			Assert.Contains("b_3_FriendPrefab/nameLabel: Rider Cai", play.Screen);
			Assert.DoesNotContain("Rider Dee", play.Screen);

			// The code BOT4 is written into the uiinput field before CheckFriendCode reads it, so
			// the order of these two sends matters; after the wait Rider Dee is listed as b_4 and
			// the code popup has closed.
			play.Do("send OpenFriends OpenFriendSecretCode", "wait 1", "send uiinput set_value BOT4",
				"send FriendSecretCode CheckFriendCode", "wait 4");
			Assert.Contains("b_4_FriendPrefab/nameLabel: Rider Dee", play.Screen);
			Assert.DoesNotContain("[FriendSecretCode]", play.Screen);

			// Toggling b_2's favourite moves Rider Ben to the a_2 row (checked below), and
			// DeleteFriends on b_3 only asks for confirmation; nothing is removed until the
			// ErrorPopup button is pressed.
			play.Do("send b_2_FriendPrefab ToggleFavorites", "wait 2", "send b_3_FriendPrefab DeleteFriends", "wait 1");
			Assert.Contains("Remove Rider Cai from your friends?", play.Screen);
			play.Do("send ErrorPopup OnClickButton", "wait 3");
			string screen = play.Screen;
			Assert.Contains("a_2_FriendPrefab/nameLabel: Rider Ben", screen);
			Assert.DoesNotContain("Rider Cai", screen);

			// Removed from another device: the server refuses the toggle, and the row stays no favourite.
			Singleton<Endpoints>.Instance.DeleteFriends(4);
			play.Do("wait 2", "send b_4_FriendPrefab ToggleFavorites", "wait 2", "send ErrorPopup OnClickButton", "wait 1");
			Assert.Contains("b_4_FriendPrefab/nameLabel: Rider Dee", play.Screen);

			play.Do("send OpenFriends CloseFriendsScreen", "wait 2");
			Assert.DoesNotContain("[OpenFriends]", play.Screen);
		}
	}

	[Fact]
	public void Friends_UnknownSecretCode_ShowsTheServersErrorAndKeepsThePopup()
	{
		// An unknown code shows the server's error text while the code popup stays open, and the
		// friends list keeps its three entries.
		using (Play play = new Play().ToHome().Do("send Open OpenFriends", "wait 3", "send OpenFriends OpenFriendSecretCode",
			"wait 1", "send uiinput set_value NOPE", "send FriendSecretCode CheckFriendCode", "wait 3"))
		{
			string screen = play.Screen;
			Assert.Contains("ErrorPopup/msgContent: unknown secret code", screen);
			Assert.Contains("[FriendSecretCode]", screen);
			Assert.Equal(3, Singleton<SocialFeats>.Instance.friendsList.Count);
		}
	}

	[Fact]
	public void Friends_AddressBookInvite_NeedsANumber()
	{
		// CheckContact is pressed once with no number to get the prompt, then again after a number
		// is set; with a number entered, FindContact closes.
		using (Play play = new Play().ToHome().Do("send LoginPanel FindContact", "wait 1", "send FindContact CheckContact", "wait 1"))
		{
			Assert.Contains("ErrorPopup/msgContent: Please enter a phone number.", play.Screen);
			play.Do("send ErrorPopup OnClickButton", "send inputnumberLabel set_value 5550100", "send FindContact CheckContact", "wait 1");
			Assert.DoesNotContain("[FindContact]", play.Screen);
		}
	}

	[Fact]
	public void Challenge_AcceptedFromTheInbox_RequestsTheRaceOnItsCircuit()
	{
		// The first inbox item clicked is the newest message, the challenge, so the message view
		// shows its sender and circuit.
		using (Play play = new Play().ToHome().Do("send Open OpenInbox", "wait 3", "send inboxItemPrefab(Clone) OnClick", "wait 2"))
		{
			Assert.Contains("InboxMessageView/messageChallengeLabel: Rider Ana challenges you on QATAR.", play.Screen);
			Assert.Contains("InboxMessageView/circuitName: QAT", play.Screen);

			// After the challenge is accepted and the popup confirmed, the reload screen opens and
			// Game holds the challenge's circuit 1 and its score of 1820; the 12-second wait lets
			// the reload finish and load Game.SceneName.
			play.Do("send OpenInbox AcceptChallenge", "wait 1", "send ErrorPopup OnClickButton", "wait 3");
			Assert.Contains("[ReloadScreen]", play.Screen);
			Assert.True(Singleton<Game>.Instance.isExistingChallenge);
			Assert.Equal(1, Singleton<Game>.Instance.CircuitId);
			Assert.Equal(1820, Singleton<Game>.Instance.UserChallengeInfo.score);
			play.Do("wait 12");
			Assert.Equal(Singleton<Game>.Instance.SceneName, SceneManager.GetActiveScene().name);
		}
	}

	[Fact]
	public void Challenge_AFriendAfterARace_TheRiderAnswersAndTheResultReachesTheInbox()
	{
		// ToRace ends on the boosts screen's go, the 12-second wait loads the race, and the Race
		// presses start it; the 160-second wait below finishes it.
		using (Play play = new Play().ToHome().Do(RaceTests.ToRace).Do("wait 12").Do(RaceTests.Race))
		{
			play.Do("wait 160");
			ulong score = UnityEngine.Object.FindObjectOfType<PostGameController>().score;
			play.Do("send HomeButton SetUpNextScene", "wait 12", "send ChallengeFriend TransitionIn", "wait 3");
			// The panel names the circuit just raced.
			Game game = Singleton<Game>.Instance;
			Assert.Contains("ChallengeFriendController/circuitLabel: " + game.CircuitName(game.CircuitId), play.Screen);
			Assert.Contains("friendPrefab(Clone)/username: Rider Ana", play.Screen);

			// After a friend is challenged, the friend drops out of the picker; when the panel is
			// opened again the friend is listed once more, and the finished challenge reaches the
			// inbox.
			play.Do("send friendPrefab(Clone) OnPick", "send ChallengeFriendController SendChallenge", "wait 3");
			Assert.DoesNotContain("friendPrefab(Clone)/username", play.Screen);
			play.Do("send ChallengeFriend TransitionIn", "wait 3");
			Assert.Contains("friendPrefab(Clone)/username: Rider Ana", play.Screen);
			play.Do("send Open OpenInbox", "wait 3");
			Assert.Contains("inboxItemPrefab(Clone)/subjectLabel: Challenge finished", play.Screen);
			// The challenge carried the race's score.
			play.Do("send inboxItemPrefab(Clone) OnClick", "wait 2");
			Assert.Contains("InboxMessageView/messageChallengeLabel: Player" + Singleton<Player>.Instance.Id + " won the challenge " + score + " to ", play.Screen);
		}
	}

	[Fact]
	public void Challenge_SentWithoutARace_IsRefusedForItsCircuit()
	{
		// With no race played, the challenge has no circuit, so the server refuses circuit 0 and
		// the error popup shows its message.
		using (Play play = new Play().ToHome().Do("send ChallengeFriend TransitionIn", "wait 3", "send friendPrefab(Clone) OnPick",
			"send ChallengeFriendController SendChallenge", "wait 3"))
		{
			Assert.Contains("ErrorPopup/msgContent: unknown circuit 0", play.Screen);
		}
	}

	[Fact]
	public void Challenge_Rejected_LeavesOnlyDeleteOnItsMessage()
	{
		using (Play play = new Play().ToHome().Do("send Open OpenInbox", "wait 3", "send inboxItemPrefab(Clone) OnClick", "wait 2",
			"send OpenInbox OnRejectChallenge", "wait 1", "send ErrorPopup OnClickButton", "wait 3", "send inboxItemPrefab(Clone) OnClick", "wait 2"))
		{
			// After a rejection the message is read again, and only its delete button is shown
			// while the reject and accept buttons stay hidden.
			Assert.Equal("rejected", Singleton<SocialFeats>.Instance.inboxMessage.state);
			Assert.True(Host.Scenes.FindAny("DeleteButton").activeSelf);
			Assert.False(Host.Scenes.FindAny("RejectAcceptButton").activeSelf);
		}
	}

	[Fact]
	public void Inbox_ReadDeleteAndWrite()
	{
		using (Play play = new Play().ToHome().Do("send Open OpenInbox", "wait 3"))
		{
			Assert.Contains("inboxItemPrefab(Clone)/subjectLabel: Welcome", play.Screen);
			// The inbox starts with two unread messages; reading the challenge leaves one,
			// deleting it leaves a single message, and reading the welcome message brings the
			// count to zero.
			Assert.Equal(2, Singleton<SocialFeats>.Instance.unreadMessages);

			// The challenge is the newest message; reading it marks it read, then it is deleted.
			play.Do("send inboxItemPrefab(Clone) OnClick", "wait 2");
			Assert.Equal(1, Singleton<SocialFeats>.Instance.unreadMessages);
			play.Do("send OpenInbox OnClickDelete", "wait 1", "send ErrorPopup OnClickButton", "wait 3");
			Assert.DoesNotContain("subjectLabel: Challenge", play.Screen);
			Assert.Single(Singleton<SocialFeats>.Instance.inboxList);

			play.Do("send inboxItemPrefab(Clone) OnClick", "wait 2");
			Assert.Contains("InboxMessageView/messageLabel: Welcome to the paddock, Player", play.Screen);
			Assert.Equal(0, Singleton<SocialFeats>.Instance.unreadMessages);

			// Writing to a friend from the friends screen.
			play.Do("send Open OpenFriends", "wait 3", "send b_2_FriendPrefab MessageFriend", "send inputLabel set_value Hello Ben",
				"send OpenFriends OnClickSend", "wait 3");
			Assert.Contains("NoticePopup/msgContent: Your message has been sent.", play.Screen);
		}
	}

	[Fact]
	public void Write_EmptyMessage_IsNotSent()
	{
		// No text is set before OnClickSend, so an error popup opens and no sent notice appears.
		using (Play play = new Play().ToHome().Do("send Open OpenFriends", "wait 3", "send b_2_FriendPrefab MessageFriend",
			"send OpenFriends OnClickSend", "wait 2"))
		{
			Assert.Contains("[ErrorPopup]", play.Screen);
			Assert.DoesNotContain("[NoticePopup]", play.Screen);
		}
	}

	[Fact]
	public void News_ItemOpensTheStandings()
	{
		using (Play play = new Play().ToHome().Do("send Open OpenNews", "wait 3", "send NewsItem(Clone) OnClick", "wait 2"))
		{
			string screen = play.Screen;
			Assert.Contains("[NewsInfoPopUp]", screen);
			Assert.Contains("WorldStandingTable(Clone)/riderLabel: Rider Ana", screen);
			Assert.Contains("NewsInfoPopUp/HeaderLabel: DummyNews2", screen);
		}
	}

	[Fact]
	public void Inbox_Reply_SendsTheTypedText()
	{
		// The reply text is entered with "type" into writeInput, and after OnClickReply and
		// OnClickSend, SocialFeats keeps exactly the typed text.
		using (Play play = new Play().ToHome().Do("send Open OpenInbox", "wait 3", "send inboxItemPrefab(Clone) OnClick", "wait 2",
			"send Open OpenWriteMessage", "wait 1", "type writeInput See you at Valencia", "send InboxMessageView OnClickReply",
			"send OpenInbox OnClickSend", "wait 3"))
		{
			Assert.Equal("See you at Valencia", Singleton<SocialFeats>.Instance.inboxWriteMessage);
			Assert.Contains("NoticePopup/msgContent: Your message has been sent.", play.Screen);
		}
	}

	[Fact]
	public void Challenge_AcceptedAndRaced_TheResolutionShowsTheWinAndTheResultReachesTheInbox()
	{
		// Accepting the challenge loads its circuit during the 12-second wait, and then the usual
		// race presses are sent.
		using (Play play = new Play().ToHome().Do("send Open OpenInbox", "wait 3", "send inboxItemPrefab(Clone) OnClick", "wait 2",
			"send OpenInbox AcceptChallenge", "wait 1", "send ErrorPopup OnClickButton", "wait 12").Do(RaceTests.Race))
		{
			// The race beats Rider Ana's 1,820.
			play.Do("wait 160");
			Assert.True(IxraLiaGameplay.Instance.gGameScore > 1820);
			Assert.Contains("animatorObject/messageLabel: You won the challenge against Rider Ana!", play.Screen);
			// The win message names the challenger, and the result clears the pending challenge
			// flag before the result reaches the inbox.
			Assert.False(Singleton<Game>.Instance.isExistingChallenge);
			play.Do("send HomeButton SetUpNextScene", "wait 12", "send Open OpenInbox", "wait 3");
			Assert.Contains("inboxItemPrefab(Clone)/subjectLabel: Challenge finished", play.Screen);
		}
	}
}
