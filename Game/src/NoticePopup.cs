/*
 * Popup that listens to Menu.updateNotice only while enabled and plays its animator's Animation on
 * each TransitionIn.
 */
using UnityEngine;

public class NoticePopup : PopupTransition, IMenuTransition {
	protected override void OnEnable() {
		base.OnEnable ();
		Menu.updateNotice += updateMessage;
	}

	protected override void OnDisable() {
		base.OnDisable ();
		Menu.updateNotice -= updateMessage;
	}

	#region IMenuTransition implementation

	public void TransitionIn (System.Action callback)
	{
		base.TransitionIn(callback);
		animatorObject.GetComponent<Animation>().Play();
	}

	#endregion

}
