using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Client calls for the player's bikes, stat upgrades, bike prices and performance boosts. A reply
/// with an "error" key shows the error popup for purchases; for the other calls, and for failed
/// requests, only failedCallback runs.
/// </summary>
public class BikeEndpointController : IxraLiaEndpointController
{
	private void Awake()
	{
		// Every endpoint here that sends access_token is listed, so each picks up a new token.
		Player.OnUpdateAccessToken += delegate(string accessToken)
		{
			EditEndpointFieldValue("EquipBike", "access_token", accessToken);
			EditEndpointFieldValue("UserBikeInfo", "access_token", accessToken);
			EditEndpointFieldValue("PurchasePerfBoost", "access_token", accessToken);
			EditEndpointFieldValue("ConsumePerfBoost", "access_token", accessToken);
			EditEndpointFieldValue("PurchasePerfBoostAccBrake", "access_token", accessToken);
			EditEndpointFieldValue("ConsumePerfBoostAccBrake", "access_token", accessToken);
			EditEndpointFieldValue("ConsumeAllBoosts", "access_token", accessToken);
			EditEndpointFieldValue("PerfBoostList", "access_token", accessToken);
			EditEndpointFieldValue("BikePrices", "access_token", accessToken);
			EditEndpointFieldValue("PurchaseUpgrade", "access_token", accessToken);
			EditEndpointFieldValue("UnlockStat", "access_token", accessToken);
			EditEndpointFieldValue("UpgradeList", "access_token", accessToken);
			EditEndpointFieldValue("PurchaseBike", "access_token", accessToken);
			EditEndpointFieldValue("UserBikes", "access_token", accessToken);
		};
	}

	/// <summary>
	/// Builds the player's bike from a user bike object: "id" (user bike id), "bike_id" (catalogue
	/// id, which must be in BikeTables), "is_equipped", the stat levels "speed", "acceleration",
	/// "handling", "general_manager", "head_mechanic", "personal_trainer", "publicist", and
	/// optionally "sponsorship", "better_accel_count", "better_braking_count".
	/// </summary>
	public static BikeTemplate ParseUserBike(Dictionary<string, object> dict)
	{
		int bikeId = Convert.ToInt32(dict["bike_id"]);
		BikeInfoTable info = BikeTables.itemList.Find(o => o.id == bikeId);
		BikeTemplate bike;
		if (info.category == "Pro Team")
			bike = new ProBikeTemplate(info);
		else if (info.category == "Team")
			bike = new TeamBikeTemplate(info);
		else
			bike = new BikeTemplate(info);

		bike.UserBikeId = Convert.ToInt32(dict["id"]);
		bike.IsOwnedByPlayer = true;
		bike.IsEquippedByPlayer = Convert.ToInt32(dict["is_equipped"]) == 1;
		bike.Braking = Convert.ToInt32(dict["speed"]);
		bike.Acceleration = Convert.ToInt32(dict["acceleration"]);
		bike.Handling = Convert.ToInt32(dict["handling"]);
		bike.GeneralManager = Convert.ToInt32(dict["general_manager"]);
		bike.HeadMechanic = Convert.ToInt32(dict["head_mechanic"]);
		bike.PersonalTrainer = Convert.ToInt32(dict["personal_trainer"]);
		bike.Publicist = Convert.ToInt32(dict["publicist"]);
		if (dict.ContainsKey("sponsorship"))
			bike.Sponsorship = dict["sponsorship"].ToString();
		if (dict.ContainsKey("better_accel_count"))
			bike.BetterAccelCount = Convert.ToInt32(dict["better_accel_count"]);
		if (dict.ContainsKey("better_braking_count"))
			bike.BetterBrakingCount = Convert.ToInt32(dict["better_braking_count"]);
		return bike;
	}

	/// <summary>
	/// Replaces the owned bikes with the list and equips the one marked "is_equipped" (none: -1).
	/// </summary>
	public static void PopulateOwnedBikes(List<object> list)
	{
		Bikes bikes = Singleton<Bikes>.Instance;
		bikes.ownedBikes = new List<BikeTemplate>();
		foreach (object item in list)
			bikes.ownedBikes.Add(ParseUserBike(item as Dictionary<string, object>));
		bikes.ownedBikesTotal = bikes.ownedBikes.Count;

		bikes.equippedBike = bikes.ownedBikes.Find(o => o.IsEquippedByPlayer);
		bikes.EquippedBikeId = bikes.equippedBike != null ? bikes.equippedBike.UserBikeId : -1;
	}

	/// <summary>
	/// A new or changed owned bike replaces the one with the same user bike id, or is appended.
	/// </summary>
	private static void StoreOwnedBike(BikeTemplate bike)
	{
		Bikes bikes = Singleton<Bikes>.Instance;
		int index = bikes.ownedBikes.FindIndex(o => o.UserBikeId == bike.UserBikeId);
		if (index == -1)
			bikes.ownedBikes.Add(bike);
		else
			bikes.ownedBikes[index] = bike;
		bikes.ownedBikesTotal = bikes.ownedBikes.Count;
	}

	private static Dictionary<string, object> Dict(object json)
	{
		return WwwHandler.ConvertJsonToDict(json);
	}

