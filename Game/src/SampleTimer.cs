/*
 * Shows a countdown on a label. SetUpTimer activates the shared TimeCounter, sets its current and
 * end times, subscribes OnEnd and registers the counter with the main update loop. Update then
 * rewrites the label every frame while the counter is active.
 */
using UnityEngine;

public class SampleTimer : MonoBehaviour {

	public UILabel label;
	public float currentTime;
	public TimeStamper.typeOfTimer TimerType;
	public TimeStamper.TimeCounter timeCounter = new TimeStamper.TimeCounter();
	public float maxTime = 360;
	// Use this for initialization
	void Start () {
	}

	void OnEnable() {
	}

	void SetUpTimer() {
		timeCounter.holderObj.SetActive(true);



		timeCounter.active = true;
		timeCounter.CurrentTime = currentTime;
		timeCounter.EndTime = maxTime;
		// OnEnd removes itself when called, so each setup receives one end notification.
		timeCounter.OnStateEnd += OnEnd;
		MainUpdateExtension.AddToMainUpdate(timeCounter);

		Debug.Log("SAMPLE");
	}
	
	// Update is called once per frame
	void Update () {
		SetUITimer();
	}

	public virtual void OnEnd(bool boo) {
		Debug.Log("OnEnd: " + boo);
		timeCounter.OnStateEnd -= OnEnd;
	}

	public virtual void SetUITimer() {
		if(timeCounter.active) {
			// The label shows the remaining time in the TimerType format: with maxTime 360 and
			// CurrentTime 100, it formats 260.
			label.text = TimeStamper.FunUtility.ConvertTime(timeCounter.EndTime - timeCounter.CurrentTime, TimerType);
		}
	}
}
