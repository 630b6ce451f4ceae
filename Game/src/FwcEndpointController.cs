using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Client calls for the world championship: standings, contributors, the current round and the
/// prize claims. Standings replies use the keys Leaderboard.PopuplateFwcItems reads ("fwcRiders",
/// "fwcSeason", "fwcContributors", "roundInfo"). A reply with an "error" key or a failed request
/// runs failedCallback; the claims show the error popup first.
/// </summary>
public class FwcEndpointController : IxraLiaEndpointController
{
	/// <summary>
	/// Lookup key of each GetLeaderboard mode: 0 riders, 1 one rider's top contributors, 2
	/// contributors, 3 season.
	/// </summary>
	private static readonly string[] leaderboardKeys = { "FwcRidersLeaderboard", "FwcRiderContributors", "FwcContributorsLeaderboard", "FwcSeasonLeaderboard" };

	private void Awake()
	{
		// Every endpoint here that sends access_token is listed, so each picks up a new token.
		Player.OnUpdateAccessToken += delegate(string accessToken)
		{
			EditEndpointFieldValue("FWC", "access_token", accessToken);
			foreach (string key in leaderboardKeys)
				EditEndpointFieldValue(key, "access_token", accessToken);
			EditEndpointFieldValue("FwcRound", "access_token", accessToken);
			EditEndpointFieldValue("ClaimFwcSeason", "access_token", accessToken);
			EditEndpointFieldValue("ClaimFwcSeasonRound", "access_token", accessToken);
		};
	}

	/// <summary>
	/// modes is a comma-separated list of the sections wanted; the reply holds those sections.
	/// </summary>
	public void GetFWC(string modes, Action callback = null, Action failedCallback = null)
	{
		EditEndpointFieldValue("FWC", "modes", modes);
		Post("FWC", false, Singleton<Leaderboard>.Instance.PopuplateFwcItems, callback, failedCallback);
	}

	public void GetLeaderboard(int mode, Action callback = null, Action failedCallback = null)
	{
		Post(leaderboardKeys[mode], false, Singleton<Leaderboard>.Instance.PopuplateFwcItems, callback, failedCallback);
	}

	/// <summary>
	/// Mode 1: the reply is a list of contributor objects for the rider, which replaces
	/// Leaderboard.fwcTopContributors.
	/// </summary>
	public void GetLeaderboard(int mode, int rider, Action callback = null, Action failedCallback = null)
	{
		EditEndpointFieldValue(leaderboardKeys[mode], "rider_id", rider);
		Post(leaderboardKeys[mode], false, delegate(object json)
		{
			List<ContributorEntry> contributors = new List<ContributorEntry>();
			foreach (object item in WwwHandler.ConvertJsonToList(json))
				contributors.Add(new ContributorEntry(item as Dictionary<string, object>));
			Singleton<Leaderboard>.Instance.fwcTopContributors = contributors;
		}, callback, failedCallback);
	}

	public void GetRound(Action callback = null, Action failedCallback = null)
	{
		Post("FwcRound", false, Singleton<Leaderboard>.Instance.PopuplateFwcItems, callback, failedCallback);
	}

	public void ClaimFWCSeason(string receipt, string email, string shippingAddress, Action callback = null, Action failedCallback = null)
	{
		Claim("ClaimFwcSeason", receipt, email, shippingAddress, callback, failedCallback);
	}

	public void ClaimFWCSeasonRound(string receipt, string email, string shippingAddress, Action callback = null, Action failedCallback = null)
	{
		Claim("ClaimFwcSeasonRound", receipt, email, shippingAddress, callback, failedCallback);
	}

	private void Claim(string lookup, string receipt, string email, string shippingAddress, Action callback, Action failedCallback)
	{
		EditEndpointFieldValue(lookup, "receipt", receipt);
		EditEndpointFieldValue(lookup, "email", email);
		EditEndpointFieldValue(lookup, "shipping_address", shippingAddress);
		Post(lookup, true, null, callback, failedCallback);
	}
}
