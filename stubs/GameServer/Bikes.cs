// Part of the stand-in of the game's backend server (not rebuilt): the keys of
// BikeEndpointSettings.json - owned bikes, equip, bike prices and purchase, stat upgrades and their
// prices, and performance boosts (bought, held and consumed).
using System;
using System.Collections.Generic;
using System.Linq;

namespace GameServer
{
	public partial class Server
	{
		// Stat keys in BikeRow.Stats order.
		static readonly string[] StatKeys = { "speed", "acceleration", "handling", "personal_trainer", "general_manager", "head_mechanic", "publicist" };
		const int AccelBoostEconomy = 34, BrakeBoostEconomy = 33;

		// Price of raising stat s from level: bike stats cost coins, staff cost more coins; a staff's first step
		// (its unlock) is 0, the step the game sells for money.
		static int StatPrice(int s, int level) { return s >= 3 && level == 0 ? 0 : (s < 3 ? 500 : 2000) * (level + 1); }

		// Price of one acceleration or braking boost at the bike's level of that stat.
		static int AccBrakePrice(int level) { return 5 + level; }

		void AddBike()
		{
			On("UserBikes", r => r.Me.Bikes.Select(b => (object)UserBikeJson(r.Me, b)).ToList());
			On("UserBikeInfo", r => UserBikeJson(r.Me, MyBike(r, r.Need("user_bike_id"))));
			On("EquipBike", r =>
			{
				var bike = MyBike(r, r.Need("user_bike_id"));
				foreach (var b in r.Me.Bikes) b.Equipped = b == bike;
				return UserBikeJson(r.Me, bike);
			});
			On("BikePrices", r => Catalogue.Rows.Where(x => x.Id > 0).Select(x => (object)J("bike_id", x.Id, "coins", x.Coins,
				"diamonds", x.Diamonds, "coins_economy_id", x.CoinsEconomy, "diamonds_economy_id", x.DiaEconomy)).ToList());
			On("PurchaseBike", r =>
			{
				int id = r.Need("bike_id");
				var row = Catalogue.Rows.FirstOrDefault(x => x.Id == id && x.Id > 0 && x.SortOrder != -1);
				if (row == null) throw new Refused("unknown bike " + id);
				if (r.Me.Bikes.Any(b => b.BikeId == id)) throw new Refused("bike already owned");
				int currency = CurrencyId(r.Str("currency"));
				int economy = r.Need("economy_id");
				int price;
				if (currency == 1 && economy == row.CoinsEconomy) price = row.Coins;
				else if (currency == 2 && economy == row.DiaEconomy) price = row.Diamonds;
				else if (currency == 2 && economy == row.DiscountDiaEconomy) price = row.DiscountDiamonds;
				else throw new Refused("price not found for economy id " + economy);
				if (price == 0) throw new Refused("bike not sold for " + CurrencyName(currency));
				Pay(r.Me, currency, price);
				var bike = S.NewBike(id, false);
				r.Me.Bikes.Add(bike);
				return J("currency_id", currency, "amount", Balance(r.Me, currency), "user_bike", UserBikeJson(r.Me, bike));
			});
			On("UpgradeList", r =>
			{
				var d = new Dictionary<string, object>();
				for (int s = 0; s < StatKeys.Length; s++)
				{
					int stat = s;
					d[StatKeys[s]] = Enumerable.Range(0, 10).Select(l => (object)J("code", StatKeys[stat] + l + "To" + (l + 1),
						"currency", "Coins", "amount", StatPrice(stat, l))).ToList();
				}
				foreach (var name in new[] { "AccelerationPercentIncrease", "BrakingPercentIncrease" })
					d[name] = Enumerable.Range(0, 10).Select(l => (object)J("code", name + l + "To" + (l + 1), "currency", "Diamonds",
						"amount", AccBrakePrice(l))).ToList();
				return d;
			});
			On("PurchaseUpgrade", r => Upgrade(r));
			On("UnlockStat", r => Upgrade(r));
			On("PerfBoostList", r => Boosts.Rows.Select(b => (object)J("id", b.Id, "count", r.Me.Boosts.TryGetValue(b.Id, out int n) ? n : 0,
				"unlocked", 1, "currency", b.Currency, "amount", b.Cost)).ToList());
			// The client pays the price it shows (a mystery box pays the box's price for the rolled
			// prize); currency "" with amount 0 is a prize awarded for free.
			On("PurchasePerfBoost", r =>
			{
				int id = r.Need("purchase_id");
				var boost = Boosts.Rows.FirstOrDefault(b => b.Id == id);
				if (boost == null) throw new Refused("unknown boost " + id);
				int amount = r.Int("amount");
				int currency = r.Str("currency").Length == 0 && amount == 0 ? 1 : CurrencyId(r.Str("currency"));
				Pay(r.Me, currency, amount);
				r.Me.Boosts[id] = boost.BoxItem ? 1 : (r.Me.Boosts.TryGetValue(id, out int n) ? n : 0) + 1;
				return J("currency_id", currency, "amount", Balance(r.Me, currency), "id", id, "count", r.Me.Boosts[id]);
			});
			On("ConsumePerfBoost", r => Consume(r, r.Str("purchase_ids")));
			On("ConsumeAllBoosts", r =>
			{
				var bike = MyBike(r, r.Need("user_bike_id"));
				var d = Consume(r, r.Str("purchase_ids"));
				d["user_bike"] = UserBikeJson(r.Me, bike);
				return d;
			});
			On("PurchasePerfBoostAccBrake", r =>
			{
				var bike = MyBike(r, r.Need("user_bike_id"));
				int economy = AccBrakeEconomy(r);
				int currency = CurrencyId(r.Str("currency"));
				int price = AccBrakePrice(bike.Levels[economy == AccelBoostEconomy ? 1 : 0]);
				if (currency != 2) throw new Refused("boost is sold for diamonds");
				Pay(r.Me, currency, price);
				bike.AccBrake[economy] = (bike.AccBrake.TryGetValue(economy, out int n) ? n : 0) + 1;
				return J("currency_id", currency, "amount", Balance(r.Me, currency), "user_bike", UserBikeJson(r.Me, bike));
			});
			On("ConsumePerfBoostAccBrake", r =>
			{
				var bike = MyBike(r, r.Need("user_bike_id"));
				int economy = AccBrakeEconomy(r);
				if (!bike.AccBrake.TryGetValue(economy, out int n) || n <= 0) throw new Refused("no boost to consume");
				bike.AccBrake[economy] = n - 1;
				return UserBikeJson(r.Me, bike);
			});
		}

