/*
 * A popup that rebuilds a one-item news list on transition in, and round and season standing grids
 * from SocialFeats data when a tab is chosen. Each rebuild first destroys the grid's children and
 * then instantiates one row per entry. Each row gets its text through a SetUpStatItem message. The
 * grids are then repositioned and their scroll views reset. The nested serializable classes hold
 * results filled in the inspector, which DummyData lays out the same way.
 */
using UnityEngine;
using System.Collections.Generic;

public class DummyNews : IxraLiaTweenPopup {
	#region Round
	public GameObject roundResultObj;
	public GameObject seasonReultObj;
	public UILabel playerNameLabel;
	public UIGrid RoundGrid;
	public UIGrid SeasonGrid;
	public UIGrid NewsGrid;
	public UIScrollView RoundPanel;
	public UIScrollView SeasonPanel;
	public UIScrollView NewsPanel;
	public UIToggle toggle;
	#endregion
	
	
	/// <summary>
	/// One tab's round results, as set in the inspector; DummyData uses the entry at index
	/// tabnumber - 1.
	/// </summary>
	[System.Serializable]
	public class motoNewsPlayerResult
	{
		public string name;
		public List<playerResult> RoundResult = new List<playerResult>();
	}
	
	[System.Serializable]
	public class motoNewsSeasons
	{
		public string name;
		public List<playerResult> SeasonsResult = new List<playerResult>();
	}
	/// <summary>
	/// The rank and name become the row's first text, and timeOrPoins is shown as-is as the second.
	/// </summary>
	[System.Serializable]
	public class playerResult
	{
		public string name;
		public int rank;
		public string timeOrPoins;	
	}
	public List<motoNewsPlayerResult> MotoNews = new List<motoNewsPlayerResult> ();
	public List<motoNewsSeasons> Seasons = new List<motoNewsSeasons> ();
	public string json2015Standing = string.Empty;
	
