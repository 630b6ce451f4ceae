/*
 * Runs the race-start launch tutorial as a state machine in FTUEStep, advanced once per frame. The
 * first frame with FTUE enabled ticks the plugin once, saves "PlayerFTUE", pauses the simulation
 * and dims the screen. A zero-second coroutine then moves on to the launch prompts. The player
 * must hold brake and throttle together to get the great-launch label. Both must stay held until
 * StartRaceController reports that its label is done; the simulation then resumes and the state
 * rests at RaceLaunched.
 */
using UnityEngine;
using System.Collections;

public class FTUERaceStart : MonoBehaviour
{
    private enum FTUEState
    {
        BeforeStart1,
        BeforeStart2,
        RaceStart1,
        RaceStart2,
        RaceStart3,
        RaceStart4,
        RaceStart5,
        RaceStart6,
        RaceLaunched
    }
    StartRaceController gStartRaceController;
    FTUEState FTUEStep;
    IxraLiaGameplay gGameplay;
    GameplayHUDController gGameplayHUD;
    public GameObject BrakeLabel;
    public GameObject ThrottleLabel;
    GamePlayFTUEController gFtueController;
    private bool gGreatLaunchSoundTriggered;

    void Start()
    {
        GameObject startRace = GameObject.Find("StartRaceScreen");
        gStartRaceController = startRace.GetComponent<StartRaceController>();
        GameObject ftuePanel = GameObject.Find("FTUE");
        gFtueController = ftuePanel.GetComponent<GamePlayFTUEController>();
        FTUEStep = FTUEState.BeforeStart1;
        gGameplay = IxraLiaGameplay.Instance;
        gGameplayHUD = GameplayHUDController.Instance;
        gGreatLaunchSoundTriggered = false;
    }

    void Update()
    {
        if (IxraLiaGameplay.gEnableFTUE && FTUEStep == FTUEState.BeforeStart1)
        {
            // One plugin tick and transform update place the bike before the simulation is paused.
            if (IxraLiaGamePlugin.Instance)
            {
                IxraLiaGamePlugin.Instance.UpdateTick();
                IxraLiaGamePlugin.Instance.UpdateBikeTransform();
            }
            // The completion flag is saved when the tutorial begins, not when it ends.
            PlayerPrefs.SetInt("PlayerFTUE", 1);

            gFtueController.ShowDimBackground(true);
            IxraLiaGamePlugin.gPauseSimulation = true;
            FTUEStep = FTUEState.BeforeStart2;

            // WaitForSeconds(0) still yields, so RaceStart1 is reached on a later frame, not this
            // one.
            StartCoroutine(WaitForTime(0f, FTUEState.RaceStart1));
        }


        if (IxraLiaGameplay.gEnableFTUE && FTUEStep == FTUEState.RaceStart1)
        {
			gFtueController.ShowBeforeStart(false);
			gFtueController.CloseDylan();
            FTUEStep = FTUEState.RaceStart2;
        }
        else if (IxraLiaGameplay.gEnableFTUE && FTUEStep == FTUEState.RaceStart2)
        {
            gStartRaceController.RaceStartLaunchLabel();
            gGameplayHUD.BrakeButtonController.StateActivated();
            gGameplayHUD.AccelerateButtonController.StateActivated();
            FTUEStep = FTUEState.RaceStart3;
        }
        else if (FTUEStep == FTUEState.RaceStart3)
        {
            gFtueController.ShowBrakeArrow(true);
            gFtueController.ShowThrottleArrow(true);
            FTUEStep = FTUEState.RaceStart4;
        }
        else if (FTUEStep == FTUEState.RaceStart4)
        {
            if (gGameplay.gBrakeButtonPressed && gGameplay.gAccelButtonPressed)
            {
                gStartRaceController.GreatLaunchLabel();
                // Play sound for comboSE1
                 if (!gGreatLaunchSoundTriggered)
                {
                    GameSoundAndMusicManager.PlaySFX(GameSFX.comboSE1);
                    gGreatLaunchSoundTriggered = true;
                }
                gFtueController.ShowBrakeArrow(false);
                gFtueController.ShowThrottleArrow(false);
                FTUEStep = FTUEState.RaceStart5;
            }
            else
            {
                gFtueController.ShowBrakeArrow(true);
                gFtueController.ShowThrottleArrow(true);
            }
        }
        else if (FTUEStep == FTUEState.RaceStart5 && gStartRaceController.AsSoonLaunchLabelDone &&
                gGameplay.gBrakeButtonPressed && gGameplay.gAccelButtonPressed)
        {

            gFtueController.ShowBrakeArrow(false);
            gFtueController.ShowThrottleArrow(false);
            //If player got launch label int the first attempt then add the label as "Ready to lauch"
            gStartRaceController.ReadyLaunchLabelWithoutDelay();
            IxraLiaGamePlugin.gPauseSimulation = false;
            gFtueController.ShowDimBackground(false);
            FTUEStep = FTUEState.RaceLaunched;
        }
        else if (FTUEStep == FTUEState.RaceStart6 && !gGameplay.gBrakeButtonPressed)
        {
            IxraLiaGamePlugin.gPauseSimulation = false;
            gFtueController.ShowDimBackground(false);
            FTUEStep = FTUEState.RaceLaunched;
        }
		else 
		{
			if( FTUEStep == FTUEState.RaceStart5 )
			{
		        if (gGameplay.gBrakeButtonPressed == false || gGameplay.gAccelButtonPressed == false)
		        {
		            gFtueController.ShowBrakeArrow(true);
		            gFtueController.ShowThrottleArrow(true);
				}
			}
		}
    }


    IEnumerator WaitForTime(float seconds, FTUEState step)
    {
        yield return new WaitForSeconds(seconds);
        FTUEStep = step;
    }

    /// <summary>
    /// After 0.1 seconds, saves the completion flag only when isCompleted is true.
    /// </summary>
    IEnumerator WatchingStatus(bool isCompleted)
    {
        yield return new WaitForSeconds(0.1f);
        if (isCompleted)
        {
            //Save that game player has completed the FTUE
            PlayerPrefs.SetInt("PlayerFTUE", 1);
        }
    }
}
