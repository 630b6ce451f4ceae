/*
 * Fades a menu in or out with the animator object's TweenColor, calling the transition module's
 * completion hooks when the tween finishes.
 */
using UnityEngine;

public class FadeTransition : TransitionModule<TweenColor>, IMenuTransition
{
    private TweenColor tween;
    private EventDelegate eventDel;
    /// <summary>
    /// Sets a 2-second duration and plays forward, with a finish handler that removes itself after
    /// firing, so each transition reports completion once. The tween is fetched only here, so
    /// TransitionIn must run before TransitionOut.
    /// </summary>
    public void TransitionIn(System.Action callback)
    {
        base.TransitionIn(callback);
        tween = animatorObject.GetComponent<TweenColor>();
        tween.duration = 2;
        tween.PlayForward();
        eventDel = new EventDelegate(TransitionInCall);
        tween.AddOnFinished(eventDel);
        TransitionIn<TweenColor>();
    }

    public void TransitionInCall()
    {
        TransitionInCallback();
        TriggerCallback(true);
        tween.RemoveOnFinished(eventDel);
    }

    public void TransitionOut(System.Action callback)
    {
        base.TransitionOut(callback);
        // Registers the out handler on the tween kept from TransitionIn.
        eventDel = new EventDelegate(TransitionOutCall);
        tween.AddOnFinished(eventDel);
        TransitionOut<TweenColor>();
    }
    
    public void TransitionOutCall()
    {
        base.TransitionOutCallback();
        tween.RemoveOnFinished(eventDel);
    }
}
