/*
 * Rebuilds a scroll list of pennant reward rows from a GetPennantReward response, using the
 * pennant ranks when present and the interleague ranks otherwise. Action creates one
 * PresentValuePrefab row per rank and stacks the rows by the prefab's BoxCollider height. SetTween
 * then pins each row's tween to that height.
 */
using System;
using UnityEngine;
using Zentenix;
using Zentenix.ProtocolService.Param;
using Response = Zentenix.ProtocolService.GetPennantReward.Response;

namespace Zentenix
{
	public class EventPanelIntroductionPresent : EventPanel
	{
		private const int rewardRank = 3;
		public UIScrollView ScrollView;
		public GameObject PresentValuePrefab;
		void Start()
		{
		}

		void Update()
		{
		}

		void OnDestroy()
		{
			PresentValuePrefab = null;
		}

		public override void Action(object obj)
		{
			base.Action(obj);
			// Old rows are cleared and the scrollbar hidden before the type check, so a
			// non-matching object leaves an empty list.
			UnityExtention.DestroyChildren(ScrollView.gameObject);
			ScrollView.ResetPosition();
			NGUITools.SetActive(ScrollView.verticalScrollBar.gameObject, false);
			if(!(obj is Response))
				return;
			var response = obj as Response;
			var rankList = (!response.pennant.IsNullOrEmpty()) ? response.pennant : response.interleague;
			// Trims the response's own list in place to its first three ranks.
			if(rankList.Count > rewardRank)
				rankList.RemoveRange(rewardRank, rankList.Count - rewardRank);

			// j counts down from the row count, so with three rows the first sits at 3 collider
			// heights and the last at 1. j drops only for kept rows, so rejected rows leave no
			// gap.
			var j = rankList.Count;
			foreach(var rankInfo in rankList)
			{
				var child = NGUITools.AddChild(ScrollView.gameObject, PresentValuePrefab);
				var presentValue = child.GetComponent<PennantPresentValue>();
				if(presentValue == null)
				{
					UnityEngine.Object.DestroyImmediate(child);
					continue;
				}
				if(!presentValue.SetValue(rankInfo))
				{
					UnityEngine.Object.DestroyImmediate(child);
					continue;
				}
				child.transform.localPosition = new Vector3(
					child.transform.localPosition.x,
					j * PresentValuePrefab.GetComponent<BoxCollider>().size.y
				);
				SetTween(child);
				j--;
			}
			ScrollView.UpdateScrollbars();
			ScrollView.ResetPosition();
			if(!rankList.IsNullOrEmpty() && rankList.Count > rewardRank)
				NGUITools.SetActive(ScrollView.verticalScrollBar.gameObject, true);
		}
		private void SetTween(GameObject go)
		{
			var tweens = go.GetComponents<TweenPosition>();
			foreach (var tween in tweens)
			{
				// Setting both ends to the row's height keeps the tween from moving the row
				// vertically.
				tween.from.y = go.transform.localPosition.y;
				tween.to.y = go.transform.localPosition.y;
			}
		}
	}
}
