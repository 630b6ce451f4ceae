/*
 * Keeps the leaderboard state: rider standings, season entries, and the overall and player
 * contributor lists. PopuplateFwcItems rebuilds these from a server dictionary, merges in every
 * "Pro Team" catalogue rider, ranks everything, and then calls Counter.Instance.SetUpFWC. After
 * that, local play feeds UpdatePlayerContributions, and UpdateLocalFWC or UpdateTopContribs
 * re-rank the lists. Every rank is a 1-based position after a sort by descending score.
 */
using System.Collections.Generic;
using System.Linq;
using System;

public class Leaderboard : Singleton<Leaderboard> {

    public List<RiderEntry> fwcRiders = new List<RiderEntry> ();
	public List<ContributorEntry> fwcTopContributors = new List<ContributorEntry>();
	public Contributor fwcContributors = new Contributor();

	public List<SeasonEntry> fwcSeason = new List<SeasonEntry>();
    public RoundInfo roundInfo;
    public bool contributorsObtained;

    /// <summary>
    /// Converts the raw JSON with WwwHandler, then runs the dictionary overload.
    /// </summary>
    public void PopuplateFwcItems(object obj)
    {
        Dictionary<string, object> dict = WwwHandler.ConvertJsonToDict(obj);
        PopuplateFwcItems(dict);
    }

	public void PopuplateFwcItems(Dictionary<string, object> dict){

        // A section is replaced only when its key is present, so an absent key keeps the previous
        // list. Each element is cast to a dictionary by the foreach, which throws if an element
        // has another type.
        if (dict.ContainsKey("fwcRiders"))
        {
            fwcRiders = new List<RiderEntry>();
            List<object> riders = dict["fwcRiders"] as List<object>;
            foreach (Dictionary<string, object> rider in riders)
            {
                fwcRiders.Add(new RiderEntry(rider));
            }
        }

        if (dict.ContainsKey("fwcSeason"))
        {
            fwcSeason = new List<SeasonEntry>();
            List<object> riderContribs = dict["fwcSeason"] as List<object>;
            foreach (var riderContrib in riderContribs)
            {
                fwcSeason.Add(new SeasonEntry(riderContrib));
            }
        }

        //Add proteam riders that's missing in fwcRiders
        var riderEntries = BikeTables.itemList.FindAll(o => o.category == "Pro Team");
        // A matching rider gets its name and image overwritten from the catalogue, so imageUrl
        // ends up as rider_image_url rather than the image_url set by RiderEntry(dict). A Pro Team
        // rider the server left out is appended with score 0, so every such rider is listed.
        foreach(BikeInfoTable bit in riderEntries)
        {
            RiderEntry rei = fwcRiders.Find(o => o.id == bit.id);
            if (rei != null)
            {
                rei.id = bit.id;
                rei.lastName = bit.last_name;
                rei.imageUrl = bit.rider_image_url;
            }
            else
            {
                fwcRiders.Add(new RiderEntry(bit.id, bit.last_name, bit.rider_image_url));
            }

            //Fixed riders in season tab
            SeasonEntry sei = fwcSeason.Find(o => o.rider.id == bit.id);
            // Season entries are only refreshed here, never added.
            if (sei != null)
            {
                sei.rider.id = bit.id;
                sei.rider.lastName = bit.last_name;
                sei.rider.imageUrl = bit.rider_image_url;
            }
        }

        // Ranking runs after the merge so appended riders get a rank too. With numOfContributors
        // at 0, UpdateScore leaves their score at 0.
        UpdateSeasonRanking();
        UpdateRiderRanking();

        if (dict.ContainsKey("fwcContributors"))
        {
            fwcContributors = new Contributor();
            Dictionary<string, object> fwcContrib = dict["fwcContributors"] as Dictionary<string, object>;

            if (fwcContrib.ContainsKey("contributorList"))
            {
                fwcContributors.contributorList = new List<ContributorEntry>();
                List<object> contribList = fwcContrib["contributorList"] as List<object>;
                foreach (Dictionary<string, object> contributorEntry in contribList)
                {
                    fwcContributors.contributorList.Add(new ContributorEntry(contributorEntry));
                }
            }

            if (fwcContrib.ContainsKey("playerContributions"))
            {
                fwcContributors.playerContributions = new List<ContributorEntry>();
                List<object> playerContributions = fwcContrib["playerContributions"] as List<object>;
                foreach (Dictionary<string, object> playerContrib in playerContributions)
                {
                    PlayerContributor pcon = new PlayerContributor(playerContrib);
                    // A player contribution takes its rank from the contributorList entry with the
                    // same id and lastName. Without a match it keeps the default rank 0.
                    ContributorEntry fwc = fwcContributors.contributorList.Find(o => o.id == pcon.id && o.lastName == pcon.lastName);
                    if (fwc != null)
                    {
                        pcon.rank = fwc.rank;
                    }
                    fwcContributors.playerContributions.Add(pcon);
                }
            }

            // contributorsObtained is true exactly when the response carried "fwcContributors".
            contributorsObtained = true;
        }
        else{
            contributorsObtained = false;
        }

        if (dict.ContainsKey("roundInfo"))
        {
            Dictionary<string, object> roundInfoData = dict["roundInfo"] as Dictionary<string, object>;
            roundInfo = new RoundInfo(roundInfoData);
        }

        // Called last, after every list has been rebuilt and ranked.
        Counter.Instance.SetUpFWC();
    }

