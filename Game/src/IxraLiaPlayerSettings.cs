/// <summary>
/// The player's race settings (IxraLiaGameplay.gPlayerSettings). The enable flags are 0/1 ints.
/// otherEnableSettings[0] is setting A (one-button driving: the throttle is applied for the player)
/// and otherEnableSettings[1] setting B (full assist: the brake is applied for the player too).
/// </summary>
public struct IxraLiaPlayerSettings
{
	public int enableAutoAccelerate;
	public int enableAutoBrake;
	public int[] otherEnableSettings;
	public int pointsForPerfect;
}
