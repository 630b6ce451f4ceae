using System;
using UnityEngine;

/// <summary>
/// Base of the store screens. The component's own object stays active and registered with Menu;
/// animatorObject is the part shown, and carries an AnimationController and an AnimatorCallback
/// that report the end of its tween. The items are built before the screen opens and destroyed
/// after it has closed.
/// </summary>
public class StoreItemsController : MonoBehaviour, IMenuTransition {
	[SerializeField]
	protected UIGrid grid;
	[SerializeField]
	protected GameObject animatorObject;
	[SerializeField]
	protected GameObject backBtn;

	protected AnimationController animationCon;
	protected AnimatorCallback animcallback;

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
		GenerateStoreItems();
		animatorObject.SetActive(true);
		Animate(true, TransitionInCallback);
	}

	public virtual void TransitionOut(Action callback = null) {
		storedCallback = callback;
		Animate(false, TransitionOutCallback);
	}

	protected virtual void TransitionInCallback() {
		RunStoredCallback();
	}

	protected virtual void TransitionOutCallback() {
		animatorObject.SetActive(false);
		ClearStoreItems();
		RunStoredCallback();
	}

	protected virtual void GenerateStoreItems() {
	}

	protected virtual void ClearStoreItems() {
	}

	private void Animate(bool forward, Action finished) {
		if (animationCon == null) {
			animationCon = animatorObject.GetComponent<AnimationController>();
		}
		animationCon.AnimateBegin(forward);
		animcallback = animatorObject.GetComponent<AnimatorCallback>();
		animcallback.SetCallback(finished);
	}

	private void RunStoredCallback() {
		Action callback = storedCallback;
		storedCallback = null;
		if (callback != null) {
			callback();
		}
	}
}
