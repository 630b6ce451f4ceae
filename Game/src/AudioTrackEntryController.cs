/*
 * Wraps one AudioSource as a track that survives scene loads. InitializeAudioTrack loads the clip,
 * subscribes to the static volume, mute and new-play events of Audio according to the track type,
 * and starts playback. Update destroys the object through Stop once playback ends, and OnDisable
 * detaches the handlers and unregisters the track from the Audio singleton. The BGM overloads
 * chain coroutines so that an intro and a random main theme alternate.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class AudioTrackEntryController : MonoBehaviour, IAudioTrackEntry {
	[SerializeField] private AudioSource thisSource;
	public bool willUnregister;
	private bool isBGM;

	[SerializeField]
	string _trackName;

	[SerializeField]
	bool checkIsPlaying;

	[SerializeField]
	bool isPaused;

	void Awake() {
		DontDestroyOnLoad(gameObject);
	}
	
	public AudioSource audioSource {
		get{
			// Unity's overloaded null check skips the lookup on a destroyed component; otherwise
			// the source is fetched once and cached.
			if(this != null && thisSource == null) {
				thisSource = GetComponent<AudioSource>();
			}
			return thisSource;
		}
	}

	public void UnRegister() {
		if(isBGM) {
			StopAllCoroutines();
		}

		// Handlers are detached only while an Audio object exists in the loaded scenes.
		var aud = FindObjectOfType(typeof(Audio));

		if(aud == null)
			return;

		Audio.updateBgmVol -= UpdateVolume;
		Audio.updateSfxVol -= UpdateVolume;
		Audio.bgmIsMute -= Mute;
		Audio.sfxIsMute -= Mute;
		Audio.announceNewPlay -= AnnounceNewPlay;
		Singleton<Audio>.Instance.UnRegisterTrack(this);
	}

	void OnDisable() {
		UnRegister();
	}

	void UpdateVolume(float val) {
		if(audioSource) {
			audioSource.volume = val;
		}
	}

	void Mute(bool boo) {
		if(audioSource) {
			audioSource.mute = boo;
		}
	}
	void AnnounceNewPlay(AudioTrackType aType) {
		// A new play of the same type cuts this track off, except for sfx_supplement and
		// Unassigned tracks, which can overlap.
		if(AudioTrackType == aType && aType != AudioTrackType.sfx_supplement &&  aType != AudioTrackType.Unassigned && this != null) {
			Stop();
		}
	}

	public void Stop() {
		// Set first so Update stops checking and won't call Stop again before the object is
		// destroyed.
		willUnregister = true;
		if(audioSource) {
			audioSource.Stop();
		}
		if(this != null) {
			GameUtils.Destroy(gameObject);
		}
	}

	public string TrackName {
		get {
			return _trackName;
		}
		set {
			_trackName = value;
		}
	}

	public AudioTrackType AudioTrackType { get; set; }

	public bool Looping {
		get {
			bool v = false;
			if(audioSource) {
				v = audioSource.loop;
			}
			return v;
		}
		set {
			if(audioSource) {
				audioSource.loop = value;
			}
		}
	}

	public bool IsPlaying {
		get {
			bool v = false;
			if(audioSource) {
				v = audioSource.isPlaying;
			}
			return v;
		}
	}

	public void InitializeAudioTrack(AudioTrackEntry aTrackEntry) {

		TrackName = aTrackEntry.TrackName;

		AudioTrackType = aTrackEntry.AudioTrackType;

		Looping = aTrackEntry.Looping;

		if(audioSource) {
			// For example, TrackName BGM/UI_MAIN_2 loads the Resources path Audio/BGM/UI_MAIN_2.
			audioSource.clip = Resources.Load<AudioClip>("Audio/" + aTrackEntry.TrackName);
		}

		switch(this.AudioTrackType) {

		case AudioTrackType.bgm:
			Audio.updateBgmVol += UpdateVolume;
			Audio.bgmIsMute += Mute;
			break;
		case AudioTrackType.sfx:
		case AudioTrackType.sfx_supplement:
			Audio.updateSfxVol += UpdateVolume;
			Audio.sfxIsMute += Mute;
			break;
		}

		Audio.announceNewPlay += AnnounceNewPlay;

		if(audioSource)
			audioSource.Play();

		willUnregister = false;
	}

	void Update() {
		if(!willUnregister) {
			checkIsPlaying = IsPlaying;
			// The pause flag keeps a silent track from being destroyed while the application is
			// paused.
			if(!IsPlaying && !isPaused) {
				Stop();
			}
		}
	}

	void OnApplicationPause(bool boo) {
		isPaused = boo;
	}

	public void InitialSequenceLoopBGM(string trackname, bool isIntro) {
		AudioTrackEntry bgm = Singleton<Audio>.Instance.TrackEntry.Find(track => track.TrackName == trackname);

		if(bgm != null) {
			InitializeAudioTrack(bgm);
			// isIntro means the intro was just started, so a random theme follows it; otherwise
			// the intro follows once the current clip has played.
			if(isIntro) {
				StartCoroutine(delayPlayRandom());
			}
			else {
				StartCoroutine(delayPlayIntro());
			}
		}
	}

	public void InitialSequenceLoopBGM(AudioTrackEntry trackname) {
		isBGM = true;

		InitializeAudioTrack(trackname);

		StartCoroutine(delayPlayRandom());
	}

	IEnumerator delayPlayIntro() {
		float length = audioSource.clip.length;
		yield return new WaitForSeconds(length);

		if (audioSource) {
			InitialSequenceLoopBGM("BGM/UI_MAIN_INTRO", true);
		}
	}

	IEnumerator delayPlayRandom() {
		yield return new WaitForSeconds(27.0f);

		if (audioSource) {
			PlayRandom();
		}
	}

	void PlayRandom() {
		// The int overload excludes the upper bound, so rnd is 0 to 2 and the names run from
		// UI_MAIN_1 to UI_MAIN_3.
		int rnd = UnityEngine.Random.Range(0, 3);

		if (audioSource) {
			InitialSequenceLoopBGM("BGM/UI_MAIN_" + (rnd + 1), false);
		}
	}
}
