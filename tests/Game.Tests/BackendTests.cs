using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class BackendTests
{
	static readonly string[] settingNames = { "UserEndpointSettings", "ChallengeEndpointSettings", "SocialEndpointSettings",
		"TournamentEndpointSettings", "BikeEndpointSettings", "EconomyEndpointSettings", "FwcEndpointSettings", "RanksEndpointSettings" };
	static readonly Type[] controllerTypes = { typeof(UserEndpointController), typeof(ChallengeEndpointController), typeof(SocialEndpointController),
		typeof(TournamentEndpointController), typeof(BikeEndpointController), typeof(EconomyEndpointController), typeof(FwcEndpointController), typeof(RanksEndpointController) };
	static readonly string[] endpointFields = { "userEndpoint", "challengeEndpoint", "socialEndpoint", "tournamentEndpoint", "bikeEndpoint", "economyEndpoint", "fwcEndpoint", "ranksEndpoint" };

	static EndpointController AddController(GameObject go, Type type, string settingName)
	{
		EndpointController c = (EndpointController)go.AddComponent(type);
		typeof(EndpointController).GetField("settingName", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(c, settingName);
		return c;
	}

	static EndpointSettings SettingsOf(EndpointController c)
	{
		return (EndpointSettings)typeof(EndpointController).GetProperty("endpointSettings", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(c);
	}

	[Fact]
	public void Settings_JoinBaseAndPath_RefuseUnknownKeys_AndKeepEditedFields()
	{
		Engine.Reset();
		EndpointSettings settings = Resources.Load("UserEndpointSettings") as EndpointSettings;

		Assert.Equal("http://127.0.0.1:9/RaceTicketUpdate", settings.GetUrl("RaceTicketUpdate", "http://127.0.0.1:9/"));
		Assert.False(settings.EndpointEntryChecker("NoSuchKey"));
		Assert.True(settings.EndpointEntryChecker("RaceTicketUpdate"));

		settings.EditFieldValue("RaceTicketUpdate", "race_tickets", "4");
		Dictionary<string, string> fields = settings.GetPostFields("RaceTicketUpdate");
		settings.EditFieldValue("RaceTicketUpdate", "race_tickets", "3");

		Assert.Equal("4", fields["race_tickets"]);
		Assert.Equal("3", settings.GetPostFields("RaceTicketUpdate")["race_tickets"]);
	}

	[Fact]
	public void AccessTokenRefresh_ReachesEveryEndpointThatSendsIt()
	{
		Engine.Reset();
		GameObject go = new GameObject("Endpoints");
		EndpointController[] controllers = new EndpointController[8];
		for (int i = 0; i < 8; i++)
			controllers[i] = AddController(go, controllerTypes[i], settingNames[i]);
		Endpoints endpoints = go.AddComponent<Endpoints>();
		for (int i = 0; i < 8; i++)
			typeof(Endpoints).GetField(endpointFields[i], BindingFlags.NonPublic | BindingFlags.Instance).SetValue(endpoints, controllers[i]);
		Player player = new GameObject("Player").AddComponent<Player>();

		player.AccessToken = "fresh-token";

		for (int i = 0; i < 8; i++)
		{
			// Challenge requests write the token themselves when sent; only its GET leaderboard is
			// kept by Player.
			if (controllers[i] is ChallengeEndpointController) continue;
			foreach (EndpointSettings.Entry entry in SettingsOf(controllers[i]).entries)
				if (entry.fields.ContainsKey("access_token"))
					Assert.True(entry.fields["access_token"] == "fresh-token", settingNames[i] + "/" + entry.key);
		}
		Assert.Equal("fresh-token", SettingsOf(controllers[1]).GetPostFields("FriendChallengeLeaderboard")["access_token"]);
	}

	[Fact]
	public void SecurePrefs_RoundTrip_AndTamperedValueReadsAsMissing()
	{
		Engine.Reset();
		SecurePrefs.keys = new string[] { "KEY_PLACEHOLDER_1", "KEY_PLACEHOLDER_2", "KEY_PLACEHOLDER_3", "KEY_PLACEHOLDER_4", "KEY_PLACEHOLDER_5" };
		SecurePrefs.DeleteKey("FirstTip");

		Assert.False(SecurePrefs.HasKey("FirstTip"));
		SecurePrefs.SetInt("FirstTip", 7);
		SecurePrefs.SetString("guid", "abc-123");
		Assert.Equal(7, SecurePrefs.GetInt("FirstTip"));
		Assert.Equal("abc-123", SecurePrefs.GetString("guid", "x"));
		// Neither the name nor the value is stored in plain text.
		Assert.False(PlayerPrefs.HasKey("FirstTip"));

		string stored = SecurePrefs.Md5("KEY_PLACEHOLDER_1" + "FirstTip");
		string cipher = PlayerPrefs.GetString(stored);
		PlayerPrefs.SetString(stored, cipher.Substring(0, cipher.Length - 4) + (cipher.EndsWith("AAAA") ? "BBBB" : "AAAA"));
		Assert.Equal(-1, SecurePrefs.GetInt("FirstTip", -1));

		SecurePrefs.DeleteKey("FirstTip");
		Assert.False(SecurePrefs.HasKey("FirstTip"));
	}

	[Fact]
	public void ErrorAnswer_TakesTheFailurePath()
	{
		Engine.Reset();
		int port = 0;
		HttpListener listener = null;
		for (int p = 18731; listener == null; p++)
		{
			try { listener = new HttpListener(); listener.Prefixes.Add("http://127.0.0.1:" + p + "/"); listener.Start(); port = p; }
			catch (HttpListenerException) { listener = null; }
		}
		Thread server = new Thread(() =>
		{
			try
			{
				HttpListenerContext ctx = listener.GetContext();
				byte[] body = Encoding.UTF8.GetBytes("{\"error\":\"invalid token\"}");
				ctx.Response.OutputStream.Write(body, 0, body.Length);
				ctx.Response.Close();
			}
			catch (Exception) { }
		});
		server.Start();
		Environment.SetEnvironmentVariable("GAME_BASE_URL", "http://127.0.0.1:" + port);
		try
		{
			UserEndpointController user = (UserEndpointController)AddController(new GameObject("User"), typeof(UserEndpointController), "UserEndpointSettings");
			bool succeeded = false, failed = false;
			user.UserSecret(() => succeeded = true, () => failed = true);

			for (int i = 0; i < 500 && !failed && !succeeded; i++)
			{
				Engine.Frame();
				Thread.Sleep(5);
			}
			Assert.True(failed);
			Assert.False(succeeded);
		}
		finally
		{
			Environment.SetEnvironmentVariable("GAME_BASE_URL", null);
			listener.Stop();
		}
	}
}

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
