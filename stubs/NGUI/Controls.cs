// Stand-in for NGUI's controls (the NGUI asset is outside code that can't be had): UIButtonColor,
// UIButton, UIToggle, UIInput, UIProgressBar, UISlider, UIScrollBar. They keep their values and run
// their EventDelegate lists when a click or a new value comes in.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }

	public Color disabledColor = new Color(0.5f, 0.5f, 0.5f, 1f);
	[SerializeField] protected Color mDefaultColor = Color.white;
	[SerializeField] protected bool mColorKnown;
	[SerializeField] protected State mState = State.Normal;

	// The widget on this object takes the state's colour.
	protected UIWidget targetWidget { get { return GetComponent<UIWidget>(); } }

	// The colour of the Normal state: the widget's own colour until one is set.
	public Color defaultColor
	{
		get
		{
			if (!mColorKnown)
			{
				UIWidget w = targetWidget;
				if (w != null) mDefaultColor = w.color;
				mColorKnown = true;
			}
			return mDefaultColor;
		}
		set { mDefaultColor = value; mColorKnown = true; }
	}

	public virtual bool isEnabled { get { return enabled; } set { enabled = value; } }

	public State state
	{
		get { return mState; }
		set { SetState(value); }
	}

	protected virtual void SetState(State s)
	{
		Color normal = defaultColor;
		mState = s;
		UIWidget w = targetWidget;
		if (w == null) return;
		if (s == State.Disabled) w.color = disabledColor;
		else if (s == State.Normal) w.color = normal;
	}
}

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public string disabledSprite;
	[SerializeField] protected string mNormalSprite;
	[SerializeField] protected bool mEnabled = true;

	public override bool isEnabled
	{
		get { return enabled && mEnabled; }
		set
		{
			mEnabled = value;
			SetState(value ? State.Normal : State.Disabled);
		}
	}

	// The sprite shown in the Normal state.
	public string normalSprite
	{
		get { return mNormalSprite; }
		set
		{
			mNormalSprite = value;
			if (mState == State.Normal) SetSprite(value);
		}
	}

	protected override void SetState(State s)
	{
		base.SetState(s);
		if (s == State.Normal && mNormalSprite != null) SetSprite(mNormalSprite);
		else if (s == State.Disabled && !string.IsNullOrEmpty(disabledSprite)) SetSprite(disabledSprite);
	}

	void SetSprite(string sprite)
	{
		UISprite sp = GetComponent<UISprite>();
		if (sp != null) sp.spriteName = sprite;
	}

	// The message a tap sends: runs onClick while the button is enabled.
	protected virtual void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}

public class UIToggle : MonoBehaviour
{
	static readonly List<UIToggle> all = new List<UIToggle>();

	// Toggles sharing a non-zero group are exclusive: turning one on turns the others off.
	public int group;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] protected bool mValue;

	public bool value { get { return mValue; } set { Set(value); } }

	public void Set(bool state)
	{
		if (state == mValue) return;
		mValue = state;
		all.RemoveAll(t => t == null);
		if (state && group != 0)
		{
			foreach (UIToggle t in all.ToArray())
				if (t != this && t != null && t.group == group && t.mValue) t.Set(false);
		}
		EventDelegate.Execute(onChange);
	}

	protected virtual void OnEnable() { if (!all.Contains(this)) all.Add(this); }

	protected virtual void OnDisable() { all.Remove(this); }

	// The message a tap sends: flips the toggle (a grouped toggle that is on stays on).
	protected virtual void OnClick()
	{
		if (!enabled) return;
		if (group != 0 && mValue) return;
		Set(!mValue);
	}
}

public class UIInput : MonoBehaviour
{
	// The label that shows the typed text; with no text it shows the text it had first (the default text).
	public UILabel label;
	[SerializeField] protected string mValue = "";
	string defaultText;

	public string value
	{
		get { return mValue; }
		set
		{
			mValue = value ?? "";
			if (label == null) return;
			if (defaultText == null) defaultText = label.text;
			label.text = mValue == "" ? defaultText : mValue;
		}
	}
}

public class UIProgressBar : MonoBehaviour
{
	public List<EventDelegate> onChange = new List<EventDelegate>();
	[SerializeField] protected float mValue = 1f;

	// Kept between 0 and 1; a change runs onChange.
	public float value
	{
		get { return mValue; }
		set
		{
			float v = value < 0f ? 0f : (value > 1f ? 1f : value);
			if (v == mValue) return;
			mValue = v;
			EventDelegate.Execute(onChange);
		}
	}
}

public class UISlider : UIProgressBar { }

public class UIScrollBar : UISlider { }
