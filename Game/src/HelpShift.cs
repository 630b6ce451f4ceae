/*
 * Wraps the Helpshift SDK, its campaigns module and its inbox behind one persistent HelpShift
 * component. Awake keeps the first instance, marks it DontDestroyOnLoad and calls Init. Init
 * fetches the SDK objects, installs the SDK, logs the current Player in and sets isReady, also
 * copying it to Game. The public entry points call Init first when isReady is false, so they work
 * even before Awake has run. Showing FAQs or a conversation also logs the player in, but only
 * until hasLoggedIn is set, and Logout clears that flag. The lowercase methods take string results
 * and log them or react to them.
 */
using UnityEngine;
using System.Collections.Generic;
using HSMiniJSON;
using Helpshift;
using Helpshift.Campaigns;

public class HelpShift : MonoBehaviour {

	static string HELPSHIFT_PREFIX = "Helpshift Log : ";
	private static HelpShift instance;
	private string appID;
	public bool isReady { get; private set;}

	private HelpshiftSdk help;
	private HelpshiftCampaigns campaigns;
	private HelpshiftInbox inbox;

	[SerializeField]
	private string apiKey = "YOUR_HELPSHIFT_API_KEY";
	[SerializeField]
	private string domain = "YOUR_HELPSHIFT_DOMAIN";
	[SerializeField]
	private string iOSAppID = "YOUR_HELPSHIFT_IOS_APP_ID";
	[SerializeField]
	private string androidAppID = "YOUR_HELPSHIFT_ANDROID_APP_ID";

	[SerializeField]
	private ReloadTransition rTransition;

	public bool hasLoggedIn = false;


	/// <summary>
	/// Finds a scene instance when none is cached; if none exists, reading gameObject on the null
	/// reference throws and the catch builds a HelpShiftManager object, and only that new object
	/// gets DontDestroyOnLoad here.
	/// </summary>
	public static HelpShift Manager 
	{
		get{
			if (instance == null)
			{
				instance = FindObjectOfType<HelpShift>();
			}
			try{
				Debug.Log(instance.gameObject.name + " is existing!");
			}catch(System.NullReferenceException){
				instance = new GameObject("HelpShiftManager").AddComponent<HelpShift>();
				DontDestroyOnLoad(instance.gameObject);
			}


			return instance;
		}
	}

	void Awake()
	{
		if (instance != null && instance != this) {
			Destroy (gameObject);
			return;
		}

		instance = this;

		DontDestroyOnLoad (gameObject);
		Init ();
	}

	public void Init()
	{
		// The isReady guard means every call after the first completed Init returns at once.
		if (isReady == true) {
			return;
		}

		Debug.Log ("HelpShift has been initialized");

		help = HelpshiftSdk.getInstance ();
		campaigns = HelpshiftCampaigns.getInstance ();
		inbox = HelpshiftInbox.getInstance ();

		appID = androidAppID;

		help.install();

		TestResult("InboxMsg" , inbox.GetAllInboxMessages().Count.ToString());

		// Email choice: when FBEmail equals the empty string, UserInfo.email is sent instead, e.g.
		// FBEmail "" with a UserInfo email set sends the UserInfo one; a null FBEmail is not equal
		// to string.Empty and is passed on as is.
		Login( Singleton<Player>.Instance.Id.ToString(), 
			Singleton<Player>.Instance.Username,
			(Singleton<Player>.Instance.FBEmail == string.Empty) ? Singleton<Player>.Instance.UserInfo.email : Singleton<Player>.Instance.FBEmail
		);

		// isReady is set only after install and login return without throwing, so a failure
		// part-way leaves it false and the next public call runs Init again.
		isReady = true;
		Singleton<Game>.Instance.isHelpshiftReady = isReady;
	}

	public void TestResult(string keyword, string message)
	{
	}

	public void ShowFAQ()
	{
		if (isReady == false) {
			Init();
		}

		// Init's own login already sets hasLoggedIn, so this call does nothing until Logout has
		// cleared the flag.
		Login();

		Dictionary<string, object> newData = new Dictionary<string, object>();

		help.showFAQs (newData);
	}

	public void Login()
	{
		// Once logged in, neither the player properties nor the login are sent again until Logout
		// resets hasLoggedIn.
		if(hasLoggedIn)
			return;
		// Player properties are pushed to campaigns before the user is logged in.
		onAddPropertiesDictionary(Singleton<Player>.Instance.storedPlayerDict);
		Login( Singleton<Player>.Instance.Id.ToString(), 
				Singleton<Player>.Instance.Username,
				(Singleton<Player>.Instance.FBEmail == string.Empty) ? Singleton<Player>.Instance.UserInfo.email : Singleton<Player>.Instance.FBEmail);
	}
	