    /// <summary>
    /// playerContributions must be set first, by a server response or by UpdatePlayerContributions,
    /// because a foreach over null throws. Each player entry is merged into contributorList, which
    /// is re-sorted on every merge. Riders are then re-ranked, ranks are copied back to the player
    /// entries, and the callback runs last.
    /// </summary>
    public void UpdateLocalFWC(System.Action callback)
    {
        foreach(ContributorEntry entry in fwcContributors.playerContributions)
        {
            UpdateFwcRank(entry, fwcContributors.contributorList);
        }
        UpdateRiderRanking(() => UpdatePlayerConributionRank(callback));
    }

	/// <summary>
	/// riderId must exist in fwcRiders. The callback runs whether or not the player has a
	/// contribution for that rider.
	/// </summary>
	public void UpdateTopContribs(int riderId, System.Action callback){
        RiderEntry riderEn = fwcRiders.Find(o => o.id == riderId);
        ContributorEntry contrib = fwcContributors.playerContributions
                                    .Find(o => o.lastName == riderEn.lastName);
        if(contrib == null)
        {
            if (callback != null)
            {
                callback();
            }
            return;
        }
		UpdateFwcRank(contrib, fwcTopContributors);
        if (callback != null)
        {
            callback();
        }
	}

    #region privatefuncts
    /// <summary>
    /// Mutates the caller's list. A new player is added as a copy, so later changes to the player
    /// entry do not reach it, while an existing entry just takes the new score. Example: 40 entries
    /// plus a new player gives 41, which are sorted and ranked 1 to 41, and then rank 41 is
    /// dropped. Since at most one entry is added per call, a list that starts at 40 or fewer stays
    /// at 40 or fewer. List.Sort is unstable, so the order of tied scores is not fixed.
    /// </summary>
    void UpdateFwcRank(ContributorEntry player, List<ContributorEntry> contribs)
    {
        List<ContributorEntry> fwcContribs = contribs;
        int cnt = fwcContribs.Count;

        ContributorEntry fwcContrib = fwcContribs.Find(o => o.id == player.id && o.lastName == player.lastName);

        if (fwcContrib == null)
        {
            fwcContribs.Add(new ContributorEntry(player));
            fwcContrib = fwcContribs[fwcContribs.Count - 1];
        }
        else
        {
            fwcContrib.score = player.score;
        }

        fwcContribs.Sort((x, y) => { return y.score.CompareTo(x.score); });

        int rank = 1;
        foreach (ContributorEntry entryItem in fwcContribs)
        {
            entryItem.rank = rank;
            rank++;
        }
        if (fwcContribs.Count > 40)
            fwcContribs.RemoveAt(fwcContribs.Count - 1);
    }

