using UnityEngine;
using System;

/// <summary>
/// Clock of the world championship ticker and holder of the friends leaderboard's end date.
/// SetUpFWC tells the tickers that new championship data is in; while data is in, they are told
/// again every fwcTickerInterval seconds, counted from the last time a ticker redrew
/// (ResetFWCTicker).
/// </summary>
public class Counter : Singleton<Counter>
{
	/// <summary>
	/// End of the weekly friends leaderboard, as the server's date text.
	/// </summary>
	public string NewEndDateFriendLeaderBoard;

	public static Action<string> UpdateFWC;

	[SerializeField]
	private float fwcTickerInterval = 60f;
	private float fwcTickerTime;
	private bool fwcSetUp;

	public void SetUpFWC()
	{
		fwcSetUp = true;
		fwcTickerTime = 0f;
		if (UpdateFWC != null)
		{
			UpdateFWC("SETUP");
		}
	}

	public void ResetFWCTicker()
	{
		fwcTickerTime = 0f;
	}

	void Update()
	{
		if (!fwcSetUp)
			return;

		fwcTickerTime += Time.deltaTime;
		if (fwcTickerTime >= fwcTickerInterval)
		{
			fwcTickerTime = 0f;
			if (UpdateFWC != null)
			{
				UpdateFWC("UPDATE");
			}
		}
	}
}
