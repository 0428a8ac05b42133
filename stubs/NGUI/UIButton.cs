// Stand-in for the NGUI UI library (UIWidgetContainer, UIButtonColor, UIButton, UIButtonScale/Offset/Rotation, UIToggle): plain .NET code so the client runs without NGUI.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>Base of the interactive controls.</summary>
public abstract class UIWidgetContainer : MonoBehaviour { }

/// <summary>Gives the target widget a colour for each state (normal, hover, pressed, disabled).</summary>
public class UIButtonColor : UIWidgetContainer
{
	public enum State { Normal, Hover, Pressed, Disabled }

	public GameObject tweenTarget;
	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	public Color disabledColor = Color.grey;

	protected Color mDefaultColor;
	protected bool mInitDone = false;
	protected UIWidget mWidget;
	protected State mState = State.Normal;

	/// <summary>Colour of the target in the normal state.</summary>
	public Color defaultColor
	{
		get
		{
			if (!mInitDone) OnInit();
			return mDefaultColor;
		}
		set
		{
			if (!mInitDone) OnInit();
			mDefaultColor = value;
			if (mState == State.Normal) ApplyColor(value);
		}
	}

	public virtual bool isEnabled { get { return enabled; } set { enabled = value; } }

	/// <summary>Takes the target (this object when none is set) and its widget's colour as the normal colour.</summary>
	protected virtual void OnInit()
	{
		mInitDone = true;
		if (tweenTarget == null) tweenTarget = gameObject;
		mWidget = tweenTarget.GetComponent<UIWidget>();
		mDefaultColor = mWidget != null ? mWidget.color : Color.white;
	}

	protected virtual void Awake() { if (!mInitDone) OnInit(); }

	protected virtual void OnEnable()
	{
		if (!mInitDone) OnInit();
		SetState(isEnabled ? State.Normal : State.Disabled, true);
	}

	protected virtual void OnDisable()
	{
		if (mInitDone && tweenTarget != null)
		{
			SetState(State.Normal, true);
		}
	}

	protected virtual void OnDragOver()
	{
		if (isEnabled) SetState(State.Pressed, false);
	}

	protected virtual void OnDragOut()
	{
		if (isEnabled) SetState(State.Normal, false);
	}

	/// <summary>Changes the state and gives the target the state's colour (at once: no fade here).</summary>
	public virtual void SetState(State state, bool instant)
	{
		if (!mInitDone)
		{
			mInitDone = true;
			OnInit();
		}
		if (mState == state && !instant) return;
		mState = state;
		UpdateColor(instant);
	}

	public void UpdateColor(bool instant)
	{
		switch (mState)
		{
			case State.Hover: ApplyColor(hover); break;
			case State.Pressed: ApplyColor(pressed); break;
			case State.Disabled: ApplyColor(disabledColor); break;
			default: ApplyColor(mDefaultColor); break;
		}
	}

	/// <summary>Colours the widget of the current target; a button whose tweenTarget was set to null keeps its colours.</summary>
	void ApplyColor(Color c)
	{
		if (tweenTarget == null) return;
		UIWidget w = tweenTarget.GetComponent<UIWidget>();
		if (w != null) w.color = c;
	}
}

/// <summary>A button: runs its onClick list when it is clicked (UIButton.current is the button meanwhile).</summary>
public class UIButton : UIButtonColor
{
	/// <summary>The button whose onClick is running.</summary>
	public static UIButton current;

	public bool dragHighlight = false;
	public string hoverSprite;
	public string pressedSprite;
	public string disabledSprite;
	public List<EventDelegate> onClick = new List<EventDelegate>();

	[NonSerialized] protected UISprite mSprite;
	[NonSerialized] protected string mNormalSprite;
	bool mEnabled = true;

	/// <summary>False when the component is disabled or its collider is off (a button without collider keeps its own flag).</summary>
	public override bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider col = GetComponent<Collider>();
			if (col != null) return col.enabled;
			return mEnabled;
		}
		set
		{
			if (isEnabled == value) return;
			mEnabled = value;
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	/// <summary>Sprite shown in the normal state.</summary>
	public string normalSprite
	{
		get
		{
			if (!mInitDone) OnInit();
			return mNormalSprite;
		}
		set
		{
			if (!mInitDone) OnInit();
			if (mSprite != null && !string.IsNullOrEmpty(mNormalSprite) && mNormalSprite == mSprite.spriteName)
			{
				mNormalSprite = value;
				SetSprite(value);
			}
			else
			{
				mNormalSprite = value;
				if (mState == State.Normal) SetSprite(value);
			}
		}
	}

	protected override void OnInit()
	{
		base.OnInit();
		mSprite = mWidget as UISprite;
		if (mSprite != null) mNormalSprite = mSprite.spriteName;
	}

	protected override void OnEnable()
	{
		if (!mInitDone) OnInit();
		SetState(isEnabled ? State.Normal : State.Disabled, true);
	}

	protected override void OnDragOver()
	{
		if (isEnabled && (dragHighlight || (UICamera.currentTouch != null && UICamera.currentTouch.pressed == gameObject)))
			base.OnDragOver();
	}

	protected override void OnDragOut()
	{
		if (isEnabled && (dragHighlight || (UICamera.currentTouch != null && UICamera.currentTouch.pressed == gameObject)))
			base.OnDragOut();
	}

	/// <summary>The click message: runs onClick with current set, unless another button's click is running.</summary>
	protected virtual void OnClick()
	{
		if (current == null && isEnabled)
		{
			current = this;
			try { EventDelegate.Execute(onClick); }
			finally { current = null; }
		}
	}

	public override void SetState(State state, bool immediate)
	{
		base.SetState(state, immediate);
		switch (state)
		{
			case State.Normal: SetSprite(mNormalSprite); break;
			case State.Hover: SetSprite(string.IsNullOrEmpty(hoverSprite) ? mNormalSprite : hoverSprite); break;
			case State.Pressed: SetSprite(string.IsNullOrEmpty(pressedSprite) ? mNormalSprite : pressedSprite); break;
			case State.Disabled: SetSprite(string.IsNullOrEmpty(disabledSprite) ? mNormalSprite : disabledSprite); break;
		}
	}

	protected void SetSprite(string sp)
	{
		if (mSprite != null && !string.IsNullOrEmpty(sp) && mSprite.spriteName != sp) mSprite.spriteName = sp;
	}
}

