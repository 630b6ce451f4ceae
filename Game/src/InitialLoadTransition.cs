/*
 * Runs the loading screen. After the language loads, it subscribes to Endpoints progress reports
 * if the game is not yet initialized, initializes Facebook, and starts certificate and GUID setup.
 * Each report adds to currentValue. Once the fraction reaches 1, the Main scene loads
 * asynchronously, and then the welcome page or login panel opens depending on the Facebook login
 * state.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Controlls the Login/Initial load screen. updates its labels according to game status.
/// </summary>
public class InitialLoadTransition : TransitionModule<GameObject>, IMenuTransition
{
	[SerializeField] private UISlider progressBar;
	[SerializeField] private UILabel progressText;
	[SerializeField] private UILabel buildLabel;
	
	[SerializeField] private GameObject circuitLoaderObject;
	[SerializeField] private GameObject loadingScreen;
	public GameObject tapToContinue;

	[SerializeField] private bool canLoadMainMenu;
	[SerializeField] private float currentValue = 1.0f;
	[SerializeField] private float totalProgress = 100;
	[SerializeField] private float loadingValue = 25;  
	
	[SerializeField] private GameObject progressBarObjBottom;
	[SerializeField] private GameObject progressBarObjTopLeft;
	
	protected override void OnEnable ()
	{
		buildLabel.text = "BUILD " + Singleton<Game>.Instance.buildVersion;
		buildLabel.gameObject.SetActive(true);
		
		base.OnEnable ();

		canLoadMainMenu = false;
		tapToContinue.SetActive(false);
	}

	protected override void OnDisable ()
	{
		base.OnDisable ();
		UnRegisterOnProgress();
	}

	public void TransitionIn(Action callback)
	{
		base.TransitionIn(callback); //to perform transition in animation

		progressBarObjBottom.SetActive(true);
		progressBarObjTopLeft.SetActive(false);

		loadingScreen.SetActive(true);
		circuitLoaderObject.SetActive(false);
		
		Action actionCompleteCallback = () => 
		{
			if (!Singleton<Game>.Instance.hasInitialized)
			{
				// Unsubscribing first keeps OnProgress from being registered twice.
				UnRegisterOnProgress();
				RegisterOnProgress();
			}
			
			animatorObject.SetActive(true);
			
			FacebookApi.Initialize(() =>
			{
				// Progress reported before Facebook finishes initializing is discarded here.
				currentValue = 0;
				progressBar.value = 0;
				StartCoroutine(LoadCertProcess());
			});
		};
		
		Singleton<Game>.Instance.InitialLanguage(actionCompleteCallback);
	}

	IEnumerator LoadCertProcess(){
		yield return StartCoroutine(Singleton<Endpoints>.Instance.InitializeCert());
		Singleton<Endpoints>.Instance.InitializeGUID(null);
	}

	void OnProgress(float f)
	{
		currentValue += f;
		// Example: with loadingValue 25, currentValue 20 and f 5, the value becomes 25/25 = 1, the
		// label shows 100%, and the transition completes.
		progressBar.value = currentValue / loadingValue;
		progressText.text = Singleton<Game>.Instance.TranslateString("loading_label")+Mathf.Round(progressBar.value*100) + "%";		

		if(progressBar.value >= 1)
		{
			TransitionInCallback();
		}
	}

	protected override void TransitionInCallback()
	{
		base.TransitionInCallback ();
		
		canLoadMainMenu = true;
		LoadMainMenu ();
	}

	public void LoadMainMenu()
	{
		// Unsubscribing first stops later reports from calling TransitionInCallback again.
		UnRegisterOnProgress();
		
		// The flag is set only in TransitionInCallback and cleared here, so each completion loads
		// Main once and other calls return.
		if (!canLoadMainMenu) return;
		
		canLoadMainMenu = false;
	
        StartCoroutine ("DelayedLoadMain");
	}

    IEnumerator DelayedLoadMain()
    {
        AsyncOperation async = SceneManager.LoadSceneAsync("Main");
        yield return async;

        while (!async.isDone)
        {
            yield return null;
        }

        animatorObject.SetActive(false);
        tapToContinue.SetActive(false);
        loadingScreen.SetActive(false);
        circuitLoaderObject.SetActive(true);

        if (FacebookApi.IsLoggedIn && FacebookApi.IsInitialized)
        {
            Singleton<Menu>.Instance.TransitionKeys("WelcomePage", TransitionState.In);
            // LoginPanelController reads this value to skip the login panel.
            SecurePrefs.SetInt("LoginSession", 1);
        }
        else
        {
            Singleton<Menu>.Instance.TransitionKeys("LoginPanel", TransitionState.In);
        }

        Singleton<Menu>.Instance.TransitionKeys("TopHUDpopup", TransitionState.In);
    }

	public void RegisterOnProgress()
	{
		if (Singleton<Endpoints>.Instance != null)
			Singleton<Endpoints>.Instance.RegisterProgressChecker(OnProgress);
	}
	
	public void UnRegisterOnProgress()
	{
		if (Singleton<Endpoints>.Instance != null)
			Singleton<Endpoints>.Instance.UnRegisterProgressChecker(OnProgress);
	}
}
