/*
 * Keeps the tournament list and the leaderboard of the selected tournament as shared singleton
 * state. GenerateTournamentList reads the server dictionaries and keeps each tournament that has
 * not expired and whose pipe-delimited config fields let the player in. It then marks the joined
 * tournaments and sorts the list by sortOrder. SelectTournament must set selectedTournament before
 * the leaderboard, bike-restriction and score methods run, because they all use it.
 * UpdateTournLeaderboards adds a race result to the player's row and then moves local ranks. Each
 * builder runs its callback synchronously at the end.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

public class Tournament : Singleton<Tournament>
{
	#region public fields

	/// <summary>
	/// Set by SelectTournament; null until then, and also null when no tournament has the requested
	/// id.
	/// </summary>
	public TournamentEntry selectedTournament;
	public bool updateLeaderboards;
	/// <summary>
	/// Baseline that UpdateTournLeaderboards compares against; this class only reads it.
	/// </summary>
	public ulong storedLocalLbScore;
	/// <summary>
	/// -1 means nothing is selected yet, so the first SelectTournament call always sets
	/// updateLeaderboards.
	/// </summary>
	public int storedEntryId = -1;
	public List<TournamentEntry> tournaments = new List<TournamentEntry>();
	public List<TournamentLeaderboardEntry> tournamentLeaderboards = new List<TournamentLeaderboardEntry>();

	#endregion

	#region public events

	public delegate void ChangeSelectedTourn();
	/// <summary>
	/// Raised after every SelectTournament call, even when the id matched no tournament.
	/// </summary>
	public static event ChangeSelectedTourn changeSelectedTourn;

	#endregion

	#region public methods

	/// <summary>
	/// Expects dict["data"] to hold tournament dictionaries and dict["data1"] to hold joined
	/// entries whose "d" value is tournamentId|instanceId|userBikeId; if either list is missing,
	/// its foreach throws.
	/// </summary>
	public void GenerateTournamentList(Dictionary<string, object> dict, System.Action callback)
	{
		if(dict.ContainsKey("division"))
			Singleton<Player>.Instance.Division = Convert.ToInt32(dict["division"]);
		
		if(dict.ContainsKey("countryCode"))
			Singleton<Game>.Instance.countryCode = Convert.ToString(dict["countryCode"]);

		if(dict.ContainsKey("iap"))
			Singleton<Player>.Instance.IAP = Convert.ToInt32(dict["iap"]);

		// Only the presence of the allowTest key matters, not its value.
		bool allowTestTournaments = false;
		if(dict.ContainsKey("allowTest"))
			allowTestTournaments = true;
		else
			allowTestTournaments = false;

		List<object> listedDictData = dict["data"] as List<object>;
		List<object> listedDictData1 = dict["data1"] as List<object>;
		// Assigns a new list instead of clearing the old one, so anyone holding the old list keeps
		// the old entries.
		tournaments = new List<TournamentEntry>();

		foreach(var tournamentData in listedDictData)
		{
			Dictionary<string, object> genTournDict = tournamentData as Dictionary<string, object>;
			// The timestamp field is pipe-delimited: index 0 is the instance id, 3 is the expiry
			// and 4 is the server's current time, so expiry is measured against that value, not
			// the device clock.
			string[] delimConfigs = GameUtils.SplitString(genTournDict["timestamp"].ToString(), '|');
			DateTime currentTimeStamp = DateTime.Parse(delimConfigs[4]);
			DateTime expireTimeStamp = DateTime.Parse(delimConfigs[3]);
			double seconds = expireTimeStamp.Subtract(currentTimeStamp).TotalSeconds;

			// Tournaments with zero or negative time left are dropped before any other check.
			if(seconds > 0)
			{
				bool matchExcl = true;
				if(genTournDict.ContainsKey("excl"))
				{
					// The excl list may use commas or pipes; commas become pipes so one split
					// covers both, e.g. "12,34|56" gives 12, 34 and 56. A non-numeric id makes
					// Convert.ToInt32 throw.
					string excludedIds = genTournDict["excl"].ToString().Replace(",","|");
					if(excludedIds.Length > 0)
					{
						string[] exclIds = GameUtils.SplitString(excludedIds, '|');
						if(exclIds.Length > 0)
						{
							foreach(string uid in exclIds)
							{
								int exclPlayerId = Convert.ToInt32(uid);
								if(Singleton<Player>.Instance.Id == exclPlayerId)
								{
									matchExcl = false;
									break;
								}
							}
						}
					}
				}

				if(matchExcl)
				{
					string tournamentInstanceId = delimConfigs[0].ToString();
				
					// A tournament the player has already entered skips the eligibility checks
					// below, so it stays listed even if the player no longer qualifies.
					if(HasEnteredTournament(tournamentInstanceId, listedDictData1))
						tournaments.Add(new TournamentEntry(genTournDict));
					else
					{
						delimConfigs = GameUtils.SplitString(genTournDict["desc"].ToString(), '|');
						int tournTypeId = Convert.ToInt32(delimConfigs[0]);

						bool containsPrizeBikeId = true;
						delimConfigs = GameUtils.SplitString(genTournDict["prize1"].ToString(), '|');
						// In prize1, class 3 means a bike prize with the bike id at index 3; the
						// tournament is hidden if the player already owns that bike.
						bool prizeBikeIdClassID = Convert.ToInt32(delimConfigs[0]) == 3 ? true : false;
						int prizeBikeId;
						if(prizeBikeIdClassID)
						{
							prizeBikeId = Convert.ToInt32(delimConfigs[3]);
							if(PrizeBikeOwned(prizeBikeId))
								containsPrizeBikeId = false;
						}

						// Config indices used below: 12/14 player level, 13/15 bike level, 16/17
						// race count, 19 purchase threshold, 20/21 division.
						string[] delimConfigs1 = GameUtils.SplitString(genTournDict["configs"].ToString(), '|');

						// The && chain short-circuits, so each later check, and its index reads,
						// runs only if every earlier one passed.
						if(containsPrizeBikeId && PlayerCountryAllowed(genTournDict, allowTestTournaments) && PlayerLevelAllowed(delimConfigs1) && PlayerNumRacesAllowed(delimConfigs1) && BikeLevelAllowed(delimConfigs1) && PlayerDivisionAllowed(delimConfigs1) && PlayerPurchaserAllowed(delimConfigs1))
							tournaments.Add(new TournamentEntry(genTournDict));
					}
				}
			}
		}

		// Runs after filtering, so only tournaments still in the list get the joined flag and the
		// user bike.
		foreach(var joinedEntry in listedDictData1)
		{
			Dictionary<string, object> tournDict = joinedEntry as Dictionary<string, object>;
			if(tournDict.ContainsKey("d"))
			{
				string[] delim = GameUtils.SplitString(tournDict["d"].ToString(), '|');

				var td = tournaments.Find(o => o.tournamentId == int.Parse(delim[0])
					&& o.tournamentInstanceId == delim[1].ToString());

				if(td != null)
				{
					td.isJoined = true;
					td.userBikeId = int.Parse(delim[2]);
					td.entriesPaid = false;
					// Copies the joined bike into selectedTournament when the tournamentId
					// matches; this reads selectedTournament, so it must be set whenever a joined
					// match is found.
					if(td.tournamentId == selectedTournament.tournamentId)
						selectedTournament.userBikeId = td.userBikeId;
				}
			}
		}

		// Sorts by ascending sortOrder; List.Sort is not stable, so tournaments with equal
		// sortOrder can come out in any order.
		tournaments.Sort(delegate(TournamentEntry x, TournamentEntry y) { return x.sortOrder.CompareTo(y.sortOrder); });

		if(callback != null) callback();
	}

	/// <summary>
	/// Builds one of two layouts: when winningCondition is not 5, server rows are kept as sent and
	/// the player's row is merged in; when it is 5, rows get ranks relative to the player, who gets
	/// rank 0.
	/// </summary>
	public void GenerateTournamentLeaderboards(Dictionary<string, object> dict, System.Action callback)
	{
		tournamentLeaderboards = new List<TournamentLeaderboardEntry>();

		if(selectedTournament.winningCondition != 5)
		{
			Dictionary<string, object> playerDict;
			// The player's own row, if sent, goes in first, so a copy of the player in data is
			// then skipped.
			if(dict.ContainsKey("player"))
			{
				playerDict = dict["player"] as Dictionary<string, object>;
				tournamentLeaderboards.Add(new TournamentLeaderboardEntry(playerDict));
			}

			List<object> listedDictData = dict["data"] as List<object>;
			foreach(var row in listedDictData)
			{
				var genTournDict = row as Dictionary<string, object>;
				// i points at the row just added; when the player's copy was skipped it stays 0,
				// which is the player row added from "player".
				int i = 0;

				if(Convert.ToInt32(genTournDict["userId"]) == Singleton<Player>.Instance.UserInfo.id)
				{
					var alreadyListedPlayer = tournamentLeaderboards.Find(obj => obj.userId == Singleton<Player>.Instance.UserInfo.id);
					if(alreadyListedPlayer == null)
					{
						this.tournamentLeaderboards.Add(new TournamentLeaderboardEntry(genTournDict));
						i = tournamentLeaderboards.Count - 1;
					}
				}
				else
				{
					tournamentLeaderboards.Add(new TournamentLeaderboardEntry(genTournDict));
					i = tournamentLeaderboards.Count - 1;
				}

				// Keeps the higher of the server score and the local playerScore, e.g. server 900
				// and local 1200 shows 1200.
				if(Convert.ToInt32(genTournDict["userId"]) == Singleton<Player>.Instance.UserInfo.id
					&& selectedTournament.playerScore > tournamentLeaderboards[i].score)
					tournamentLeaderboards[i].score = selectedTournament.playerScore;

				// In provided-bike tournaments the server's bikeId and userBikeId for the player
				// replace the previous provided bike in ownedBikes, and the equipped bike is saved
				// to storedEquippedBike first.
				if(genTournDict.ContainsKey("userBikeId") && genTournDict.ContainsKey("bikeId")
					&& Convert.ToInt32(genTournDict["userId"]) == Singleton<Player>.Instance.UserInfo.id
					&& Convert.ToInt32(genTournDict["userBikeId"]) != 0 && Convert.ToInt32(genTournDict["bikeId"]) != 0
					&& selectedTournament.bikeRestriction.Contains("provided"))
				{
					Singleton<Bikes>.Instance.RemoveProvidedBike();
					
					BikeInfoTable myBikeInfoTable = BikeTables.itemList.Find(o => o.id == Convert.ToInt32(genTournDict["bikeId"]));
					TeamBikeTemplate temp_bike_template = new TeamBikeTemplate(myBikeInfoTable);
					temp_bike_template.ID = Convert.ToInt32(genTournDict["bikeId"]);
					temp_bike_template.UserBikeId = Convert.ToInt32(genTournDict["userBikeId"]);
					
					Singleton<Bikes>.Instance.ProvidedBikeId = temp_bike_template.ID;
					Singleton<Bikes>.Instance.ProvidedUserBikeId = temp_bike_template.UserBikeId;
					Singleton<Bikes>.Instance.ownedBikes.Add(temp_bike_template as BikeTemplate);
					Singleton<Bikes>.Instance.storedEquippedBike = Singleton<Bikes>.Instance.equippedBike;
				}
			}
		}
		else
		{
			int i = 0;
			var listedDictData = dict["data"] as List<object>;
			foreach(var row in listedDictData)
			{
				var genLBDict = row as Dictionary<string, object>;

				tournamentLeaderboards.Add(new TournamentLeaderboardEntry(genLBDict));
			}

			// If the data has no row for the player, a "player" row is added with score 0 so the
			// ranking below has an anchor.
			bool containsPlayer = tournamentLeaderboards
				.Find(obj => obj.userId == Singleton<Player>.Instance.UserInfo.id) == null ? false : true;
			if(!containsPlayer)
			{
				if(dict.ContainsKey("player"))
				{
					var playerDict = dict["player"] as Dictionary<string, object>;
					var curPlayerTLE = new TournamentLeaderboardEntry(playerDict);
					curPlayerTLE.score = 0;
					tournamentLeaderboards.Add(curPlayerTLE);
				}
			}

			// i becomes the player's index. Rows above it get ranks 1, 2, ... counting away from
			// the player, and rows below get -1, -2, ...; e.g. the player at index 2 of 5 gives
			// ranks 2,1,0,-1,-2. If the player is not found, row 0 keeps its server rank.
			i = 0;
			for(int j = 0; j < tournamentLeaderboards.Count; j++)
			{
				if(tournamentLeaderboards[j].userId == Singleton<Player>.Instance.UserInfo.id)
				{
					i = j;
					tournamentLeaderboards[j].rank = 0;
					break;
				}
			}

			int k = 0;
			for(int j = i - 1; j >= 0; j--)
			{
				k++;
				tournamentLeaderboards[j].rank = k;
			}

			k = 0;
			for(int j = i + 1; j < tournamentLeaderboards.Count; j++)
			{
				k--;
				tournamentLeaderboards[j].rank = k;
			}
		}

		if(callback != null) callback();
	}

	/// <summary>
	/// Removes tournaments whose first prize is a bike (class 3) the player now owns, matched by
	/// bike ID; i-- after RemoveAt rechecks the item that moved into the removed slot. Each
	/// tournament must have at least one prize.
	/// </summary>
	public void RemoveTournamentFromList(System.Action callback)
	{
		for(int i = 0; i < tournaments.Count; i++)
		{
			if(tournaments[i].prizes[0].prizeClassID == 3)
			{
				BikeTemplate ownedBikeTemplate = Singleton<Bikes>.Instance.ownedBikes.Find(obj => obj.ID == tournaments[i].prizes[0].prizeClassNumber);
				if(ownedBikeTemplate != null)
				{
					tournaments.RemoveAt(i);
					i--;
				}
			}
		}
		
		if(callback != null) callback();
	}

	/// <summary>
	/// index is a tournamentId, not a list position. This method only sets updateLeaderboards to
	/// true and never clears it.
	/// </summary>
	public void SelectTournament(int index)
	{
		if(storedEntryId != index)
			updateLeaderboards = true;
		
		storedEntryId = index;

		selectedTournament = tournaments.Find(o => o.tournamentId == index);

		if (changeSelectedTourn != null) changeSelectedTourn();
	}

	public void UpdateSelectedTournCurrentDate(string newDateTime)
	{
		selectedTournament.currentTimeStamp = newDateTime;
	}

	/// <summary>
	/// Each restriction overwrites the result, so the last one that is not "provided" decides it.
	/// E.g. ["open","team"] with only an Open bike returns false. An empty list returns false.
	/// </summary>
	public bool CheckAllowedBikes()
	{
		bool hasAvailableBike = false;

		foreach(string bikeCriteria in selectedTournament.bikeRestriction)
		{
			if(bikeCriteria == "none")
			{
				hasAvailableBike = true;
			}
			else if(bikeCriteria == "open")
			{
				hasAvailableBike = CheckBikeCategory("Open");
			}
			else if(bikeCriteria == "team")
			{
				hasAvailableBike = CheckBikeCategory("Team");
			}
			else if(bikeCriteria == "pro_bike")
			{
				hasAvailableBike = CheckBikeCategory("Pro Team");
			}
			else if(bikeCriteria == "provided")
			{
				continue;
			}
			else
			{
				hasAvailableBike = CheckIndividualBikes();
			}
		}

		return hasAvailableBike;
	}

	/// <summary>
	/// Exact, case-sensitive match on the category names "Open", "Team" and "Pro Team".
	/// </summary>
	private bool CheckBikeCategory(string category)
	{
		bool hasAvailableBike = false;

		foreach(BikeTemplate bikeTemplate in Singleton<Bikes>.Instance.ownedBikes)
		{
			if(bikeTemplate.Category == category)
			{
				hasAvailableBike = true;
				break;
			}
		}

		return hasAvailableBike;
	}

	/// <summary>
	/// Non-numeric entries are skipped; a numeric id that is not in BikeTables makes Find return
	/// null and .id throw.
	/// </summary>
	private bool CheckIndividualBikes()
	{
		bool hasAvailableBike = false;

		foreach(string bikeId in selectedTournament.bikeRestriction)
		{
			int bikeIdValue;

			if(int.TryParse(bikeId, out bikeIdValue))
			{
				int bikeInfoTableId = BikeTables.itemList.Find(o => o.id == Convert.ToInt32(bikeId)).id;
				List<BikeTemplate> bikeTemplateList = Singleton<Bikes>.Instance.ownedBikes.FindAll(o => o.ID == bikeInfoTableId);
				
				hasAvailableBike = bikeTemplateList.Count > 0 ? true : false;

				if(hasAvailableBike)
					break;
			}
		}

		return hasAvailableBike;
	}

	/// <summary>
	/// Filters bikeTemps to the bikes usable in selectedTournament, and the first rule that applies
	/// wins. A winningCondition 2 tournament with a user bike set allows only that user bike.
	/// Otherwise the rules are tried in order: none, open, team, pro_bike, provided, and finally a
	/// list of numeric bike ids, where any non-numeric entry makes Int32.Parse throw.
	/// </summary>
	public List<BikeTemplate> CheckRestrictedBikes(List<BikeTemplate> bikeTemps)
	{
		List<BikeTemplate> restrictedBikes = new List<BikeTemplate>();

		foreach(BikeTemplate bt in bikeTemps)
		{
			bool bikeMatch = false;

			if(selectedTournament.winningCondition == 2 && selectedTournament.userBikeId != 0)
			{
				bikeMatch = bt.UserBikeId == selectedTournament.userBikeId;
			}
			else if(Singleton<Tournament>.Instance.selectedTournament.bikeRestriction.Contains("none"))
			{
				bikeMatch = true;
			}
			else if(Singleton<Tournament>.Instance.selectedTournament.bikeRestriction.Contains("open"))
			{
				bikeMatch = bt.Category == "Open";
			}
			else if(Singleton<Tournament>.Instance.selectedTournament.bikeRestriction.Contains("team"))
			{
				bikeMatch = bt.Category == "Team";
			}
			else if(Singleton<Tournament>.Instance.selectedTournament.bikeRestriction.Contains("pro_bike"))
			{
				bikeMatch = bt.Category == "Pro Team";
			}
			else if(Singleton<Tournament>.Instance.selectedTournament.bikeRestriction.Contains("provided"))
			{
				bikeMatch = bt.ID == Singleton<Bikes>.Instance.ProvidedBikeId && bt.UserBikeId == Singleton<Bikes>.Instance.ProvidedUserBikeId;
			}
			else
			{
				foreach(string id in Singleton<Tournament>.Instance.selectedTournament.bikeRestriction)
				{
					int byId = BikeTables.itemList.Find(o => o.id == Int32.Parse(id)).id;
					if(bt.ID == byId)
					{
						bikeMatch = true;
						break;
					}
				}
			}

			if(bikeMatch)
			{
				// All three branches add the same object reference; the upcasts do not change its
				// runtime type.
				if(bt is ProBikeTemplate)
				{
					restrictedBikes.Add(bt as ProBikeTemplate as BikeTemplate);
				}
				else if(bt is TeamBikeTemplate)
				{
					restrictedBikes.Add(bt as TeamBikeTemplate as BikeTemplate);
				}
				else
				{
					restrictedBikes.Add(bt as BikeTemplate);
				}
			}
		}

		return restrictedBikes;
	}

	/// <summary>
	/// winningCondition 1 keeps the best single score, and every other condition adds each race to
	/// a running total. E.g. stored 500, row 500, new race 300: condition 1 leaves 500, and the
	/// others give 800.
	/// </summary>
	public void UpdateTournLeaderboards(ulong score)
	{
		var tle = tournamentLeaderboards.Find(o => o.userId == Singleton<Player>.Instance.Id);

		//if player is not in tournament yet
		if(tle == null)
			return;

		if(selectedTournament.winningCondition == 1)
		{
			if(score > storedLocalLbScore)
			{
				tle.score = score;
				selectedTournament.playerScore = score;
			}
		}
		else
		{
			if(storedLocalLbScore + score > tle.score)
			{
				tle.score += score;
				selectedTournament.playerScore = tle.score;
			}
		}

		UpdateLocalRank(tle);
	}

	/// <summary>
	/// Scans rows in list order using tleHolder built from tle. At the first other row that has a
	/// lower score and a smaller rank, the player takes that rank and the row moves down one. Each
	/// later row whose rank equals the last value it moved to is pushed down in turn. E.g. ranks
	/// 1,2,3 and the player at 4 beating rank 2 gives the player 2 and moves the old 2 and 3 to 3
	/// and 4.
	/// </summary>
	private void UpdateLocalRank(TournamentLeaderboardEntry tle)
	{
		TournamentLeaderboardEntry tleHolder = new TournamentLeaderboardEntry(tle);

		int storedRank = 0;
		bool replacedRank = false;

		foreach(TournamentLeaderboardEntry entry in tournamentLeaderboards)
		{
			if(tleHolder.userId != entry.userId)
			{
				if(tleHolder.score > entry.score && !replacedRank && tleHolder.rank > (int)entry.rank)
				{
					tleHolder.rank = (int)entry.rank;

					storedRank = (int)entry.rank + 1;
					entry.rank = storedRank;

					replacedRank = true;
				}
				else if(replacedRank && storedRank == (int)entry.rank)
				{
					storedRank = (int)entry.rank + 1;
					entry.rank = storedRank;
				}
			}
		}

		if(replacedRank)
		{
			tle.rank = tleHolder.rank;
		}
	}

	#endregion

	#region private methods

	/// <summary>
	/// countryWhiteList is pipe-delimited: "ALL" lets every country in, and "**" counts only when
	/// the server sent allowTest.
	/// </summary>
	private bool PlayerCountryAllowed(Dictionary<string, object> dict, bool allowTestTournaments)
	{
		string []delimConfigs = GameUtils.SplitString(dict["countryWhiteList"].ToString(), '|');
		bool countryMatches = false;

		foreach(string s in delimConfigs)
		{
			if(s == Singleton<Game>.Instance.countryCode || s == "ALL" || (allowTestTournaments && s == "**"))
			{
				countryMatches = true;
				break;
			}
		}
		
		return countryMatches;
	}

	/// <summary>
	/// Ownership is matched by image URL, taken from BikeTables.items at the index where itemList
	/// has the prize id.
	/// </summary>
	private bool PrizeBikeOwned(int prizeBikeId)
	{
		int index = BikeTables.itemList.FindIndex(o => o.id == prizeBikeId);
		string image_url = string.Empty;
		if(index >= 0)
		{
			image_url = BikeTables.items[index].image_url;
		}
		
		BikeTemplate ownedBikeTemplate = Singleton<Bikes>.Instance.ownedBikes.Find(o => o.ImageUrl == image_url);
		return ownedBikeTemplate != null ? true : false;
	}

	/// <summary>
	/// Field 16 is the lower and 17 the upper bound on RaceOrdinal, inclusive. Missing fields
	/// default to 0, and the range applies only when upper &gt; lower, e.g. 5|20 allows ordinals 5
	/// to 20.
	/// </summary>
	private bool PlayerNumRacesAllowed(string[] delimConfigs)
	{
		bool playerLevelRequirementsMet = true;
		int playerLevelInit = 0;
		int playerLevelTarget = 0;

		if(delimConfigs.Length > 16)
			playerLevelTarget = Convert.ToInt32(delimConfigs[16]);

		if(delimConfigs.Length > 17)
			playerLevelInit = Convert.ToInt32(delimConfigs[17]);
		
		if(playerLevelInit > playerLevelTarget)
		{
			if(Singleton<Player>.Instance.RaceOrdinal >= playerLevelTarget && Singleton<Player>.Instance.RaceOrdinal <= playerLevelInit)
			{
			}
			else
			{
				playerLevelRequirementsMet = false;
			}
		}
		
		return playerLevelRequirementsMet;
	}
	
	/// <summary>
	/// Same inclusive range rule on UserLevel, with field 14 as the minimum and 12 as the maximum;
	/// both are read without a length check.
	/// </summary>
	private bool PlayerLevelAllowed(string[] delimConfigs)
	{
		bool playerLevelRequirementsMet = true;
		int playerLevelInit = Convert.ToInt32(delimConfigs[12]);
		int playerLevelTarget = Convert.ToInt32(delimConfigs[14]);
		
		if(playerLevelInit > playerLevelTarget)
		{
			if(Singleton<Player>.Instance.UserLevel >= playerLevelTarget && Singleton<Player>.Instance.UserLevel <= playerLevelInit)
			{
			}
			else
			{
				playerLevelRequirementsMet = false;
			}
		}
		
		return playerLevelRequirementsMet;
	}
	
	/// <summary>
	/// Field 15 is the minimum and 13 the maximum upgrade count: at least one owned bike must reach
	/// the minimum and none may pass the maximum. With no owned bikes this fails. If field 13 is
	/// not greater than 15, the check passes.
	/// </summary>
	private bool BikeLevelAllowed(string[] delimConfigs)
	{
		bool bikeLevelMeetsRequirement = false;
		int bikeLvlInit = Convert.ToInt32(delimConfigs[13]);
		int bikeLvlTarget = Convert.ToInt32(delimConfigs[15]);
		
		if(bikeLvlInit > bikeLvlTarget)
		{
			foreach(BikeTemplate ownedBike in Singleton<Bikes>.Instance.ownedBikes)
			{
				if(ownedBike.UpgradeCount >= bikeLvlTarget)
				{
					bikeLevelMeetsRequirement = true;
					break;
				}
			}
			
			foreach(BikeTemplate ownedBike in Singleton<Bikes>.Instance.ownedBikes)
			{
				if(ownedBike.UpgradeCount > bikeLvlInit)
				{
					bikeLevelMeetsRequirement = false;
					break;
				}
			}
		}
		else
		{
			bikeLevelMeetsRequirement = true;
		}
		
		return bikeLevelMeetsRequirement;
	}
	
	/// <summary>
	/// Field 21 is the lower and 20 the upper division bound, checked only when both fields exist;
	/// &gt;= lets equal bounds fix one division, e.g. 3 and 3 allows only division 3.
	/// </summary>
	private bool PlayerDivisionAllowed(string[] delimConfigs)
	{
		bool playerLevelRequirementsMet = true;
		if (delimConfigs.Length > 21)
		{
			int divisionMin = Convert.ToInt32(delimConfigs[20]);
			int divisionMax = Convert.ToInt32(delimConfigs[21]);

			if(divisionMin >= divisionMax)
			{
				if(Singleton<Player>.Instance.Division >= divisionMax && Singleton<Player>.Instance.Division <= divisionMin)
				{
				}
				else
				{
					playerLevelRequirementsMet = false;
				}
			}
		}
		
		return playerLevelRequirementsMet;
	}
	
	/// <summary>
	/// Hides the tournament from players whose IAP is at or below field 19, but only when that
	/// threshold is above Game.alwaysVisibleIAPThreshold; e.g. a threshold of 10 with
	/// alwaysVisibleIAPThreshold 0 hides IAP values up to 10.
	/// </summary>
	private bool PlayerPurchaserAllowed(string[] delimConfigs)
	{
		bool playerLevelRequirementsMet = true;
		if (delimConfigs.Length > 19)
		{
			int iapInit = Convert.ToInt32(delimConfigs[19]);
			
			if(Singleton<Player>.Instance.IAP <= iapInit && iapInit > Singleton<Game>.Instance.alwaysVisibleIAPThreshold)
			{
				playerLevelRequirementsMet = false;
			}
		}
		
		return playerLevelRequirementsMet;
	}

	/// <summary>
	/// Matches on the instance id (second field of "d") alone, without the tournamentId.
	/// </summary>
	private bool HasEnteredTournament(string tournamentInstanceId, List<object> listedDictData1)
	{
		foreach(var joinedEntry in listedDictData1)
		{
			Dictionary<string, object> tournDict = joinedEntry as Dictionary<string, object>;
			if(tournDict.ContainsKey("d"))
			{
				string[] delim = GameUtils.SplitString(tournDict["d"].ToString(), '|');
				
				if(tournamentInstanceId == delim[1].ToString())
					return true;
			}
		}
		return false;
	}

	#endregion
}
