/*
 * Data types filled from server replies, mostly from JSON already decoded into dictionaries: the
 * player shown on score cards and leaderboards, trophy counts, daily rewards, questions and their
 * answers, bonus goals and the race ticket timer. PlayerInfo can be built from a reply dictionary,
 * a RankList row, a tournament leaderboard entry or another PlayerInfo. The RankList and
 * tournament paths both look the bike up in BikeTables.itemList by id, pick the template class
 * from its category, and then overwrite the stat levels with the entry's own. UpdateWithDivision
 * writes to SocialFeats.ScoreCardInfo, so a score card must exist before it is called.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;
using System;
using UnityEngine.Advertisements;
using LitJson;

[System.Serializable]
public class Trophies
{
    public int challenge;
    public int gold;
    public int silver;
    public int bronze;
}

[System.Serializable]
public class PlayerInfo
{
    public int id;
    public string username;
    public string email;
    public string secret;
    public string firsname;
    public string lastname;
    public string profilePic;
    public int level;
    public int rank;
    public int division;
    public int iap;

    public ulong score;
    public ulong xp;
    public ulong nextXp;
    public ulong baseXp;

    public float multiplier;
    public bool hasPurchasedTelemetry;

    /// <summary>
    /// Both objects are created with the PlayerInfo, so even one made with the empty constructor
    /// has non-null trophies and equippedBike.
    /// </summary>
    public Trophies trophies = new Trophies();

    public BikeTemplate equippedBike = new BikeTemplate();

    public PlayerInfo()
    {

    }

    /// <summary>
    /// "id", "xp", "trophy_count_gold", "trophy_count_silver" and "trophy_count_bronze" must be
    /// present, because they are read without a check. The other keys are optional, and a missing
    /// one leaves the field at zero or null.
    /// </summary>
    public PlayerInfo (Dictionary<string,object> dict)
    {
        id = Convert.ToInt32(dict["id"]);

        if (dict.ContainsKey ("profile_picture"))
            profilePic = dict ["profile_picture"].ToString ();

        object jsonVar;
        if (dict.TryGetValue ("current_level", out jsonVar))
            level = Convert.ToInt32 (dict ["current_level"]);
        xp = Convert.ToUInt64(dict ["xp"]);

        if (dict.TryGetValue ("nextXp", out jsonVar))
            nextXp = Convert.ToUInt64(dict ["nextXp"]);

        if (dict.TryGetValue ("base", out jsonVar))
            baseXp = Convert.ToUInt64(dict ["base"]);

        if (dict.TryGetValue ("trophy_count_challenge", out jsonVar))
            trophies.challenge = Convert.ToInt32 (dict ["trophy_count_challenge"]);
        trophies.gold = Convert.ToInt32 (dict ["trophy_count_gold"]);
        trophies.silver = Convert.ToInt32 (dict ["trophy_count_silver"]);
        trophies.bronze = Convert.ToInt32 (dict ["trophy_count_bronze"]);

        if (dict.TryGetValue ("quick_race", out jsonVar))
        {
            Dictionary <string,object> deq = dict["quick_race"] as Dictionary <string,object>;

        }

		// A RankList row with the same user id is applied last, so its values win. For example,
		// with an "xp" of 500 in dict and a userXp of 650 in the row, xp ends at 650.
		RankList rl = Singleton<SocialFeats>.Instance.rankList.Find (o => o.userId == this.id);
		if (rl != null)
		{
			UpdateWithRankList (rl);
		}
    }

	public PlayerInfo(RankList rlist)
	{
		this.UpdateWithRankList(rlist);
	}

    /// <summary>
    /// Copies only the listed fields, so nextXp, baseXp, division, email and multiplier keep their
    /// defaults. The trophy counts go into this object's own Trophies, while equippedBike is the
    /// same template object as the source's.
    /// </summary>
    public PlayerInfo(PlayerInfo rlist)
    {
        this.username = rlist.username;
        this.rank = rlist.rank;
        this.level = rlist.level;
        this.xp = rlist.xp;
        this.profilePic = rlist.profilePic;
        this.score = rlist.score;
        this.id = rlist.id;
        this.trophies.challenge = rlist.trophies.challenge;
        this.trophies.gold = rlist.trophies.gold;
        this.trophies.silver = rlist.trophies.silver;
        this.trophies.bronze = rlist.trophies.bronze;
        this.equippedBike = rlist.equippedBike;
    }

	/// <summary>
	/// Both "Pro Team" and "Team" category rows get a ProBikeTemplate, and any other category gets
	/// a BikeTemplate. The entry's speed is stored in Braking, which the stat panels show on their
	/// top speed bar.
	/// </summary>
	public PlayerInfo(TournamentLeaderboardEntry tle)
	{
		this.id = tle.userId;
		this.username = tle.username;
		this.rank = tle.rank;
		this.level = tle.userLevel;
        this.xp = tle.userXp;
		this.profilePic = tle.profilePicture;
		this.score = tle.score;
		this.trophies.challenge = tle.challenge;
		this.trophies.gold = tle.gold;
		this.trophies.silver = tle.silver;
		this.trophies.bronze = tle.bronze;
		BikeInfoTable biketable = (BikeTables.itemList.Find(o => o.id == tle.bikeId));
		if (biketable.category == "Pro Team")
		{
			equippedBike = new ProBikeTemplate (biketable);
		}
		else if (biketable.category == "Team")
		{
			equippedBike = new ProBikeTemplate (biketable);
		}
		else
			equippedBike = new BikeTemplate (biketable);

		equippedBike.Braking = tle.speed;
		equippedBike.Acceleration = tle.acceleration;
		equippedBike.Handling = tle.handling;
		equippedBike.PersonalTrainer = tle.personalTrainer;
		equippedBike.GeneralManager = tle.generalManager;
		equippedBike.HeadMechanic = tle.headMechanic;
		equippedBike.Publicist = tle.publicist;
	}

	/// <summary>
	/// Also replaces equippedBike with a new template built from the bike row of rlist.bikeId. The
	/// stat levels then come from rlist and not from that row.
	/// </summary>
	public void UpdateWithRankList(RankList rlist)
	{
		this.id = rlist.userId;
		this.username = rlist.name;
		this.rank = rlist.rank;
		this.level = rlist.userLevel;
		this.xp = rlist.userXp;
		this.profilePic = rlist.profilePic;
		this.score = (ulong)rlist.score;

        Debug.LogError(">>>>> " + this.xp + " " + rlist.userXp + " " + baseXp + " " + nextXp);

        this.trophies.challenge = rlist.challenge;
		this.trophies.gold = rlist.gold;
		this.trophies.silver = rlist.silver;
		this.trophies.bronze = rlist.bronze;
		BikeInfoTable biketable = (BikeTables.itemList.Find(o => o.id == rlist.bikeId));
		if (biketable.category == "Pro Team")
		{
			equippedBike = new ProBikeTemplate (biketable);
		}
		else if(biketable.category == "Team" )
		{
			equippedBike = new ProBikeTemplate (biketable);
		}
		else
			equippedBike = new BikeTemplate (biketable);
		
		equippedBike.Braking = rlist.speed;
		equippedBike.Acceleration = rlist.acceleration;
		equippedBike.Handling = rlist.handling;
		equippedBike.PersonalTrainer = rlist.personalTrainer;
		equippedBike.GeneralManager = rlist.generalManager;
		equippedBike.HeadMechanic = rlist.headMechanic;
		equippedBike.Publicist = rlist.publicist;
	}

	/// <summary>
	/// Only id, name, rank, picture and score are replaced, so level, xp, trophies and bike keep
	/// their earlier values. needXP is set on the current score card to record that this entry
	/// carries no XP or level.
	/// </summary>
	public void UpdateWithDivision(DivisionListEntry entry)
	{
		this.id = entry.userId;
		this.username = entry.userName;
		this.rank = entry.rank;
		this.profilePic = entry.profilePicture;
		this.score = entry.globalScore;
		Singleton<SocialFeats>.Instance.ScoreCardInfo.needXP = true;
	}
}


[System.Serializable]
public class DailyReward
{
    public int questionId;
    public string questionHeader;
    public string questionDesc;
    public string currency;
    public int amount;
    public bool isRewarded;
    public bool isAvailable;

    public DailyReward()
    {

    }

    /// <summary>
    /// "id", "name", "currency" and "amount" are required, and amount is parsed from its text form.
    /// The two flags are true only when their value is 1, and a missing key leaves them false.
    /// questionDesc is not set here.
    /// </summary>
    public DailyReward(Dictionary<string, object> dict)
    {
        this.questionId = Convert.ToInt32(dict["id"]);
        this.questionHeader = dict["name"].ToString();
        this.currency = dict["currency"].ToString();
        this.amount = int.Parse(dict["amount"].ToString());
        if (dict.ContainsKey("is_rewarded"))
        {
            this.isRewarded = Convert.ToInt32(dict["is_rewarded"]) == 1 ? true : false;
        }

        if (dict.ContainsKey("is_available"))
        {
            this.isAvailable = Convert.ToInt32(dict["is_available"]) == 1 ? true : false;
        }
    }

}

[System.Serializable]
public class AnswerTemplate
{
    public string answerContent;
    public int answerId;

    public AnswerTemplate()
    {

    }
    public AnswerTemplate(Dictionary<string, object> dict)
    {
        answerId = Convert.ToInt32 (dict["id"]);
        answerContent = dict["answer"].ToString();
    }
}




[System.Serializable]
public class QuestionTemplate
{
    public string questionContent;
    public int questionId;
    public List<AnswerTemplate> answers = new List<AnswerTemplate>();

    public QuestionTemplate()
    {

    }
    public QuestionTemplate(Dictionary<string, object> dict)
    {
        questionId  = Convert.ToInt32(dict ["id"]);
        questionContent = dict ["value"].ToString();
        // When "answers" is missing or is not a list, the question keeps an empty answer list.
        // Otherwise each element becomes one AnswerTemplate, in reply order.
        List<object> answerList = dict ["answers"] as List<object>;
        if (answerList != null) {
            foreach (var ans in answerList) {
                Dictionary<string,object> ansDict = ans as Dictionary<string,object>;
                answers.Add (new AnswerTemplate (ansDict));
            }
        }
    }
}

[System.Serializable]
public class BonusGoalList
{
    public int id;
    public string name;
    public string description;
    public string rewardCurrency;
    public int rewardAmount;
    public string goalType;
    public int goalTarget;

    public BonusGoalList()
    {
        // id starts at -1 instead of zero, and the other fields keep their defaults.
        id = -1;
    }
}

[System.Serializable]
public class RaceTicketTimer
{
    public int raceTicket;
    public string lastUpdateDate;
    public string currentDate;
    public string nextUpdateDate;
    public bool isEnable;
    public RaceTicketTimer()
    {

    }
}
