// Part of the stand-in of the game's backend server (not rebuilt): the in-memory state of every player
// (account and access token, currencies, bikes and their upgrades and boosts, race tickets, level and XP,
// rewards, sponsor, friends and secret code, messages, challenges, tournament entries, ranks), seeded with
// a few bot riders and tournaments so lists and leaderboards have rows.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;

namespace GameServer
{
	public class UserBike
	{
		public int Id, BikeId, SponsorId, Score;
		public DateTime SponsorPaid;
		public bool Equipped;
		// Stat levels, in BikeRow.Stats order, starting at the catalogue's base levels.
		public int[] Levels;
		// Acceleration (34) and braking (33) boosts held for this bike, by economy id.
		public Dictionary<int, int> AccBrake = new Dictionary<int, int>();
		[JsonIgnore] public BikeRow Row { get { return Catalogue.Rows.First(r => r.Id == BikeId); } }
	}

	public class Message
	{
		public int Id, FromUserId, ToUserId, TypeId, ChallengeId;
		public string Subject, Text, State = "initialized";
		public bool Read, Popup;
		public DateTime Sent;
	}

	public class Challenge
	{
		public int Id, ChallengerId, OpponentId, CircuitId, ChallengerScore, OpponentScore;
		// initialized -> accepted -> finished, or rejected
		public string State = "initialized";
	}

	public class TournamentEntryState
	{
		public int Score, UserBikeId, BikeId, Races;
		public bool Claimed;
	}

	public class Tournament
	{
		public int Id, CircuitId, Fee, FeeCurrency, Laps, PrizeCoins;
		// Settled: its top three were sent their prize messages. A tournament with RepeatSeconds starts again when it ends.
		public int RepeatSeconds;
		public bool Settled;
		public string Name;
		public DateTime Start, End;
		public Dictionary<int, TournamentEntryState> Entries = new Dictionary<int, TournamentEntryState>();
	}

	public class User
	{
		public int Id, Coins, Diamonds, Tickets, Level = 1, LoginCount, RaceCount, LanguageId = 1, Division = 3;
		public ulong Xp;
		public string Guid, Token, Username, Secret, ProfilePicture = "", Email = "", FacebookId = "", FirstName = "", LastName = "";
		public bool Bot, ScoreCardUnlocked;
		public int TrophyChallenge, TrophyGold, TrophySilver, TrophyBronze;
		public long GlobalScore, QuickRaceBest;
		// Coins of the last race that watching an ad may still double (the social bonus is not doubled).
		public int LastRaceCoins;
		public List<UserBike> Bikes = new List<UserBike>();
		// Performance boosts held, by boost id.
		public Dictionary<int, int> Boosts = new Dictionary<int, int>();
		public HashSet<int> Friends = new HashSet<int>(), Favorites = new HashSet<int>(), Follows = new HashSet<int>();
		public DateTime TicketsUpdated, Created, LastActive;
		public DateTime? HourlyClaimed, QuestionAnswered, DailyClaimed;
		public int DailyDay, NonceCount;
		public int PendingQuestionId;
		public bool FwcSeasonClaimed;
		public int FwcRoundClaimed;
		[JsonIgnore] public UserBike Equipped { get { return Bikes.FirstOrDefault(b => b.Equipped); } }
	}

	// World championship points a player's race earned for the rider of the Pro Team bike ridden.
	public class Contribution
	{
		public int UserId, UserBikeId, RiderId, Round;
		public long Score;
	}

	public class State
	{
		// The championship runs one round a week from this Monday, 18 rounds a season.
		public static readonly DateTime SeasonStart = new DateTime(2026, 1, 5, 0, 0, 0, DateTimeKind.Utc);
		public const int MaxRound = 18;
		public readonly List<Contribution> Contributions = new List<Contribution>();

		public static int Round(DateTime now) { return (int)((now - SeasonStart).TotalDays / 7) % MaxRound + 1; }

		public static DateTime RoundEnd(DateTime now)
		{
			return SeasonStart.AddDays(7 * ((int)((now - SeasonStart).TotalDays / 7) + 1));
		}

		public const int MaxTickets = 5;
		public static readonly TimeSpan TicketRegen = TimeSpan.FromHours(1);
		public static readonly TimeSpan HourlyEvery = TimeSpan.FromHours(3);
		public static readonly int[] DailyCoins = { 500, 750, 1000, 1500, 10, 2000, 25 };
		public static readonly string[] DailyCurrency = { "Coins", "Coins", "Coins", "Coins", "Diamonds", "Coins", "Diamonds" };

