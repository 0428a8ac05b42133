/*
 * Makes one league tier blink after the panel content is set: Action expects obj to be a boxed
 * 1-based tier number, and plays tween group 3 on the matching Leagues entry through a new
 * UIPlayTween.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zentenix
{
	public class EventPanelChangeLeague : EventPanel
	{
		// ティア画像の親オブジェクト
		public List<GameObject> Leagues = new List<GameObject>();
        private const int TweenGroupBlink = 3;
		
		public override void Action(object obj)
		{
			base.Action (obj);
			
			// The unboxing cast throws if obj is null or not a boxed int.
			int tier = (int)obj;

			playTween = gameObject.AddComponent<UIPlayTween>();
			// Tier 1 selects Leagues[0]; tier 0 or a tier above Leagues.Count throws
			// ArgumentOutOfRangeException.
			playTween.tweenTarget = Leagues[tier-1];	// 点滅させるティアを確定
			playTween.includeChildren = true;
			playTween.resetOnPlay = true;
			playTween.tweenGroup = TweenGroupBlink;	// 点滅アニメーションを再生
			playTween.Play(true);
		}
	}
}