    /// <summary>
    /// riderId must exist in fwcRiders. When BikeTables.IxraLiaSeason is 16, scores accumulate;
    /// otherwise each keeps its maximum. Example for 16: rawScore 900 with 3 contributors plus a
    /// new player scoring 300 gives 1200 and 4, which UpdateScore turns into 300. Nothing is
    /// re-ranked here.
    /// </summary>
    public void UpdatePlayerContributions(int riderId, ulong contributionScore)
    {
        RiderEntry rider = fwcRiders.Find(o => o.id == riderId);
        ContributorEntry playerEntry = null;
        if(fwcContributors.playerContributions != null)
        {
            playerEntry = fwcContributors.playerContributions.Find(o => o.lastName == rider.lastName);
        }
        else
        {
            fwcContributors.playerContributions = new List<ContributorEntry>();
        }

        if (playerEntry != null)
        {
            if(BikeTables.IxraLiaSeason == 16)
            {
                playerEntry.score += contributionScore;
                rider.rawScore += contributionScore;
            }
            else
            {
                playerEntry.score = Math.Max(playerEntry.score, contributionScore);
                rider.rawScore = Math.Max(rider.rawScore, contributionScore);
            }
        }
        else
        {
            PlayerContributor pc = new PlayerContributor();
            pc.lastName = rider.lastName;
            pc.id = Player.Instance.Id;
            pc.userName = Player.Instance.Username;
            pc.score = contributionScore;
            // 1000 is a placeholder rank until UpdatePlayerConributionRank finds a ranked entry
            // with the same score and id.
            pc.rank = 1000;
            if(BikeTables.IxraLiaSeason == 16)
            {
                rider.rawScore += contributionScore;
                rider.numOfContributors++;
            }
            else
            {
                rider.rawScore = Math.Max(rider.rawScore, contributionScore);
            }
            fwcContributors.playerContributions.Add(pc);
        }
    }

    /// <summary>
    /// Recomputes each rider's average score, sorts by descending score, numbers the ranks from 1,
    /// and then calls cb synchronously.
    /// </summary>
    private void UpdateRiderRanking(System.Action cb = null)
    {
        foreach(RiderEntry entry in fwcRiders)
        {
            entry.UpdateScore();
        }

        fwcRiders.Sort((x, y) => { return y.score.CompareTo(x.score); });

        int rank = 1;
        foreach (RiderEntry entryItem in fwcRiders)
        {
            entryItem.rank = rank;
            rank++;
        }
        if(cb != null)
        {
            cb();
        }
    }

    private void UpdatePlayerConributionRank(System.Action cb = null)
    {
        foreach(ContributorEntry cen in fwcContributors.playerContributions)
        {
            ContributorEntry conEn = fwcContributors.contributorList
                                        .Find(o => o.score == cen.score && o.id == cen.id && o.userName == o.userName);
            if(conEn != null)
            {
                cen.rank = conEn.rank;
            }
        }
        if(cb != null)
        {
            cb();
        }
    }

    /// <summary>
    /// The season list holds its own RiderEntry objects, so these ranks are separate from the ranks
    /// in fwcRiders.
    /// </summary>
    void UpdateSeasonRanking()
    {
        foreach (SeasonEntry entry in fwcSeason)
        {
            entry.rider.UpdateScore();
        }

        fwcSeason.Sort((x, y) => { return y.rider.score.CompareTo(x.rider.score); });

        int rank = 1;
        foreach (SeasonEntry entryItem in fwcSeason)
        {
            entryItem.rider.rank = rank;
            rank++;
        }
    }
    #endregion
}
