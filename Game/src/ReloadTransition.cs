/*
 * Runs the scene-change screen: a fade tween hides the current scene, a progress bar advances
 * while the next scene loads asynchronously, and the fade plays back in afterwards. TransitionIn
 * calls LoadScene, or ReLoadScene is called directly, and either one calls FadeOut. When that fade
 * finishes it calls FadeCallback, which starts the NowLoading coroutine. NowLoading fakes progress
 * up to 90%, loads NextScene, then opens the menus for the Main scene. The loading flags are
 * static, so every instance shares them, and isFading blocks a second load while a fade runs.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using Facebook.Unity;
using System.Collections.Generic;

public class ReloadTransition : TransitionModule<GameObject>, IMenuTransition
{
    #region GameObjects
    [SerializeField]
    private TweenColor fadeColor;
    [SerializeField]
    private UISlider progressBar;
    [SerializeField]
    private UILabel progressText;
    [SerializeField]
    private GameObject progressBarObjBottom;
    [SerializeField]
    private GameObject progressBarObjTopLeft;
    [SerializeField]
    private Transform loadingUI;
    [SerializeField]
    private GameObject UILoaderObj;

    /// <summary>
    /// Name of the scene NowLoading will load; LoadScene or ReLoadScene sets it, and FadeCallback
    /// compares it with the active scene.
    /// </summary>
    private string NextScene = "Start";
    #endregion

    #region BoolVariables
    /// <summary>
    /// Records the direction of the last fade, so FadeCallback knows whether a fade out (false) or
    /// a fade in (true) just finished.
    /// </summary>
    bool fadeForward = true;

    private static bool isInit = false;
    private static bool isPreloading = false;
    private static bool isLoading = false;
    private static bool isReloading = false;
    private bool isFading = false;
    /// <summary>
    /// Progress fraction from 0 to 1, advanced by NowLoading and shown by OnProgress.
    /// </summary>
    public static float LoadProgress = 0f;
    [SerializeField]
    private CircuitRandomizer cRandomizer;
    #endregion

    #region FloatVariables
    float LoadStart;
    float LoadEnd;
    public UILabel testlabel;
    [SerializeField]
    private float currentValue = 1f;
    [SerializeField]
    private float totalProgress = 100;
    /// <summary>
    /// Progress added per second; at 0.1 the fake phase up to 0.9 takes about nine seconds.
    /// </summary>
    [SerializeField]
    private float offsetTimer = 0.1f;
    #endregion

    #region Strings

    [SerializeField]
    private int CircuitId = 5;

    public string testtext = string.Empty;
    #endregion
    /// <summary>
    /// Shows circuit CircuitId (5 by default) until a transition chooses another.
    /// </summary>
    void Start()
    {
            cRandomizer.CircuitSelection(CircuitId);
    }

    public override void TransitionIn(System.Action callback)
    {
        base.TransitionIn(callback);
        currentValue = 0;
        progressBar.value = 0;
        LoadScene(Singleton<Game>.Instance.SceneName);
        // The Loader and Start scenes always get a random circuit; other scenes show the game's
        // chosen circuit, or a random one when that id is zero or less.
        if (Singleton<Game>.Instance.SceneName == "Loader" || Singleton<Game>.Instance.SceneName == "Start")
        {
            cRandomizer.RandomCircuit();
        }
        else
        {
            if (Singleton<Game>.Instance.CircuitId <= 0)
            {
                cRandomizer.RandomCircuit();
            }
            else
            {
                cRandomizer.CircuitSelection(Singleton<Game>.Instance.CircuitId);
            }
        }
    }

    void OnProgress( float f)
    {
        currentValue = f;
        progressBar.value = currentValue;
        // Example: a value of 0.456 shows the loading label followed by 46%.
        progressText.text = Singleton<Game>.Instance.TranslateString("loading_label") + Mathf.Round(progressBar.value * 100f) + "%";
    }

    /// <summary>
    /// Does nothing while a fade runs or when iScene is already active, so asking for the current
    /// scene starts no fade.
    /// </summary>
    public void LoadScene(string iScene)
    {
        if (!isFading)
        {
            if (SceneManager.GetActiveScene().name != iScene)
            {
                isInit = false;
                progressBarObjBottom.SetActive(false);
                progressBarObjTopLeft.SetActive(true);
                isPreloading = true;
                FadeOut(true);
                NextScene = iScene;
            }
        }
    }
    /// <summary>
    /// Unlike LoadScene, this skips the active-scene check and sets isReloading, so FadeCallback
    /// loads NextScene even when it is the current scene.
    /// </summary>
    public void ReLoadScene(string iScene)
    {
        if (!isFading)
        {
            isReloading = true;
            isPreloading = true;
            FadeOut(true);
            NextScene = iScene;
        }
    }
    public void FadeOut(bool isFadeCallback)
    {
        if (fadeColor)
        {
            fadeForward = false;
            fadeColor.PlayReverse();
            isFading = true;
            fadeColor.duration = 0.5f;
            // Only fades that start a load reset the bar and register FadeCallback; the fade at
            // the end of NowLoading passes false.
            if (isFadeCallback)
            {
                OnProgress(0);
                fadeColor.SetOnFinished(FadeCallback);
            }
        }
    }

    public void FadeIn()
    {
        if (fadeColor)
        {
            fadeForward = true;
            fadeColor.PlayForward();
            isFading = true;
        }
    }

    IEnumerator NowLoading()
    {
        isLoading = true;
        loadingUI.gameObject.SetActive(true);
               
        LoadStart = Time.time;
        LoadEnd = LoadStart + 9.0f;//9sec

        LoadProgress = 0;
        // This first phase only animates the bar up to 0.9 before any loading begins, so every
        // load takes at least that long.
        while (LoadProgress < 0.9f)
        {
            LoadProgress += offsetTimer * Time.deltaTime;
            LoadProgress = Mathf.Clamp(LoadProgress, 0.0f, 1.0f);

            OnProgress(LoadProgress);
            yield return null;
        }

        // While the async load runs, the bar keeps advancing only if the loading UI is visible,
        // clamped at 1.
        AsyncOperation Async = SceneManager.LoadSceneAsync(NextScene);
        while (!Async.isDone)
        {
            if (loadingUI.gameObject.activeSelf)
            {
                LoadProgress += offsetTimer * Time.deltaTime;
                LoadProgress = Mathf.Clamp(LoadProgress, 0.0f, 1.0f);

                OnProgress(LoadProgress);
            }
            yield return new WaitForEndOfFrame();
        }
        // Once the new scene is active, unused assets are released and a fade without a callback
        // plays.
        Resources.UnloadUnusedAssets();
        FadeOut(false);
        StopCoroutine("NowLoading");
        // Entering Main opens the home menus, or the tournament leaderboard path when the game's
        // tournament flag is set.
        if (NextScene == "Main")
        {
            
            if (!Singleton<Game>.Instance.isTournament)
            {
                Singleton<Menu>.Instance.TransitionKeys("HomePage", TransitionState.In);
                Singleton<Menu>.Instance.TransitionKeys("TopHUDpopup", TransitionState.In);
                Singleton<Menu>.Instance.TransitionKeys("MainNavBtn", TransitionState.In);
                Singleton<Menu>.Instance.TransitionKeys("FWCpopup", TransitionState.In);
                Singleton<Menu>.Instance.TransitionKeys("HomeToWelcomeBack", TransitionState.In);
            }
            else
            {
                Singleton<Game>.Instance.isTournament = true;
                Singleton<Menu>.Instance.TransitionKeys("TourLeaderToTourEntryBack", TransitionState.In);
                Singleton<Menu>.Instance.TransitionKeys("TournamentLeaderboard", TransitionState.In);
                Singleton<Menu>.Instance.TransitionKeys("TopHUDpopup", TransitionState.In);
                Singleton<Menu>.Instance.TransitionKeys("MainNavBtn", TransitionState.In);
                Singleton<Menu>.Instance.TransitionKeys("FWCpopup", TransitionState.Out);
            }

        }
        
        if (SceneManager.GetActiveScene().name == "Main")
        { 
            Singleton<Audio>.Instance.PlayGameBGM();
        }
    }

    /// <summary>
    /// Hides the loading UI and resets the bar and the loading flags; it runs only if a load is
    /// marked as in progress.
    /// </summary>
    private void EndLoading()
    {
        if (isLoading)
        {
            loadingUI.gameObject.SetActive(false);
            progressBar.value = 0;
            progressText.text = Singleton<Game>.Instance.TranslateString("loading_label") + " 0%";
            isLoading = false;
            isPreloading = false;
        }
    }

    #region CallbackCaller
    public void FadeCallback()
    {
        // Finish events are ignored when no fade is marked as running.
        if (isFading)
        {
            isFading = false;
            // Only the end of a fade out does work here: it starts the fade back in, then decides
            // whether to load.
            if (!fadeForward)
            {
                FadeIn();
                if (!isReloading)
                {
                    loadingUI.gameObject.SetActive(true);
                    string activeLevelOrigin = SceneManager.GetActiveScene().name;
                    // A different target starts NowLoading unless a load is already running; the
                    // same target ends any running load instead.
                    if (activeLevelOrigin != NextScene)
                    {
                        if (!isLoading)
                        {
                            StartCoroutine(NowLoading());
                        }
                    }
                    if (activeLevelOrigin == NextScene)
                    {
                        //Reset State
                        if (isLoading)
                        {
                            EndLoading();
                        }
                    }
                }
                else
                {
                    // A reload starts NowLoading even for the current scene and clears
                    // isReloading, so the next transition is a normal load.
                    if (!isLoading)
                    {
                        isReloading = false;
                        StartCoroutine(NowLoading());
                    }
                }
            }
        }
        isFading = false;
    }
    #endregion


    public void OpenIxraLiaSite()
    {
        Application.OpenURL("http://www.racing-game.example");
    }

}
