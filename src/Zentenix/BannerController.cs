/*
 * Drives the top banner area by showing or hiding its container with tweens, switching between a
 * horizontal and a vertical panel, and refreshing both panels from banner lists that arrive as
 * TopBar cues. The mode field records which panel is open, and UpdateNews reads it to reopen the
 * right panel after a refresh. Update watches the end times parsed from the last list and raises
 * the application's banner-update flag once one of them has passed. Cue receiving starts in Start
 * and stops in OnDestroy.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	/// <summary>
	/// トップ広告コントローラ
	/// </summary>
	public class BannerController : UIElement, ICueReceiver<TopBarCue>
	{
		/// <summary>TweenのPlayScript</summary>
		public UIPlayTween PlayTweener;

		/// <summary>横Panel</summary>
		[SerializeField]
		public BannerHorizonalPanel panelH;

		/// <summary>縦Panel</summary>
		[SerializeField]
		public BannerVerticalPanel panelV;

		/// <summary>GameObject</summary>
		public GameObject goContain;

		/// <summary>
		/// Set when an animated hide starts; SetActive clears it, so a hide tween that finishes
		/// afterwards leaves the container active.
		/// </summary>
		bool isHideAnimation;

		Cue.CallBackTable<TopBarCue> callBackTable;

		private enum Mode
		{
			/// <summary>非表示</summary>
			Close,
			/// <summary>横表示</summary>
			OpenH,
			/// <summary>縦表示</summary>
			OpenV,
		}
		/// <summary>
		/// Starts as Close; Show and BannerClose set OpenH, and BannerOpen sets OpenV.
		/// </summary>
		Mode state;

		/// <summary>
		/// Null until the first UpdateNews that carries a list, and emptied once an expiry is seen.
		/// </summary>
		List<DateTime> endTimeList;

		#region unity event
		/// <summary>
		/// Start this instance.
		/// </summary>
		void Start()
		{
			AddCueReceiver(Cue.Stream.TopBar, this);
		}

		/// <summary>
		/// Update this instance.
		/// </summary>
		void Update()
		{
			if (endTimeList == null || endTimeList.Count <= 0)
			{
				return;
			}

			var now = RealServerTime.GetCurrentRealTime();
			foreach (var endTime in endTimeList)
			{
				// The first end time found to have passed sets the flag and clears the list, so
				// the flag is raised once per received list rather than every frame.
				if (endTime < now)
				{
					ApplicationModel.Instance.IsUpdateBanner = true;
					this.endTimeList.Clear();
					return;
				}
			}
		}

		/// <summary>
		/// Raises the destroy event.
		/// </summary>
		public override void OnDestroy()
		{
			RemoveCueReceiver(this);
			base.OnDestroy();
		}
		#endregion unity event

		#region 表示・非表示
		/// <summary>
		/// Show the specified isImmediate.
		/// </summary>
		/// <param name="isImmediate">If set to <c>true</c> is immediate.</param>
		public void Show(bool isImmediate)
		{
			// Only the first BoxCollider found among the children is enabled, and Hide does not
			// disable it again.
			BoxCollider boxCollider = GetComponentInChildren<BoxCollider>();
			if (boxCollider != null)
			{
				boxCollider.enabled = true;
			}

			if (isImmediate == true)
			{
				PlayTweener.ResetToEnding(this.gameObject, (int)Mode.OpenH);
				panelH.Open();
				panelV.Close();
			}
			else
			{
				PlayTweener.ResetToBeginning(this.gameObject, (int)Mode.OpenH);
				panelH.Open();
				panelV.Close();
				// Stops any tween coroutine started by an earlier Show or Hide before starting the
				// open tween.
				StopAllCoroutines();
				StartCoroutine(PlayTweener.CoAnimationPlay(this.gameObject, (int)Mode.OpenH, () =>
				{
					// NOP
				}));
			}
			this.state = Mode.OpenH;
		}

		/// <summary>
		/// Hide the specified isImmediate.
		/// </summary>
		/// <param name="isImmediate">If set to <c>true</c> is immediate.</param>
		public void Hide(bool isImmediate)
		{
			// An inactive object is left untouched, and state keeps its previous value.
			if (this.gameObject.activeSelf == false)
			{
				return;
			}

			if (isImmediate == true)
			{
				PlayTweener.ResetToEnding(this.gameObject, 2);
				this.panelH.Close();
				this.panelH.Show();
				this.panelV.Close();
				this.panelV.Hide();
				NGUITools.SetActive(this.goContain, false);
			}
			else
			{
				PlayTweener.ResetToBeginning(this.gameObject, 2);
				this.panelH.Close();
				this.panelH.Show();
				this.panelV.Close();
				this.panelV.Hide();
				isHideAnimation = true;
				StopAllCoroutines();
				StartCoroutine(PlayTweener.CoAnimationPlay(this.gameObject, 2, () =>
				{
					// Skipped when SetActive ran while the tween was still playing.
					if (isHideAnimation)
						NGUITools.SetActive(this.goContain, false);
					isHideAnimation = false;
				}));
			}
			this.state = Mode.Close;
		}


		public void SetActive()
		{
			NGUITools.SetActive(this.goContain, true);
			isHideAnimation = false;
		}
		#endregion

		private void DeleteBanner(List<BannerInfo> list)
		{
			List<string> pathList = new List<string>();
			if (list != null && list.Count > 0)
			{
				foreach (var info in list)
				{
					pathList.Add(info.path);
				}
			}
			// A null or empty list passes an empty path list to the manager for the Top scene.
			MonoBehaviourSingleton<BannerManager>.Instance.DeleteBannerNotInList(BannerManager.Scene.Top, pathList);
		}


		#region Cue Callback
		public void OnReceivedCue(TopBarCue cue)
		{
			// The table is built on the first cue and reused for every later cue.
			callBackTable = callBackTable ?? new Cue.CallBackTable<TopBarCue>()
			{
				{ TopBarCue.Id.UpdateNews, OnReceivedCue_UpdateNews },
				{ TopBarCue.Id.BannerOpen, OnReceivedCue_BannerOpen },
				{ TopBarCue.Id.BannerClose, OnReceivedCue_BannerClose },
			};

			this.callBackTable.Execute(cue);
		}
		/// <summary>
		/// News情報を更新したとき
		/// </summary>
		/// <param name="cue">Cue.</param>
		private void OnReceivedCue_UpdateNews(TopBarCue cue)
		{
			// A parameter that is not an UpdateNewsParam, or a null banner list, leaves the end
			// times, the panels and state unchanged.
			var updateParam = cue.parameter as TopBarCue.UpdateNewsParam;

			if (updateParam != null)
			{
				if (updateParam.bannerInfoList == null)
				{
					return;
				}

				this.endTimeList = new List<DateTime>();
				foreach (var info in updateParam.bannerInfoList)
				{
					// DateTime.Parse throws on an unparseable endTime, which leaves the list
					// partly filled and the panels not set up.
					this.endTimeList.Add(DateTime.Parse(info.endTime));
				}

				DeleteBanner(updateParam.bannerInfoList);
				panelH.Setup(updateParam.bannerInfoList);
				panelV.Setup(updateParam.bannerInfoList);

				// Vertical mode needs at least two banners, so with one or none it falls back to
				// horizontal; for example, state OpenV with a Count of 1 becomes OpenH.
				if (state == Mode.OpenV && updateParam.bannerInfoList.Count <= 1)
				{
					state = Mode.OpenH;
				}

				if (state == Mode.OpenH)
				{
					panelH.Open();
					panelV.Close();
				}

				// In Close state neither panel is opened or closed here.
				if (state == Mode.OpenV)
				{
					panelH.Close();
					panelV.Open();
				}
			}
		}

		/// <summary>
		/// 縦掲示を開く
		/// </summary>
		/// <param name="cue">Cue.</param>
		private void OnReceivedCue_BannerOpen(TopBarCue cue)
		{
			panelH.Close();
			panelV.Open();
			this.state = Mode.OpenV;
		}

		/// <summary>
		/// 縦掲示を閉じる
		/// </summary>
		/// <param name="cue">Cue.</param>
		private void OnReceivedCue_BannerClose(TopBarCue cue)
		{
			panelH.Open();
			panelV.Close();
			this.state = Mode.OpenH;
		}
		#endregion
	}
}
