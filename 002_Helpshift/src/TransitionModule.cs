using System;
using UnityEngine;

/// <summary>
/// Base of the full-screen transitions (fade, initial load, reload). The component's own object
/// stays active and registered with Menu; animatorObject is the part that is shown. The callback
/// given to TransitionIn or TransitionOut is kept until the subclass reports the end of the
/// transition (TriggerCallback, or the TransitionInCallback/TransitionOutCallback of the base).
/// </summary>
public class TransitionModule<T> : MonoBehaviour, IMenuTransition {
	[SerializeField]
	protected GameObject animatorObject;

	private Action storedCallback;

	protected virtual void OnEnable() {
		Singleton<Menu>.Instance.RegisterTransitionNode(this);
	}

	protected virtual void OnDisable() {
		if (Singleton<Menu>.Instance) {
			Singleton<Menu>.Instance.UnRegisterTransitionNode(this);
		}
	}

	public string GetKey() {
		return gameObject.name;
	}

	public virtual void TransitionIn(Action callback = null) {
		storedCallback = callback;
		animatorObject.SetActive(true);
	}

	public virtual void TransitionOut(Action callback = null) {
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

	protected virtual void TransitionInCallback() {
		TriggerCallback(true);
	}

	protected virtual void TransitionOutCallback() {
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
