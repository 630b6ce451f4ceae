/*
 * Runs a three-second on-screen countdown before the paused simulation resumes. StartPreUnpause
 * shows the container and starts a coroutine that resets the counter and, after a short delay,
 * arms LateUpdate. LateUpdate then polls input every frame and decrements once per second. At zero
 * it hides the container and clears IxraLiaGamePlugin.gPauseSimulation.
 */
using UnityEngine;
using System.Collections;

public class PostPauseController : MonoBehaviour {
	[SerializeField] private GamePlayFTUEController ftuecontroller;
	[SerializeField] private GameObject container;
	[SerializeField] private UILabel timerLabel;

	private IxraLiaGameplay gGameplay;
	private bool isStartTimer = false;
	private float countMax = 3f;
	private float counter;
	private float temptimer = 1f;

	void Start() {
		isStartTimer = false;
		IxraLiaGameplay gameplay = IxraLiaGameplay.Instance;
	}

	void Update () {

	}

	void LateUpdate() {
		if(isStartTimer) {
			temptimer -= Time.deltaTime;

			// Input and the hold UI keep updating throughout the countdown, so the brake and
			// throttle state is already current when the simulation resumes.
			CheckBrakeThrottleState();

			if(temptimer <= 0f) {
				// temptimer counts down one second per tick: with countMax 3 the label shows 3, 2,
				// 1, and the third tick ends the pause.
				temptimer = 1f;
				counter --;

				if(counter <= 0) {
					isStartTimer = false;					
					container.SetActive(false);
					
					IxraLiaGamePlugin.gPauseSimulation = false;	
				}

				timerLabel.text = counter.ToString();
			}
		}
	}
						
	 private IEnumerator StartCountDown() {
		container.SetActive(true);

		// The flag stays false during the 0.05 s wait, so LateUpdate does not tick while the label
		// is first shown.
		isStartTimer = false;
		counter = countMax;
		timerLabel.text = counter.ToString();

		yield return new WaitForSeconds(0.05f);

		isStartTimer = true;
	}
	
		
	public void StartPreUnpause() {
		StartCoroutine(StartCountDown());
	}

	private void CheckBrakeThrottleState() {
		IxraLiaGameplay.Instance.GetInput();
		IxraLiaGameplay.Instance.UpdatePlayerGameState();
		GameplayHUDController.Instance.UpdateHoldUI();
	}
}
