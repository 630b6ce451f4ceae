/*
 * Compose-message popup. On transition in it sets the header text, shows the input, resets the
 * message view and, 0.1 s later, resets the scroll position; on transition out it hides the input.
 */
using UnityEngine;
using System.Collections;

public class WriteMessage : IxraLiaPopup
{
	[SerializeField] private UILabel FromToLabel;
	[SerializeField] private InboxMessageView messageView;
	[SerializeField] private GameObject messageInput;
	public override void TransitionIn(System.Action callback)
	{
		base.TransitionIn(callback);
		FromToLabel.text = Singleton<Game>.Instance.TranslateString("inbox_message_3");

		if(messageInput) {
			messageInput.SetActive(true);
		}

		messageView.ResetWriteMessage();

		// The scroll reset is deferred by the coroutine instead of running in the same frame as
		// ResetWriteMessage.
		StartCoroutine(delayResetPosition());
	}

	protected override void TransitionOutCallback()
	{
		base.TransitionOutCallback();

		if(messageInput) {
			messageInput.SetActive(false);
		}
	}

	IEnumerator delayResetPosition() {
		yield return new WaitForSeconds(0.1f);
		if(messageView) {
			messageView.scrollview.ResetPosition();
		}
	}
}
