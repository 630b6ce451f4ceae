using System;

/// <summary>
/// A screen that Menu opens and closes by key. Each screen registers itself with
/// Menu.RegisterTransitionNode under GetKey().
/// </summary>
public interface IMenuTransition {
	string GetKey();
	void TransitionIn(Action callback);
	void TransitionOut(Action callback);
}
