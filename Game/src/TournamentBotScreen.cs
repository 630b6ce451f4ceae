/*
 * Shows the selected tournament's sponsor line. The label is rebuilt on each
 * Tournament.changeSelectedTourn event while the screen is enabled. The text joins the translated
 * label, sponsor name and slogan, where the name and slogan are themselves used as translation
 * keys.
 */
using UnityEngine;

public class TournamentBotScreen : IxraLiaPopup, IMenuTransition {
	[SerializeField] UILabel sponsoredLabel;

	protected override void OnEnable () {
		base.OnEnable ();
		Tournament.changeSelectedTourn += UpdateTournamentSponsor;
	}

	protected override void OnDisable () {
		base.OnDisable ();
		Tournament.changeSelectedTourn -= UpdateTournamentSponsor;
	}

	private void UpdateTournamentSponsor () {
		sponsoredLabel.text = Singleton<Game>.Instance.GetTranslatedText ("sponsoredby_label") + " " + Singleton<Game>.Instance.GetTranslatedText (Singleton<Tournament>.Instance.selectedTournament.sponsorName) + ". " + Singleton<Game>.Instance.GetTranslatedText (Singleton<Tournament>.Instance.selectedTournament.sponsorSlogan);
	}
}
