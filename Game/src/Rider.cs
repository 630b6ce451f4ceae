/*
 * Data classes for leaderboard rows, built from server dictionaries. EntryItem supplies lastName
 * and score. A RiderEntry's score is its rawScore divided by its contributor count. Constructors
 * that receive a rider id look up BikeTables.itemList to fill in names, so that id must exist in
 * the catalogue. Contributor groups the overall and player contributor lists, and RoundInfo holds
 * round progress.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class RiderEntry : EntryItem
{
    public int id;
    public string imageUrl;
    public int rank;
    public ulong rawScore;
    public int numOfContributors;

    public RiderEntry() : base()
    {

    }

    /// <summary>
    /// "id" and "score" are required, while "c" (contributors) is optional. The score stays 0 until
    /// UpdateScore runs. A rider id missing from the catalogue leaves info null, and the next line
    /// throws.
    /// </summary>
    public RiderEntry(Dictionary<string, object> dict)
    {
        id = Convert.ToInt32(dict["id"]);
        rawScore = Convert.ToUInt64(dict["score"]);
        if (dict.ContainsKey("c"))
        {
            numOfContributors = Convert.ToInt32(dict["c"]);
        }
        BikeInfoTable info = BikeTables.itemList.Find(o => o.id == id);
        lastName = info.last_name;
        imageUrl = info.image_url;
    }

    public RiderEntry(int id, string lastName, string rider_image_url) : base()
    {
        this.id = id;
        this.lastName = lastName;
        this.imageUrl = rider_image_url;
        this.score = 0;
    }

    public string riderName
    {
        get
        {
            // For that one last name the first initial and a period are appended; every other
            // rider shows just the last name.
            return (lastName == "Espargaró") ? "Espargaró " + BikeTables.itemList.Find(o => o.id == id).first_name[0] + "." : lastName;
        }
    }

    /// <summary>
    /// Uses integer division, so rawScore 1000 over 3 contributors gives 333. With 0 contributors
    /// the score is left unchanged, which avoids dividing by zero.
    /// </summary>
    public void UpdateScore()
    {
        if (numOfContributors != 0)
        {
            score = rawScore / (ulong)numOfContributors;
        }
    }
}

[Serializable]
public class ContributorEntry : EntryItem
{
    public int id;
    public string userName;
    public string userFirstName;
    public string userLastName;
    public string profilePicture;
    public int rank;
    public string riderName;
    public int userBikeId;

    public ContributorEntry() : base()
    {

    }

    public ContributorEntry(ContributorEntry contrib) : base()
    {
        id = contrib.id;
        userName = contrib.userName;
        profilePicture = contrib.profilePicture;
        lastName = contrib.lastName;
        score = contrib.score;
        riderName = contrib.riderName;
        rank = contrib.rank;
        userBikeId = contrib.userBikeId;
    }

    /// <summary>
    /// Accepts both "userId" and "id", with "id" winning when both are present; likewise "username"
    /// wins over "userName". "profilePicture" and "score" are required and throw
    /// KeyNotFoundException when missing.
    /// </summary>
    public ContributorEntry(Dictionary<string, object> dict) : base()
    {
        if (dict.ContainsKey("userId"))
        {
            id = Convert.ToInt32(dict["userId"]);
        }
        if (dict.ContainsKey("id"))
        {
            id = Convert.ToInt32(dict["id"]);
        }
        if (dict.ContainsKey("userName"))
        {
            userName = dict["userName"].ToString();
        }
        if (dict.ContainsKey("username"))
        {
            userName = dict["username"].ToString();
        }
        if (dict.ContainsKey("userBikeId"))
        {
            userBikeId = Convert.ToInt32(dict["userBikeId"]);
        }
        profilePicture = dict["profilePicture"].ToString();
        score = Convert.ToUInt64(dict["score"]);
        if (dict.ContainsKey("riderId"))
        {
            BikeInfoTable info = BikeTables.itemList.Find(o => o.id == Convert.ToInt32(dict["riderId"]));
            lastName = info.last_name;
            riderName = (lastName == "Espargaró") ? "Espargaró " + info.first_name[0] + "." : lastName;
        }
    }

}

public class PlayerContributor : ContributorEntry
{
    public PlayerContributor() : base()
    {

    }

    public PlayerContributor(PlayerContributor contrib) : base(contrib)
    {

    }

    /// <summary>
    /// Every key here is required. It calls base() rather than the dictionary constructor, so rank
    /// stays 0 and riderName stays unset.
    /// </summary>
    public PlayerContributor(Dictionary<string, object> dict) : base()
    {
        id = Convert.ToInt32(dict["id"]);
        userName = dict["userName"].ToString();
        profilePicture = dict["profilePicture"].ToString();
        score = Convert.ToUInt64(dict["score"]);
        userBikeId = Convert.ToInt32(dict["userBikeId"]);
        lastName = BikeTables.itemList.Find(o => o.id == Convert.ToInt32(dict["riderId"])).last_name;
    }
}

[Serializable]
public class SeasonEntry
{
    public RiderEntry rider;
    public ContributorEntry contributor;

    public SeasonEntry() : base()
    {

    }

    /// <summary>
    /// Builds a new RiderEntry and ContributorEntry, separate from the leaderboard's own lists.
    /// </summary>
    public SeasonEntry(object listedObject) : base()
    {
        var dict = listedObject as Dictionary<string, object>;
        rider = new RiderEntry(dict["rider"] as Dictionary<string, object>);
        contributor = new ContributorEntry(dict["contributor"] as Dictionary<string, object>);
    }
}

[Serializable]
public class EntryItem
{
    public string lastName;
    public ulong score;

    public EntryItem()
    {

    }
}

[Serializable]
public class Contributor{

    public List<ContributorEntry> playerContributions;	
    public List<ContributorEntry> contributorList;  

    public Contributor()
    {
        contributorList = new List<ContributorEntry>();
    }

    /// <summary>
    /// Sorts playerContributions in place by descending score and returns the top entry. An empty
    /// list yields a new blank entry that is not added, and a null list throws.
    /// </summary>
    public ContributorEntry player
    {
        get
        {
            if(playerContributions.Count == 0)
            {
                return new ContributorEntry();
            }
            playerContributions.Sort((x, y) => y.score.CompareTo(x.score));
            return playerContributions[0];
        }
    }
}

[Serializable]
public class RoundInfo
{
    public int round;
    public int maxRound;
    public string timeLeft;

    public RoundInfo()
    {

    }

    /// <summary>
    /// All three keys are required; timeLeft is kept as the server's string.
    /// </summary>
    public RoundInfo(Dictionary<string, object> dict)
    {
        round = Convert.ToInt32(dict["round"]);
        maxRound = Convert.ToInt32(dict["maxRound"]);
        timeLeft = dict["timeLeft"].ToString();
    }
}
