/*
 * One tournament row in the selection list, registered as a timed object with MainUpdate. Init
 * fills the labels and shows either the race or the entry button. It also sets the timer span from
 * the tournament's start and end dates. Update redraws the remaining time each frame. OnRace opens
 * the leaderboard for this tournament and selects it on the endpoint.
 */
using System;
using System.Collections;
using UnityEngine;

public class TournamentItem : MonoBehaviour, TimeStamper.ITimedObject {
	public TournamentObject tournamentRef { get; private set; }
	[SerializeField] UILabel tournamentName;
	[SerializeField] UILabel tournamentEnds;
	[SerializeField] UILabel circuitName;
	public UITexture circuitTexture;
	[SerializeField] GameObject raceButton;
	[SerializeField] GameObject entryButton;
	public Texture2D circuitImage;

	[SerializeField] int circuitId;

	[NonSerialized]
	public TournamentSelectionController2 tournamentSelection;
	[NonSerialized]
	public TournamentLeaderboardController leaderboard;

	void Awake () {
		leaderboard = FindObjectOfType<TournamentLeaderboardController> ();
	}

	public void Init (TournamentObject tournamentRef) {
		this.tournamentRef = tournamentRef;
		tournamentName.text = this.tournamentRef.Name;
		circuitName.text = this.tournamentRef.Circuit_name;
		tournamentEnds.text = this.tournamentRef.Time_left;

		// Exactly one of the two buttons is active, depending on On_race.
		raceButton.SetActive (tournamentRef.On_race);
		entryButton.SetActive (!tournamentRef.On_race);

		circuitId = this.tournamentRef.Circuit_id;

		DateTime startTime = this.tournamentRef.endDate;
		DateTime endTime = this.tournamentRef.startDate;
		DateTime currentTime = DateTime.Now;

		// EndTime is the length of the tournament and CurrentTime is the time elapsed since its
		// start, both in seconds. A 2 h tournament checked 1 h in gives 7200 and 3600, which
		// leaves 3600 s displayed.
		EndTime = (float)startTime.Subtract (endTime).TotalSeconds;
		CurrentTime = (float)currentTime.Subtract (endTime).TotalSeconds;

		// The Contains check keeps repeated Init calls from registering this item twice.
		if (!MainUpdate.Manager.Contains (this)) {
			this.AddToMainUpdate ();
		}
	}

	public void OpenTournamentEntry () {
		tournamentSelection.UpdateTournamentScreen (this);
	}

	public void OnRace () {
		leaderboard.tournamentRef = tournamentRef;
		Singleton<Menu>.Instance.TransitionKeys ("TourLeaderToTourEntryBack", TransitionState.In);
		Singleton<Menu>.Instance.TransitionKeys ("TournamentLeaderboard", TransitionState.In);

		Singleton<Menu>.Instance.TransitionKeys ("TourSelectToHomeBack", TransitionState.Out);
		Singleton<Menu>.Instance.TransitionKeys ("TournamentSelect", TransitionState.Out);

		TournamentEndpointController tournamentEndpoint = (TournamentEndpointController)Singleton<Endpoints>.Instance.GetEndpoint ("TournamentEndpointSettings");
		tournamentEndpoint.SelectTournament (tournamentRef);
		string circuitName = Singleton<Game>.Instance.CircuitName (circuitId);
	}

	void Update () {
		// Depends on Init having set tournamentRef. Shows EndTime minus CurrentTime in hours,
		// minutes and seconds.
		tournamentEnds.text = tournamentRef.ConvertTime (EndTime - CurrentTime, TimeStamper.typeOfTimer.hms);
	}

	public void OnEndTime () {
	}

	#region Loading
	public float CurrentTime { get; set; }
	public float EndTime { get; set; }
	public int TimerID { get; set; }
	/// <summary>
	/// True while MainUpdate still holds this item among its timed objects.
	/// </summary>
	public bool isLoading { get { return MainUpdate.Manager.TimedObjects.Contains (this); } }
	#endregion

	IEnumerator LoadTexture (string url) {
		Singleton<Menu>.Instance.ShowProcessingPopup (true);
		WWW www = new WWW (url);
		yield return www;
		// Creates a DXT1 texture sized to the download, then fills it with the downloaded image.
		circuitTexture.mainTexture = new Texture2D (www.texture.width, www.texture.height, TextureFormat.DXT1, false);
		www.LoadImageIntoTexture (circuitTexture.mainTexture as Texture2D);
		www.Dispose ();
		www = null;
		Singleton<Menu>.Instance.ShowProcessingPopup (false);
	}
}
