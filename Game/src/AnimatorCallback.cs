/*
 * Holds one pending action; TriggerCallback runs it if set, then clears it, so each action fires
 * once.
 */
using UnityEngine;
using System;

public class AnimatorCallback : MonoBehaviour
{
    private Action Callback;

    public void SetCallback(Action callback)
    {
        Callback = callback;
    }

    public void TriggerCallback()
    {
        if (Callback != null)
        {
            Callback();

        }
        Callback = null;
    }
}
