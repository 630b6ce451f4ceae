/*
 * Serializable record for one audio track: Unity saves the private fields marked SerializeField,
 * and the properties read and write those fields directly to meet IAudioTrackEntry.
 */
using UnityEngine;

[System.Serializable]
public class AudioTrackEntry : IAudioTrackEntry 
{
	#region private fields
	
	[SerializeField]
	private string trackName;
	[SerializeField]
	private AudioTrackType audioTrackType;
	[SerializeField]
	private bool isLoop;
	#endregion
	
	#region public properties
	
	public string TrackName
	{
		get { return trackName; }
		set { trackName = value; }
	}
	
	public AudioTrackType AudioTrackType
	{
		get { return audioTrackType; }
		set { audioTrackType = value; }
	}

	/// <summary>
	/// Gives access to the isLoop field under the name Looping.
	/// </summary>
	public bool Looping
	{
		get { return isLoop; }
		set { isLoop = value; }
	}
	
	#endregion
}
