/// <summary>
/// What the race rules tell the HUD about the player each frame (IxraLiaGameplay.gPlayerGameState).
/// Positions are 1-based; mStanding is the place on the track, mOfficialPosition the place that
/// counts, which follows mStanding once the passing meter has run down.
/// </summary>
public struct IxraLiaPlayerGameState
{
	public float mSpeedometerSpeed;
	public int mGear;
	public int mCurrentLap;
	public int mStanding;
	public int mOfficialPosition;
	public bool mShowPassingMeter;
	public float mPassingMeterValue;
	public int mAheadPlayerAI;
	public int mBehindPlayerAI;
	public float mTimeAhead;
	public float mTimeBehind;
	public float mTimeElapsedSinceRaceStart;
	public int mBrakeMarkerCount;
}
