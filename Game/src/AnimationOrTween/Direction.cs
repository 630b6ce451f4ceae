namespace AnimationOrTween
{
	/// <summary>
	/// Direction the sequence should play.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// The values are signed so that a direction can scale or compare with a play factor;
		/// Toggle is zero.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
