/*
 * Builds the championship ticker text: a translated round header followed by a numbered list of
 * rider names from the Leaderboard singleton. It builds once in Start and again whenever Counter
 * raises UpdateFWC, and it subscribes only while enabled.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FwcTickerController : MonoBehaviour
{
	[SerializeField]
	private UILabel tickerLabel;

	private void Start()
	{
		GetFWC();
	}

	private void OnEnable()
	{
		// Paired with OnDisable, so the static event does not call a disabled or destroyed ticker.
		Counter.UpdateFWC += ShowFwcTicker;
	}

	private void OnDisable()
	{
		Counter.UpdateFWC -= ShowFwcTicker;
	}

	private void ShowFwcTicker(string f)
	{
		Singleton<Counter>.Instance.ResetFWCTicker();
		
		List<RiderEntry> list = new List<RiderEntry>(Singleton<Leaderboard>.Instance.fwcRiders);
		string curRound	= Singleton<Leaderboard>.Instance.roundInfo.round.ToString();
		string totalRounds = Singleton<Leaderboard>.Instance.roundInfo.maxRound.ToString();
		// NOTES: "CHAMPIONSHIP ROUND XX"; Game -> Format -> Titles for top riders
		string format_StringVar = Singleton<Game>.Instance.TranslateString("fwc_ticker_label_header") + "     ";
		format_StringVar = format_StringVar.Replace("<CURRENT_ROUND>", curRound.ToString());
		format_StringVar = format_StringVar.Replace("<MAX_ROUND>", totalRounds.ToString());

		string print_StringVar = string.Empty;
		// num counts only the riders shown, so skipped entries leave no gaps: riders "A", "", "B"
		// give "1. A  2. B  ".
		int num = 0;

		for (int i = 0; i < list.Count; i++)
		{
			// NOTES: Don't count them "1..2..3.."
			if (list[i].riderName == "Smith" || list[i].riderName == string.Empty || string.IsNullOrEmpty(list[i].riderName))
			{
				continue;
			}
            num++;
            print_StringVar = print_StringVar + num + ". " + list[i].riderName + "  ";
		}
		
		tickerLabel.text = format_StringVar + print_StringVar;
	}
	
	private IEnumerator delayFwcTicker()
	{
		yield return new WaitForSeconds(1);
		ShowFwcTicker("START");
	}

	private void GetFWC()
	{
		ShowFwcTicker("START");
	}
}