	public void UserBikes(Action callback = null, Action failedCallback = null)
	{
		Post("UserBikes", false, delegate(object json) { PopulateOwnedBikes(WwwHandler.ConvertJsonToList(json)); }, callback, failedCallback);
	}

	public void UpdateUserBikes(Action callback = null, Action failedCallback = null)
	{
		UserBikes(callback, failedCallback);
	}

	/// <summary>
	/// Reads one user bike object and stores it among the owned bikes.
	/// </summary>
	public void UserBikeInfo(int bike_id, Action callback = null, Action failedCallback = null)
	{
		EditEndpointFieldValue("UserBikeInfo", "user_bike_id", bike_id);
		Post("UserBikeInfo", false, delegate(object json) { StoreOwnedBike(ParseUserBike(Dict(json))); }, callback, failedCallback);
	}

	/// <summary>
	/// bike_id is the user bike id. On success the owned bikes carry the equipped flag on that bike
	/// only, and Bikes.EquippedBikeId follows.
	/// </summary>
	public void EquipBike(int bike_id, Action callback = null, Action failedCallback = null)
	{
		EditEndpointFieldValue("EquipBike", "user_bike_id", bike_id);
		Post("EquipBike", false, delegate(object json)
		{
			Bikes bikes = Singleton<Bikes>.Instance;
			foreach (BikeTemplate bike in bikes.ownedBikes)
				bike.IsEquippedByPlayer = bike.UserBikeId == bike_id;
			BikeTemplate equipped = bikes.ownedBikes.Find(o => o.UserBikeId == bike_id);
			if (equipped != null)
			{
				bikes.equippedBike = equipped;
				bikes.EquippedBikeId = bike_id;
			}
		}, callback, failedCallback);
	}

	/// <summary>
	/// Reads the new balance ("currency_id", "amount") and the bought bike ("user_bike"), which
	/// joins the owned bikes.
	/// </summary>
	public void PurchaseBike(int bike_id, int economy_id, string currency, Action callback = null, Action failedCallback = null)
	{
		EditEndpointFieldValue("PurchaseBike", "bike_id", bike_id);
		EditEndpointFieldValue("PurchaseBike", "economy_id", economy_id);
		EditEndpointFieldValue("PurchaseBike", "currency", currency);
		Post("PurchaseBike", true, delegate(object json)
		{
			Dictionary<string, object> dict = Dict(json);
			UserEndpointController.SetBalance(dict);
			StoreOwnedBike(ParseUserBike(dict["user_bike"] as Dictionary<string, object>));
		}, callback, failedCallback);
	}

	/// <summary>
	/// Reads a list of {"bike_id", "coins", "diamonds", "coins_economy_id", "diamonds_economy_id"}
	/// into the catalogue rows of those bikes, so the shop shows the server's prices.
	/// </summary>
	public void GetBikePrices(Action callback = null, Action failedCallback = null)
	{
		Post("BikePrices", false, delegate(object json)
		{
			foreach (object item in WwwHandler.ConvertJsonToList(json))
			{
				Dictionary<string, object> dict = item as Dictionary<string, object>;
				int bikeId = Convert.ToInt32(dict["bike_id"]);
				foreach (BikeInfoTable info in BikeTables.items)
				{
					if (info.id != bikeId) continue;
					info.Coins = Convert.ToInt32(dict["coins"]);
					info.Diamonds = Convert.ToInt32(dict["diamonds"]);
					info.coinsEconomy = Convert.ToInt32(dict["coins_economy_id"]);
					info.diaEconomy = Convert.ToInt32(dict["diamonds_economy_id"]);
				}
			}
		}, callback, failedCallback);
	}

	/// <summary>
	/// Upgrades one stat of the given user bike. Reads "stat_key", "stat_value" and the new balance.
	/// </summary>
	public void PurchaseUpgrade(string userBikeId, string statKey, Action callback = null, Action failedCallback = null)
	{
		EditEndpointFieldValue("PurchaseUpgrade", "user_bike_id", userBikeId);
		EditEndpointFieldValue("PurchaseUpgrade", "stat_key", statKey);
		Post("PurchaseUpgrade", true, delegate(object json)
		{
			Dictionary<string, object> dict = Dict(json);
			UserEndpointController.SetBalance(dict);
			BikeTemplate bike = Singleton<Bikes>.Instance.ownedBikes.Find(o => o.UserBikeId + string.Empty == userBikeId);
			if (bike != null)
				SetStat(bike, dict["stat_key"].ToString(), Convert.ToInt32(dict["stat_value"]));
		}, callback, failedCallback);
	}

