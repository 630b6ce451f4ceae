using System;
using UnityEngine;

/// <summary>
/// Base of the message popups (error, notice, global Dylan). The component's own object stays
/// active, so it stays registered with Menu and its subclasses keep their Menu message handlers:
/// Menu sends the message first and then opens the popup, and updateMessage stores the header,
/// message and id that the popup shows. animatorObject is the part that is shown and hidden.
/// The callback given when the popup opens runs when it is dismissed: always by the main button,
/// and by the close button only when the message allowed it (xCallback).
/// </summary>
public class PopupTransition : IxraLiaPopup {
	[SerializeField]
	protected UILabel msgHeader;
	[SerializeField]
	protected UILabel msgContent;
	[SerializeField]
	protected UILabel btnLabel;
	[SerializeField]
	protected GameObject btnObject;

	protected string originalMsgHeader = string.Empty;
	protected string originalMsgContent = string.Empty;
	protected int typeID = -1;

	private bool xCallback = true;
	private Action storedCallback;

	public void updateMessage(string header, string msg, bool xCallback = true, string btn = "OK", bool isShowButton = true, int id = -1) {
		originalMsgHeader = header;
		originalMsgContent = msg;
		typeID = id;
		this.xCallback = xCallback;
		msgHeader.text = header;
		msgContent.text = msg;
		btnLabel.text = btn;
		btnObject.SetActive(isShowButton);
	}

	/// <summary>
	/// Award variant: only the id changes, the texts stay those of the last message.
	/// </summary>
	public void updateMessage(int id, bool isAward) {
		typeID = id;
	}

	public override void TransitionIn(Action callback = null) {
		storedCallback = callback;
		animatorObject.SetActive(true);
	}

	public override void TransitionOut(Action callback = null) {
		animatorObject.SetActive(false);
		if (callback != null) {
			callback();
		}
	}

	/// <summary>
	/// The main button: closes the popup and runs the callback it was opened with.
	/// </summary>
	public void OnClickButton() {
		Dismiss(true);
	}

	/// <summary>
	/// The close button: closes the popup; the callback runs only when the message allowed it.
	/// </summary>
	public void OnClickClose() {
		Dismiss(xCallback);
	}

	private void Dismiss(bool runCallback) {
		Action callback = storedCallback;
		storedCallback = null;
		TransitionOut(null);
		if (runCallback && callback != null) {
			callback();
		}
	}
}
