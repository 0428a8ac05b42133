// Stand-in for the NGUI UI library (UIPlayTween, UIPlayAnimation, UISpriteAnimation): plain .NET code so the client runs without NGUI.
using System;
using System.Collections.Generic;
using UnityEngine;
using AnimationOrTween;

/// <summary>
/// Plays the tweens of one group on a target (and, with includeChildren, below it) when asked or
/// on a UI event (trigger); runs onFinished once all of them have finished (UIPlayTween.current is
/// this meanwhile).
/// </summary>
public class UIPlayTween : MonoBehaviour
{
	/// <summary>Tween group numbers the game shares between panels: 3 is the panels' open animation.</summary>
	public enum TweenGroup
	{
		POPUP_OPEN = 3,
	}

	/// <summary>The UIPlayTween whose onFinished is running.</summary>
	public static UIPlayTween current;

	public GameObject tweenTarget;
	public int tweenGroup = 0;
	public Trigger trigger = Trigger.OnClick;
	public Direction playDirection = Direction.Forward;
	public bool resetOnPlay = false;
	public bool resetIfDisabled = false;
	public EnableCondition ifDisabledOnPlay = EnableCondition.DoNothing;
	public DisableCondition disableWhenFinished = DisableCondition.DoNotDisable;
	public bool includeChildren = false;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	// mTweens and mActive are read by the game's NGUIExtensions through reflection (names and types must stay).
	UITweener[] mTweens;
	bool mStarted = false;
	int mActive = 0;

	void Start()
	{
		mStarted = true;
		if (tweenTarget == null) tweenTarget = gameObject;
	}

	void OnEnable()
	{
		if (mStarted) OnHover(UICamera.IsHighlighted(gameObject));
		UIToggle toggle = GetComponent<UIToggle>();
		if (toggle != null) EventDelegate.Add(toggle.onChange, OnToggle);
	}

	void OnDisable()
	{
		UIToggle toggle = GetComponent<UIToggle>();
		if (toggle != null) EventDelegate.Remove(toggle.onChange, OnToggle);
	}

	void OnHover(bool isOver)
	{
		if (enabled)
		{
			if (trigger == Trigger.OnHover || (trigger == Trigger.OnHoverTrue && isOver) || (trigger == Trigger.OnHoverFalse && !isOver))
			{
				Play(isOver);
			}
		}
	}

	void OnClick()
	{
		if (enabled && trigger == Trigger.OnClick) Play(true);
	}

	void OnSelect(bool isSelected)
	{
		if (enabled)
		{
			if (trigger == Trigger.OnSelect || (trigger == Trigger.OnSelectTrue && isSelected) || (trigger == Trigger.OnSelectFalse && !isSelected))
			{
				Play(isSelected);
			}
		}
	}

	void OnToggle()
	{
		if (!enabled || UIToggle.current == null) return;
		if (trigger == Trigger.OnActivate || (trigger == Trigger.OnActivateTrue && UIToggle.current.value) || (trigger == Trigger.OnActivateFalse && !UIToggle.current.value))
			Play(UIToggle.current.value);
	}

	/// <summary>Disables the target once all its tweens stopped, when disableWhenFinished matches their direction.</summary>
	void Update()
	{
		if (disableWhenFinished != DisableCondition.DoNotDisable && mTweens != null)
		{
			bool isFinished = true;
			bool properDirection = true;
			for (int i = 0, imax = mTweens.Length; i < imax; ++i)
			{
				UITweener tw = mTweens[i];
				if (tw == null || tw.tweenGroup != tweenGroup) continue;
				if (tw.enabled)
				{
					isFinished = false;
					break;
				}
				else if ((int)tw.direction != (int)disableWhenFinished)
				{
					properDirection = false;
				}
			}
			if (isFinished)
			{
				if (properDirection) NGUITools.SetActive(tweenTarget, false);
				mTweens = null;
			}
		}
	}

	/// <summary>
	/// Plays the group's tweens on the target forward (or reverse; playDirection Reverse swaps it,
	/// Toggle turns each round). A disabled target is activated first only with EnableThenPlay.
	/// </summary>
	public void Play(bool forward)
	{
		mActive = 0;
		GameObject go = (tweenTarget == null) ? gameObject : tweenTarget;

		if (!NGUITools.GetActive(go))
		{
			if (ifDisabledOnPlay != EnableCondition.EnableThenPlay) return;
			NGUITools.SetActive(go, true);
		}

		mTweens = includeChildren ? go.GetComponentsInChildren<UITweener>() : go.GetComponents<UITweener>();

		if (mTweens.Length == 0)
		{
			if (disableWhenFinished != DisableCondition.DoNotDisable) NGUITools.SetActive(tweenTarget, false);
		}
		else
		{
			bool activated = false;
			if (playDirection == Direction.Reverse) forward = !forward;

			for (int i = 0, imax = mTweens.Length; i < imax; ++i)
			{
				UITweener tw = mTweens[i];
				if (tw.tweenGroup != tweenGroup) continue;

				if (!activated && !NGUITools.GetActive(go))
				{
					activated = true;
					NGUITools.SetActive(go, true);
				}

				++mActive;

				if (playDirection == Direction.Toggle)
				{
					EventDelegate.Add(tw.onFinished, OnFinished, true);
					tw.Toggle();
				}
				else
				{
					if (resetOnPlay || (resetIfDisabled && !tw.enabled))
					{
						tw.Play(forward);
						tw.ResetToBeginning();
					}
					EventDelegate.Add(tw.onFinished, OnFinished, true);
					tw.Play(forward);
				}
			}
		}
	}

