/*
 * Runs the in-race brake and throttle tutorial as a state machine in FTUEStep, advanced once per
 * frame. Each lesson pauses the simulation, dims the screen and enables only the relevant button.
 * A one-second coroutine then moves from the waiting state to the arrow step, and a press unpauses
 * the game and moves on. The brake lesson leads into the throttle lesson once the player
 * accelerates near an acceleration marker. The throttle lesson ends by restoring the timing
 * threshold, clearing gEnableFTUE and saving "PlayerFTUE". Start must run first, because Update
 * uses the controllers it looks up.
 */
using UnityEngine;
using System.Collections;

public class FTUEBrakeThrottle : MonoBehaviour
{
    /// <summary>
    /// Update has no handler for Brake2 or Throttle2; those states only wait for WaitForTime to
    /// move them to Brake3 or Throttle3.
    /// </summary>
    public enum FTUEState
    {
        Start = 0,
        Brake1,
        Brake2,
        Brake3,
        Brake4,
        AfterBrake,
        Throttle1,
        Throttle2,
        Throttle3,
        Throttle4,
        Throttle5,
        AfterThrottle,
        Scoring,
        End
    }
    ThrottleBrakeFTUEController gThrottleBrakeFTUEController;
    GamePlayFTUEController gFtueController;
    public FTUEState FTUEStep;
    IxraLiaGameplay gGameplay;
    GameplayHUDController gGameplayHUD;
    public GameObject BrakeLabel;
    public GameObject ThrottleLabel;

    /// <summary>
    /// Distance threshold shared by both marker checks in Update.
    /// </summary>
    float gMinMarkerDistance = 10.0f;
    /// <summary>
    /// Saved so that Throttle5 can restore IxraLiaGameplay.gTimingThreshold when the tutorial ends.
    /// </summary>
    float gOldTimingThreshold;
	int gFTUEMistakeCorrections;
	int gMaxMistakeCorrections;

    void Start()
    {
        GameObject gTipsPanel = GameObject.Find("Tips");
        gThrottleBrakeFTUEController = gTipsPanel.GetComponent<ThrottleBrakeFTUEController>();

        GameObject ftuePanel = GameObject.Find("FTUE");
        gFtueController = ftuePanel.GetComponent<GamePlayFTUEController>();
        FTUEStep = FTUEState.Start;
        gGameplay = IxraLiaGameplay.Instance;
        gGameplayHUD = GameplayHUDController.Instance;
        gOldTimingThreshold = IxraLiaGameplay.gTimingThreshold;

        gFTUEMistakeCorrections = 0;
        // Cap on how many frames the AfterThrottle hints may count as corrections.
        gMaxMistakeCorrections = 900;
    }

    public void StartBrakeFTUE()
    {
        FTUEStep = FTUEState.Brake1;
    }

    public void StartThrottleFTUE()
    {
        FTUEStep = FTUEState.Throttle1;
    }

