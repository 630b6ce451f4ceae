// Stand-in for NGUI's tweens (the NGUI asset is outside code that can't be had): UITweener and
// TweenPosition, TweenScale, TweenAlpha, TweenColor. A tween moves its value from `from` to `to` over
// `duration` seconds of the engine's frames, then (Once style) disables itself and runs onFinished.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
	public enum Style { Once, Loop, PingPong }

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public AnimationCurve animationCurve;
	public float delay;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	[SerializeField] protected float mFactor;
	// +1 playing forward, -1 playing in reverse.
	[SerializeField] protected float mDirection = 1f;
	[SerializeField] protected bool mStarted;
	[SerializeField] protected float mDelayLeft;

	public void SetOnFinished(EventDelegate.Callback del) { EventDelegate.Set(onFinished, del); }

	public void AddOnFinished(EventDelegate del) { EventDelegate.Add(onFinished, del); }

	public void RemoveOnFinished(EventDelegate del) { EventDelegate.Remove(onFinished, del); }

	public void PlayForward() { Play(true); }

	public void PlayReverse() { Play(false); }

	public void Play(bool forward)
	{
		mDirection = forward ? 1f : -1f;
		enabled = true;
	}

	// Back to the start of the current direction (from when forward, to when reversed), delay counted again.
	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = mDirection < 0f ? 1f : 0f;
		Sample(mFactor);
	}

	public void Sample(float factor)
	{
		float t = factor < 0f ? 0f : (factor > 1f ? 1f : factor);
		const float PI = 3.14159265f;
		if (method == Method.EaseIn) t = 1f - System.MathF.Cos(t * PI * 0.5f);
		else if (method == Method.EaseOut) t = System.MathF.Sin(t * PI * 0.5f);
		else if (method == Method.EaseInOut) t = (1f - System.MathF.Cos(t * PI)) * 0.5f;
		OnUpdate(t);
	}

	// Applies the value at t (0 = from, 1 = to).
	protected abstract void OnUpdate(float t);

	protected virtual void Update()
	{
		float dt = Time.deltaTime;
		if (!mStarted)
		{
			mStarted = true;
			mDelayLeft = delay;
		}
		if (mDelayLeft > 0f)
		{
			mDelayLeft -= dt;
			if (mDelayLeft > 0f) return;
			dt = -mDelayLeft;
		}
		mFactor += duration > 0f ? mDirection * dt / duration : mDirection;

		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= (float)System.Math.Floor(mFactor);
			else if (mFactor < 0f) mFactor += 1f - (float)System.Math.Floor(mFactor + 1f);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 2f - mFactor; mDirection = -1f; }
			else if (mFactor < 0f) { mFactor = -mFactor; mDirection = 1f; }
		}

		bool finished = style == Style.Once && (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f);
		if (finished) mFactor = mDirection > 0f ? 1f : 0f;
		Sample(mFactor);
		if (!finished) return;
		// Disabled first, so a callback may start it again.
		enabled = false;
		EventDelegate.Execute(onFinished);
	}

	// The tween of type T on go (added if missing), set to play once from its start over duration.
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>();
		if (comp == null) comp = go.AddComponent<T>();
		comp.style = Style.Once;
		comp.duration = duration;
		comp.mStarted = false;
		comp.mFactor = 0f;
		comp.mDirection = 1f;
		comp.enabled = true;
		return comp;
	}

	// After Begin: a zero duration jumps to the end at once.
	protected static void EndIfInstant(UITweener comp, float duration)
	{
		if (duration > 0f) return;
		comp.mFactor = 1f;
		comp.Sample(1f);
		comp.enabled = false;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float t) { transform.localPosition = from * (1f - t) + to * t; }

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.from = go.transform.localPosition;
		comp.to = pos;
		EndIfInstant(comp, duration);
		return comp;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float t) { transform.localScale = from * (1f - t) + to * t; }

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Begin<TweenScale>(go, duration);
		comp.from = go.transform.localScale;
		comp.to = scale;
		EndIfInstant(comp, duration);
		return comp;
	}
}

// Tweens the alpha of the widget or panel on the same object.
public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float t)
	{
		UIRect rect = GetComponent<UIRect>();
		if (rect != null) rect.alpha = from + (to - from) * t;
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		UIRect rect = go.GetComponent<UIRect>();
		comp.from = rect != null ? rect.alpha : 1f;
		comp.to = alpha;
		EndIfInstant(comp, duration);
		return comp;
	}
}

// Tweens the colour of the widget on the same object.
public class TweenColor : UITweener
{
	public Color from = Color.white;
	public Color to = Color.white;

	protected override void OnUpdate(float t)
	{
		UIWidget w = GetComponent<UIWidget>();
		if (w != null) w.color = Color.Lerp(from, to, t);
	}
}
