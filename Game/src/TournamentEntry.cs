using System;
using System.Collections.Generic;

/// <summary>
/// A tournament of the TournamentList reply's "data". The reply packs several values into
/// '|'-separated texts, which Tournament also reads when it filters the list:
/// "timestamp" = instance id|start|end|expiry|server time now; "desc" = winning condition|name
/// (a translation key); "prize1", "prize2", … = one PrizeEntry each; "configs" = entry limits, of
/// which index 19 is the minimum IAP. The other keys hold one value each: "id", "entry_cost",
/// "entry_currency" (CurrencyType), "sort_order", "num_entrants", "entry_once" (1 = one entry fee
/// for the whole tournament), "last_entry_minutes", "bike_provided" (bike id lent for the race),
/// "sponsor_name", "sponsor_slogan", "helpshift_link", "top" (the leading player, a leaderboard
/// row), and the ','-separated lists "bike_restriction" ("none", "open", "team", "pro_bike",
/// "provided" or bike ids; missing = "none"), "circuit_restriction" ("random" or circuit ids),
/// "rules" ("free_ticket", "no_coins") and "compulsives" ("all", "none" or boost codes; missing =
/// "all"). isJoined, entriesPaid, userBikeId and playerScore are the player's state, set by the
/// game as the player enters and races.
/// </summary>
public class TournamentEntry
{
	public int tournamentId;
	public string tournamentInstanceId = string.Empty;
	public string startTimestamp = string.Empty;
	public string endTimestamp = string.Empty;
	public string currentTimeStamp = string.Empty;
	public int winningCondition;
	public int sortOrder;
	public int numEntrants;

	public int entryCost;
	public int entryCurrency;
	public bool isEntryOnce;
	public int lastEntryInMinutes;
	public int minIAP;
	public int bikeProvided;

	public List<string> bikeRestriction = new List<string>();
	public List<string> circuitRestriction = new List<string>();
	public List<string> rulesModification = new List<string>();
	public List<string> isCompulsivesAllowed = new List<string>();
	public List<PrizeEntry> prizes = new List<PrizeEntry>();

	public string sponsorName = string.Empty;
	public string sponsorSlogan = string.Empty;
	public string helpshiftLinkDisplay = string.Empty;
	public TournamentLeaderboardEntry currentTop = new TournamentLeaderboardEntry(new Dictionary<string, object>());

	public bool isJoined;
	public bool entriesPaid;
	public int userBikeId;
	public ulong playerScore;

	private string displayName = string.Empty;

	public TournamentEntry()
	{
	}

	public TournamentEntry(Dictionary<string, object> dict)
	{
		tournamentId = Int(dict, "id");

		string[] timestamp = Parts(dict, "timestamp", '|');
		tournamentInstanceId = Part(timestamp, 0);
		startTimestamp = Part(timestamp, 1);
		endTimestamp = Part(timestamp, 2);
		currentTimeStamp = Part(timestamp, 4);

		string[] desc = Parts(dict, "desc", '|');
		int.TryParse(Part(desc, 0), out winningCondition);
		displayName = Part(desc, 1);

		for (int i = 1; dict.ContainsKey("prize" + i); i++)
		{
			prizes.Add(new PrizeEntry(dict["prize" + i].ToString()));
		}

		string[] configs = Parts(dict, "configs", '|');
		int.TryParse(Part(configs, 19), out minIAP);

		sortOrder = Int(dict, "sort_order");
		numEntrants = Int(dict, "num_entrants");
		entryCost = Int(dict, "entry_cost");
		entryCurrency = Int(dict, "entry_currency");
		isEntryOnce = Int(dict, "entry_once") == 1;
		lastEntryInMinutes = Int(dict, "last_entry_minutes");
		bikeProvided = Int(dict, "bike_provided");

		sponsorName = Text(dict, "sponsor_name");
		sponsorSlogan = Text(dict, "sponsor_slogan");
		helpshiftLinkDisplay = Text(dict, "helpshift_link");

		if (dict.ContainsKey("top"))
		{
			currentTop = new TournamentLeaderboardEntry(dict["top"] as Dictionary<string, object>);
		}

		bikeRestriction = List(dict, "bike_restriction", "none");
		circuitRestriction = List(dict, "circuit_restriction", null);
		rulesModification = List(dict, "rules", null);
		isCompulsivesAllowed = List(dict, "compulsives", "all");
	}

	/// <summary>
	/// The name in the player's language; a name with no translation shows as it is.
	/// </summary>
	public string tournamentDisplayName()
	{
		if (string.IsNullOrEmpty(displayName))
			return string.Empty;

		string translated = Singleton<Game>.Instance.GetTranslatedText(displayName);
		return string.IsNullOrEmpty(translated) ? displayName : translated;
	}

	private static int Int(Dictionary<string, object> dict, string key)
	{
		return dict.ContainsKey(key) ? Convert.ToInt32(dict[key]) : 0;
	}

	private static string Text(Dictionary<string, object> dict, string key)
	{
		return dict.ContainsKey(key) ? dict[key].ToString() : string.Empty;
	}

	private static string[] Parts(Dictionary<string, object> dict, string key, char separator)
	{
		return Text(dict, key).Split(separator);
	}

	private static string Part(string[] parts, int index)
	{
		return parts.Length > index ? parts[index] : string.Empty;
	}

	/// <summary>
	/// A missing or empty list gives the one value fallback, or no values when fallback is null.
	/// </summary>
	private static List<string> List(Dictionary<string, object> dict, string key, string fallback)
	{
		List<string> values = new List<string>();
		foreach (string part in Parts(dict, key, ','))
		{
			if (part.Trim().Length > 0)
				values.Add(part.Trim());
		}
		if (values.Count == 0 && fallback != null)
			values.Add(fallback);
		return values;
	}
}
