// Part of the stand-in of the game's backend server (not rebuilt): the keys of
// EconomyEndpointSettings.json - question of the day, daily login and hourly rewards, sponsors, store
// packs, bonus goals, currency updates and the in-app purchase receipt check (billing stays unpaid:
// a receipt the server cannot verify is refused).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public partial class Server
	{
		// Question of the day: text, answers, index of the right answer.
		static readonly object[][] Questions = {
			new object[] { "How many wheels does a racing motorbike have?", new[] { "One", "Two", "Three" }, 1 },
			new object[] { "What does a chequered flag mean?", new[] { "Race finished", "Pit stop", "Rain" }, 0 },
			new object[] { "Which part slows the bike down?", new[] { "Throttle", "Clutch", "Brake" }, 2 },
		};
		const int QuestionRightCoins = 200, QuestionWrongCoins = 50, HourlyCoins = 150;

		// Sponsors: id, name, category id (1 open, 3 team, 4 pro team), weekly base amount, sort order.
		static readonly object[][] Sponsors = {
			new object[] { 11, "Team Sponsor", 3, 2100, 1 }, new object[] { 12, "Factory Sponsor", 4, 3500, 2 },
			new object[] { 13, "Oil Brand", 1, 700, 3 }, new object[] { 14, "Tyre Brand", 1, 1050, 4 },
			new object[] { 15, "Drinks Brand", 1, 1400, 5 },
		};

		// Bonus goals: id, name, description, amount, currency, type|target.
		static readonly object[][] BonusGoals = {
			new object[] { 1, "Combo master", "Reach a combo of 10", 100, "Coins", "comboGoal|10" },
			new object[] { 2, "High scorer", "Score 5000 points", 150, "Coins", "scoreGoal|5000" },
			new object[] { 3, "Checkpoint hunter", "Reach 3 checkpoints", 2, "Diamonds", "checkpointGoal|3" },
			new object[] { 4, "Speed demon", "Reach 250 km/h", 120, "Coins", "speedGoal|250" },
			new object[] { 5, "Perfectionist", "Make 8 perfects", 1, "RaceTickets", "perfectGoal|8" },
			new object[] { 6, "Overtaker", "Pass 5 riders", 100, "Coins", "passGoal|5" },
		};

		// Store packs: name, cost (money for diamonds, diamonds for coins), value, percent more free.
		// Priced as the billing products the store charges for the pack at the same place (coins 0.., diamonds 7..).
		static readonly object[][] DiamondPacks = {
			new object[] { "Pouch of diamonds", "0.99", 20, "0" }, new object[] { "Bag of diamonds", "1.99", 50, "10" },
			new object[] { "Chest of diamonds", "4.99", 140, "20" },
		};
		static readonly object[][] CoinPacks = {
			new object[] { "Pile of coins", "0.99", 5000, "0" }, new object[] { "Sack of coins", "1.99", 12000, "10" },
			new object[] { "Vault of coins", "4.99", 35000, "25" },
		};

		static DateTime NextDay(DateTime now) { return now.Date.AddDays(1); }

		Dictionary<string, object> Times(DateTime now, DateTime next)
		{
			return J("current_datetime", Time(now), "currentDatetime", Time(now), "next_datetime", Time(next));
		}

		void AddEconomy()
		{
			On("DailyQuestionCheck", r => J("is_available", QuestionOpen(r) ? 1 : 0));
			On("DailyQuestion", r =>
			{
				if (!QuestionOpen(r)) throw new Refused("question already answered today", Times(r.Now, NextDay(r.Now)));
				int q = r.Now.DayOfYear % Questions.Length;
				r.Me.PendingQuestionId = q + 1;
				var answers = ((string[])Questions[q][1]).Select((a, i) => (object)J("id", i + 1, "answer", a)).ToList();
				return J("id", q + 1, "value", Questions[q][0], "answers", answers);
			});
			On("DailyQuestionAward", r =>
			{
				if (!QuestionOpen(r)) throw new Refused("question already answered today", Times(r.Now, NextDay(r.Now)));
				int q = r.Need("question_id");
				if (q != r.Me.PendingQuestionId) throw new Refused("unknown question", Times(r.Now, r.Now));
				bool right = r.Need("answer_id") == (int)Questions[q - 1][2] + 1;
				r.Me.QuestionAnswered = r.Now;
				r.Me.Coins += right ? QuestionRightCoins : QuestionWrongCoins;
				var d = Times(r.Now, NextDay(r.Now));
				d["correct"] = right ? 1 : 0;
				d["user_resource"] = J("currency_id", 1, "amount", r.Me.Coins);
				return d;
			});
			On("DailyLoginRewardList", r =>
			{
				int day = DailyDay(r.Me, r.Now);
				bool open = DailyOpen(r.Me, r.Now);
				return Enumerable.Range(0, 7).Select(i => (object)J("id", i + 1, "name", "Day " + (i + 1),
					"currency", State.DailyCurrency[i], "amount", State.DailyCoins[i],
					"is_rewarded", i < day ? 1 : 0, "is_available", open && i == day ? 1 : 0)).ToList();
			});
			On("DailyLoginRewardAward", r =>
			{
				int day = DailyDay(r.Me, r.Now);
				if (!DailyOpen(r.Me, r.Now)) throw new Refused("daily reward already collected", Times(r.Now, NextDay(r.Now)));
				if (r.Need("daily_login_reward_id") != day + 1) throw new Refused("this reward is not available", Times(r.Now, r.Now));
				int currency = CurrencyId(State.DailyCurrency[day]);
				Give(r.Me, currency, State.DailyCoins[day]);
				r.Me.DailyDay = day + 1;
				r.Me.DailyClaimed = r.Now;
				var d = Times(r.Now, NextDay(r.Now));
				d["currency_id"] = currency;
				d["amount"] = Balance(r.Me, currency);
				return d;
			});
			On("HourlyRewardCheck", r =>
			{
				var next = HourlyNext(r.Me);
				return next <= r.Now ? J("error", "Ready") : J("error", "Not ready", "next_datetime", Time(next));
			});
			On("HourlyReward", r =>
			{
				var next = HourlyNext(r.Me);
				if (next > r.Now) throw new Refused("hourly reward not ready", Times(r.Now, next));
				r.Me.HourlyClaimed = r.Now;
				r.Me.Coins += HourlyCoins;
				var d = Times(r.Now, r.Now + State.HourlyEvery);
				d["amount"] = r.Me.Coins;
				return d;
			});
			On("SponsorsList", r => Sponsors.Select(s => (object)SponsorJson(s)).ToList());
			On("AttachSponsor", r =>
			{
				var bike = MyBike(r, r.Need("user_bike_id"));
				int id = r.Need("sponsor_id");
				var s = Sponsors.FirstOrDefault(x => (int)x[0] == id);
				if (s == null) throw new Refused("unknown sponsor " + id);
				bike.SponsorId = id;
				return J("user_bike_id", bike.Id, "sponsor_id", id);
			});
			On("CollectSponsorPayment", r =>
			{
				int id = r.Need("sponsor_id");
				if (id == -1) return J("currency_id", 1, "amount", 0);
				var bike = MyBike(r, r.Need("user_bike_id"));
				var s = Sponsors.FirstOrDefault(x => (int)x[0] == id);
				if (s == null) throw new Refused("unknown sponsor " + id);
				if (bike.SponsorPaid.Date >= r.Now.Date)
					throw new Refused("sponsor payment already collected today", Times(r.Now, NextDay(r.Now)));
				bike.SponsorPaid = r.Now;
				// What the collect screen shows (CollectSponsorPaymentController): base / 7, plus 70 for a player signed in
				// with Facebook or with a profile picture, times 1 + the general manager's rate (10% a level, levels 1-5), times 4.
				int gm = bike.Levels[4];
				float pay = (int)s[3] / 7 + (r.Me.FacebookId.Length > 0 || r.Me.ProfilePicture.Length > 0 ? 70 : 0);
				float rate = gm >= 1 && gm <= 5 ? gm * 10 / 100f : 0;
				int amount = (int)Math.Round((rate * pay + pay) * 4);
				r.Me.Coins += amount;
				return J("currency_id", 1, "amount", amount);
			});
			On("StoreDiamonds", r => Packs(DiamondPacks));
			On("StoreCoins", r => Packs(CoinPacks));
			On("BonusGoalList", r => BonusGoals.Select(g => (object)J("id", g[0], "name", g[1], "description", g[2],
				"amount", g[3], "currency", g[4], "custom_attribute", g[5])).ToList());
			On("CurrencyUpdate", r =>
			{
				int currency = CurrencyId(r.Str("currency_id"));
				int amount = r.Need("amount");
				string op = r.Str("operation");
				// "add" n adds n and "deduct" n takes n; the client only ever takes coins and diamonds.
				if (op != "add" && op != "deduct") throw new Refused("unknown operation " + op);
				int delta = op == "add" ? amount : -amount;
				if (delta > 0 && currency != 4) throw new Refused("currency can not be added by the client");
				if (delta < 0) Pay(r.Me, currency, -delta);
				else Give(r.Me, currency, delta);
				return J("currency_id", currency, "amount", Balance(r.Me, currency));
			});
			// The billing stand-in pays nothing, so no receipt can be verified here.
			On("IapReceiptCheck", r =>
			{
				var u = S.ById(r.Int("userId"));
				if (u == null || u.Bot) throw new Refused("unknown user", J("retry", 0));
				throw new Refused("receipt could not be verified", J("retry", 0));
			});
		}

		bool QuestionOpen(Req r) { return r.Me.QuestionAnswered == null || r.Me.QuestionAnswered.Value.Date < r.Now.Date; }

		static bool DailyOpen(User u, DateTime now) { return u.DailyClaimed == null || u.DailyClaimed.Value.Date < now.Date; }

		// Rewards collected in the current week: the streak goes on the day after a claim, else starts again.
		static int DailyDay(User u, DateTime now)
		{
			if (u.DailyClaimed == null) return 0;
			var last = u.DailyClaimed.Value.Date;
			if (last == now.Date) return u.DailyDay;
			return last == now.Date.AddDays(-1) ? u.DailyDay % 7 : 0;
		}

		static DateTime HourlyNext(User u) { return u.HourlyClaimed == null ? u.Created : u.HourlyClaimed.Value + State.HourlyEvery; }

		static List<object> Packs(object[][] packs)
		{
			return packs.Select(p => (object)J("name", p[0], "cost", p[1], "value", p[2], "percent_more_free", p[3])).ToList();
		}

		static Dictionary<string, object> SponsorJson(object[] s)
		{
			var daily = J("id", 1, "name", "Daily Sponsor", "amount", s[3], "currency_type", CurrencyName(1), "frequency", 1);
			return J("id", s[0], "name", s[1], "category_id", s[2], "available", 1, "sort_order", s[4],
				"sponsor_base", J("id", 0, "name", s[1], "amount", s[3], "currency_type", CurrencyName(1), "frequency", 7),
				"sponsor_goals", new List<object> { daily });
		}

		UserBike MyBike(Req r, int userBikeId)
		{
			var b = r.Me.Bikes.FirstOrDefault(x => x.Id == userBikeId);
			if (b == null) throw new Refused("bike not owned");
			return b;
		}
	}
}
