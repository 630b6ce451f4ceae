/*
 * Plays the game's sound effects and background music through one manager whose static methods
 * route to the single instance. Each sound effect gets a newly added AudioSource on the manager's
 * object, and a coroutine destroys that source once it stops playing, so effects can overlap.
 * Music shares one static AudioSource that is created on demand. Fades are requested by static
 * helpers that set flags, and Update then advances them each frame. Mute settings live in
 * PlayerPrefs and are read again whenever a source is configured.
 */
using UnityEngine;
using System.Collections;

public class GameSoundAndMusicManager : MonoBehaviour {

	static GameSoundAndMusicManager instance;
	public static GameSoundAndMusicManager Instance{
		get { return instance; }
	}
	/// <summary>
	/// Completion action set by OnComplete and run by CheckBGMFinished when a music track stops.
	/// Nothing here clears it, so it also fires for later tracks until it is replaced.
	/// </summary>
	private System.Action callback;
	
	private bool isFadeIn;
	private bool isFadeOut;
	/// <summary>
	/// Volume change per second during fades. For example, 0.5 at 60 frames per second adds about
	/// 0.0083 per frame, so a fade from 0 to 1 takes about two seconds.
	/// </summary>
	public float bgmTransitionSpeed;

	public bool IsMuteSFX{
		get{ return (PlayerPrefs.GetInt("MuteSfx",0) == 1) ? true : false; }
	}
	
	public AudioClip comboSE1;
	public AudioClip comboSE2;
	public AudioClip comboSE3;
	public AudioClip comboSE4;
	public AudioClip comboSE5;
	public AudioClip comboLoss;
	public AudioClip comboLossLow;
	public AudioClip countDown;
	public AudioClip checkpoint;
	public AudioClip coinsSFX;
	public AudioClip fandfareSFX;
	public AudioClip tickSFX;
	public AudioClip comboInsurance;
	public AudioClip comboNegative;
	
	public AudioClip bgm0;
	public AudioClip bgm1;
	public AudioClip bgm2;
	public AudioClip bgm3;
	
	private static AudioSource backgroundMusicSource;
	public static AudioSource BackgroundMusicSource {
        get {
            return backgroundMusicSource;
        }
        set { backgroundMusicSource = value; }
    }
	

	public bool IsMuteBGM{
		get{ return (PlayerPrefs.GetInt("MuteBgm",0) == 1) ? true : false; }
	}



	/// <summary>
	/// The argument is inverted: passing true stores the unmuted setting, and passing false mutes.
	/// </summary>
	public void ToggleBGMMute(bool mute) {
		MuteBGM(!mute);
    }
	
	public void ToggleSfxMute(bool mute) {		
		MuteSFX(!mute);
	} 

	/// <summary>
	/// Stores the setting first and then reads it back through IsMuteBGM, so the music source
	/// matches PlayerPrefs. A source is created if none exists yet.
	/// </summary>
	public void MuteBGM(bool boo)
	{
		PlayerPrefs.SetInt("MuteBgm",(boo == true )? 1:0);
		
		
		if(BackgroundMusicSource == null && instance != null) { BackgroundMusicSource = instance.gameObject.AddComponent<AudioSource>();}
		if(BackgroundMusicSource != null){
			BackgroundMusicSource.mute = IsMuteBGM;
		}
		
	}
	
	public void UpdateSound(){
		if(BackgroundMusicSource == null && instance != null) { BackgroundMusicSource = instance.gameObject.AddComponent<AudioSource>();}
		if(BackgroundMusicSource != null){
			BackgroundMusicSource.mute = IsMuteBGM;
		}
	}

	public void MuteSFX(bool boo)
	{
		// Only stores the flag. Effects already playing keep their mute state, and the value takes
		// effect when PlaySFXProcess configures the next source.
		PlayerPrefs.SetInt("MuteSfx",(boo == true )? 1:0);
	}
	
	/// <summary>
	/// Destroy is deferred to the end of the frame, so a duplicate removed here can still appear in
	/// the search below. That search destroys the game object of whichever manager comes second in
	/// the result.
	/// </summary>
	void Awake () 
	{
		if (instance) { //If an instance already exists:
			Destroy(this); //Then destroy this component, so that only one instance is kept.
		} else {
			instance = this;  
		}
	    
		GameSoundAndMusicManager[] gameMusicManagers = GameObject.FindObjectsOfType<GameSoundAndMusicManager>();
		if (gameMusicManagers.Length > 1) {
			Destroy (gameMusicManagers [1].gameObject);
		}
	}
	
	void Start () {}
	
	public static void PlaySFX(GameSFX sfx){
		instance.PlaySFXProcess(sfx);
	}