/// <summary>Scales the target while the button is hovered.</summary>
public class UIButtonScale : MonoBehaviour
{
	public Transform tweenTarget;
	public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);

	Vector3 mScale;
	bool mStarted = false;

	void Start()
	{
		if (mStarted) return;
		mStarted = true;
		if (tweenTarget == null) tweenTarget = transform;
		mScale = tweenTarget.localScale;
	}

	void OnEnable() { if (mStarted) OnHover(false); }
	void OnDisable() { if (mStarted && tweenTarget != null) tweenTarget.localScale = mScale; }

	void OnHover(bool isOver)
	{
		if (!enabled) return;
		if (!mStarted) Start();
		tweenTarget.localScale = isOver ? Vector3.Scale(mScale, hover) : mScale;
	}
}

/// <summary>Moves the target while the button is hovered.</summary>
public class UIButtonOffset : MonoBehaviour
{
	public Transform tweenTarget;
	public Vector3 hover = Vector3.zero;

	Vector3 mPos;
	bool mStarted = false;

	void Start()
	{
		if (mStarted) return;
		mStarted = true;
		if (tweenTarget == null) tweenTarget = transform;
		mPos = tweenTarget.localPosition;
	}

	void OnEnable() { if (mStarted) OnHover(false); }
	void OnDisable() { if (mStarted && tweenTarget != null) tweenTarget.localPosition = mPos; }

	void OnHover(bool isOver)
	{
		if (!enabled) return;
		if (!mStarted) Start();
		tweenTarget.localPosition = isOver ? mPos + hover : mPos;
	}
}

/// <summary>Turns the target while the button is hovered.</summary>
public class UIButtonRotation : MonoBehaviour
{
	public Transform tweenTarget;
	public Vector3 hover = Vector3.zero;

	Quaternion mRot;
	bool mStarted = false;

	void Start()
	{
		if (mStarted) return;
		mStarted = true;
		if (tweenTarget == null) tweenTarget = transform;
		mRot = tweenTarget.localRotation;
	}

	void OnEnable() { if (mStarted) OnHover(false); }
	void OnDisable() { if (mStarted && tweenTarget != null) tweenTarget.localRotation = mRot; }

	void OnHover(bool isOver)
	{
		if (!enabled) return;
		if (!mStarted) Start();
		tweenTarget.localRotation = isOver ? mRot * Quaternion.Euler(hover) : mRot;
	}
}

/// <summary>
/// A check box or radio button: keeps its value and runs onChange (UIToggle.current is the
/// toggle meanwhile). Toggles with the same non-zero group are exclusive: checking one clears the others.
/// </summary>
public class UIToggle : UIWidgetContainer
{
	/// <summary>Every enabled toggle.</summary>
	public static BetterList<UIToggle> list = new BetterList<UIToggle>();

	/// <summary>The toggle whose onChange is running.</summary>
	public static UIToggle current;

	public int group = 0;
	public bool startsActive = false;
	/// <summary>In a group: whether clicking the checked toggle may leave none checked.</summary>
	public bool optionCanBeNone = false;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[NonSerialized] bool mIsActive = true;
	[NonSerialized] bool mStarted = false;

	/// <summary>The checked toggle of the group, or null.</summary>
	public static UIToggle GetActiveToggle(int group)
	{
		for (int i = 0; i < list.size; ++i)
		{
			UIToggle toggle = list[i];
			if (toggle != null && toggle.group == group && toggle.mIsActive) return toggle;
		}
		return null;
	}

	public bool value
	{
		get { return mStarted ? mIsActive : startsActive; }
		set
		{
			if (!mStarted) startsActive = value;
			else if (group == 0 || value || optionCanBeNone || !mStarted) Set(value);
		}
	}

	[Obsolete("Use 'value' instead")]
	public bool isChecked { get { return value; } set { this.value = value; } }

	protected virtual void OnEnable() { if (!list.Contains(this)) list.Add(this); }
	protected virtual void OnDisable() { list.Remove(this); }

	protected virtual void Start()
	{
		if (mStarted) return;
		mIsActive = !startsActive;
		mStarted = true;
		Set(startsActive, false);
	}

	/// <summary>The click message: flips the value (a checked toggle of a group stays checked unless optionCanBeNone).</summary>
	protected virtual void OnClick()
	{
		if (enabled) value = !value;
	}

	public void Set(bool state) { Set(state, true); }

	/// <summary>Sets the value; on a change, clears the others of the group and runs onChange when notify.</summary>
	public void Set(bool state, bool notify)
	{
		if (!mStarted)
		{
			mIsActive = state;
			startsActive = state;
			return;
		}
		if (mIsActive == state) return;
		if (group != 0 && state)
		{
			for (int i = 0; i < list.size; )
			{
				UIToggle cb = list[i];
				if (cb != this && cb != null && cb.group == group) cb.Set(false, notify);
				if (list.size != 0 && list[i] == cb) ++i;
			}
		}
		mIsActive = state;
		if (notify && current == null)
		{
			UIToggle tog = current;
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = tog; }
		}
	}
}
