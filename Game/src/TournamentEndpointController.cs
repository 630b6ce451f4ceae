using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Client calls for tournaments and race scores. Every request goes to the tournament base URL
/// with the authorisation header. A reply with an "error" key or a failed request takes the
/// failure path: failedCallback, or the error text for the calls that report one.
/// </summary>
public class TournamentEndpointController : IxraLiaEndpointController
{
	private const string headerKey = "x-authorisation-token";

	private static readonly string[] tokenKeys = { "QuickRaceScore", "TournamentList", "TournamentLeaderboard", "TournamentJoin", "TournamentRace", "RaceAnalytics", "ClaimTournamentReward", "LoadTournaments", "JoinTournament", "LoadLeaderboard" };

	private void Awake()
	{
		// Every endpoint here sends access_token, so each picks up a new token.
		Player.OnUpdateAccessToken += delegate(string accessToken)
		{
			foreach (string key in tokenKeys)
				EditEndpointFieldValue(key, "access_token", accessToken);
		};
	}

	/// <summary>
	/// Posts the lookup's fields; callback gets the decoded reply (object or array) and null, or
	/// null and the error text (the "error" value, else the failed request's text).
	/// </summary>
	private void Post(string lookup, Action<object, string> callback)
	{
		Dictionary<string, string> headers = new Dictionary<string, string>();
		headers.Add(headerKey, EnvironmentVariables.authBaseToken);

		WwwHandler.PostRequest<string>(endpointSettings.GetUrl(lookup, EnvironmentVariables.tournBaseUrl), endpointSettings.GetPostFields(lookup), delegate(object obj, bool isError)
		{
			Dictionary<string, object> dict = WwwHandler.ConvertJsonToDict(obj);
			if (isError)
				callback(null, dict.ContainsKey("error") ? dict["error"].ToString() : obj + string.Empty);
			else if (dict.ContainsKey("error"))
				callback(null, dict["error"].ToString());
			else
				callback(WwwHandler.ConvertStringToJson(obj.ToString()), null);
		}, TimedCallback, headers);
	}

	private void Post(string lookup, Action<Dictionary<string, object>> onSuccess, Action callback, Action failedCallback)
	{
		Post(lookup, delegate(object json, string error)
		{
			if (error != null)
			{
				if (failedCallback != null) failedCallback();
				return;
			}
			if (onSuccess != null) onSuccess(WwwHandler.ConvertJsonToDict(json));
			if (callback != null) callback();
		});
	}

	/// <summary>
	/// dataToSend is the encrypted race result. callback always runs: with the reply ("coins",
	/// "diamonds", "nonce" for the next race) and an empty error, or with an empty dictionary and
	/// the error text.
	/// </summary>
	public void PostQuickRaceScore(string dataToSend, Action<Dictionary<string, object>, string> callback)
	{
		EditEndpointFieldValue("QuickRaceScore", "data", dataToSend);
		Post("QuickRaceScore", delegate(object json, string error)
		{
			Dictionary<string, object> dict = WwwHandler.ConvertJsonToDict(json);
			if (error == null && dict.ContainsKey("nonce"))
				Singleton<Player>.Instance.Nonce = dict["nonce"].ToString();
			if (callback != null) callback(dict, error ?? string.Empty);
		});
	}

	/// <summary>
	/// The reply is read by Tournament.GenerateTournamentList ("data", "data1", ...), which runs
	/// callback.
	/// </summary>
	public void PostTournamentList(Action callback = null, Action failedCallback = null)
	{
		Post("TournamentList", delegate(object json, string error)
		{
			if (error != null)
			{
				if (failedCallback != null) failedCallback();
				return;
			}
			Singleton<Tournament>.Instance.GenerateTournamentList(WwwHandler.ConvertJsonToDict(json), callback);
		});
	}

