namespace AnimationOrTween
{
	/// <summary>
	/// Behavior that happens when the sequence finishes.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Each value matches the Direction whose completion triggers the disable, so the two enums
		/// can be compared by number.
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