	void PlaySFXProcess(GameSFX sfx)
	{
		AudioSource source = instance.gameObject.AddComponent<AudioSource>();
		
		switch(sfx)
		{
			case GameSFX.comboSE1:
				source.clip = instance.comboSE1;
				break;
			case GameSFX.comboSE2:

				source.clip = instance.comboSE2;
				break;
			case GameSFX.comboSE3:
				source.clip = instance.comboSE3;
				break;
			case GameSFX.comboSE4:
				source.clip = instance.comboSE4;
				break;
			case GameSFX.comboSE5:
				source.clip = instance.comboSE5;
				break;
			case GameSFX.comboLoss:
				source.clip = instance.comboLoss;
				break;
			case GameSFX.comboLossLow:
				source.clip = instance.comboLossLow;
				break;
			case GameSFX.countDown:
				source.clip = instance.countDown;
				break;
			case GameSFX.checkpoint:
				source.clip = instance.checkpoint;
				break;
			case GameSFX.coins:
				source.clip = instance.coinsSFX;
				break;
			case GameSFX.fanfare:
				source.clip = instance.fandfareSFX;
				break;
			case GameSFX.tick:
				source.clip = instance.tickSFX;
				break;
			case GameSFX.comboInsurance:
				source.clip = instance.comboInsurance;
				break;
			case GameSFX.comboNegative:
				source.clip = instance.comboNegative;
				break;
		}
		
		source.mute = IsMuteSFX;
		source.priority = 1;
		source.volume = 1f;
		source.Play();
		
		// The coroutine polls each frame and removes this one-shot source when playback ends, so
		// components don't pile up on the manager's object.
		StartCoroutine(instance.CheckAudioFinished(source));
	}
	
	/// <summary>
	/// Returns the instance so a caller can chain OnComplete in the same frame, before the
	/// end-of-track check polls again. With a fade, the volume restarts at 0 and ramps up to 1,
	/// whatever volume was passed.
	/// </summary>
	public static GameSoundAndMusicManager PlayBGM(GameBGM bgm , bool isLoop = false, bool withFade = false, float volume = 0.2f)
	{
		instance.PlayBGMProcess(bgm,isLoop,volume);
		
		if(withFade)
			FadeInMusic();
		return Instance;
	}
	
	void PlayBGMProcess(GameBGM bgm ,  bool isLoop = false, float volume = 0.2f)
	{
		// A zero volume returns before anything changes, so any current track keeps playing.
		if(volume == 0)
			return;
		
		if(BackgroundMusicSource == null){
			BackgroundMusicSource = instance.gameObject.AddComponent<AudioSource>();
		}
		
		switch(bgm)
		{
		case GameBGM.bgm0:
			BackgroundMusicSource.clip = instance.bgm0;
			break;
		case GameBGM.bgm1:
			BackgroundMusicSource.clip = instance.bgm1;
			break;
		case GameBGM.bgm2:
			BackgroundMusicSource.clip = instance.bgm2;
			break;
		case GameBGM.bgm3:
			BackgroundMusicSource.clip = instance.bgm3;
			break;
		}
		
		BackgroundMusicSource.loop = isLoop;
		BackgroundMusicSource.priority = 1;
		BackgroundMusicSource.mute = IsMuteBGM;
		BackgroundMusicSource.volume = volume;
		BackgroundMusicSource.Play();
		
		StartCoroutine(instance.CheckBGMFinished(BackgroundMusicSource));
	}

	IEnumerator CheckAudioFinished (AudioSource source)
	{
		while(source != null && source.isPlaying)
			yield return null;
		
		if(source != null)
			Destroy(source);
	}
	
	IEnumerator CheckBGMFinished (AudioSource source)
	{
		while(source != null && source.isPlaying)
			yield return null;
		
		if(source != null && callback != null)
		{
			callback();
		}
	}
	
	public void OnComplete(System.Action callback)
	{
		Instance.callback = callback;
	}
	
	/// <summary>
	/// Without a fade, this stops the music at once. With a fade, Update lowers the volume and
	/// calls this again without a fade when the volume reaches 0.
	/// </summary>
	public static void StopBGM(bool withFade = false)
	{
		if(withFade)
			FadeOutMusic();
		else
		 	BackgroundMusicSource.Stop();
	}
	
	static void FadeInMusic()
	{
		BackgroundMusicSource.volume = 0f;
		Instance.isFadeIn = true;
	}
	
	static void FadeOutMusic()
	{
		BackgroundMusicSource.volume = 1f;
		Instance.isFadeOut = true;
	}
	
	void Update()
	{
		// Fade-in is checked first, so a fade-out requested during a fade-in waits until the
		// volume reaches 1. Each fade-out starts from volume 1.
		if(isFadeIn)
		{
			BackgroundMusicSource.volume += bgmTransitionSpeed * Time.deltaTime;
			if(BackgroundMusicSource.volume >= 1)
			{
				BackgroundMusicSource.volume = 1;
				isFadeIn = false;
			}
		}
		else if(isFadeOut)
		{
			BackgroundMusicSource.volume -= bgmTransitionSpeed * Time.deltaTime;
			if(BackgroundMusicSource.volume <= 0)
			{
				BackgroundMusicSource.volume = 0;
				isFadeOut = false;
				StopBGM();
			}
		}
	}
}
