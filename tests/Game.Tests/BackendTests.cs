using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The backend jobs through Endpoints and its controllers as the host joins them, against the game server stand-in.
/// </summary>
public class BackendServerTests
{
	/// <summary>Runs frames, with real waits for the HTTP answers, until done or 10 s of game time.</summary>
	static void RunUntil(Func<bool> done)
	{
		for (float t = 0; t < 10 && !done(); t += Engine.FixedStep)
			Host.Program.Wait(Engine.FixedStep);
		Assert.True(done(), "no answer within 10 s of game time");
	}

	/// <summary>A new player signed in through the start-up chain.</summary>
	static Endpoints StartUp()
	{
		new Play();
		RunUntil(() => Game.Instance.hasInitialized);
		return Singleton<Endpoints>.Instance;
	}

	[Fact]
	public void InboxMessage_SentToAPlayer_AppearsInTheirList()
	{
		StartUp();
		int receiverId = Player.Instance.UserInfo.id;
		string receiverToken = Player.Instance.AccessToken;

		// A second player, on the same server, writes to the first.
		Endpoints endpoints = Singleton<Endpoints>.Instance;
		SecurePrefs.DeleteKey("guid");
		Game.Instance.hasInitialized = false;
		endpoints.InitializeGUID();
		RunUntil(() => Game.Instance.hasInitialized);
		SocialFeats social = Singleton<SocialFeats>.Instance;
		social.inboxMessage.userId = receiverId;
		social.inboxMessage.messageTypeId = InboxMessageType.Normal;
		social.inboxWriteMessage = "See you at the track";
		bool sent = false;
		endpoints.SendInboxMessage(() => sent = true);
		RunUntil(() => sent);
		string senderName = Player.Instance.UserInfo.username;

		// The first player signs in again and lists the inbox.
		Player.Instance.AccessToken = receiverToken;
		bool listed = false;
		endpoints.GetInboxList(() => listed = true);
		RunUntil(() => listed);

		MessageList message = social.inboxList.Find(m => m.message == "See you at the track");
		Assert.NotNull(message);
		Assert.Equal(senderName, message.username);
		Assert.False(message.isRead);
	}
}
