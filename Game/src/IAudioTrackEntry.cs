/// <summary>
/// A menu audio track: its name under Resources/Audio, its kind and whether it loops.
/// </summary>
public interface IAudioTrackEntry
{
	string TrackName { get; set; }
	AudioTrackType AudioTrackType { get; set; }
	bool Looping { get; set; }
}