	/// <summary>
	/// For the selected tournament; the reply is read by Tournament.GenerateTournamentLeaderboards,
	/// which runs callback.
	/// </summary>
	public void PostTournamentLeaderboard(Action callback = null, Action failedCallback = null)
	{
		EditEndpointFieldValue("TournamentLeaderboard", "tournament_id", Singleton<Tournament>.Instance.selectedTournament.tournamentId);
		Post("TournamentLeaderboard", delegate(object json, string error)
		{
			if (error != null)
			{
				if (failedCallback != null) failedCallback();
				return;
			}
			Singleton<Tournament>.Instance.GenerateTournamentLeaderboards(WwwHandler.ConvertJsonToDict(json), callback);
		});
	}

	/// <summary>
	/// Pays the selected tournament's entry; reads the new balance ("currency_id", "amount"). An
	/// error (e.g. not enough currency) runs failedCallback.
	/// </summary>
	public void PostTournamentJoin(Action callback = null, Action failedCallback = null)
	{
		EditEndpointFieldValue("TournamentJoin", "tournament_id", Singleton<Tournament>.Instance.selectedTournament.tournamentId);
		Post("TournamentJoin", UserEndpointController.SetBalance, callback, failedCallback);
	}

	/// <summary>
	/// Sends a race in the selected tournament; the leaderboards are marked for reloading.
	/// </summary>
	public void PostTournamentRace(string dataToSend, int score, int userBikeId, Action callback = null, Action failedCallback = null)
	{
		EditEndpointFieldValue("TournamentRace", "tournament_id", Singleton<Tournament>.Instance.selectedTournament.tournamentId);
		EditEndpointFieldValue("TournamentRace", "data", dataToSend);
		EditEndpointFieldValue("TournamentRace", "score", score);
		EditEndpointFieldValue("TournamentRace", "user_bike_id", userBikeId);
		Post("TournamentRace", delegate(Dictionary<string, object> dict)
		{
			Singleton<Tournament>.Instance.updateLeaderboards = true;
		}, callback, failedCallback);
	}

	public void PostRaceAnalytics(string dataToSend, Action callback = null, Action failedCallback = null)
	{
		EditEndpointFieldValue("RaceAnalytics", "data", dataToSend);
		Post("RaceAnalytics", null, callback, failedCallback);
	}

	/// <summary>
	/// Sends the winner's details for a physical prize; an error shows the error popup.
	/// </summary>
	public void ClaimTournamentReward(string name, string receipt, string email, string shipping_address, string msgId, Action callback = null, Action failedCallback = null)
	{
		EditEndpointFieldValue("ClaimTournamentReward", "name", name);
		EditEndpointFieldValue("ClaimTournamentReward", "receipt", receipt);
		EditEndpointFieldValue("ClaimTournamentReward", "email", email);
		EditEndpointFieldValue("ClaimTournamentReward", "shipping_address", shipping_address);
		EditEndpointFieldValue("ClaimTournamentReward", "message_id", msgId);
		Post("ClaimTournamentReward", delegate(object json, string error)
		{
			if (error != null)
				ErrorPopup(error, failedCallback);
			else if (callback != null)
				callback();
		});
	}

