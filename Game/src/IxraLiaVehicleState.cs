/// <summary>
/// One rider's bike as the simulation leaves it (IxraLiaGamePlugin.gVehicleState). rollAngle is the
/// lean in radians, negative into a left turn.
/// </summary>
public struct IxraLiaVehicleState
{
	public float rollAngle;
}
