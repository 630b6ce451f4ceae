/*
 * Inbox read popup that shows the read buttons on transition in and, once the base transition-out
 * callback has run, swaps them for the reply buttons.
 */
using UnityEngine;

public class ReadView : IxraLiaPopup
{
	[SerializeField] private GameObject readButtons;
	[SerializeField] private GameObject replyButtons;
	
	public override void TransitionIn(System.Action callback)
	{
		base.TransitionIn(callback);
		
		readButtons.SetActive(true);
		replyButtons.SetActive(false);
	}
	
	protected override void TransitionOutCallback()
	{
		base.TransitionOutCallback();
		
		readButtons.SetActive(false);
		replyButtons.SetActive(true);
	}
}