	/// <summary>One tween finished; when it was the last, onFinished runs.</summary>
	void OnFinished()
	{
		if (--mActive == 0 && current == null)
		{
			current = this;
			try { EventDelegate.Execute(onFinished); }
			finally { current = null; }
		}
	}
}

/// <summary>Plays an Animator (or Animation) on a UI event or when asked; onFinished runs on the next frame, as no animation time passes here.</summary>
public class UIPlayAnimation : MonoBehaviour
{
	public static UIPlayAnimation current;

	public Animation target;
	public Animator animator;
	public string clipName;
	public Trigger trigger = Trigger.OnClick;
	public Direction playDirection = Direction.Forward;
	public EnableCondition ifDisabledOnPlay = EnableCondition.DoNothing;
	public DisableCondition disableWhenFinished = DisableCondition.DoNotDisable;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool mPending = false;
	Direction mLastDirection = Direction.Forward;

	void OnClick() { if (enabled && trigger == Trigger.OnClick) Play(true); }

	public void Play(bool forward) { Play(forward, true); }

	public void Play(bool forward, bool onlyIfDifferent)
	{
		if (target == null && animator == null) return;
		GameObject go = animator != null ? animator.gameObject : target.gameObject;
		if (!NGUITools.GetActive(go))
		{
			if (ifDisabledOnPlay != EnableCondition.EnableThenPlay) return;
			NGUITools.SetActive(go, true);
		}
		Direction dir = forward ? Direction.Forward : Direction.Reverse;
		if (playDirection == Direction.Reverse) dir = (Direction)(-(int)dir);
		mLastDirection = dir;
		if (animator != null)
		{
			if (!string.IsNullOrEmpty(clipName)) animator.Play(clipName, 0, dir == Direction.Forward ? 0f : 1f);
		}
		else if (!string.IsNullOrEmpty(clipName)) target.Play(clipName);
		else target.Play();
		mPending = true;
	}

	void Update()
	{
		if (!mPending) return;
		mPending = false;
		if (current == null)
		{
			current = this;
			try { EventDelegate.Execute(onFinished); }
			finally { current = null; }
		}
		if (disableWhenFinished != DisableCondition.DoNotDisable && (int)mLastDirection == (int)disableWhenFinished)
		{
			GameObject go = animator != null ? animator.gameObject : (target != null ? target.gameObject : null);
			if (go != null) NGUITools.SetActive(go, false);
		}
	}
}

/// <summary>Flips a sprite through the atlas sprites whose names start with its prefix, mFPS times a second, until paused.</summary>
public class UISpriteAnimation : MonoBehaviour
{
	[SerializeField] protected int mFPS = 30;
	[SerializeField] protected string mPrefix = "";
	[SerializeField] protected bool mLoop = true;
	[SerializeField] protected bool mSnap = true;

	protected UISprite mSprite;
	protected float mDelta = 0f;
	protected int mIndex = 0;
	protected bool mActive = true;
	protected List<string> mSpriteNames = new List<string>();

	protected virtual void Start() { RebuildSpriteList(); }

	protected virtual void Update()
	{
		if (mActive && mSpriteNames.Count > 1 && mFPS > 0)
		{
			mDelta += Time.deltaTime;
			float rate = 1f / mFPS;
			while (rate < mDelta)
			{
				mDelta = (rate > 0f) ? mDelta - rate : 0f;
				if (++mIndex >= mSpriteNames.Count)
				{
					mIndex = 0;
					mActive = mLoop;
				}
				if (mActive)
				{
					mSprite.spriteName = mSpriteNames[mIndex];
					if (mSnap) mSprite.MakePixelPerfect();
				}
			}
		}
	}

	public void RebuildSpriteList()
	{
		if (mSprite == null) mSprite = GetComponent<UISprite>();
		mSpriteNames.Clear();
		if (mSprite != null && mSprite.atlas != null)
		{
			List<UISpriteData> sprites = mSprite.atlas.spriteList;
			for (int i = 0, imax = sprites.Count; i < imax; ++i)
			{
				UISpriteData sprite = sprites[i];
				if (string.IsNullOrEmpty(mPrefix) || sprite.name.StartsWith(mPrefix)) mSpriteNames.Add(sprite.name);
			}
			mSpriteNames.Sort();
		}
	}

	public void Pause() { mActive = false; }
}