    void Update()
    {
        if (IxraLiaGameplay.gEnableFTUE)
        {
            // After 8 seconds of racing, braking near a brake marker while still in Start jumps
            // straight to Throttle5, so the tutorial ends as soon as the accelerator state reads
            // 0.
            if (gGameplay.gPlayerGameState.mTimeElapsedSinceRaceStart > 8.0f &&
                gGameplay.GetBrakeButtonState() == 1 && MarkerBillboard.BrakeMarkerDistance < gMinMarkerDistance)
            {
                if (FTUEStep == FTUEState.Start)
                {
                    FTUEStep = FTUEState.Throttle5;
                }
            }
        }

        if (FTUEStep == FTUEState.AfterBrake)
        {
            // Reaching AfterBrake alone does not start the throttle lesson; a brake marker must
            // already be counted and the player must accelerate within 10 units of an acceleration
            // marker.
            if (IxraLiaGameplay.gEnableFTUE && gGameplay.gPlayerGameState.mBrakeMarkerCount > 0
                                                && gGameplay.GetAccelerateButtonState() > 0 && MarkerBillboard.AccelMarkerDistance < gMinMarkerDistance)
            {
                StartThrottleFTUE();
            }
        }
        // The brake chain and the throttle chain are separate if statements, so a step set to
        // Throttle1 above is handled in the same frame.
        if (FTUEStep == FTUEState.Brake1)
        {
            gThrottleBrakeFTUEController.ShowBrake();
            gThrottleBrakeFTUEController.BreakState1();
            IxraLiaGamePlugin.gPauseSimulation = true;
            gFtueController.ShowDimBackground(true);
            // No branch handles Brake2, so the tutorial stays frozen on this screen until the
            // coroutine sets Brake3 one second later.
            StartCoroutine(WaitForTime(1f, FTUEState.Brake3));
            gGameplayHUD.BrakeButtonController.StateActivated();
            gGameplayHUD.AccelerateButtonController.StateDisabled();
            FTUEStep = FTUEState.Brake2;
        }
        else if (FTUEStep == FTUEState.Brake3)
        {
            gFtueController.ShowBrakeArrow(true);
            FTUEStep = FTUEState.Brake4;
        }
        else if (FTUEStep == FTUEState.Brake4)
        {
            if (gGameplay.gBrakeButtonPressed)
            {
                IxraLiaGamePlugin.gPauseSimulation = false;
                gThrottleBrakeFTUEController.CloseThrottlebrake();
                FTUEStep = FTUEState.AfterBrake;
                gFtueController.ShowDimBackground(false);
                gFtueController.ShowBrakeArrow(false);
            }
        }
        
        if (FTUEStep == FTUEState.Throttle1)
        {
            gThrottleBrakeFTUEController.ShowThrottle();
            gThrottleBrakeFTUEController.ThrottleState1();
            IxraLiaGamePlugin.gPauseSimulation = true;
            gGameplayHUD.BrakeButtonController.StateDisabled();
            gGameplayHUD.AccelerateButtonController.StateActivated();
            gFtueController.ShowDimBackground(true);
            StartCoroutine(WaitForTime(1f, FTUEState.Throttle3));
            FTUEStep = FTUEState.Throttle2;
        }
        else if (FTUEStep == FTUEState.Throttle3)
        {
            gFtueController.ShowThrottleArrow(true);
            FTUEStep = FTUEState.Throttle4;
        }
        else if (FTUEStep == FTUEState.Throttle4)
        {
            if (gGameplay.gAccelButtonPressed)
            {
                IxraLiaGamePlugin.gPauseSimulation = false;
                gThrottleBrakeFTUEController.CloseThrottlebrake();
                FTUEStep = FTUEState.Throttle5;
                gFtueController.ShowDimBackground(false);
                gFtueController.ShowThrottleArrow(false);
            }
        }
        else if (FTUEStep == FTUEState.Throttle5)
        {
            // Completion waits for the accelerator state to return to 0.
            if (gGameplay.GetAccelerateButtonState() == 0)
            {
                IxraLiaGameplay.gTimingThreshold = gOldTimingThreshold;
                FTUEStep = FTUEState.End;
                IxraLiaGameplay.gEnableFTUE = false;
                PlayerPrefs.SetInt("PlayerFTUE", 1);
            }
        }

		// In AfterThrottle, each frame with accelerator state above 0 but gAccelButtonPressed
		// false shows the hold hint and counts one correction; after 900 corrections the hints are
		// no longer updated and keep their last visibility.
		if (FTUEStep == FTUEState.AfterThrottle)
		{
			if( gFTUEMistakeCorrections < gMaxMistakeCorrections )
			{
		       if (gGameplay.GetAccelerateButtonState() > 0 && !gGameplay.gAccelButtonPressed)
		       {	
					gFtueController.ShowThrottleArrow (true);
					gFtueController.ShowHoldThrottle(true);
					gFTUEMistakeCorrections++;
		 		}
				else
				{
					gFtueController.ShowThrottleArrow (false);
					gFtueController.ShowHoldThrottle(false);
				}

			}
		}

		if (FTUEStep == FTUEState.AfterThrottle)
		{
			if( gFTUEMistakeCorrections < gMaxMistakeCorrections )
			{
		       if (gGameplay.GetBrakeButtonState() > 0 && !gGameplay.gBrakeButtonPressed)
			   {
			 		gFtueController.ShowBrakeArrow(true);
					gFtueController.ShowHoldBrake(true);
					gFTUEMistakeCorrections++;
				}
		 		else
				{
					gFtueController.ShowBrakeArrow(false);
					gFtueController.ShowHoldBrake(false);
				}

			}
		}
    }

    /// <summary>
    /// Sets the step after the delay, whatever FTUEStep has become in the meantime.
    /// </summary>
    IEnumerator WaitForTime(float seconds, FTUEState step)
    {
        yield return new WaitForSeconds(seconds);
        FTUEStep = step;
    }
}
