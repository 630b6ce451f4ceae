/// <summary>
/// The brake and accelerate marker billboards at each corner. IxraLiaGameplay writes, every frame,
/// the distance in metres from the player to the next marker of each kind ahead.
/// </summary>
public static class MarkerBillboard
{
	public static float BrakeMarkerDistance = 1000f;
	public static float AccelMarkerDistance = 1000f;
}