	public void Login(string identifier, string name = "", string email = ""){
		HelpshiftUser helpshiftUser = new HelpshiftUser.Builder(identifier, email) // uses identifier, email & name for initial registration.
			.setName(name) // sets username with initial registration
			.build();
		
		help.login(helpshiftUser);

		hasLoggedIn = true;
	}

	public void Logout ()
	{
		help.logout ();
		hasLoggedIn = false;
	}

	public void pushNotificationAddProperties(Dictionary<string, object> properties){
		
		if (isReady == false) {
			Init();
		}

		help.handlePushNotification (properties);
	}

	public void showSingleFAQ (string secpublishid)
	{
		if (isReady == false) {
			Init();
		}

		Dictionary<string, object> newData = new Dictionary<string, object>();

		help.showSingleFAQ (secpublishid, newData);
	}
	
	public void ShowFAQSection (string secpublishid)
	{
		if (isReady == false) {
			Init();
		}

		Dictionary<string, object> newData = new Dictionary<string, object>();

		help.showFAQSection (secpublishid, newData);
	}

	public void showAlertToRateAppWithURL(string url)
	{
		if (isReady == false) {
			Init();
		}

		help.showAlertToRateAppWithURL (url);
	}

	public void ShowConversation()
	{
		if (isReady == false) {
			Init();
		}

		Login();
		
		Dictionary<string,object> config = new Dictionary<string, object>();
		help.showConversation(config);
	}
	
	/// <summary>
	/// Maps the rate-alert result to the Rated pref: 2 for success or feedback, 1 for close;
	/// failure only logs, and any other string changes nothing.
	/// </summary>
	public void alertToRateAppAction(string result)
	{
		switch (result) {

		case "HS_RATE_ALERT_SUCCESS" : 
			SecurePrefs.SetInt("Rated" , 2);
			break;
		case "HS_RATE_ALERT_CLOSE" : 
			SecurePrefs.SetInt("Rated" , 1);
			break;
		case "HS_RATE_ALERT_FAIL" : 
			Debug.Log("Cannot access rate my app!");
			break;
		case "HS_RATE_ALERT_FEEDBACK" : 
			SecurePrefs.SetInt("Rated" , 2);
			break;
		}
	}

	public void updateMetaData(string nothing)
	{
		Debug.Log ("Update metadata ************************************************************");
	}

	/// <summary>
	/// Mutes game audio for the support session; helpshiftSessionEnded restores it with
	/// ReturnSound, so the two calls are expected as a pair.
	/// </summary>
	public void helpshiftSessionBegan(string message)
	{
		Debug.Log ("Session Began ************************************************************");
		Singleton<Audio>.Instance.RemoveSound (); 
	}

	public void helpshiftSessionEnded(string message)
	{
		Debug.Log ("Session ended ************************************************************");
		Singleton<Audio>.Instance.ReturnSound (); 
	}

	public void didReceiveNotificationCount(string count)
	{
		Debug.Log ("Notification async count : " + count);
	}

	public void didReceiveInAppNotificationCount(string count)
	{
		Debug.Log ("In-app Notification count : " + count);
	}

	public void newConversationStarted(string message)
	{
	}

	public void userRepliedToConversation(string newMessage)
	{
	}

	public void userCompletedCustomerSatisfactionSurvey(string json)
	{
		// The cast throws InvalidCastException when Deserialize returns anything other than this
		// dictionary type; a null result passes through.
		Dictionary <string , object> dict = (Dictionary <string , object>)Json.Deserialize(json);
		Debug.Log("Customer satisfaction information : " + dict);
	}

	public void onAddPropertiesDictionary (Dictionary<string, object> dict)
	{
		if (isReady == false) {
			Init();
		}
		// The array and bool results of the campaign calls are discarded; each property setter
		// only ensures Init has run first.
		string[] tempArr = campaigns.AddProperties (dict);
	}

	public void onAddPropertyInteger (string intKey, int value)
	{
		if (isReady == false) {
			Init();
		}
		bool tempBool = campaigns.AddProperty (intKey, value);
	}

	public void onAddPropertyString (string stringKey, string value)
	{
		if (isReady == false) {
			Init();
		}
		bool tempBool = campaigns.AddProperty (stringKey, value);
	}

	public void onAddPropertyBool (string boolKey, bool value)
	{
		if (isReady == false) {
			Init();
		}
		campaigns.AddProperty (boolKey, value);
	}

	public void onAddPropertyDateandTime (string dateKey, System.DateTime value)
	{
		if (isReady == false) {
			Init();
		}
		campaigns.AddProperty (dateKey, value);
	}

	public void ShowInbox()
	{
		if (isReady == false) {
			Init();
		}
		Dictionary<string, object> config = new Dictionary<string, object>();
		campaigns.ShowInbox (config);
	}

	public int GetCountOfUnreadMessages()
	{
		if (isReady == false) {
			Init();
		}
		// Reads the unread count from the campaigns inbox, so it depends on Init having fetched
		// campaigns.
		return campaigns.GetCountOfUnreadMessages();
	}
}
