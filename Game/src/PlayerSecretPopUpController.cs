/*
 * Popup that, on each TransitionIn, shows the Player singleton's Secret value in its label.
 */
using UnityEngine;
using System;

public class PlayerSecretPopUpController : IxraLiaPopup  {
	[SerializeField]
	private UILabel secretcode; 
	public override void TransitionIn (Action callback = null)
	{
		base.TransitionIn (callback);
		secretcode.text = Singleton<Player>.Instance.Secret.ToString ();
	}
	
	public override void TransitionOut (Action callback = null)
	{
		base.TransitionOut (callback);
	}

}
