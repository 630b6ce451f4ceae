/*
 * Builds the question-of-the-day popup. PopulateQuestionItems fetches the player's daily question,
 * creates one answer item per choice under the grid, and wires each item, plus the cancel item, to
 * SelectAnswer. Choosing an answer shows the processing popup and transitions this popup out.
 * TransitionOutCallback then destroys the items and opens the daily reward screen with the
 * callback that TransitionIn saved.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
public class QuestionOfTheDayController : RewardsController , IMenuTransition
{
    #region QuestionAtr

    /// <summary>
    /// Saved in TransitionIn and reused in TransitionOutCallback, so the reward screen opened after
    /// the question gets the same callback.
    /// </summary>
    private Action storedCallback;

    [SerializeField]
    private QuestionTemplate dailyQuestion;
    #endregion

    #region GameEnviorNMTPObjects

    [SerializeField]
    private UIGrid gridParent;

    [SerializeField]
    private GameObject prefab;

    [SerializeField]
    private QOTDitem CancelQOTD;

    [SerializeField]
    private List<GameObject> gridChild = new List<GameObject>();
    #endregion

    #region DefaultInterfaceFunc

    public void TransitionIn(Action callback = null)
    {
        storedCallback = callback;
        Singleton<Menu>.Instance.TransitionKeys("DailyReward", TransitionState.In, storedCallback);
    }

    public override void PopulateQuestionItems(System.Action callback = null)
    {
        dailyQuestion = Singleton<Player>.Instance.GetDailyQuestion();
        this.questionMsg.text = dailyQuestion.questionContent;

        // Six answers are laid out two per line (three rows); any other count uses three per line.
        if(dailyQuestion.answers.Count == 6)
        {
            gridParent.maxPerLine = 2;
        }
        else
        {
            gridParent.maxPerLine = 3;
        }

        for (int i = 0; i < dailyQuestion.answers.Count; i++)
        {
            GameObject temp = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
            temp.transform.parent = gridParent.transform;
            temp.transform.localScale = Vector3.one;
            gridChild.Add(temp);

            QOTDitem holder = temp.GetComponent<QOTDitem>();
            holder.InitializeQotdItem(dailyQuestion.answers[i].answerContent, dailyQuestion.questionId, dailyQuestion.answers[i].answerId, SelectAnswer);
        }
        // The cancel item sends answer id -1 for the same question.
        CancelQOTD.InitializeQotdItem(dailyQuestion.questionId,-1, SelectAnswer);
        gridParent.repositionNow = true;

       StartCoroutine(DelayedReposition());
       Singleton<Menu>.Instance.ShowProcessingPopup(false);
        base.TransitionIn(callback);
        Singleton<Audio>.Instance.PlayTrack("SFX/PopUp");
    }
    /// <summary>
    /// Waits until the end of the frame so the grid has placed its children. Then, for five answers
    /// (a row of three over a row of two), it moves the fourth and fifth items to x = -170 and x =
    /// 170.
    /// </summary>
    IEnumerator DelayedReposition()
    {
        yield return new WaitForEndOfFrame();
        if (gridChild.Count == 5)
        {
            gridChild[3].transform.localPosition = new Vector3(-170,gridChild[3].transform.localPosition.y,0);
            gridChild[4].transform.localPosition = new Vector3(170, gridChild[3].transform.localPosition.y, 0);
        }
    }
    #endregion

    #region EndPopUp
    public void ClearGridObjects()
    {
        foreach (GameObject g in gridChild)
        {
            GameUtils.Destroy(g);
        }
        gridChild.Clear();
    }

    /// <summary>
    /// The server times are not used here; this only closes the popup, and the reward screen is
    /// reopened in TransitionOutCallback.
    /// </summary>
    public void SelectAnswer(string currentServerTime, string nextServerTime)
    {
       Singleton<Menu>.Instance.ShowProcessingPopup(true);
       Singleton<Menu>.Instance.TransitionKeys("DailyQuestion", TransitionState.Out, null);
    }

    protected override void TransitionOutCallback()
    {
        // Items are destroyed before the next populate, so answers from an earlier question don't
        // pile up in the grid.
        ClearGridObjects();
        base.TransitionOutCallback();
        Singleton<Menu>.Instance.TransitionKeys("DailyReward", TransitionState.In, storedCallback);
    }
    #endregion
}
