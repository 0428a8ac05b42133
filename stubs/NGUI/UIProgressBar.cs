// Stand-in for the NGUI UI library (UIProgressBar, UISlider, UIScrollBar): plain .NET code so the client runs without NGUI.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>A bar with a value from 0 to 1 (optionally in steps); the foreground widget is filled to the value.</summary>
public class UIProgressBar : UIWidgetContainer
{
	public enum FillDirection { LeftToRight, RightToLeft, BottomToTop, TopToBottom }

	public delegate void OnDragFinished();

	/// <summary>The bar whose onChange is running.</summary>
	public static UIProgressBar current;

	public OnDragFinished onDragFinished;
	public List<EventDelegate> onChange = new List<EventDelegate>();

	[SerializeField] protected UIWidget mFG;
	[SerializeField] protected UIWidget mBG;
	[SerializeField] protected FillDirection mFill = FillDirection.LeftToRight;
	[SerializeField] protected float mValue = 1f;

	/// <summary>0 or 1: any value; otherwise the value snaps to that many evenly spaced steps.</summary>
	public int numberOfSteps = 0;

	public UIWidget foregroundWidget { get { return mFG; } set { if (mFG != value) { mFG = value; ForceUpdate(); } } }
	public UIWidget backgroundWidget { get { return mBG; } set { if (mBG != value) { mBG = value; ForceUpdate(); } } }

	public float value
	{
		get
		{
			if (numberOfSteps > 1) return Mathf.Round(mValue * (numberOfSteps - 1)) / (numberOfSteps - 1);
			return mValue;
		}
		set { Set(value, true); }
	}

	/// <summary>Alpha of the bar's widgets (read from the foreground).</summary>
	public float alpha
	{
		get
		{
			if (mFG != null) return mFG.alpha;
			if (mBG != null) return mBG.alpha;
			return 1f;
		}
		set
		{
			if (mFG != null) mFG.alpha = value;
			if (mBG != null) mBG.alpha = value;
		}
	}

	protected void Set(float val, bool notify)
	{
		val = Mathf.Clamp01(val);
		if (mValue == val) return;
		float before = value;
		mValue = val;
		if (before == value) return;
		ForceUpdate();
		if (notify && current == null && EventDelegate.IsValid(onChange))
		{
			current = this;
			try { EventDelegate.Execute(onChange); }
			finally { current = null; }
		}
	}

	/// <summary>Shows the value: a filled foreground gets it as fill amount, any other foreground a draw region.</summary>
	public virtual void ForceUpdate()
	{
		if (mFG == null) return;
		float v = value;
		UIBasicSprite sprite = mFG as UIBasicSprite;
		if (sprite != null && sprite.type == UIBasicSprite.Type.Filled)
		{
			sprite.fillAmount = v;
			return;
		}
		switch (mFill)
		{
			case FillDirection.LeftToRight: mFG.drawRegion = new Vector4(0f, 0f, v, 1f); break;
			case FillDirection.RightToLeft: mFG.drawRegion = new Vector4(1f - v, 0f, 1f, 1f); break;
			case FillDirection.BottomToTop: mFG.drawRegion = new Vector4(0f, 0f, 1f, v); break;
			default: mFG.drawRegion = new Vector4(0f, 1f - v, 1f, 1f); break;
		}
	}
}

/// <summary>A progress bar the user can drag.</summary>
public class UISlider : UIProgressBar
{
	[Obsolete("Use 'value' instead")]
	public float sliderValue { get { return value; } set { this.value = value; } }
}

/// <summary>A scroll bar: value is the scroll position, barSize the part of the content in view.</summary>
public class UIScrollBar : UISlider
{
	[SerializeField] protected float mSize = 1f;

	public float barSize
	{
		get { return mSize; }
		set
		{
			float val = Mathf.Clamp01(value);
			if (mSize != val)
			{
				mSize = val;
				ForceUpdate();
			}
		}
	}

	public override void ForceUpdate()
	{
		if (mFG == null) return;
		float size = Mathf.Clamp01(mSize);
		float start = value * (1f - size);
		if (mFill == FillDirection.LeftToRight || mFill == FillDirection.RightToLeft)
			mFG.drawRegion = new Vector4(start, 0f, start + size, 1f);
		else
			mFG.drawRegion = new Vector4(0f, start, 1f, start + size);
	}
}
