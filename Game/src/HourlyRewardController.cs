/*
 * Shows the hourly reward popup when the server reports a reward is ready, and stores the next
 * reward time in SecurePrefs after a reward is claimed or skipped. TransitionIn keeps the caller's
 * callback so that SelectAnswer can pass it to the popup's transition-out.
 */
using UnityEngine;
using System;

public class HourlyRewardController : RewardsController, IMenuTransition {

    private Action storedCallback;

    public void TransitionIn(Action callback = null)
    {
        storedCallback = callback;
        Singleton<Menu>.Instance.ShowProcessingPopup(true);
        Singleton<Game>.Instance.isHourlyRewarded = true;

        // Only a response containing "Ready" opens the popup. Otherwise the callback runs at once
        // and the next time is stored; with no callback, only the processing popup is hidden.
        Singleton<Endpoints>.Instance.CheckHourlyReward((response) =>
        {
            if (response.Contains("Ready"))
            {
                PopulateQuestionItems(storedCallback);
            }
            else
            {
                if (storedCallback != null)
                {
                    storedCallback();
                    GenerateStoredTime();
                }
                else
                {
                    Singleton<Menu>.Instance.ShowProcessingPopup(false);
                }
            }
        });
    }

    public override void PopulateQuestionItems(Action callback = null)
    {
        Singleton<Menu>.Instance.ShowProcessingPopup(false);
        base.TransitionIn(callback);
        Singleton<Audio>.Instance.PlayTrack("SFX/" + "PopUp");
    }

    void GenerateStoredTime()
    {
        // Stores ComputeNextTime's result for now and 3 under the "HourlyReward" key.
        storedNextTime = ComputeNextTime(DateTime.Now, 3d);
        SecurePrefs.SetString("HourlyReward", storedNextTime);
    }

    public void SelectAnswer()
    {
        Singleton<Menu>.Instance.ShowProcessingPopup(true);

        // The next time is computed locally; the server times passed to this callback are not
        // used.
        Singleton<Endpoints>.Instance.GetHourlyReward((currentServerTime, nextServerTime) => {
            GenerateStoredTime();
            Singleton<Menu>.Instance.TransitionKeys("HourlyReward", TransitionState.Out, storedCallback);
            Singleton<Menu>.Instance.ShowProcessingPopup(false);
        });
    }

    protected override void TransitionOutCallback()
    {
        base.TransitionOutCallback();
    }

   
}
