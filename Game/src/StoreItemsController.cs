using System;
using UnityEngine;

/// <summary>
/// Base of the store screens. The component's own object stays active and registered with Menu;
/// animatorObject is the part shown, and carries an AnimationController and an AnimatorCallback
/// that report the end of its tween. The items are built before the screen opens and destroyed
/// after it has closed.
/// </summary>
public class StoreItemsController : IxraLiaPopup {
	[SerializeField]
	protected UIGrid grid;
	[SerializeField]
	protected GameObject backBtn;

	protected AnimationController animationCon;
	protected AnimatorCallback animcallback;

	private Action storedCallback;

	public override void TransitionIn(Action callback = null) {
		storedCallback = callback;
		GenerateStoreItems();
		animatorObject.SetActive(true);
		Animate(true, TransitionInCallback);
	}

	public override void TransitionOut(Action callback = null) {
		storedCallback = callback;
		Animate(false, TransitionOutCallback);
	}

	protected override void TransitionInCallback() {
		RunStoredCallback();
	}

	protected override void TransitionOutCallback() {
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
