/*
 * Popup that shows a tournament's prizes, competitor count and entry fee, and joins it.
 * UpdateTournamentScreen must run first, because it stores the TournamentItem that JoinEntry uses.
 * A successful join marks the tournament as on race and updates the player's balance. It then
 * points the leaderboard at the tournament and transitions to the leaderboard.
 */
using UnityEngine;
using System;

public class TournamentEntryPopup : IxraLiaTweenPopup, IMenuTransition {

	[SerializeField] UILabel circuitName;

	[SerializeField] UISprite firstAmountCurrency;
	[SerializeField] UILabel firstAmount;

	[SerializeField] UISprite secondAmountCurrency;
	[SerializeField] UILabel secondAmount;

	[SerializeField] UISprite thirdAmountCurrency;
	[SerializeField] UILabel thirdAmount;

	[SerializeField] UILabel nowPlaying;

	[SerializeField] UISprite entryFeeCurrency;
	[SerializeField] UILabel entryFee;

	public TournamentItem tournament {
		get;
		private set;
	}
	public TournamentLeaderboardController leaderboard {
		get;
		private set;
	}

	void Awake () {
		// Takes the first TournamentLeaderboardController found in the scene when the popup wakes.
		leaderboard = FindObjectOfType<TournamentLeaderboardController> ();                        
	}


	public override void TransitionIn (Action callback) {
		base.TransitionIn (callback);
	}

	public override void TransitionOut (Action callback) {
		base.TransitionOut (callback);
	}

	public void UpdateTournamentScreen (TournamentItem tournament) {
		circuitName.text = tournament.tournamentRef.Circuit_name.ToString ();

		// The "#,#" format groups digits (1234567 becomes "1,234,567" in cultures that use commas)
		// and turns 0 into an empty string.
		firstAmount.text = tournament.tournamentRef.Amount_1st.ToString ("#,#");
		secondAmount.text = tournament.tournamentRef.Amount_2nd.ToString ("#,#");
		thirdAmount.text = tournament.tournamentRef.Amount_3rd.ToString ("#,#");
		nowPlaying.text = tournament.tournamentRef.Competitors.ToString ();
		entryFee.text = tournament.tournamentRef.Entry_fee.ToString ("#,#");

		// The sprite name is built from the lowercased currency, so "Coins" becomes "icon_coins".
		firstAmountCurrency.spriteName = "icon_" + tournament.tournamentRef.Currency_1st.ToLower ();
		secondAmountCurrency.spriteName = "icon_" + tournament.tournamentRef.Currency_2nd.ToLower ();
		thirdAmountCurrency.spriteName = "icon_" + tournament.tournamentRef.Currency_3rd.ToLower ();
		entryFeeCurrency.spriteName = "icon_" + tournament.tournamentRef.Currency_entry_fee.ToLower ();

		firstAmountCurrency.MakePixelPerfect ();
		secondAmountCurrency.MakePixelPerfect ();
		thirdAmountCurrency.MakePixelPerfect ();
		entryFeeCurrency.MakePixelPerfect ();

		this.tournament = tournament;
	}

	public void JoinEntry () {
		Singleton<Menu>.Instance.ShowProcessingPopup (true);
		TournamentEndpointController tournamentEndpoint = (TournamentEndpointController)Singleton<Endpoints>.Instance.GetEndpoint ("TournamentEndpointSettings");
		tournamentEndpoint.JoinTournament (tournament.tournamentRef.Id, (updatedAmount, error) => {

			// An empty or null error means success. Otherwise the error is only logged.
			if (string.IsNullOrEmpty (error)) {
				tournament.tournamentRef.On_race = true;
				// Re-running Init swaps the entry button for the race button on that tournament's
				// item.
				tournament.Init (tournament.tournamentRef);

				// Only "Coins" and "Diamonds" update the balance. The server amount replaces the
				// old value rather than being added to it.
				switch (updatedAmount.Currency) {
					case "Coins":
						Singleton<Player>.Instance.PlayerCoins = updatedAmount.Amount;
						break;

					case "Diamonds":
						Singleton<Player>.Instance.PlayerDiamond = updatedAmount.Amount;
						break;
				}
				leaderboard.tournamentRef = tournament.tournamentRef;
				Singleton<Menu>.Instance.TransitionKeys ("TourEntryToTourSelectBack", TransitionState.Out);
				Singleton<Menu>.Instance.TransitionKeys ("TourLeaderToTourEntryBack", TransitionState.In);
				Singleton<Menu>.Instance.TransitionKeys ("TournamentLeaderboard", TransitionState.In);
				Singleton<Menu>.Instance.TransitionKeys ("TournamentEntry", TransitionState.Out);
			} else {
				Debug.Log (error);
			}
			// Runs on both the success and error paths.
			Singleton<Menu>.Instance.ShowProcessingPopup (false);
		});

	}
}
