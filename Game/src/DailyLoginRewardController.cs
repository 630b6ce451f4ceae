/*
 * Daily login reward popup that fetches the reward list and shows the first available reward, then
 * always hands over to the HourlyReward screen with the callback passed to TransitionIn. With no
 * available reward or a failed fetch it skips straight to HourlyReward. Every path that reaches
 * HourlyReward without claiming a reward, and every successful claim, stores the next login time
 * under the DailyLogin key.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class DailyLoginRewardController : RewardsController, IMenuTransition {

    /// <summary>
    /// Kept from TransitionIn so the HourlyReward screen, opened later from another path, still
    /// receives it.
    /// </summary>
    private Action storedCallback;
    [SerializeField]
    private List<DailyLoginRewardContainer> rewardContainers = new List<DailyLoginRewardContainer>();

    public GameObject tribulObject;

    public void TransitionIn(Action callback = null)
    {

        storedCallback = callback;
        // The extra object is shown only when enableTribul is exactly 1.
        tribulObject.SetActive(Singleton<Game>.Instance.enableTribul == 1 ? true : false);


        Singleton<Menu>.Instance.ShowProcessingPopup(true);

        Singleton<Endpoints>.Instance.GenerateLoginRewardList(
            () =>
           {
               // Cleared first so a reward from an earlier opening cannot be reused; the first
               // entry with isAvailable set wins.
               Singleton<Player>.Instance.dailyReward = null;

               foreach (DailyReward _data in Singleton<Player>.Instance.dailyRewardList)
               {
                   if (_data.isAvailable)
                   {
                       Singleton<Player>.Instance.dailyReward = _data;
                       break;
                   }
               }

               if (Singleton<Player>.Instance.dailyReward != null)
               {
                   PopulateQuestionItems();
               }
               else
               {
                   Singleton<Menu>.Instance.ShowProcessingPopup(false);
                   Singleton<Menu>.Instance.TransitionKeys("HourlyReward", TransitionState.In, storedCallback);
                   GenerateStoredTime();
               }
           },
           () =>
           {Singleton<Menu>.Instance.ShowProcessingPopup(false);
               Singleton<Menu>.Instance.TransitionKeys("HourlyReward", TransitionState.In, storedCallback);
               GenerateStoredTime();
           });



      

    }

    /// <summary>
    /// Computes the next time from the current local time and 24 and saves it, so it persists
    /// across sessions.
    /// </summary>
    void GenerateStoredTime()
    {
        storedNextTime = ComputeNextTime(DateTime.Now, 24);
        SecurePrefs.SetString("DailyLogin",storedNextTime);
    }

    /// <summary>
    /// Builds the day containers and only then runs the base transition in, so the popup opens
    /// already filled.
    /// </summary>
    public override void PopulateQuestionItems(Action callback = null)
    {

        GenerateRewardsList();

        Singleton<Menu>.Instance.ShowProcessingPopup(false);

        base.TransitionIn(callback);
        Singleton<Audio>.Instance.PlayTrack("SFX/PopUp");

    }

    /// <summary>
    /// Claims the reward selected in TransitionIn by its questionId; on a response it saves the
    /// next time and transitions DailyReward out, which continues to HourlyReward through
    /// TransitionOutCallback.
    /// </summary>
    public void SelectAnswer()
    {
                Singleton<Menu>.Instance.ShowProcessingPopup(true);

                Singleton<Endpoints>.Instance.GetDailyLoginRewardAward(
                    Singleton<Player>.Instance.dailyReward.questionId,
                    (currentServerTime, nextServerTime) =>
                    {
                        GenerateStoredTime();
                        Singleton<Menu>.Instance.ShowProcessingPopup(false);
                        Singleton<Menu>.Instance.TransitionKeys("DailyReward", TransitionState.Out);


                    });
    }

    /// <summary>
    /// Runs after the popup's out transition, chaining the HourlyReward screen with the stored
    /// callback.
    /// </summary>
    protected override void TransitionOutCallback()
    {
        base.TransitionOutCallback();

        Singleton<Menu>.Instance.TransitionKeys("HourlyReward", TransitionState.In, storedCallback);
    }

    

    /// <summary>
    /// Container i shows dailyRewardList[i] labelled "Day i+1"; the list needs at least as many
    /// entries as there are containers.
    /// </summary>
    private void GenerateRewardsList()
    {
        for (int i = 0; i < rewardContainers.Count; i++)
        {
            DailyReward _dailyReward = Singleton<Player>.Instance.dailyRewardList[i];

            // The current reward is matched by questionId, e.g. a match at index 2 marks "Day 3"
            // as Current; a claimed day is Received and any other day is Locked.
            if (_dailyReward.questionId == Singleton<Player>.Instance.dailyReward.questionId)
            {
                rewardContainers[i].InitializeRewardContainer(
                    (int)DailyLoginRewardContainer.RewardState.Current,
                    _dailyReward.currency,
                    "Day " + (i + 1),
                    _dailyReward.amount + string.Empty
                );
            }
            else if (_dailyReward.isRewarded)
            {
                rewardContainers[i].InitializeRewardContainer(
                    (int)DailyLoginRewardContainer.RewardState.Received,
                    _dailyReward.currency,
                    "Day " + (i + 1),
                    _dailyReward.amount + string.Empty
                );
            }
            else
            {
                rewardContainers[i].InitializeRewardContainer(
                    (int)DailyLoginRewardContainer.RewardState.Locked,
                    _dailyReward.currency,
                    "Day " + (i + 1),
                    _dailyReward.amount + string.Empty
                );
            }
        }
    }

}
