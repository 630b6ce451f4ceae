/*
 * Base for reward popups that share a question label and time checks. Times are stored as local
 * date strings and read back with Convert.ToDateTime, so writing and reading both use the current
 * culture's format.
 */
using System;
using UnityEngine;

public class RewardsController : IxraLiaTweenPopup, IMenuTransition
{
    [SerializeField]
    protected UILabel questionMsg;
    public string storedNextTime;

    #region BoolMethods
    /// <summary>
    /// Returns true when the key holds no value (or an empty one) or the stored time has passed; a
    /// value that cannot be parsed throws.
    /// </summary>
    protected bool CheckQuestionTimer(string keyString)
    {
        string tempString = SecurePrefs.GetString(keyString, string.Empty);
        if (tempString == string.Empty)
        {
            return true;
        }
        if (DateTime.Now > Convert.ToDateTime(tempString))
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    #endregion
    #region Timers
    protected string ComputeNextTime(DateTime currentTime, double hourInterval)
    {
        return currentTime.AddHours(hourInterval).ToString();
    }

    /// <summary>
    /// Applies the server's interval to the local clock; for example, a current time of 10:00 and a
    /// next time of 14:30 give now plus 4.5 hours.
    /// </summary>
    protected string ComputeNextTime(string currentServerTime, string nextServerTime)
    {
        DateTime currentTime = System.Convert.ToDateTime(currentServerTime);
        DateTime nextTime = System.Convert.ToDateTime(nextServerTime);
        TimeSpan currentTimeSpan = nextTime.Subtract(currentTime);
        DateTime temp = DateTime.Now.Add(currentTimeSpan);
        return temp.ToString();
    }
    #endregion

    #region DefaultTransitions
    /// <summary>
    /// Empty here; subclasses override it to fill in their question items.
    /// </summary>
    public virtual void PopulateQuestionItems(Action callback = null)
    {
    }
    #endregion
}