		public readonly List<User> Users = new List<User>();
		public readonly List<Message> Messages = new List<Message>();
		public readonly List<Challenge> Challenges = new List<Challenge>();
		public readonly List<Tournament> Tournaments = new List<Tournament>();
		// Circuits in race order (the track ids of Store.cs).
		public readonly string[] Circuits = { "QATAR", "ARGENTINA", "AUSTIN", "JEREZ", "LEMANS", "MUGELLO", "CATALUNYA", "ASSEN",
			"SACHSENRING", "SPIELBERG", "BRNO", "SILVERSTONE", "SANMARINO", "ARAGON", "MOTEGI", "PHILLIPISLAND", "SEPANG", "VALENCIA" };
		[JsonIgnore] public User Last;
		[JsonProperty] int nextUserBikeId = 1, nextMessageId = 1, nextChallengeId = 1;

		// Bot riders: name, bike id, score; each also holds a secret code "BOT<n>".
		static readonly object[][] BotSeed = {
			new object[] { "Rider Ana", 41, 18200L }, new object[] { "Rider Ben", 42, 15400L },
			new object[] { "Rider Cai", 43, 12100L }, new object[] { "Rider Dee", 1, 9800L },
			new object[] { "Rider Eli", 2, 6500L },
		};

		// The file the state is kept in (null: in memory only); written after every answered request.
		[JsonIgnore] public string File;

		[JsonConstructor] State(bool loaded) { }

		public static State Load(string file)
		{
			var s = file != null && System.IO.File.Exists(file) ? JsonConvert.DeserializeObject<State>(System.IO.File.ReadAllText(file)) : new State();
			s.File = file;
			return s;
		}

		public void Save() { if (File != null) System.IO.File.WriteAllText(File, JsonConvert.SerializeObject(this)); }

		public State()
		{
			var now = DateTime.UtcNow;
			for (int i = 0; i < BotSeed.Length; i++)
			{
				var b = NewUser("bot-" + (i + 1), now);
				b.Bot = true;
				b.Username = (string)BotSeed[i][0];
				b.Secret = "BOT" + (i + 1);
				b.LastActive = now.AddHours(-(i + 1));
				b.Level = 10 - i;
				b.Xp = (ulong)(50000 - i * 8000);
				b.GlobalScore = (long)BotSeed[i][2];
				b.QuickRaceBest = b.GlobalScore / 10;
				b.Division = 1 + i / 2;
				b.TrophyGold = 5 - i; b.TrophySilver = i; b.TrophyBronze = 2;
				b.Bikes[0] = NewBike((int)BotSeed[i][1], true);
				b.Bikes[0].Score = (int)(b.GlobalScore / 10);
				b.Bikes[0].Levels[0] += 3 - i / 2;
				if (b.Bikes[0].Row.Category == "Pro Team")
					Contributions.Add(new Contribution { UserId = b.Id, UserBikeId = b.Bikes[0].Id, RiderId = b.Bikes[0].BikeId, Round = Round(now), Score = b.GlobalScore / 4 });
			}
			string[] names = { "Sprint Cup", "Weekend Trophy", "Masters Series" };
			for (int i = 0; i < names.Length; i++)
			{
				var t = new Tournament
				{
					Id = i + 1, Name = names[i], CircuitId = i + 1, Fee = (i + 1) * 100, FeeCurrency = i == 2 ? 2 : 1,
					Laps = 2 + i, PrizeCoins = (i + 1) * 1000, Start = now.Date.AddDays(-1), End = now.Date.AddDays(7 + i),
				};
				for (int b = 0; b < Users.Count; b++)
					t.Entries[Users[b].Id] = new TournamentEntryState { Score = (int)(Users[b].GlobalScore / (i + 2)), UserBikeId = Users[b].Bikes[0].Id, BikeId = Users[b].Bikes[0].BikeId, Races = 1 };
				Tournaments.Add(t);
			}
			// A short tournament (GAME_QUICK_CUP_SECONDS, 10 minutes by default), so one ends within a session.
			QuickCup(now, Setting("GAME_QUICK_CUP_SECONDS", 600));
			RoundSettled = Round(now);
		}

		// The last championship round whose prize messages were sent.
		public int RoundSettled;

		public void QuickCup(DateTime now, int seconds)
		{
			Tournaments.Add(new Tournament { Id = Tournaments.Max(x => x.Id) + 1, Name = "Quick Cup", CircuitId = 4, Fee = 50, FeeCurrency = 1,
				Laps = 2, PrizeCoins = 500, Start = now.AddMinutes(-1), End = now.AddSeconds(seconds), RepeatSeconds = seconds });
		}

