/*
 * Shows the win or lose result of a challenge as a popup. SetStatus stores the outcome, and
 * TransitionIn then shows the matching panel. That panel's message is filled with the opponent's
 * username from the game's challenge info. SetStatus must therefore run before the popup
 * transitions in.
 */
using UnityEngine;

public class ChallengeResolutionController : IxraLiaPopup {

	[SerializeField] private UILabel messageLabel;
	[SerializeField] private UILabel messageLoseLabel;
	[SerializeField] private GameObject WinObj;
	[SerializeField] private GameObject LoseObj;
	
	private bool isWon;

	public override void TransitionIn (System.Action callback = null)
	{
		base.TransitionIn(callback);
		// SetResolution reads isWon here, so a later SetStatus call does not change a popup that
		// is already open.
		SetResolution();
	}

	void SetResolution()
	{
		// Both panels are hidden first, so only the one for the current outcome stays visible.
		WinObj.SetActive(false);
		LoseObj.SetActive(false);

		string labelText = string.Empty;
		if(isWon)
		{
			WinObj.SetActive(true);
			labelText = Singleton<Game>.Instance.TranslateString("CR_info");
			labelText = labelText.Replace("<CHALLENGED_PLAYER>",Singleton<Game>.Instance.UserChallengeInfo.username);
			messageLabel.text = labelText;
		}
		else
		{
			LoseObj.SetActive(true);
			labelText = Singleton<Game>.Instance.TranslateString("error_challenge_loser1");
			labelText = labelText.Replace("<OPPONENT_USERNAME>",Singleton<Game>.Instance.UserChallengeInfo.username);		
			messageLoseLabel.text = labelText;
		}
	}
	public void SetStatus(bool isWin){
		isWon = isWin;
	}

	public void CloseResolution(){
		// Closing goes through the menu's "ChallengeResolution" key rather than hiding this object
		// directly.
		Singleton<Menu>.Instance.TransitionKeys("ChallengeResolution",TransitionState.Out);
	}

}