	/// <summary>
	/// Buys one level of statKey for the equipped bike at the given price. callback gets the reply's
	/// "stat_key" and "stat_value" (the new level); the caller applies them.
	/// </summary>
	public void PurchaseUpgrade(string statKey, string currency, int amount, Action<string, int> callback = null, Action failedCallback = null)
	{
		EditEndpointFieldValue("UnlockStat", "user_bike_id", Singleton<Bikes>.Instance.EquippedBikeId);
		EditEndpointFieldValue("UnlockStat", "stat_key", statKey);
		EditEndpointFieldValue("UnlockStat", "currency", currency);
		EditEndpointFieldValue("UnlockStat", "amount", amount);
		Dictionary<string, object> reply = null;
		Post("UnlockStat", true, delegate(object json)
		{
			reply = Dict(json);
			UserEndpointController.SetBalance(reply);
		}, delegate
		{
			if (callback != null) callback(reply["stat_key"].ToString(), Convert.ToInt32(reply["stat_value"]));
		}, failedCallback);
	}

	private static void SetStat(BikeTemplate bike, string statKey, int value)
	{
		switch (statKey)
		{
		case "speed": bike.Braking = value; break;
		case "acceleration": bike.Acceleration = value; break;
		case "handling": bike.Handling = value; break;
		case "general_manager": bike.GeneralManager = value; break;
		case "head_mechanic": bike.HeadMechanic = value; break;
		case "personal_trainer": bike.PersonalTrainer = value; break;
		case "publicist": bike.Publicist = value; break;
		}
	}

	/// <summary>
	/// Reads the upgrade prices: an object with a list of {"code", "currency", "amount"} under each
	/// stat name, into Store.upgradeStat.
	/// </summary>
	public void UpgradeList(Action callback = null, Action failedCallback = null)
	{
		Post("UpgradeList", false, delegate(object json)
		{
			Dictionary<string, object> dict = Dict(json);
			List<UpgradeStat> stats = new List<UpgradeStat>();
			foreach (string key in dict.Keys)
				stats.Add(new UpgradeStat(key, dict));
			Singleton<Store>.Instance.upgradeStat = stats;
		}, callback, failedCallback);
	}

	/// <summary>
	/// Reads a list of {"id", "count", "unlocked", "currency", "amount"} onto the store's boosts of
	/// those ids.
	/// </summary>
	public void GetPerfBoostList(Action callback = null, Action failedCallback = null)
	{
		Post("PerfBoostList", false, delegate(object json)
		{
			foreach (object item in WwwHandler.ConvertJsonToList(json))
			{
				Dictionary<string, object> dict = item as Dictionary<string, object>;
				int id = Convert.ToInt32(dict["id"]);
				CompulsivePurchase boost = Singleton<Store>.Instance.compulsivePurch.Find(o => o.id == id);
				if (boost != null)
					boost.UpdateFromServer(dict);
			}
		}, callback, failedCallback);
	}

	/// <summary>
	/// Reads the new balance; the caller counts the boost.
	/// </summary>
	public void PurchasePerfBoost(int purchId, string namecode, string currency, int amount, Action callback = null, Action failedCallback = null)
	{
		EditEndpointFieldValue("PurchasePerfBoost", "purchase_id", purchId);
		EditEndpointFieldValue("PurchasePerfBoost", "namecode", namecode);
		EditEndpointFieldValue("PurchasePerfBoost", "currency", currency);
		EditEndpointFieldValue("PurchasePerfBoost", "amount", amount);
		Post("PurchasePerfBoost", true, delegate(object json) { UserEndpointController.SetBalance(Dict(json)); }, callback, failedCallback);
	}

	/// <summary>
	/// pipeDelimited holds the purchase ids used, e.g. "12|14" (may be empty).
	/// </summary>
	public void ConsumePerfBoost(string pipeDelimited, Action callback = null, Action failedCallback = null)
	{
		EditEndpointFieldValue("ConsumePerfBoost", "purchase_ids", pipeDelimited);
		Post("ConsumePerfBoost", false, null, callback, failedCallback);
	}

	public void PurchasePerfBoostAccBrake(string currency, int amount, int user_bike_id, int economy_id, Action callback = null, Action failedCallback = null)
	{
		EditEndpointFieldValue("PurchasePerfBoostAccBrake", "currency", currency);
		EditEndpointFieldValue("PurchasePerfBoostAccBrake", "amount", amount);
		EditEndpointFieldValue("PurchasePerfBoostAccBrake", "user_bike_id", user_bike_id);
		EditEndpointFieldValue("PurchasePerfBoostAccBrake", "economy_id", economy_id);
		Post("PurchasePerfBoostAccBrake", true, delegate(object json) { UserEndpointController.SetBalance(Dict(json)); }, callback, failedCallback);
	}

	public void ConsumePerfBoostAccBrake(int user_bike_id, int economy_id, Action callback = null, Action failedCallback = null)
	{
		EditEndpointFieldValue("ConsumePerfBoostAccBrake", "user_bike_id", user_bike_id);
		EditEndpointFieldValue("ConsumePerfBoostAccBrake", "economy_id", economy_id);
		Post("ConsumePerfBoostAccBrake", false, null, callback, failedCallback);
	}

	public void ConsumeAllBoosts(string pipeDelimited, int userBikeId, Action callback = null, Action failedCallback = null)
	{
		EditEndpointFieldValue("ConsumeAllBoosts", "purchase_ids", pipeDelimited);
		EditEndpointFieldValue("ConsumeAllBoosts", "user_bike_id", userBikeId);
		Post("ConsumeAllBoosts", false, null, callback, failedCallback);
	}
}
