/*
 * Runs tutorial popups for throttle and brake. Each state first calls OpenThrottlebrake, which
 * slides the panel up from y -900 and hides every part; the state then shows its own image or
 * device picture and translated text. Closing slides the panel back down, but only once
 * isReadyToClose is set: either 0.1 s after ShowThrottle or ShowBrake, or at once through
 * CloseState.
 */
using UnityEngine;
using System.Collections;

public class ThrottleBrakeFTUEController : MonoBehaviour {

	[SerializeField]
	private UILabel bodyLabel;

	[SerializeField]
	private GameObject pressLabel;

	[SerializeField]
	private GameObject go;

	[SerializeField]
	private bool isReadyToClose;

	[SerializeField]
	private GameObject ThrottleObj;

	[SerializeField]
	private GameObject brakeObj;

	[SerializeField]
	private UITexture uitexture;

	[SerializeField]
	private GameObject deviceObj;

	[SerializeField]
	private Texture2D[] texture2d;

	void OnEnable()
	{
	}

	public void ShowThrottle()
	{
		OpenThrottlebrake();
		ThrottleObj.SetActive(true);
		bodyLabel.text = Singleton<Game>.Instance.TranslateString("gameplay_throttle_ftue_1");
		// The 0.1 s wait matches the slide-in tween, so a close request during the slide is
		// ignored.
		StartCoroutine(delayCanClose());
	}

	public void ShowBrake()
	{
		OpenThrottlebrake();
		brakeObj.SetActive(true);
		bodyLabel.text = Singleton<Game>.Instance.TranslateString("gameplay_throttle_ftue_2");
		StartCoroutine(delayCanClose());
	}

	public void CloseThrottlebrake()
	{
		if(isReadyToClose)
		{
			ThrottleObj.SetActive(false);
			uitexture.gameObject.SetActive(false);
			deviceObj.SetActive(false);
			brakeObj.SetActive(false);
			// The panel is moved off screen but left active.
			TweenPosition.Begin(go,0.1f,new Vector3(0,-900,0));
		}
	}

	public void OpenThrottlebrake()
	{
		go.transform.localPosition = new Vector3(0,-900,0);
		go.SetActive(true);
		TweenPosition.Begin(go,0.1f,Vector3.zero);
		// Every open blocks closing until delayCanClose or CloseState sets the flag again.
		isReadyToClose = false;
		pressLabel.SetActive(false);
		ThrottleObj.SetActive(false);
		brakeObj.SetActive(false);
		uitexture.gameObject.SetActive(false);
		deviceObj.SetActive(false);
	}

	IEnumerator delayCanClose()
	{
		yield return new WaitForSeconds(0.1f);
		isReadyToClose = true;
	}

	public void BreakState1()
	{
		OpenThrottlebrake();
		uitexture.gameObject.SetActive(true);
		deviceObj.SetActive(true);
		// The brake image is at index 1 and the throttle image at index 0, so texture2d needs at
		// least two entries.
		uitexture.mainTexture = texture2d[1];
		bodyLabel.text = Singleton<Game>.Instance.TranslateString("gameplay_throttle_ftue_3");
	}

	public void ThrottleState1()
	{
		OpenThrottlebrake();
		uitexture.gameObject.SetActive(true);
		deviceObj.SetActive(true);
		uitexture.mainTexture = texture2d[0];
		bodyLabel.text = Singleton<Game>.Instance.TranslateString("gameplay_throttle_ftue_4");

	}

	public void GreatState()
	{
		OpenThrottlebrake();
		bodyLabel.text = Singleton<Game>.Instance.TranslateString("gameplay_throttle_ftue_5");
	}

	public void CloseState()
	{
		// Forces the flag so the close works even in states that never start delayCanClose, such
		// as BreakState1 or GreatState.
		isReadyToClose = true;
		CloseThrottlebrake();
	}
}
