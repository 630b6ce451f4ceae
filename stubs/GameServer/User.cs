// Part of the stand-in of the game's backend server (not rebuilt): the keys of
// UserEndpointSettings.json - anonymous account, startup data (user, config, race tickets, bikes),
// profile, secret code, level and XP, trophies, race tickets, lucky pick fee and language.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public partial class Server
	{
		const int LuckyPickFee = 100, ScoreCardPrice = 50;

		void AddUser()
		{
			On("CreateAnonymous", r =>
			{
				string guid = r.Str("guid");
				if (guid.Length == 0) throw new Refused("missing guid");
				var u = S.Users.FirstOrDefault(x => !x.Bot && x.Guid == guid);
				if (u == null)
				{
					u = S.NewUser(guid, r.Now);
					S.Welcome(u, r.Now);
				}
				u.LoginCount++;
				u.LastActive = r.Now;
				S.Last = u;
				return J("access_token", u.Token, "id", u.Id);
			});
			On("Startup", r => J("user", UserJson(r.Me), "config", Config(r.Me), "race_tickets", Tickets(r.Me, r.Now),
				"user_bikes", r.Me.Bikes.Select(b => (object)UserBikeJson(r.Me, b)).ToList(), "nonce", Nonce(r.Me)));
			On("UserProfile", r => UserJson(r.Me));
			On("UserSecret", r => J("secret", r.Me.Secret));
			On("UserTrophies", r => J("trophy_count_challenge", r.Me.TrophyChallenge, "trophy_count_gold", r.Me.TrophyGold,
				"trophy_count_silver", r.Me.TrophySilver, "trophy_count_bronze", r.Me.TrophyBronze));
			On("UserLevel", r => J("xpPoints", r.Me.Xp, "level", r.Me.Level));
			// The client works out level and XP after a race; XP never goes down.
			On("UserLevelUpdate", r =>
			{
				long xp = r.Long("xp_points", -1);
				int level = r.Need("level");
				if (xp < 0) throw new Refused("missing or invalid xp_points");
				if ((ulong)xp < r.Me.Xp) throw new Refused("xp can not decrease");
				if (level < r.Me.Level) throw new Refused("level can not decrease");
				r.Me.Xp = (ulong)xp;
				r.Me.Level = level;
				return J("xpPoints", r.Me.Xp, "level", r.Me.Level);
			});
			On("RaceTicketInfo", r => Tickets(r.Me, r.Now));
			On("ConsumeRaceTickets", r =>
			{
				Pay(r.Me, 4, Math.Max(1, r.Int("amount", 1)));
				return Tickets(r.Me, r.Now);
			});
			// operation 0: a race spent tickets down to race_tickets; 1: the client saw tickets grow
			// back, which the server counts itself.
			On("RaceTicketUpdate", r =>
			{
				int op = r.Need("operation");
				if (op == 0)
				{
					int left = r.Need("race_tickets");
					if (left < 0 || left >= r.Me.Tickets) throw new Refused("not enough race tickets");
					if (r.Me.Tickets >= State.MaxTickets) r.Me.TicketsUpdated = r.Now;
					r.Me.Tickets = left;
					r.Me.RaceCount++;
				}
				else if (op != 1) throw new Refused("unknown operation " + op);
				return Tickets(r.Me, r.Now);
			});
			On("LuckyPickFee", r =>
			{
				int currency = r.Need("currency_id");
				if (currency != 1 && currency != 2) throw new Refused("unknown currency " + currency);
				int fee = r.Int("amount");
				Pay(r.Me, currency, fee > 0 ? fee : LuckyPickFee);
				return J("currency_id", currency, "amount", Balance(r.Me, currency));
			});
			On("SetLanguage", r =>
			{
				int lang = r.Need("language_id");
				if (lang < 1) throw new Refused("unknown language " + lang);
				r.Me.LanguageId = lang;
				return J("language_id", lang);
			});
		}

		Dictionary<string, object> UserJson(User u)
		{
			return J("id", u.Id, "username", u.Username, "profile_picture", u.ProfilePicture, "email", u.Email,
				"coins", u.Coins, "diamonds", u.Diamonds, "xpPoints", u.Xp, "level", u.Level, "login_count", u.LoginCount,
				"race_count", u.RaceCount, "bl", 0, "wl", 1, "secret", u.Secret, "division", u.Division, "language_id", u.LanguageId);
		}

		// Coin awards per finishing position (24 places) for rookie, team and pro team bikes.
		static string Awards(int first)
		{
			return string.Join("|", Enumerable.Range(0, 24).Select(i => Math.Max(10, first - i * first / 24)));
		}

		Dictionary<string, object> Config(User u)
		{
			return J("car", Awards(500), "cat", Awards(800), "cap", Awards(1200), "scoreCardUnlocked", u.ScoreCardUnlocked ? 1 : 0,
				"scoreCardPrice", ScoreCardPrice, "scoreCardCurrency", 2, "bikeSale", 0, "enableTribul", 0,
				"cdnUrl", Base + "/img/", "tournamentIAPThreshold", 0);
		}

		Dictionary<string, object> Tickets(User u, DateTime now)
		{
			S.RegenTickets(u, now);
			bool full = u.Tickets >= State.MaxTickets;
			return J("current_tickets", u.Tickets, "last_updated", Time(u.TicketsUpdated), "server_datetime", Time(now),
				"next_regen_at", Time(full ? now : u.TicketsUpdated + State.TicketRegen), "is_enabled", 1,
				"currency_id", 4, "amount", u.Tickets);
		}
	}
}
