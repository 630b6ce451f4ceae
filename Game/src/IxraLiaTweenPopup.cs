using System;
using UnityEngine;

/// <summary>
/// A popup whose animatorObject carries an NGUI tween: opening plays it forward and closing plays
/// it in reverse. The callbacks run only when the tween has finished, and a closed popup is hidden
/// after its tween. Without a tween it behaves like a plain popup.
/// </summary>
public class IxraLiaTweenPopup : IxraLiaPopup {
	private UITweener tween;
	private EventDelegate tweenFinished;

	public override void TransitionIn(Action callback = null) {
		animatorObject.SetActive(true);
		PlayTween(true, () => {
			TransitionInCallback();
			if (callback != null) {
				callback();
			}
		});
	}

	public override void TransitionOut(Action callback = null) {
		PlayTween(false, () => {
			animatorObject.SetActive(false);
			TransitionOutCallback();
			if (callback != null) {
				callback();
			}
		});
	}

	/// <summary>
	/// A transition started before the last one ended replaces its pending end, so only the newest
	/// transition's callbacks run.
	/// </summary>
	private void PlayTween(bool forward, Action finished) {
		if (tween == null) {
			tween = animatorObject.GetComponent<UITweener>();
		}
		if (tween == null) {
			finished();
			return;
		}
		if (tweenFinished != null) {
			tween.RemoveOnFinished(tweenFinished);
		}
		EventDelegate del = null;
		del = new EventDelegate(() => {
			tween.RemoveOnFinished(del);
			tweenFinished = null;
			finished();
		});
		tweenFinished = del;
		tween.AddOnFinished(del);
		tween.Play(forward);
	}
}
