// Part of the stand-in of the game's backend server (not rebuilt): the keys of
// TournamentEndpointSettings.json - the tournament list (both generations of the client's tournament
// screens), joining (entry fee), tournament races and leaderboards, reward claims, the quick race
// score and race analytics.
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public partial class Server
	{
		void AddTournament()
		{
			On("TournamentList", r => J("division", r.Me.Division, "countryCode", "ALL", "iap", 0,
				"data", S.Tournaments.Where(t => t.End > r.Now).Select(t => (object)TournamentJson(t, r.Now)).ToList(),
				"data1", S.Tournaments.Where(t => t.Entries.ContainsKey(r.Me.Id) && t.End > r.Now)
					.Select(t => (object)J("d", t.Id + "|" + Instance(t) + "|" + t.Entries[r.Me.Id].UserBikeId)).ToList()));
			On("LoadTournaments", r => S.Tournaments.Where(t => t.End > r.Now).Select(t => (object)J("Id", t.Id, "Name", t.Name,
				"Circuit_id", t.CircuitId, "Circuit_name", S.Circuits[t.CircuitId - 1], "Time_left", Left(t.End - r.Now),
				"On_race", t.Entries.ContainsKey(r.Me.Id) ? 1 : 0, "start_date", Time(t.Start), "end_date", Time(t.End),
				"Amount_1st", Prize(t, 1), "Amount_2nd", Prize(t, 2), "Amount_3rd", Prize(t, 3),
				"Currency_1st", "Coins", "Currency_2nd", "Coins", "Currency_3rd", "Coins", "Competitors", t.Entries.Count,
				"Entry_fee", t.Fee, "Currency_entry_fee", CurrencyName(t.FeeCurrency))).ToList());
			On("TournamentJoin", r =>
			{
				var t = Join(r);
				return J("currency_id", t.FeeCurrency, "amount", Balance(r.Me, t.FeeCurrency), "tournament_id", t.Id);
			});
			On("JoinTournament", r =>
			{
				var t = Join(r);
				return J("Currency", CurrencyName(t.FeeCurrency), "Amount", Balance(r.Me, t.FeeCurrency));
			});
			On("TournamentRace", r =>
			{
				var t = Open(r);
				if (!t.Entries.TryGetValue(r.Me.Id, out var e)) throw new Refused("not entered in this tournament");
				var bike = MyBike(r, r.Need("user_bike_id"));
				int score = r.Need("score");
				if (score < 0) throw new Refused("invalid score");
				e.Races++;
				if (score > e.Score) { e.Score = score; e.UserBikeId = bike.Id; e.BikeId = bike.BikeId; }
				Raced(r.Me, bike, score, r.Now);
				return J("tournament_id", t.Id, "score", e.Score, "rank", Ranked(t).FindIndex(x => x.Key == r.Me.Id) + 1);
			});
			On("TournamentLeaderboard", r =>
			{
				var t = TournamentById(r.Need("tournament_id"));
				var rows = Ranked(t).Select((kv, i) => (object)LeaderRow(t, kv.Key, i + 1)).ToList();
				var d = J("data", rows);
				if (t.Entries.ContainsKey(r.Me.Id)) d["player"] = LeaderRow(t, r.Me.Id, Ranked(t).FindIndex(x => x.Key == r.Me.Id) + 1);
				return d;
			});
			On("LoadLeaderboard", r =>
			{
				var t = TournamentById(r.Need("tournament_id"));
				return Ranked(t).Select((kv, i) =>
				{
					var u = S.ById(kv.Key);
					var bike = u.Bikes.FirstOrDefault(b => b.Id == kv.Value.UserBikeId) ?? u.Bikes[0];
					return (object)J("UserId", u.Id, "UserName", u.Username, "Score", kv.Value.Score, "Rank", i + 1,
						"ProfilePic", u.ProfilePicture, "BikeImage", bike.Row.ImageUrl,
						"BikeStatsCurrent", bike.Levels.Sum().ToString(), "BikeStatsTotal", bike.Row.StatMax.Sum().ToString());
				}).ToList();
			});
			// A finished tournament's top three claim their prize once, from its prize message (receipt = tournament id;
			// the winner's details are required); the claim pays the prize.
			On("ClaimTournamentReward", r =>
			{
				if (r.Str("name").Trim().Length == 0 || r.Str("email").Trim().Length == 0 || r.Str("shipping_address").Trim().Length == 0)
					throw new Refused("name, email and shipping address are required");
				int msg = r.Int("message_id");
				var m = S.Messages.FirstOrDefault(x => x.Id == msg && x.ToUserId == r.Me.Id && x.TypeId == 7);
				var t = S.Tournaments.FirstOrDefault(x => x.Id == r.Int("receipt") && x.Settled);
				if (m == null || t == null || !t.Entries.TryGetValue(r.Me.Id, out var e)) throw new Refused("no tournament reward to claim");
				if (e.Claimed) throw new Refused("tournament reward already claimed");
				e.Claimed = true;
				m.State = "claimed";
				r.Me.Coins += Prize(t, Ranked(t).FindIndex(x => x.Key == r.Me.Id) + 1);
				return J("tournament_id", t.Id);
			});
			// The race result: '+'-joined fields (user, circuit, user bike, score, coins with the social bonus, time,
			// nonce, ad watched, racer type, pass multiplier, social bonus paid, ...), encrypted as the game's
			// AesEncryptionWrapper does. A race credits its coins and its score as XP; a watched ad after it credits
			// the race's coins again, less the social bonus. Each result spends the nonce.
			On("QuickRaceScore", r =>
			{
				string data = r.Str("data");
				if (data.Length == 0) throw new Refused("missing data");
				string[] parts;
				try { parts = RaceCipher.Decrypt(data).Split('+'); }
				catch (Exception) { throw new Refused("unreadable race result"); }
				if (parts.Length < 11 || !int.TryParse(parts[0], out int uid) || !long.TryParse(parts[3], out long score)
					|| !int.TryParse(parts[4], out int coins) || score < 0 || coins < 0)
					throw new Refused("malformed race result");
				if (uid != r.Me.Id) throw new Refused("race result of another player");
				if (parts[6] != Nonce(r.Me)) throw new Refused("race result already posted");
				r.Me.NonceCount++;
				if (parts[7] == "1")
				{
					r.Me.Coins += r.Me.LastRaceCoins;
					r.Me.LastRaceCoins = 0;
				}
				else
				{
					// Racer type 1, a tournament race: its score is counted by the TournamentRace the game sends with it.
					int.TryParse(parts[2], out int userBikeId);
					if (parts[8] != "1")
						Raced(r.Me, r.Me.Bikes.FirstOrDefault(b => b.Id == userBikeId) ?? r.Me.Equipped ?? r.Me.Bikes[0], score, r.Now);
					r.Me.Coins += coins;
					r.Me.Xp += (ulong)score;
					r.Me.LastRaceCoins = Math.Max(0, coins - (parts[10] == "1" ? 100 : 0));
				}
				return J("coins", r.Me.Coins, "diamonds", r.Me.Diamonds, "nonce", Nonce(r.Me), "xpPoints", r.Me.Xp, "level", r.Me.Level);
			});
			On("RaceAnalytics", r =>
			{
				if (r.Str("data").Length == 0) throw new Refused("missing data");
				return J("received", r.Str("data").Length);
			});
		}

		// A tournament that has ended sends its prize message (type 7: "tw_phys|receipt|place|name|prize|class") to
		// its top three players; a repeating one starts again. Then the championship rounds (Fwc.cs).
		void Settle(DateTime now)
		{
			foreach (var t in S.Tournaments.Where(x => x.End <= now && !x.Settled).ToList())
			{
				t.Settled = true;
				var top = Ranked(t).Take(3).ToList();
				for (int i = 0; i < top.Count; i++)
					S.AddMessage(0, top[i].Key, 7, t.Name, "tw_phys|" + t.Id + "|" + Place(i + 1) + "|*" + t.Name + "|*" + Prize(t, i + 1).ToString("n0") + " coins|1", now);
				if (t.RepeatSeconds > 0) S.QuickCup(now, t.RepeatSeconds);
			}
			SettleRounds(now);
		}

		// The coins of a place in the top three: the winner's prize, halved for each place below.
		static int Prize(Tournament t, int place) { return t.PrizeCoins >> (place - 1); }

		static string Place(int rank) { return rank + (rank == 1 ? "st" : rank == 2 ? "nd" : "rd"); }

		// The nonce the next race result must carry (FNV-1a of token and race count).
		static string Nonce(User u)
		{
			uint h = 2166136261;
			foreach (char c in u.Token + "#" + u.NonceCount) h = (h ^ c) * 16777619;
			return h.ToString("x8");
		}

		static string Instance(Tournament t) { return "T" + t.Id + "-" + t.Start.ToString("yyyyMMdd"); }

		static string Left(TimeSpan left) { return (int)left.TotalDays + "d " + left.Hours + "h"; }

		Tournament TournamentById(int id)
		{
			var t = S.Tournaments.FirstOrDefault(x => x.Id == id);
			if (t == null) throw new Refused("unknown tournament " + id);
			return t;
		}

		Tournament Open(Req r)
		{
			var t = TournamentById(r.Need("tournament_id"));
			if (t.End <= r.Now || t.Start > r.Now) throw new Refused("tournament is closed");
			return t;
		}

		Tournament Join(Req r)
		{
			var t = Open(r);
			if (t.Entries.ContainsKey(r.Me.Id)) throw new Refused("already entered");
			var bike = r.Me.Equipped ?? r.Me.Bikes[0];
			Pay(r.Me, t.FeeCurrency, t.Fee);
			t.Entries[r.Me.Id] = new TournamentEntryState { UserBikeId = bike.Id, BikeId = bike.BikeId };
			return t;
		}

		static List<KeyValuePair<int, TournamentEntryState>> Ranked(Tournament t)
		{
			return t.Entries.OrderByDescending(kv => kv.Value.Score).ThenBy(kv => kv.Key).ToList();
		}

		// A race posted for a score: the player's best, global score and championship points.
		void Raced(User u, UserBike bike, long score, DateTime now)
		{
			u.RaceCount++;
			u.GlobalScore += score;
			if (score > u.QuickRaceBest) u.QuickRaceBest = score;
			if (score > bike.Score) bike.Score = (int)score;
			Contribute(u, bike, score, now);
		}

		// One tournament of the list read by the client's Tournament.GenerateTournamentList:
		// timestamp "instance|start|end|expire|now", desc "type|name", prize "class|rank|desc|number|url",
		// configs (level, bike level, races and iap limits; 0 = none; no division limits, which would be indexes 20, 21);
		// circuit_restriction = the circuits it is raced on; sponsor texts are translation keys, '*' = shown as written; top = the leader's leaderboard row.
		Dictionary<string, object> TournamentJson(Tournament t, DateTime now)
		{
			var d = J("id", t.Id, "name", t.Name, "circuit_id", t.CircuitId, "circuit_name", S.Circuits[t.CircuitId - 1],
				"timestamp", Instance(t) + "|" + Time(t.Start) + "|" + Time(t.End) + "|" + Time(t.End) + "|" + Time(now),
				"desc", "1|" + t.Name, "excl", "", "countryWhiteList", "ALL",
				"prize1", "1|1|Coins|" + Prize(t, 1) + "|", "prize2", "1|2|Coins|" + Prize(t, 2) + "|", "prize3", "1|3|Coins|" + Prize(t, 3) + "|",
				// No limits: the client limits the division only when field 20 >= field 21.
				"configs", string.Join("|", Enumerable.Repeat("0", 21)) + "|1",
				"entry_cost", t.Fee, "entry_currency", t.FeeCurrency, "laps", t.Laps, "sort_order", t.Id, "num_entrants", t.Entries.Count,
				"start_date", Time(t.Start), "end_date", Time(t.End), "current_date", Time(now),
				"circuit_restriction", t.CircuitId.ToString(), "sponsor_name", "*Track Partners", "sponsor_slogan", "*Ride to win");
			if (t.Entries.Count > 0) d["top"] = LeaderRow(t, Ranked(t)[0].Key, 1);
			return d;
		}

		Dictionary<string, object> LeaderRow(Tournament t, int userId, int rank)
		{
			var u = S.ById(userId);
			var e = t.Entries[userId];
			var bike = u.Bikes.FirstOrDefault(b => b.Id == e.UserBikeId) ?? u.Bikes[0];
			var d = RankRow(u);
			d["id"] = u.Id;
			d["userId"] = u.Id;
			d["username"] = u.Username;
			d["profilePicture"] = u.ProfilePicture;
			d["profile_picture"] = u.ProfilePicture;
			d["score"] = e.Score;
			d["rank"] = rank;
			d["userBikeId"] = e.UserBikeId;
			d["bikeId"] = e.BikeId;
			for (int s = 0; s < RankStatKeys.Length; s++) d[RankStatKeys[s]] = bike.Levels[s];
			return d;
		}
	}
}
