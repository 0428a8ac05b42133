/*
 * Plays a list of UIPlayTween objects as a group and lets a coroutine wait until all are done,
 * counting a shared counter down from the list size on each finish callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//! アニメ一覧を管理するやつ
public class TweenListHelper
{
	public TweenListHelper(List<UIPlayTween> tweens)
	{
		this.tweens = tweens;
		this.numTweens = tweens.Count;
	}

	public bool isPlaying //アニメ動作中か
	{
		get {
			return this.numTweens > 0;
		}
	}

	public IEnumerator Play(bool forward = true) //アニメ再生メソッド
	{
		foreach(var tween in tweens) {
			EventDelegate.Add(tween.onFinished, this.onTweenFinished, true);

			// A tween whose target is inactive and not set to enable-then-play is taken off the
			// count now, so the wait loop does not wait for it.
			if (tween.ifDisabledOnPlay != AnimationOrTween.EnableCondition.EnableThenPlay && !tween.tweenTarget.activeSelf)
			{
				this.numTweens--;
			}

			tween.Play( forward );
		}

		while( this.isPlaying) {
			yield return new WaitForFixedUpdate();
		}
		yield return new WaitForEndOfFrame(); //アニメ再生終了

		this.Stop();
	}

	public void Stop()
	{
		// Stop also empties the list, so the same instance cannot replay those tweens afterwards.
		this.numTweens = 0;
		removeDelegates();
		tweens.Clear();
	}

	void onTweenFinished()
	{
		this.numTweens--;
	}

	void removeDelegates()
	{
		foreach(var tween in tweens) {
			EventDelegate.Remove(tween.onFinished, this.onTweenFinished);
		}
	}

	List<UIPlayTween> tweens;
	int numTweens;
}
