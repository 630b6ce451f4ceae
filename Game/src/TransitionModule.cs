using System;
using UnityEngine;

/// <summary>
/// Base of the full-screen transitions (fade, initial load, reload). The component's own object
/// stays active and registered with Menu; animatorObject is the part that is shown. The callback
/// given to TransitionIn or TransitionOut is kept until the subclass reports the end of the
/// transition (TriggerCallback, or the TransitionInCallback/TransitionOutCallback of the base).
/// </summary>
public class TransitionModule<T> : IxraLiaPopup {
	private Action storedCallback;

	public override void TransitionIn(Action callback = null) {
		storedCallback = callback;
		animatorObject.SetActive(true);
	}

	public override void TransitionOut(Action callback = null) {
		storedCallback = callback;
	}

	/// <summary>
	/// Plays the U tween of animatorObject forward.
	/// </summary>
	public void TransitionIn<U>() where U : UITweener {
		animatorObject.GetComponent<U>().PlayForward();
	}

	/// <summary>
	/// Plays the U tween of animatorObject in reverse.
	/// </summary>
	public void TransitionOut<U>() where U : UITweener {
		animatorObject.GetComponent<U>().PlayReverse();
	}

	protected override void TransitionInCallback() {
		TriggerCallback(true);
	}

	protected override void TransitionOutCallback() {
		TriggerCallback(false);
	}

	/// <summary>
	/// Runs the kept callback once. At the end of a transition out (isIn false) animatorObject is
	/// hidden first.
	/// </summary>
	public void TriggerCallback(bool isIn) {
		if (!isIn) {
			animatorObject.SetActive(false);
		}
		Action callback = storedCallback;
		storedCallback = null;
		if (callback != null) {
			callback();
		}
	}
}
