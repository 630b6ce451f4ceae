/*
 * Shows one sponsor bonus row and reflects whether its goal is met. SetBonuses fills the row from
 * an object array, resets the status colour and then calls CheckGoals. CheckGoals can turn the
 * status on and refresh localized text. It runs again on each enable and whenever
 * Game.localizationUpdated fires. A click on an unmet Facebook goal starts a Facebook login, and a
 * successful login switches the menu over to the sponsor collection screens.
 */
using UnityEngine;


public class SponsorBonusItem : MonoBehaviour {
	[SerializeField] private UILabel headerLabel;
	[SerializeField] private UILabel bonusLabel;
	[SerializeField] private UISprite statusSprite;
	[SerializeField] private Color statusOn;
	[SerializeField] private Color statusOff;
	[SerializeField] private UISprite currencyicon;
	int sponsorgoalId;

	/// <summary>
	/// Makes sure CheckGoals runs at most once per enable. OnDisable clears it so the next enable
	/// checks again.
	/// </summary>
	[SerializeField] bool hasRegistered;

	void Start () {

	}

	void Update () {
	}

	/// <summary>
	/// Expects at least five entries: [0] the goal id as text parseable to int, [1] the header, [2]
	/// and [4] joined with a space for the bonus label, and [3] the currency, where "Coins" selects
	/// the coin icon and any other value selects the diamond icon.
	/// </summary>
	public void SetBonuses (object[] setObj) {
		sponsorgoalId = int.Parse (setObj[0].ToString ());
		headerLabel.text = setObj[1].ToString ();
		bonusLabel.text = setObj[2].ToString () + " " + setObj[4].ToString ();
		if (setObj[3].ToString () == "Coins")
			currencyicon.spriteName = "icon_coins";
		else
			currencyicon.spriteName = "icon_diamonds";

		statusSprite.color = statusOff;

		CheckGoals ();

		currencyicon.MakePixelPerfect ();

	}

	private void OnEnable () {
		Game.localizationUpdated += CheckGoals;

		// The enable check is skipped while the Game singleton is not available.
		if (Singleton<Game>.Instance && hasRegistered == false) {
			hasRegistered = true;
			CheckGoals ();
		}

	}

	private void OnDisable () {
		hasRegistered = false;
		Game.localizationUpdated -= CheckGoals;

	}

	private void CheckGoals () {
		// Before SetBonuses runs, sponsorgoalId is 0 and matches no case, so nothing changes. Only
		// goal 1 has behaviour.
		switch (sponsorgoalId) {
			case 1:
				if (Facebook.Unity.FB.IsLoggedIn) {
					statusSprite.color = statusOn;
				}
				headerLabel.text = Singleton<Game>.Instance.TranslateString ("find_friends_facebook_button");
				bonusLabel.GetComponent<LabelLocalizer> ().UpdateLocalization ();
				break;
			case 2:

				break;
			case 3:

				break;
		}
	}

	void OnClick () {
		Debug.Log ("sponsorgoalId: " + sponsorgoalId + " " + Facebook.Unity.FB.IsLoggedIn);
		switch (sponsorgoalId) {
			case 1:
				if (!Facebook.Unity.FB.IsLoggedIn) {
					// SuccessLoggined runs only through the callback given to ConnectToFacebook.
					Singleton<SocialFeats>.Instance.ConnectToFacebook (() => {
						SuccessLoggined ();
					});
				}
				break;
			case 2:

				break;
			case 3:

				break;
		}
	}

	void SuccessLoggined () {
		statusSprite.color = statusOn;
		Singleton<Menu>.Instance.TransitionKeys ("OpenGarage", TransitionState.Out);
		Singleton<Menu>.Instance.TransitionKeys ("CollectSponsor", TransitionState.In);
		Singleton<Menu>.Instance.TransitionKeys ("GarageToHomeBack", TransitionState.Out);
		Singleton<Menu>.Instance.TransitionKeys ("CollectSponsorToGarageBack", TransitionState.In);
	}
}
