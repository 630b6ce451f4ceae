/*
 * One clickable answer in the question-of-the-day popup. It stores the question id, the answer id
 * and a completion callback. On click it shows the processing popup and sends those ids, with the
 * callback, to the daily-question award endpoint.
 */
using UnityEngine;
using System;

public class QOTDitem : MonoBehaviour
{
    [SerializeField]
    private UILabel label;
    [SerializeField]
    private int answerId;
    [SerializeField]
    private int questionId;
    [SerializeField]
    private Action<string, string> Callback = null;

    public void InitializeQotdItem(string choices, int qId, int aId, Action<string, string> callback)
    {
        label.text = choices;
        answerId = aId;
        questionId = qId;
        this.Callback = callback;
    }

    /// <summary>
    /// Overload without a label; the question controller uses it for the cancel item and passes
    /// answer id -1.
    /// </summary>
    public void InitializeQotdItem(int qId, int aId, Action<string, string> callback)
    {
       answerId = aId;
       questionId = qId;
       this.Callback = callback;
    }

    private void OnClick()
    {
        Singleton<Menu>.Instance.TransitionKeys("ProcessingPopup", TransitionState.In, null);
        Singleton<Endpoints>.Instance.GetDailyQuestionAward(questionId, answerId, Callback);
    }
}