	public NewsInfoController newsinfocontroller; 
	// Use this for initialization
	void Start () 
	{
		playerNameLabel.text = "DummyNews1";
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	public override void TransitionIn(System.Action callback)
	{
		base.TransitionIn(callback);
		ShowNewsFeed();
	}
	
	private void ShowNewsFeed()
	{
		// Destroy is deferred to the end of the frame, so looping by index over childCount still
		// reaches every child.
		for(int i = 0; i < NewsGrid.gameObject.transform.childCount; i++)
		{
			Destroy(NewsGrid.gameObject.transform.GetChild(i).gameObject);
		}
		// Creates the flag as 0 on first run; any non-zero stored value marks the item as seen and
		// is passed on as "1".
		if(!SecurePrefs.HasKey("worldchampionship2015"))
		{
			SecurePrefs.SetInt("worldchampionship2015", 0);
		}
		int toint = SecurePrefs.GetInt("worldchampionship2015");
		bool seen = (toint != 0) ? true : false;
		
		var newItem = NGUITools.AddChild(NewsGrid.gameObject, (Resources.Load("Prefab/NewsItem") as GameObject));
		NewsViewItem newsInfoItem = newItem.GetComponent<NewsViewItem>();
		// Arguments go as one object array: two text keys, "0", the seen flag as a string, and the
		// info controller.
		newsInfoItem.SetUpNews(new object[]
		{
			"DummyNews2",
			"DummyNews3",
			"0",
			seen ? "1" : "0",
			newsinfocontroller
		});
		NewsGrid.Reposition();
		NewsPanel.ResetPosition();
	}
	/// <summary>
	/// Clears both grids and refills them for the chosen tab, then repositions the grids and resets
	/// both scroll views to lay out the new rows.
	/// </summary>
	public void MotoButton(int tabnumber)
	{
		DestryObj();
		FillGrid(tabnumber);
		RoundGrid.Reposition();
		SeasonGrid.Reposition();
		RoundPanel.ResetPosition();
		SeasonPanel.ResetPosition();
	}
	
	private void FillGrid(int tabnumber)
	{
		//ROUND RESULTS		
		CategorizedStandings rounds = Singleton<SocialFeats>.Instance.standingRounds;
		List<NewsTemplate> roundResults = rounds.ixralia;
		// Tabs 1 to 3 select ixralia, ixralia2 and ixralia3. Any other value keeps ixralia.
		if(tabnumber == 1)
		{
			roundResults = rounds.ixralia;
		}
		if(tabnumber == 2)
		{
			roundResults = rounds.ixralia2;
		}
		if(tabnumber == 3)
		{
			roundResults = rounds.ixralia3;
		}
		// Each row gets "rank abbreviation" and the points, or "N/A" when points is null or empty;
		// e.g. rank 2, abbreviation ABC and empty points give "2 ABC" and "N/A".
		for(int i = 0; i < roundResults.Count; i++)
		{
			GameObject child = Instantiate(roundResultObj, new Vector3(0,0,0), Quaternion.identity) as GameObject;
			// Assigning transform.parent keeps world scale, so localScale is reset to 1 to size
			// the row relative to the grid.
			child.transform.parent  = RoundGrid.gameObject.transform;
			child.transform.localScale = new Vector3(1,1,1);
			// DontRequireReceiver avoids an error when the row prefab has no SetUpStatItem
			// handler.
			child.SendMessage("SetUpStatItem", 
				new object[]
				{
					roundResults[i].rank + " " + roundResults[i].abbreviation,
					string.IsNullOrEmpty(roundResults[i].points) ? "N/A" : roundResults[i].points
				}, SendMessageOptions.DontRequireReceiver);
		}
		//SEASON RESULTS
		CategorizedStandings seasons = Singleton<SocialFeats>.Instance.standingSeasons;
		// Season rows use the same tab choice, parenting and row format as the round rows above.
		List<NewsTemplate> seasonResults = seasons.ixralia;;
		if(tabnumber == 1)
		{
			seasonResults = seasons.ixralia;
		}
		if(tabnumber == 2)
		{
			seasonResults = seasons.ixralia2;
		}
		if(tabnumber == 3)
		{
			seasonResults = seasons.ixralia3;
		}
		for(int i = 0; i < seasonResults.Count; i++)
		{
			GameObject child = Instantiate(seasonReultObj, new Vector3(0,0,0), Quaternion.identity) as GameObject;
			child.transform.parent  = SeasonGrid.gameObject.transform;
			child.transform.localScale = new Vector3(1,1,1);
			child.SendMessage("SetUpStatItem", 
				new object[]
				{
					seasonResults[i].rank + " " + seasonResults[i].abbreviation,
					string.IsNullOrEmpty(seasonResults[i].points) ? "N/A" : seasonResults[i].points
				}, SendMessageOptions.DontRequireReceiver);
		}
	}
	
	/// <summary>
	/// The old rows are removed at the end of this frame, not before FillGrid adds the new ones.
	/// </summary>
	private void DestryObj()
	{
		for(int i = 0; i < RoundGrid.gameObject.transform.childCount; i++)
		{
			Destroy(RoundGrid.gameObject.transform.GetChild(i).gameObject);
		}
		for(int i = 0; i < SeasonGrid.gameObject.transform.childCount; i++)
		{
			Destroy(SeasonGrid.gameObject.transform.GetChild(i).gameObject);
		}
	}
	
	/// <summary>
	/// Only the MotoNews and Seasons entries at index tabnumber - 1 are laid out; tab 1 uses index
	/// 0, and a tab beyond a list's count adds no rows from that list.
	/// </summary>
	private void DummyData(int tabnumber)
	{
		for(int i = 0; i < MotoNews.Count; i++)
		{
			if(i == tabnumber-1)
			{
				for(int j = 0; j < MotoNews[i].RoundResult.Count; j++)
				{
					GameObject child = Instantiate(roundResultObj, new Vector3(0,0,0), Quaternion.identity) as GameObject;
					child.transform.parent  = RoundGrid.gameObject.transform;
					child.transform.localScale = new Vector3(1,1,1);
					child.SendMessage("SetUpStatItem", 
						new object[]
						{	
							MotoNews[i].RoundResult[j].rank + " " + MotoNews[i].RoundResult[j].name,
							MotoNews[i].RoundResult[j].timeOrPoins
						}, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		
		
		for(int i = 0; i < Seasons.Count; i++)
		{
			if(i == tabnumber-1)
			{
				for(int j = 0; j < Seasons[i].SeasonsResult.Count; j++)
				{
					GameObject child = Instantiate(seasonReultObj, new Vector3(0,0,0), Quaternion.identity) as GameObject;
					child.transform.parent  = SeasonGrid.gameObject.transform;
					child.transform.localScale = new Vector3(1,1,1);
					child.SendMessage("SetUpStatItem", 
						new object[]
						{	
							Seasons[i].SeasonsResult[j].rank + " " + Seasons[i].SeasonsResult[j].name,
							Seasons[i].SeasonsResult[j].timeOrPoins
						}, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
		
	}
}
