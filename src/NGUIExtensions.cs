/*
 * Extension helpers for NGUI tweening and widgets. Most methods gather UITweener components under
 * a GameObject, then rewind, finish or play the ones whose tweenGroup matches, in the same way a
 * UIPlayTween picks its tweens through tweenTarget and tweenGroup. The play helpers attach
 * one-shot finish callbacks. When IsPlaying reports no active tweens, onFinished would never fire,
 * so they call the callback directly. IsPlaying and the two Ignore methods reach into the play
 * tween's private mActive count and mTweens array by reflection, and they do nothing when those
 * members are missing. The coroutine variants run on WindowManager's instance and can block input
 * until a whole batch of play tweens ends.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Reflection;
using Zentenix;


public static class NGUIExtensions {
	/// <summary>
	/// Rewinds each tween on target and its active descendants whose tweenGroup equals group.
	/// GetComponentsInChildren without includeInactive skips inactive objects, so their tweens keep
	/// their current state.
	/// </summary>
	public  static void ResetToBeginning(this UIPlayTween playTween, GameObject target, int group) {
		var tweens = target.GetComponentsInChildren<UITweener>();

		foreach(var tween in tweens) {
			if(tween.tweenGroup == group) {
				tween.ResetToBeginning();
			}
		}
	}

	/// <summary>
	/// Works like the overload above, but takes the target and group from the play tween itself, so
	/// it rewinds the tweens that play tween is configured for.
	/// </summary>
	public static void ResetToBeginning(this UIPlayTween playTween) {
		var tweens = playTween.tweenTarget.GetComponentsInChildren<UITweener>();
		
		foreach(var tween in tweens) {
			if(tween.tweenGroup == playTween.tweenGroup) {
				tween.ResetToBeginning();
			}
		}
	}

	public static void ResetToBeginning(this GameObject target, int group) {
		var tweens = target.GetComponentsInChildren<UITweener>();
		foreach(var tween in tweens) {
			if(tween.tweenGroup == group) {
				tween.ResetToBeginning();
			}
		}
	}

	/// <summary>
	/// Moves each tween in the group to its end state instead of its start.
	/// </summary>
	public static void ResetToEnding(this GameObject target, int group) {
		var tweens = target.GetComponentsInChildren<UITweener>();
		foreach(var tween in tweens) {
			if(tween.tweenGroup == group) {
				tween.ResetToEnding();
			}
		}
	}

	/// <summary>
	/// A group of -1 matches every tween, and any other value matches only that group. Each match
	/// is rewound and then played forward, so it restarts from the beginning even if it was
	/// mid-run. Example: group 2 restarts the tweens with tweenGroup 2 and leaves group 0
	/// untouched.
	/// </summary>
	public static void ResetToBeginningWithPlay(this GameObject target,int group = -1) {
		var tweens = target.GetComponentsInChildren<UITweener>();
		foreach(var tween in tweens) {
			if(tween.tweenGroup != group && group != -1) {
				continue;
			}
			tween.ResetToBeginning();
			tween.Play(true);
		}
	}
	/// <summary>
	/// Uses the same group rule as above, but each match is played in reverse from its current
	/// factor, without being rewound first.
	/// </summary>
	public static void ResetToEndingWithPlay(this GameObject target,int group = -1) {
		var tweens = target.GetComponentsInChildren<UITweener>();
		foreach(var tween in tweens) {
			if(tween.tweenGroup != group && group != -1) {
				continue;
			}
			tween.Play(false);
		}
	}

	/// <summary>
	/// Rewinds first, then forces tweenFactor to 1 and samples at 1 with the finished flag set. The
	/// target is therefore drawn in its end state at once instead of animating there.
	/// </summary>
	public static void ResetToEnding(this UITweener tween) {
		tween.ResetToBeginning();
		tween.tweenFactor = 1.0f;
		tween.Sample(1.0f,true);
	}

	/// <summary>
	/// After PlayForward, a negative amountPerDelta means the tween still runs backwards, so Toggle
	/// flips it. The final rewind then leaves the tween at its start, facing forward.
	/// </summary>
	public static void StopAndReset(this UITweener tween) {
		tween.PlayForward();
		if(tween.amountPerDelta < 0.0f) {
			tween.Toggle();
		}
		tween.ResetToBeginning();
	}

	/// <summary>
	/// Only UIPlayTween components on target itself are used, not those on its children. Each one
	/// rewinds its own target and group.
	/// </summary>
	public static void ResetToBeginning(this GameObject target) {
		var tweens = target.GetComponents<UIPlayTween>();
		foreach(var tween in tweens) {
			tween.ResetToBeginning();
		}
	}

	/// <summary>
	/// With immediate set, each finished tween is also disabled so it stops updating. The play
	/// tween's finish bookkeeping is then dropped, so its onFinished does not fire for these tweens
	/// later.
	/// </summary>
	public static void ResetToEnding(this UIPlayTween playTween, GameObject target, int group, bool immediate = false) {
		var tweens = target.GetComponentsInChildren<UITweener>();

		foreach(var tween in tweens) {
			if(tween.tweenGroup == group) {
				tween.ResetToEnding();
				if(immediate) {
					tween.enabled = false;
				}
			}
		}

		// IgnoreAllOnFinish returns early when the active count is zero or less, so this changes
		// nothing when no tween is playing.
		if(immediate) {
			playTween.IgnoreAllOnFinish();
		}
	}

	public static void ResetToEnding(this UIPlayTween playTween, bool immediate = false) {
		playTween.ResetToEnding(playTween.tweenTarget, playTween.tweenGroup ,immediate);
	}

	/// <summary>
	/// Plays the play tween once even if it is disabled, restores its previous enabled state when
	/// it ends, and then calls onFinish.
	/// </summary>
	public static void PlayTemporary(this UIPlayTween playTween, EventDelegate.Callback onFinish = null) {
		var state = playTween.enabled;
		EventDelegate.Callback callback = null;

		// callback is declared as null first so the lambda can capture the variable. This lets it
		// remove itself from onFinished on its first run, which makes it one-shot.
		callback = () => {
			EventDelegate.Remove(playTween.onFinished, callback);
			playTween.enabled = state;
			if(onFinish != null) {
				onFinish();
			}
		};

		playTween.enabled = true;
		EventDelegate.Add(playTween.onFinished, callback);
		playTween.Play(true);
		// If no tween started, onFinished will never fire, so the callback runs at once and
		// removes itself.
		if(!playTween.IsPlaying()) {
			callback();
		}
	}

	/// <summary>
	/// Yields one frame, then points the play tween at target and tweenGroup and plays it forward.
	/// </summary>
	public static IEnumerator CoAnimationPlay(this UIPlayTween playTween, GameObject target, int tweenGroup, EventDelegate.Callback callback = null) {
		yield return 0;
		playTween.tweenTarget = target;
		playTween.tweenGroup  = tweenGroup;


		AnimationPlayInner(playTween, callback);
	}

	public static IEnumerator CoAnimationPlay(this UIPlayTween playTween, EventDelegate.Callback callback = null) {
		yield return 0;
		AnimationPlayInner(playTween, callback);
	}

	/// <summary>
	/// A null callback clears every onFinished listener, while a non-null one replaces all
	/// listeners through Set. In both cases the earlier listeners are dropped.
	/// </summary>
	private static void AnimationPlayInner(UIPlayTween playTween, EventDelegate.Callback callback) {
		if(callback == null) {
			playTween.onFinished.Clear();
		} else {
			EventDelegate.Set(playTween.onFinished, callback);
		}
		
		playTween.Play(true);

		// Nothing started, so onFinished will not fire and the callback is run here instead.
		if(callback != null && !playTween.IsPlaying()) {
			callback();
		}
	}

	/// <summary>
	/// Target and group are set before any yield. The one-frame wait comes from
	/// CoPlayTemporaryAll's waitOneFrame default.
	/// </summary>
	public static IEnumerator CoAnimationPlayInputGuard(this UIPlayTween playTween, GameObject target, int tweenGroup, EventDelegate.Callback callback = null) {
		playTween.tweenTarget = target;
		playTween.tweenGroup = tweenGroup;
		yield return WindowManager.Instance.StartCoroutine(CoPlayTemporaryAllInputGuard(new[]{playTween}, callback));
	}

	public static IEnumerator CoAnimationPlayInputGuard(this UIPlayTween playTween, EventDelegate.Callback callback = null) {
		yield return WindowManager.Instance.StartCoroutine(CoPlayTemporaryAllInputGuard(new[]{playTween}, callback));
	}

	/// <summary>
	/// Plays all given play tweens through one AppUIPlayTweenController and drives it by hand with
	/// Time.deltaTime each frame. The loop ends only when onPlayAllTweenerEnd clears wait.
	/// finishAll runs before the controller is disposed.
	/// </summary>
	public static IEnumerator CoPlayTemporaryAll(this UIPlayTween[] playTweens, EventDelegate.Callback finishAll = null, bool waitOneFrame = true) {
		if(waitOneFrame) {
			yield return null;
		}
		var wait = true;
		var tweener = new AppUIPlayTweenController(playTweens, AnimationOrTween.Trigger.OnClick);

		tweener.onPlayAllTweenerEnd += (a, b) => { wait = false; };
		tweener.Play();
		while(wait) {
			tweener.TweenUpdate(Time.deltaTime);
			yield return null;
		}

		if(finishAll != null) {
			finishAll();
		}

		tweener.Dispose();
	}

	/// <summary>
	/// Input is blocked before the batch starts and released inside the finish callback, so it
	/// stays blocked until the last play tween ends. finishAll runs after the release.
	/// </summary>
	public static IEnumerator CoPlayTemporaryAllInputGuard(this UIPlayTween[] playTweens, EventDelegate.Callback finishAll = null, bool waitOneFrame = true) {
		WindowManager.InputGuard(true);
		yield return WindowManager.Instance.StartCoroutine(CoPlayTemporaryAll(playTweens, () => {
			WindowManager.InputGuard(false);
			if(finishAll != null) {
				finishAll();
			}
		}, waitOneFrame));
	}

	/// <summary>
	/// Reads the private mActive count by reflection. A count above zero means playing, and a
	/// missing field reports false.
	/// </summary>
	public static bool IsPlaying(this UIPlayTween playTween) {
		var fieldInfo = playTween.GetType().GetField("mActive", BindingFlags.Instance | BindingFlags.NonPublic);

		if(fieldInfo != null) {
			var  count = (int)fieldInfo.GetValue(playTween);
			return count > 0;
		}
		return false;
	}

	/// <summary>
	/// For each non-looping tween whose onFinished holds a delegate bound to the play tween's
	/// private OnFinished, this removes the delegate, lowers the active count and drops the tween
	/// from mTweens. Looping tweens keep their registration. Example: mActive 3, with two
	/// registered non-looping tweens and one looping tween, ends as mActive 1 with mTweens holding
	/// only the looping tween.
	/// </summary>
	public static void IgnoreLoopForOnFinish(this UIPlayTween playTween) {
		var fieldInfo = playTween.GetType().GetField("mActive", BindingFlags.Instance | BindingFlags.NonPublic);
		
		if(fieldInfo == null) {
			return;
		}
		var  count = (int)fieldInfo.GetValue(playTween);

		if(count <= 0) {
			return;
		}
		var tweensFieldInfo = playTween.GetType().GetField("mTweens", BindingFlags.Instance | BindingFlags.NonPublic);
		if(tweensFieldInfo == null) {
			return;
		}
		var tweens = (UITweener[])tweensFieldInfo.GetValue(playTween);
		var methodInfo  = playTween.GetType().GetMethod("OnFinished", BindingFlags.Instance | BindingFlags.NonPublic);
		if(methodInfo == null) {
			return;
		}
		var callback = (EventDelegate.Callback)Delegate.CreateDelegate(typeof(EventDelegate.Callback),playTween,methodInfo);
		var tweenList = new System.Collections.Generic.List<UITweener>(tweens);
		foreach(var tween in tweens) {
			var holdsCallback = false;
			if(tween.style != UITweener.Style.Loop) {
				foreach(var call in tween.onFinished) {
					if(call != null && call.Equals(callback)) {
						holdsCallback = true;
						break;
					}
				}
				if(holdsCallback) {
					EventDelegate.Remove(tween.onFinished, callback);
					count--;
					tweenList.Remove(tween);
				}
			}
		}

		// The private fields are written back only when at least one tween was dropped.
		if(tweens.Length != tweenList.Count) {
			fieldInfo.SetValue(playTween, count);
			tweensFieldInfo.SetValue(playTween, tweenList.ToArray());
		}
	}

	/// <summary>
	/// Unlike IgnoreLoopForOnFinish, this detaches the callback from every tween whatever its
	/// style. It then forces the active count to 0 and mTweens to null.
	/// </summary>
	public static void IgnoreAllOnFinish(this UIPlayTween playTween) {
		var fieldInfo = playTween.GetType().GetField("mActive", BindingFlags.Instance | BindingFlags.NonPublic);
		
		if(fieldInfo == null) {
			return;
		}
		var  count = (int)fieldInfo.GetValue(playTween);
		
		if(count <= 0) {
			return;
		}
		var tweensFieldInfo = playTween.GetType().GetField("mTweens", BindingFlags.Instance | BindingFlags.NonPublic);
		if(tweensFieldInfo == null) {
			return;
		}
		var tweens = (UITweener[])tweensFieldInfo.GetValue(playTween);
		var methodInfo  = playTween.GetType().GetMethod("OnFinished", BindingFlags.Instance | BindingFlags.NonPublic);
		if(methodInfo == null) {
			return;
		}
		var callback = (EventDelegate.Callback)Delegate.CreateDelegate(typeof(EventDelegate.Callback),playTween,methodInfo);
		var tweenList = new System.Collections.Generic.List<UITweener>(tweens);
		foreach(var tween in tweens) {
				foreach(var call in tween.onFinished) {
					if(call != null && call.Equals(callback)) {
						EventDelegate.Remove(tween.onFinished, callback);
						break;
						
					}
				}
		}

		fieldInfo.SetValue(playTween, 0);
		tweensFieldInfo.SetValue(playTween, null);
	}

		/// <summary>
		/// Waits 0.2 seconds, then plays forward every UIPlayTween on the button's own object.
		/// </summary>
		public static IEnumerator CoOpen(this UIButton AnimationButton)
	{
		yield return new WaitForSeconds(0.2f);
		var PlayTweens = AnimationButton.GetComponents<UIPlayTween>();
		foreach(var tween in PlayTweens) {
			tween.Play(true);
		}
	}
	/// <summary>
	/// Sets the vertical drag amount to 2 minus the content pivot's y offset and keeps x at the
	/// pivot's x offset. Example: a y offset of 1 gives 1, and a y offset of 0.5 gives 1.5. The
	/// second call repeats the position with scrollbar updating turned on.
	/// </summary>
	public static void JumpToBottom(this UIScrollView scrollView) {
		Vector2 offset = NGUIMath.GetPivotOffset(scrollView.contentPivot);
		scrollView.SetDragAmount(offset.x, 2.0f - offset.y, false);
		scrollView.SetDragAmount(offset.x, 2.0f - offset.y, true);
	}

	
	/// <summary>
	/// Only x takes the given scale; y and z are set to 1, overwriting any earlier values.
	/// </summary>
	public static void ScaledText(this UILabel label, float scale, string text) {
		label.text = text;
		label.transform.localScale = new Vector3(scale,1,1);
	}
	/// <summary>
	/// Disables UILocalizeCustom on the label's object if one is present, and returns the label so
	/// calls can chain.
	/// </summary>
	public static UILabel NoLocalize (this UILabel label) {
		var localize = label.GetComponent<UILocalizeCustom>();
		if(localize != null) {
			localize.enabled = false;
		}
		return label;
	}
	/// <summary>
	/// Does the same for AppUILabel, but skips the lookup when its gameObject is missing or
	/// destroyed.
	/// </summary>
	public static Zentenix.AppUILabel NoLocalize (this Zentenix.AppUILabel label) {
		if(label.gameObject) {
		var localize = label.gameObject.GetComponent<UILocalizeCustom>();
		if(localize != null) {
			localize.enabled = false;
		}
		}
		return label;
	}

	
	#region depth
	/// <summary>
	/// Returns 1 when go carries a UIPanel and every panel under it, inactive ones included, was
	/// shifted. Returns 2 when go only sits under a panel, in which case its widgets are shifted
	/// instead. Returns 0 for a null go or when no panel is found. Example: an adjustment of 10
	/// moves panel depths 3 and 5 to 13 and 15.
	/// </summary>
	public static int AdjustDepth (this GameObject go, int adjustment)
	{
		if (go != null)
		{
			UIPanel p = go.GetComponent<UIPanel>();
			
			if (p != null)
			{
				UIPanel[] panels = go.GetComponentsInChildren<UIPanel>(true);
				
				for (int i = 0, imax = panels.Length; i < imax; ++i)
				{
					UIPanel pan = panels[i];
					pan.depth = pan.depth + adjustment;
				}
				return 1;
			}
			else
			{
				p = NGUITools.FindInParents<UIPanel>(go);
				if (p == null) return 0;

				UIWidget[] widgets = go.GetComponentsInChildren<UIWidget>(true);
				
				for (int i = 0, imax = widgets.Length; i < imax; ++i)
				{
					UIWidget w = widgets[i];
					w.depth = w.depth + adjustment;
				}
				return 2; // Adjusted the depth of the widgets instead of the panels
			}
		}
		return 0;
	}
	#endregion
}
