/*
 * Rating prompt that steps through two panels. TransitionIn stores the callback, shows the
 * blocker, seeds the "Rated" preference to 0 when it is absent, and opens RateA with the first
 * message. OpenSecondMessageA or OpenSecondMessageB switches to RateB with its own text and sets
 * messageChecker. OpenRateMyApp reads messageChecker to choose between the store page and a
 * HelpShift conversation. CloseDylan hides the current panel and the blocker, and Continue runs
 * the stored callback.
 */
using UnityEngine;

public class RateMyDylanController : IxraLiaTweenPopup, IMenuTransition{
	[SerializeField] private GameObject RateA;
	[SerializeField] private GameObject RateB;
    [SerializeField] private UILabel MessageA;
	[SerializeField] private UILabel MessageB;
	[SerializeField] private UIButton[] ButtonA;
	[SerializeField] private GameObject blocker;
    [SerializeField] PostGameController postController;
	/// <summary>
	/// Null when TransitionIn got no callback; Continue checks for this before invoking it.
	/// </summary>
	private System.Action SetCallBack;
    /// <summary>
    /// Holds whichever panel is shown, so the second-message methods and CloseDylan hide the right
    /// one; it is first set in OpenFirstMessage.
    /// </summary>
    private GameObject animatorObjectDylan;
    /// <summary>
    /// 1 opens the store page and 2 opens HelpShift. It stays 0 until a second message is opened,
    /// and then OpenRateMyApp opens neither.
    /// </summary>
    private int messageChecker;
    public void TransitionIn(System.Action callback = null) {
        SetCallBack = callback;
		blocker.SetActive(true);

        if(!SecurePrefs.HasKey("Rated")) {
            SecurePrefs.SetInt("Rated", 0);
        }

        animatorObject.SetActive(true);
        OpenFirstMessage();
	}

    public void CloseDylan()
    {
		animatorObjectDylan.SetActive (false);
		blocker.SetActive (false);
    }

    public void Continue() {
        if(SetCallBack != null) {
            SetCallBack();
        }
    }

    public void OpenFirstMessage()
    {
		animatorObjectDylan = RateA;
		animatorObjectDylan.SetActive (true);
		MessageA.text = Singleton<Game>.Instance.TranslateString("rateourapp_popup_1");
    }

    public void OpenSecondMessageA()
    {
        messageChecker = 2;
		animatorObjectDylan.SetActive (false);
        animatorObjectDylan = RateB;
        animatorObjectDylan.SetActive(true);
        MessageB.text = Singleton<Game>.Instance.TranslateString("rateourapp_popup_2a");
            

    }

    public void OpenSecondMessageB()
    {
        messageChecker = 1;
		animatorObjectDylan.SetActive (false);
        animatorObjectDylan = RateB;
        animatorObjectDylan.SetActive(true);
        MessageB.text = Singleton<Game>.Instance.TranslateString("rateourapp_popup_2b");


    }


    public void OpenRateMyApp()
    {
        Singleton<Game>.Instance.isHelpshifted = true;
		// "Rated" is written as 2 before the branch, so it is recorded even when messageChecker is
		// neither 1 nor 2.
		SecurePrefs.SetInt("Rated", 2);
        if (messageChecker == 1)
        {
            Application.OpenURL("market://details?id=com.example.racinggame");
        }
        if (messageChecker == 2)
        {
            HelpShift.Manager.ShowConversation();
        }
    }
}