		public User NewUser(string guid, DateTime now)
		{
			var u = new User
			{
				Id = Users.Count + 1, Guid = guid, Coins = Setting("GAME_START_COINS", 5000),
				Diamonds = Setting("GAME_START_DIAMONDS", 50), Xp = (ulong)Setting("GAME_START_XP", 0), Tickets = MaxTickets,
				TicketsUpdated = now, Created = now, LastActive = now,
			};
			u.Token = "tok-" + u.Id + "-" + guid;
			u.Username = "Player" + u.Id;
			u.Secret = "S" + (1000 + u.Id);
			int first = Catalogue.Rows.Where(r => r.Category == "Open" && r.SortOrder != -1).OrderBy(r => r.SortOrder).First().Id;
			u.Bikes.Add(NewBike(first, true));
			Users.Add(u);
			return u;
		}

		// A new account's coins, diamonds and XP: settings of this stand-in, read from the environment.
		static int Setting(string name, int fallback)
		{
			return int.TryParse(Environment.GetEnvironmentVariable(name), out int v) ? v : fallback;
		}

		public UserBike NewBike(int bikeId, bool equipped)
		{
			var row = Catalogue.Rows.First(r => r.Id == bikeId);
			return new UserBike { Id = nextUserBikeId++, BikeId = bikeId, Equipped = equipped, Levels = (int[])row.Stats.Clone() };
		}

		// A new account starts with the first three bots as friends, one challenge from the first bot and a
		// welcome popup.
		public void Welcome(User u, DateTime now)
		{
			foreach (var b in Users.Where(x => x.Bot).Take(3))
			{
				u.Friends.Add(b.Id);
				b.Friends.Add(u.Id);
			}
			var bot = Users[0];
			var c = AddChallenge(bot, u, 1, (int)bot.QuickRaceBest);
			AddMessage(0, u.Id, 1, "Welcome", "Welcome to the paddock, " + u.Username + "!", now);
			ChallengeMessage(c, bot.Id, u.Id, 2, "Challenge", bot.Username + " challenges you on " + Circuits[0] + ".", now);
			// A message shown once as a popup on the home screen (type 101: from Dylan, text as sent).
			AddMessage(0, u.Id, 101, "", "Your garage is open. Pick a bike and start racing!", now).Popup = true;
		}

		// A challenge message carries its data after a '|', read by position by the game's inbox:
		// "text|circuit:<id>,challenge_id:<id>,score:<challenger's score>".
		public Message ChallengeMessage(Challenge c, int from, int to, int type, string subject, string text, DateTime now)
		{
			var m = AddMessage(from, to, type, subject, text + "|circuit:" + c.CircuitId + ",challenge_id:" + c.Id + ",score:" + c.ChallengerScore, now);
			m.ChallengeId = c.Id;
			return m;
		}

		public Challenge AddChallenge(User from, User to, int circuit, int score)
		{
			var c = new Challenge { Id = nextChallengeId++, ChallengerId = from.Id, OpponentId = to.Id, CircuitId = circuit, ChallengerScore = score };
			Challenges.Add(c);
			return c;
		}

		public Message AddMessage(int from, int to, int type, string subject, string text, DateTime now)
		{
			var m = new Message { Id = nextMessageId++, FromUserId = from, ToUserId = to, TypeId = type, Subject = subject, Text = text, Sent = now };
			Messages.Add(m);
			return m;
		}

		public List<Message> Inbox(int userId) { return Messages.Where(m => m.ToUserId == userId).OrderByDescending(m => m.Id).ToList(); }

		public User ById(int id) { return Users.FirstOrDefault(u => u.Id == id); }

		// Race tickets grow back one per TicketRegen up to MaxTickets.
		public void RegenTickets(User u, DateTime now)
		{
			if (u.Tickets >= MaxTickets) { u.TicketsUpdated = now; return; }
			int gained = (int)((now - u.TicketsUpdated).Ticks / TicketRegen.Ticks);
			if (gained <= 0) return;
			u.Tickets = Math.Min(MaxTickets, u.Tickets + gained);
			u.TicketsUpdated = u.Tickets >= MaxTickets ? now : u.TicketsUpdated + TimeSpan.FromTicks(TicketRegen.Ticks * gained);
		}

		// XP needed to reach level+1 from level 1: 1000 * level * (level + 1) / 2.
		public static ulong XpForLevel(int level) { return (ulong)(1000L * level * (level - 1) / 2); }

		public static int LevelForXp(ulong xp)
		{
			int l = 1;
			while (XpForLevel(l + 1) <= xp) l++;
			return l;
		}
	}
}
