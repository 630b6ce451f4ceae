using UnityEngine;

/// <summary>
/// The plugin camera (IxraLiaGameplay.gCameraState): world position and look-at point, field of
/// view and roll in radians, near clip plane.
/// </summary>
public struct IxraLiaCameraState
{
	public Vector4 mCameraPosition;
	public Vector4 mCameraLookAt;
	public float mCameraFOV;
	public float mCameraRoll;
	public float mCameraNearPlane;
}
