/// <summary>
/// Kind of a menu audio track. A new bgm or sfx track stops the one of its kind that is playing;
/// supplement and unassigned tracks overlap.
/// </summary>
public enum AudioTrackType
{
	Unassigned,
	bgm,
	sfx,
	sfx_supplement
}
