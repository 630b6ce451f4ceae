using System;

/// <summary>
/// One prize of a tournament, read from the "class|rank|desc|number|url" text of its "prizeN" key.
/// prizeClassID is the kind (0 none, 1 coins, 2 diamonds, 3 a bike, 4 an item with its own image
/// at prizeClassURL); prizeClassRank the last rank it is given to (0 ends the list); prizeClassNumber
/// the amount, or the bike id for a bike. Missing or empty parts read as 0 or empty text.
/// </summary>
public class PrizeEntry
{
	public int prizeClassID;
	public int prizeClassRank;
	public string prizeClassDesc;
	public int prizeClassNumber;
	public string prizeClassURL;

	public PrizeEntry(string prize)
	{
		string[] parts = prize.Split('|');
		prizeClassID = Number(parts, 0);
		prizeClassRank = Number(parts, 1);
		prizeClassDesc = parts.Length > 2 ? parts[2] : string.Empty;
		prizeClassNumber = Number(parts, 3);
		prizeClassURL = parts.Length > 4 ? parts[4] : string.Empty;
	}

	private static int Number(string[] parts, int index)
	{
		int value = 0;
		if (parts.Length > index)
		{
			int.TryParse(parts[index], out value);
		}
		return value;
	}
}