	/// <summary>
	/// The reply is an array of tournament objects with the keys "Id", "Name", "Circuit_id",
	/// "Circuit_name", "Time_left", "On_race" (0/1), "start_date", "end_date", "Amount_1st",
	/// "Amount_2nd", "Amount_3rd", "Currency_1st", "Currency_2nd", "Currency_3rd", "Competitors",
	/// "Entry_fee", "Currency_entry_fee".
	/// </summary>
	public void LoadTournaments(Action<TournamentObject[], string> callback)
	{
		Post("LoadTournaments", delegate(object json, string error)
		{
			if (error != null)
			{
				callback(null, error);
				return;
			}
			List<TournamentObject> tournaments = new List<TournamentObject>();
			foreach (object item in WwwHandler.ConvertJsonToList(json))
			{
				Dictionary<string, object> dict = item as Dictionary<string, object>;
				TournamentObject t = new TournamentObject();
				t.Id = Convert.ToInt32(dict["Id"]);
				t.Name = dict["Name"].ToString();
				t.Circuit_id = Convert.ToInt32(dict["Circuit_id"]);
				t.Circuit_name = dict["Circuit_name"].ToString();
				t.Time_left = dict["Time_left"].ToString();
				t.On_race = Convert.ToInt32(dict["On_race"]) == 1;
				t.startDate = DateTime.Parse(dict["start_date"].ToString());
				t.endDate = DateTime.Parse(dict["end_date"].ToString());
				t.Amount_1st = Convert.ToInt32(dict["Amount_1st"]);
				t.Amount_2nd = Convert.ToInt32(dict["Amount_2nd"]);
				t.Amount_3rd = Convert.ToInt32(dict["Amount_3rd"]);
				t.Currency_1st = dict["Currency_1st"].ToString();
				t.Currency_2nd = dict["Currency_2nd"].ToString();
				t.Currency_3rd = dict["Currency_3rd"].ToString();
				t.Competitors = Convert.ToInt32(dict["Competitors"]);
				t.Entry_fee = Convert.ToInt32(dict["Entry_fee"]);
				t.Currency_entry_fee = dict["Currency_entry_fee"].ToString();
				tournaments.Add(t);
			}
			callback(tournaments.ToArray(), null);
		});
	}

	/// <summary>
	/// Pays the entry fee; the reply's "Currency" ("Coins"/"Diamonds") and "Amount" are the new
	/// balance, which the caller applies.
	/// </summary>
	public void JoinTournament(int tournamentId, Action<TournamentJoinResult, string> callback)
	{
		EditEndpointFieldValue("JoinTournament", "tournament_id", tournamentId);
		Post("JoinTournament", delegate(object json, string error)
		{
			if (error != null)
			{
				callback(null, error);
				return;
			}
			Dictionary<string, object> dict = WwwHandler.ConvertJsonToDict(json);
			TournamentJoinResult result = new TournamentJoinResult();
			result.Currency = dict["Currency"].ToString();
			result.Amount = Convert.ToInt32(dict["Amount"]);
			callback(result, null);
		});
	}

	/// <summary>
	/// The reply is an array of entries with "UserId", "UserName", "Score", "Rank", "ProfilePic",
	/// "BikeImage", "BikeStatsCurrent", "BikeStatsTotal".
	/// </summary>
	public void LoadLeaderboard(int tournamentId, Action<TournamentLeaderboardEntry2[], string> callback)
	{
		EditEndpointFieldValue("LoadLeaderboard", "tournament_id", tournamentId);
		Post("LoadLeaderboard", delegate(object json, string error)
		{
			if (error != null)
			{
				callback(null, error);
				return;
			}
			List<TournamentLeaderboardEntry2> entries = new List<TournamentLeaderboardEntry2>();
			foreach (object item in WwwHandler.ConvertJsonToList(json))
			{
				Dictionary<string, object> dict = item as Dictionary<string, object>;
				TournamentLeaderboardEntry2 e = new TournamentLeaderboardEntry2();
				e.UserId = Convert.ToInt32(dict["UserId"]);
				e.UserName = dict["UserName"].ToString();
				e.Score = Convert.ToUInt64(dict["Score"]);
				e.Rank = Convert.ToInt32(dict["Rank"]);
				e.ProfilePic = dict["ProfilePic"].ToString();
				e.BikeImage = dict["BikeImage"].ToString();
				e.BikeStatsCurrent = dict["BikeStatsCurrent"].ToString();
				e.BikeStatsTotal = dict["BikeStatsTotal"].ToString();
				entries.Add(e);
			}
			callback(entries.ToArray(), null);
		});
	}

	/// <summary>
	/// Makes t the tournament the other screens and requests work on.
	/// </summary>
	public void SelectTournament(TournamentObject t)
	{
		Singleton<Game>.Instance.TournamentReference = t;
	}
}
