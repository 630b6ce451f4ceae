using System;
using System.Collections.Generic;

/// <summary>
/// One payment goal of a sponsor: "id" (1 is the daily payment), "name", "amount",
/// "currency_type" (the currency's name, "Coins" or "Diamonds") and "frequency". Missing keys leave the defaults.
/// </summary>
public class SponsorGoalsList
{
	public int id;
	public string name;
	public int amount;
	public string currencyType;
	public int frequency;

	public SponsorGoalsList(Dictionary<string, object> dict)
	{
		if (dict.ContainsKey("id")) id = Convert.ToInt32(dict["id"]);
		if (dict.ContainsKey("name")) name = dict["name"].ToString();
		if (dict.ContainsKey("amount")) amount = Convert.ToInt32(dict["amount"]);
		if (dict.ContainsKey("currency_type")) currencyType = dict["currency_type"].ToString();
		if (dict.ContainsKey("frequency")) frequency = Convert.ToInt32(dict["frequency"]);
	}
}
