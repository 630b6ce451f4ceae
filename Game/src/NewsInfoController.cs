/*
 * Shows a standings table in a popup. Each TransitionIn sets the header label and parses the JSON
 * string in newsInfo.json2015Standing into TableContents. It then adds one
 * "Prefab/WorldStandingTable" row per entry under the grid. Close asks the Menu singleton to take
 * the "NewsInfoPopUp" key out.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class NewsInfoController : IxraLiaTweenPopup {
	[SerializeField]
	private UIScrollView scrolview;
	[SerializeField]
	private UIGrid grid;
	[SerializeField]
	private UILabel HeaderLabel;
	[SerializeField]
	private DummyNews newsInfo;

	public string header;

	[Serializable]
	public class tableContent {
		public int pos;
		public string ridername;
		public string bikename;
		public string nation;
		public int points;

	}
	public List<tableContent> TableContents = new List<tableContent>();

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public override void TransitionIn (Action callback = null)
	{
		base.TransitionIn (callback);

		// The table is rebuilt on every open, so it always reflects the current newsInfo string.
		GetStanding ();
	}
	
	void GetStanding()
	{
		HeaderLabel.text = header;
		ShowStanding (newsInfo.json2015Standing);

	}

	public void Close() {
		Singleton<Menu>.Instance.TransitionKeys ("NewsInfoPopUp", TransitionState.Out);
	}

	void ShowStanding(string obj)
	{
		// Unity defers Destroy to the end of the frame, so childCount stays fixed during this loop
		// and every old row is removed.
		for (int i = 0; i < grid.gameObject.transform.childCount; i++)
		{
			Destroy(grid.gameObject.transform.GetChild(i).gameObject);
		}
		
		object result = WwwHandler.ConvertStringToJson(obj.ToString());
		
		Dictionary<string, object> dict = WwwHandler.ConvertJsonToDict(result);
		List<object> list;
		
		
		// The top-level JSON must be an array of objects with position, rider, bike, nation and
		// points keys; int.Parse throws if position or points is not an integer.
		list = WwwHandler.ConvertJsonToList(result);
		
		TableContents.Clear();
		foreach (object obj2 in list)
		{
			Dictionary<string, object> item3 = obj2 as Dictionary<string, object>;
			tableContent TC = new tableContent();
			TC.pos = int.Parse(item3["position"].ToString());
			TC.ridername = item3["rider"].ToString();
			TC.bikename = item3["bike"].ToString();
			TC.nation = item3["nation"].ToString();
			TC.points = int.Parse(item3["points"].ToString());
			TableContents.Add(TC);
		}
		
		for (int i = 0; i < TableContents.Count; i++)
		{
			GameObject tableobj = NGUITools.AddChild(grid.gameObject, Resources.Load("Prefab/WorldStandingTable") as GameObject);
			// Values go to SetITem as strings in the order position, rider, bike, nation, points.
			object[] RiderInfo = new object[] {TableContents[i].pos.ToString(),TableContents[i].ridername, TableContents[i].bikename,TableContents[i].nation,TableContents[i].points.ToString()};
			
			WorldStandingItem pr = tableobj.GetComponent<WorldStandingItem>();
			pr.SetITem(RiderInfo);
		}
		// Layout runs once after all rows exist, then the scroll view snaps back to its start.
		grid.Reposition();
		scrolview.ResetPosition();
	}
}
