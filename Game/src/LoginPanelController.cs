/*
 * Shows the login panel unless the stored LoginSession value is 1; in that case it opens the
 * welcome page and skips its own transition.
 */
using System;
using UnityEngine;

/// <summary>
/// Controls the look of the login panel
/// </summary>
public class LoginPanelController : IxraLiaTweenPopup, IMenuTransition
{
	public override void TransitionIn (Action callback)
	{
		if (SecurePrefs.GetInt("LoginSession") == 1)
		{
			Singleton<Menu>.Instance.TransitionKeys("WelcomePage", TransitionState.In);
		}
		else
		{
			base.TransitionIn (callback);
        }
	}

	public void FindContact() {
		Singleton<Menu>.Instance.TransitionKeys("FindContact", TransitionState.In);
	}
}
