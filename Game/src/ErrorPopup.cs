/*
 * Error popup that listens for Menu error updates while it is enabled and plays its animation on
 * transition in.
 */
using System;
using UnityEngine;

public class ErrorPopup : PopupTransition, IMenuTransition {

	protected override void OnEnable()
	{
		base.OnEnable();
		// Subscribed on enable and removed on disable, so a hidden popup does not receive error
		// updates.
		Menu.updateError += updateMessage;
	}

	protected override void OnDisable()
	{
		base.OnDisable();
		Menu.updateError -= updateMessage;
	}

	public void TransitionIn(Action callback)
	{
		base.TransitionIn(callback);
		animatorObject.GetComponent<Animation>().Play();

	}

}
