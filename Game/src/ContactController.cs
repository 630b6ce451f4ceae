/*
 * Popup that asks for a number: on opening it sets the prompt from a translation key and empties
 * the input. Submitting with an empty input shows a translated error, and any other value requests
 * address book permission and closes the popup.
 */
using UnityEngine;
using System;
public class ContactController : IxraLiaPopup {

	[SerializeField]
	private UILabel ownnumberLabel;

	[SerializeField]
	private UIInput inputnumberLabel;

	public override void TransitionIn(Action callback)
	{
		base.TransitionIn(callback);
		ownnumberLabel.text = Singleton<Game>.Instance.TranslateString("contact_enter_phone_label");
		// Cleared on every opening so the previous entry is not shown again.
		inputnumberLabel.value = null;
	}
	
	public override void TransitionOut(Action callback = null)
	{
		base.TransitionOut(callback);
	}

	public void CloseContactController()
	{
		Singleton<Menu>.Instance.TransitionKeys("FindContact", TransitionState.Out, null);
	}

	public void CheckContact()
	{
		// Only emptiness is checked here; the text itself is not used in this method.
		if(string.IsNullOrEmpty(inputnumberLabel.value))
			Singleton<Menu>.Instance.UpdateErrorMessage(Singleton<Game>.Instance.TranslateString("contact_label_1"), 
			                                            Singleton<Game>.Instance.TranslateString("contact_label_2"), 
			                                            null, true , Singleton<Game>.Instance.TranslateString("ok_button"), true) ;		
		else 
		{
			Singleton<AddressBookController>.Instance.RequestPermission();
			CloseContactController();
		}

	}
}
