/*
 * Wraps Unity Ads for one zone and keeps a single persistent UnityAdsManager. Manager and Awake
 * follow the same find-or-create and destroy-duplicates rules and call Init. Init starts
 * Advertisement with googleID as the game ID and test mode off. ShowAd and the ShowAds coroutine
 * both report through AdResult. AdResult records the outcome in resultValue and then runs the one
 * callback stored in mCB. PlayTutorialVideo passes a bundled video resource to a native Android
 * plugin through the current activity.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Advertisements;

public class UnityAdsManager : MonoBehaviour
{

	[SerializeField]
	private string gameID;

	[SerializeField]
	private string appleID;

	[SerializeField]
	private string googleID;


	private System.Action mCB;
	[SerializeField]
	private string zoneID;

	public int resultValue = 0;

	private static UnityAdsManager instance = null;

	public bool isInitialized{ get; private set; }

	public static UnityAdsManager Manager
	{
		get{
			if (instance == null)
			{
				instance = FindObjectOfType<UnityAdsManager>();
			}
			try{
				Debug.Log(instance.gameObject.name + " is existing!");
			}catch(System.NullReferenceException){
				instance = new GameObject("UnityAdsManager").AddComponent<UnityAdsManager>();
			}
			DontDestroyOnLoad(instance.gameObject);
			
			if (!instance.isInitialized)
			{
				instance.Init();
			}
			
			return instance;
		}
	}

	public bool PlayTutorialVideo()
	{
		AndroidJavaClass unity_class = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject unity_activity = unity_class.GetStatic<AndroidJavaObject> ("currentActivity");

		AndroidJavaObject updatePlugin = new AndroidJavaObject("com.talvetec.ixralia.SendEmailAttachmentPlugin");
		// Always returns true; nothing reads the plugin call's result.
		updatePlugin.CallStatic ("playVideo", unity_activity,"android.resource://com.velvovo.ixralia/raw/gameplay");

		return true;
	}

	public void Init()
	{
		gameID = googleID;

		Advertisement.Initialize (gameID,false);
	}

	void Awake()
	{
		if (instance != null && instance != this)
		{
			Destroy(gameObject);
			return;
		}
		instance = this;
		
		if (!isInitialized)
		{
			Init();
		}
		DontDestroyOnLoad(gameObject);
	}
	
	public void ShowAd(System.Action successCB = null, System.Action failCB = null)
	{
		ShowOptions options = new ShowOptions ();
		options.resultCallback = AdResult;
		// When the zone is ready, successCB replaces mCB and AdResult later runs it for a failed,
		// skipped or finished ad alike; otherwise failCB replaces mCB and runs at once. A null
		// argument keeps what an earlier call stored, e.g. ShowAd(a) and then ShowAd(null, null)
		// with no ad ready runs a again.
		if (Advertisement.IsReady (zoneID)) {
			if(successCB != null){
				mCB = successCB;
			}
			Advertisement.Show(zoneID,options);
		} else {
			if(failCB != null){
				mCB = failCB;
			}
			if (mCB != null) mCB();
		}
	}



	public IEnumerator ShowAds()
	{
		ShowOptions options = new ShowOptions ();
		options.resultCallback = AdResult;
		// Checks once per frame until the zone is ready; it stores no callback, so AdResult runs
		// whatever mCB already holds.
		while (!Advertisement.IsReady (zoneID))
			yield return null;
		Advertisement.Show (zoneID,options);
	}
	
	public void AdResult(ShowResult result)
	{
		// resultValue records the outcome as Failed 0, Skipped 1 or Finished 2 so that the shared
		// callback can tell them apart; any other ShowResult leaves both resultValue and the
		// callback untouched.
		switch (result) {
		case UnityEngine.Advertisements.ShowResult.Failed:
			resultValue = 0;
			if (mCB != null) mCB ();
			break;
		case UnityEngine.Advertisements.ShowResult.Skipped:
			resultValue = 1;
			if (mCB != null) mCB ();
			break;
		case UnityEngine.Advertisements.ShowResult.Finished:
			resultValue = 2;
			if (mCB != null) mCB ();
			break;
		}
	}
}
