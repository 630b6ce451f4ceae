/// <summary>
/// Names the two directions a screen transition can run: in or out.
/// </summary>
public enum TransitionState {
	In,
	Out
}
