using System;
using System.Collections.Generic;

/// <summary>
/// A sponsor of the SponsorsList reply: "id", "name", "category_id" (3 pays Team bikes, 4 Pro Team
/// bikes), "available" (0 hides it from the choice), "sort_order", "sponsor_base" (the weekly base
/// payment) and "sponsor_goals" (its payment goals). Missing keys leave the defaults; sponsorBase
/// is then an empty goal.
/// </summary>
public class SponsorInfo
{
	public int id;
	public string name;
	public int categoryId;
	public int available;
	public int sortOrder;
	public SponsorGoalsList sponsorBase;
	public List<SponsorGoalsList> SponsorGoals = new List<SponsorGoalsList>();

	public SponsorInfo(Dictionary<string, object> dict)
	{
		if (dict.ContainsKey("id")) id = Convert.ToInt32(dict["id"]);
		if (dict.ContainsKey("name")) name = dict["name"].ToString();
		if (dict.ContainsKey("category_id")) categoryId = Convert.ToInt32(dict["category_id"]);
		if (dict.ContainsKey("available")) available = Convert.ToInt32(dict["available"]);
		if (dict.ContainsKey("sort_order")) sortOrder = Convert.ToInt32(dict["sort_order"]);

		Dictionary<string, object> baseDict = dict.ContainsKey("sponsor_base") ? dict["sponsor_base"] as Dictionary<string, object> : null;
		sponsorBase = new SponsorGoalsList(baseDict ?? new Dictionary<string, object>());

		if (dict.ContainsKey("sponsor_goals"))
		{
			foreach (object goal in dict["sponsor_goals"] as List<object>)
			{
				SponsorGoals.Add(new SponsorGoalsList(goal as Dictionary<string, object>));
			}
		}
	}
}