		static int AccBrakeEconomy(Req r)
		{
			int e = r.Need("economy_id");
			if (e != AccelBoostEconomy && e != BrakeBoostEconomy) throw new Refused("unknown boost economy id " + e);
			return e;
		}

		// One level more of stat_key on the given (else the equipped) bike, at the server's price.
		Dictionary<string, object> Upgrade(Req r)
		{
			int ub = r.Int("user_bike_id", -1);
			var bike = ub > 0 ? MyBike(r, ub) : r.Me.Equipped ?? throw new Refused("no bike equipped");
			string key = r.Str("stat_key");
			int s = Array.IndexOf(StatKeys, key);
			if (s < 0) throw new Refused("unknown stat " + key);
			int level = bike.Levels[s];
			if (level >= bike.Row.StatMax[s]) throw new Refused("stat already at maximum");
			Pay(r.Me, 1, StatPrice(s, level));
			bike.Levels[s] = level + 1;
			return J("stat_key", key, "stat_value", bike.Levels[s], "currency_id", 1, "amount", r.Me.Coins, "user_bike_id", bike.Id);
		}

		// purchase_ids "12|14": one of each boost is used; a boost not held is refused.
		Dictionary<string, object> Consume(Req r, string ids)
		{
			var list = ids.Split('|', StringSplitOptions.RemoveEmptyEntries).Select(x => int.TryParse(x, out int v) ? v : throw new Refused("invalid boost id " + x)).ToList();
			foreach (var g in list.GroupBy(x => x))
				if (!r.Me.Boosts.TryGetValue(g.Key, out int n) || n < g.Count()) throw new Refused("boost not held: " + g.Key);
			foreach (int id in list) r.Me.Boosts[id]--;
			return J("consumed", list.Count, "boosts", list.Distinct().Select(id => (object)J("id", id, "count", r.Me.Boosts[id])).ToList());
		}

		Dictionary<string, object> UserBikeJson(User u, UserBike b)
		{
			var d = J("id", b.Id, "bike_id", b.BikeId, "is_equipped", b.Equipped ? 1 : 0, "sponsorship", b.SponsorId.ToString(),
				"better_accel_count", b.AccBrake.TryGetValue(AccelBoostEconomy, out int a) ? a : 0,
				"better_braking_count", b.AccBrake.TryGetValue(BrakeBoostEconomy, out int br) ? br : 0, "score", b.Score);
			for (int s = 0; s < StatKeys.Length; s++) d[StatKeys[s]] = b.Levels[s];
			return d;
		}
	}
}
