using System;
using UnityEngine;

/// <summary>
/// Base of the plain popups. The component's own object stays active, so the popup is registered
/// with Menu (under its object's name) for as long as it is enabled, and animatorObject is the
/// part that is shown and hidden. A plain popup shows and hides at once, so both callbacks run
/// within the call.
/// </summary>
public class IxraLiaPopup : MonoBehaviour, IMenuTransition {
	[SerializeField]
	protected GameObject animatorObject;

	protected virtual void OnEnable() {
		Singleton<Menu>.Instance.RegisterTransitionNode(this);
	}

	protected virtual void OnDisable() {
		// Menu may already be gone when the scene is torn down.
		if (Singleton<Menu>.Instance) {
			Singleton<Menu>.Instance.UnRegisterTransitionNode(this);
		}
	}

	public string GetKey() {
		return gameObject.name;
	}

	public virtual void TransitionIn(Action callback = null) {
		animatorObject.SetActive(true);
		TransitionInCallback();
		if (callback != null) {
			callback();
		}
	}

	public virtual void TransitionOut(Action callback = null) {
		animatorObject.SetActive(false);
		TransitionOutCallback();
		if (callback != null) {
			callback();
		}
	}

	protected virtual void TransitionInCallback() {
	}

	protected virtual void TransitionOutCallback() {
	}
}
