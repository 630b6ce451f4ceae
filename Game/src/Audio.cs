using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Plays the menu sounds and music. Each track plays on its own object carrying an
/// AudioTrackEntryController, which follows the mute and volume events below. The music and
/// sound mute settings are kept in PlayerPrefs under "MuteBgm" and "MuteSfx" (1 = muted), the keys
/// Game and GameSoundAndMusicManager read.
/// </summary>
public class Audio : Singleton<Audio>
{
	/// <summary>
	/// Every track that can be played, by name: "SFX/…" sounds and "BGM/…" music under
	/// Resources/Audio.
	/// </summary>
	public List<AudioTrackEntry> TrackEntry = new List<AudioTrackEntry>();

	public bool muteBgm;
	public bool muteSfx;
	[SerializeField]
	private float bgmVolume = 1f;
	[SerializeField]
	private float sfxVolume = 1f;

	public static Action<AudioTrackType> announceNewPlay;
	public static Action<bool> bgmIsMute;
	public static Action<bool> sfxIsMute;
	/// <summary>
	/// No screen changes the volume, so nothing raises the two volume events; a new track takes
	/// bgmVolume or sfxVolume.
	/// </summary>
	public static Action<float> updateBgmVol;
	public static Action<float> updateSfxVol;

	private List<AudioTrackEntryController> tracks = new List<AudioTrackEntryController>();
	private bool soundRemoved;

	private const string MenuMusicIntro = "BGM/UI_MAIN_INTRO";

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		muteBgm = PlayerPrefs.GetInt("MuteBgm", 0) == 1;
		muteSfx = PlayerPrefs.GetInt("MuteSfx", 0) == 1;
	}

	/// <summary>
	/// A bgm or sfx track stops the playing track of its kind. An unknown name plays nothing.
	/// </summary>
	public void PlayTrack(string trackName)
	{
		AudioTrackEntry entry = TrackEntry.Find(o => o.TrackName == trackName);
		if (entry == null)
		{
			Debug.LogWarning("Audio: no track " + trackName);
			return;
		}

		if (announceNewPlay != null)
		{
			announceNewPlay(entry.AudioTrackType);
		}

		AudioTrackEntryController track = NewTrack(trackName);
		track.InitializeAudioTrack(entry);
		ApplySettings(track);
	}

	/// <summary>
	/// Starts the menu music cycle (intro, then the main tracks at random) unless music is already
	/// playing, so coming back to the menu does not restart it.
	/// </summary>
	public void PlayGameBGM()
	{
		if (tracks.Exists(o => o != null && o.AudioTrackType == AudioTrackType.bgm))
			return;

		AudioTrackEntry entry = TrackEntry.Find(o => o.TrackName == MenuMusicIntro);
		if (entry == null)
		{
			Debug.LogWarning("Audio: no track " + MenuMusicIntro);
			return;
		}

		if (announceNewPlay != null)
		{
			announceNewPlay(AudioTrackType.bgm);
		}

		AudioTrackEntryController track = NewTrack(MenuMusicIntro);
		track.InitialSequenceLoopBGM(entry);
		ApplySettings(track);
	}

	public void MuteAllBgm(bool mute)
	{
		muteBgm = mute;
		PlayerPrefs.SetInt("MuteBgm", mute ? 1 : 0);
		if (bgmIsMute != null && !soundRemoved)
		{
			bgmIsMute(mute);
		}
	}

	public void MuteAllSfx(bool mute)
	{
		muteSfx = mute;
		PlayerPrefs.SetInt("MuteSfx", mute ? 1 : 0);
		if (sfxIsMute != null && !soundRemoved)
		{
			sfxIsMute(mute);
		}
	}

	/// <summary>
	/// Silences every track while the game is away (out of focus, an ad, the help screens) without
	/// touching the stored settings; ReturnSound restores them.
	/// </summary>
	public void RemoveSound()
	{
		soundRemoved = true;
		if (bgmIsMute != null) bgmIsMute(true);
		if (sfxIsMute != null) sfxIsMute(true);
	}

	public void ReturnSound()
	{
		soundRemoved = false;
		if (bgmIsMute != null) bgmIsMute(muteBgm);
		if (sfxIsMute != null) sfxIsMute(muteSfx);
	}

	public void UnRegisterTrack(AudioTrackEntryController entry)
	{
		tracks.Remove(entry);
	}

	private AudioTrackEntryController NewTrack(string trackName)
	{
		GameObject go = new GameObject(trackName);
		go.AddComponent<AudioSource>();
		AudioTrackEntryController track = go.AddComponent<AudioTrackEntryController>();
		tracks.Add(track);
		return track;
	}

	private void ApplySettings(AudioTrackEntryController track)
	{
		bool isBgm = track.AudioTrackType == AudioTrackType.bgm;
		track.audioSource.mute = soundRemoved || (isBgm ? muteBgm : muteSfx);
		track.audioSource.volume = isBgm ? bgmVolume : sfxVolume;
	}
}
