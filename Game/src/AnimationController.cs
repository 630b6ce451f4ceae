/*
 * Drives an NGUI tween on this object between StartingValue and EndingValue. Scale uses
 * TweenScale, while Position and CameraPosition both use TweenPosition on the local position.
 * SetUpComponents finds or adds the tween and an AnimatorCallback, copies the inspector settings
 * into the tween, and hooks SetEventDelegate as its finish handler. When isPlayOnEnable is set,
 * non-camera styles play forward on enable and snap back to StartingValue on disable. The camera
 * style is set up and disabled in Start, then played only through AnimateBegin or
 * ForCameraAnimation.
 */
using UnityEngine;

public class AnimationController : MonoBehaviour {

    private enum AnimationType
    {
        Scale,
        Position,
        CameraPosition
    }
	[SerializeField]
	private AnimationType animationStyle = AnimationType.Position;
	[SerializeField]
	private float duration = 0.5f;
	[SerializeField]
    private UITweener.Method TweenerMethod = UITweener.Method.EaseInOut;
	[SerializeField]
	private Vector3 StartingValue;
	[SerializeField]
	private Vector3 EndingValue;
    [SerializeField]
    private AnimationCurve animationCurve;
    [SerializeField]
    private AnimatorCallback animatorCallback;
    [SerializeField]
	private bool isPlayOnEnable = true;

	TweenScale tweenscale;
	TweenPosition tweenposition;

    private bool m_isPlayForward;
    
    private EventDelegate eventDel;

	// Use this for initialization
	void Start () {
        // The camera tween is disabled right after setup so it stays still until
        // ForCameraAnimation or AnimateBegin plays it.
        if(animationStyle == AnimationType.CameraPosition)
        {
            SetUpComponents();
            tweenposition.enabled = false;
            
        }
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable()
	{
		if (animationStyle != AnimationType.CameraPosition && isPlayOnEnable)
        {

			StartAnimation();
        }

	}
	void OnDisable()
	{
        // Sets the value directly to StartingValue, so the next enable starts from the beginning
        // even if the tween was cut off midway.
        if (animationStyle != AnimationType.CameraPosition && isPlayOnEnable)
        {
            ReturnPosition();
        }

	}

	void SetUpComponents()
	{
		// Every style other than Scale, including CameraPosition, takes the TweenPosition branch
		// below.
		if (animationStyle == AnimationType.Scale) 
		{
			if (!tweenscale) 
			{
				tweenscale = this.gameObject.GetComponent<TweenScale> ();
			}
			if (!tweenscale) 
			{
				tweenscale = this.gameObject.AddComponent<TweenScale>();
			}
            if (!animatorCallback)
            {
                animatorCallback = this.gameObject.GetComponent<AnimatorCallback>();
            }

            if (!animatorCallback)
            {
                animatorCallback = this.gameObject.AddComponent<AnimatorCallback>();
            }

            tweenscale.ResetToBeginning();
            tweenscale.method = TweenerMethod;
            tweenscale.duration = duration;
            tweenscale.from = StartingValue;
            tweenscale.to = EndingValue;
            tweenscale.animationCurve = animationCurve;

            // SetEventDelegate becomes the finish handler, so it runs when the tween completes in
            // either direction.
            eventDel = new EventDelegate(SetEventDelegate);
            tweenscale.AddOnFinished(eventDel);

            


		} else 
        {
            if (!tweenposition)
            {
                tweenposition = this.gameObject.GetComponent<TweenPosition>();
            }
			if (!tweenposition) 
			{
                tweenposition = this.gameObject.AddComponent<TweenPosition>();
			}
            if (!animatorCallback)
            {
                animatorCallback = this.gameObject.GetComponent<AnimatorCallback>();
            }
            if (!animatorCallback)
            {
                animatorCallback = this.gameObject.AddComponent<AnimatorCallback>();
            }

            tweenposition.ResetToBeginning();
            tweenposition.method = TweenerMethod;
            tweenposition.duration = duration;
            tweenposition.from = StartingValue;
            tweenposition.to = EndingValue;
            tweenposition.animationCurve = animationCurve;

            eventDel = new EventDelegate(SetEventDelegate);
            tweenposition.AddOnFinished(eventDel);
		}
	}
    

    void StartAnimation()
	{
		SetUpComponents ();
        
		if (animationStyle == AnimationType.Scale) 
		{
            tweenscale.PlayForward();
		} else 
        {
            tweenposition.PlayForward();
		}

	}

    /// <summary>
    /// Finish handler for both tweens. It fires the pending AnimatorCallback action, which clears
    /// itself. For the camera style it also snaps the position exactly onto EndingValue or
    /// StartingValue according to the last direction, so ForCameraAnimation's equality checks match
    /// on the next call.
    /// </summary>
    private void SetEventDelegate()
    {

        if (!animatorCallback)
        {
            animatorCallback = this.gameObject.GetComponent<AnimatorCallback>();
        }
        if (!animatorCallback)
        {
            animatorCallback = this.gameObject.AddComponent<AnimatorCallback>();
        }
        animatorCallback.TriggerCallback();

        if (animationStyle == AnimationType.CameraPosition)
        {
            if (m_isPlayForward)
            {
                this.gameObject.transform.localPosition = EndingValue;
            }
            else
            {
                this.gameObject.transform.localPosition = StartingValue;
            }
        }
        
    }

    void ReturnPosition()
	{
		if (animationStyle == AnimationType.Scale) 
		{
			this.gameObject.transform.localScale = StartingValue;
		} else 
        {
            this.gameObject.transform.localPosition = StartingValue;
		}
	}

	[ContextMenu("AnimateForward")]
	void AnimateForward()
	{
        AnimateBegin(true);

	}
	[ContextMenu("AnimateReverse")]
	void AnimateReverse()
	{
        AnimateBegin(false);
	}

    public void AnimateBegin(bool isForward)
    {
        // Setup runs only when the callback or the tween for the current style is missing. For
        // example, a Position controller whose TweenPosition already exists goes straight to
        // playback and reuses the earlier settings.
        if (!animatorCallback || (animationStyle == AnimationType.Scale ? !tweenscale : !tweenposition))
        {
            SetUpComponents();
        }
        // Stored before playing so the finish handler and isPlayForward know which end was
        // targeted.
        m_isPlayForward = isForward;
        if (animationStyle == AnimationType.Scale)
        {
            if (isForward)
            {
                tweenscale.PlayForward();
            }
            else
            {
                tweenscale.PlayReverse();
            }
        }
        else
        {
            if (isForward)
            {
                tweenposition.PlayForward();
            }
            else
            {
                tweenposition.PlayReverse();
            }
        }

    }

    /// <summary>
    /// Reports the direction of the last AnimateBegin call, not whether a tween is currently
    /// running.
    /// </summary>
    public bool isPlayForward
    {
        get 
        {
            return m_isPlayForward;
        }

    }

    /// <summary>
    /// For camera animation.
    /// Used by other classes in playing the animation
    /// </summary>
    public void ForCameraAnimation()
    {
        if (animationStyle != AnimationType.CameraPosition)
        {
            return;
        }

        // Acts as a toggle: at StartingValue it plays forward, and at EndingValue it reverses. A
        // position between the two, such as mid-tween, matches neither, and the call does nothing.
        if (this.gameObject.transform.localPosition == StartingValue)
        {
            AnimateBegin(true);

        }
        else if (this.gameObject.transform.localPosition == EndingValue)
        {
            AnimateBegin(false);
        }
    }

	
}
