/*
 * Shows the top-screen banners as a horizontal strip that auto-advances. Setup builds one child
 * per banner from the prefab. Open and Close turn the auto-scroll and the open button on and off.
 * While scrolling is on, Update centres the next child every scrollTime seconds. Each child's
 * BannerPanel handles its own click and sets isMouseOver, which Update reads to pause the timer;
 * the open button posts BannerOpen.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix.Define;

namespace Zentenix
{
	public class BannerHorizonalPanel : UIElement
	{
		public UIScrollView scrollView;
		public GameObject goBannerContain;
		public GameObject prefabBanner;
		public GameObject goButtonOpen;
		public float scrollTime = 10f;
		public UILabel labelBannerNum;

		/// <summary>
		/// Index of the child to centre on the next tick; the modulo after each advance keeps it in
		/// 0..Count-1.
		/// </summary>
		int banner_index = 0;
		float timer;
		bool scrollOn = false;
		List<GameObject> scrollItems;
		bool onmouseover = false;

		#region UIElementImplements
		void Awake()
		{
			banner_index = 0;
			timer = scrollTime;

			scrollOn = false;
			onmouseover = false;

			EventDelegate.Add (goButtonOpen.GetComponent<UIButton> ().onClick, OnClick);
		}

		void Update()
		{
			//自動スロール設定
			if (this.scrollOn == false)
				return;
			//スロール対象がないなら画面送り込まない
			if (scrollView == null || scrollItems == null || scrollItems.Count <= 1)
				return;

			//マウスオーバーしてたら止める
			foreach (var item in scrollItems) {
				var panel = item.GetComponent<BannerPanel> ();
				if (panel != null && panel.isMouseOver) {
					return;
				}
			}

			// The countdown runs only when no banner is hovered, so hovering pauses it rather than
			// resetting it.
			timer -= Time.deltaTime;

			if (timer <= 0f) {
				if (banner_index >= scrollItems.Count || banner_index < 0)
					banner_index = 0;
				scrollView.centerOnChild.CenterOn (scrollItems [banner_index].gameObject.transform);
				timer = scrollTime;
				// With 3 items the centred index goes 0, 1, 2; after centring 2 the index becomes
				// 3 % 3 = 0 and the cycle restarts.
				banner_index++;
				banner_index %= scrollItems.Count;
			}
		}

		void OnClick()
		{
			PostCue (new TopBarCue (Cue.Category.UI, TopBarCue.Id.BannerOpen));
		}
		#endregion

		public void Setup(List<ProtocolService.Param.BannerInfo> bannerList)
		{
			//2つな場合は補間する
			var _bannerList = new List<ProtocolService.Param.BannerInfo> ();
			foreach (var item in bannerList) {
				_bannerList.Add (item);
			}
			// count is the number of banners received, before padding, and the label and the empty
			// and single-banner checks use it. With two banners A and B the built list is A, B, A,
			// B.
			int count = _bannerList.Count;
			if (count == 2) {
				_bannerList.Add (bannerList [0]);
				_bannerList.Add (bannerList [1]);
			}


			scrollItems = new List<GameObject> ();
			if (count == 0) {
				NGUITools.SetActive (gameObject, false);
				NGUITools.SetActive (goButtonOpen, false);
				return;
			}
				
			NGUITools.SetActive (gameObject, true);
			goBannerContain.DestroyChildren ();

			var wcont = goBannerContain.GetComponent<UIWrapContent> ();
			int wrapSize = wcont.itemSize;

			int iconCounter = 0;
			foreach (var bannerData in _bannerList) {
				var item = AddChild (goBannerContain, prefabBanner);
				var pos = item.transform.localPosition;
				// Children sit side by side at itemSize steps from the prefab position; with
				// itemSize 400 the third child is 800 further along x.
				item.transform.localPosition = new Vector3 (pos.x + wrapSize * iconCounter, pos.y, pos.z);
				item.GetComponent<BoxCollider> ().enabled = true;
				// Dragging over a child does not move the scroll view here.
				item.GetComponent<UIDragScrollView> ().enabled = false;
				var banner = item.GetComponent<BannerPanel> ();
				banner.Setup ((CommonDefine.Transition)bannerData.transition1, bannerData.transition2, bannerData.url, bannerData.path);
				var texAtlas = item.GetComponent<UITexture> ();
				MonoBehaviourSingleton<BannerManager>.Instance.SetBanner (texAtlas, BannerManager.Scene.Top, bannerData.path);
				scrollItems.Add (item);
				++iconCounter;
			}

			if (count >= 2) {
				if (labelBannerNum != null) {
					labelBannerNum.text = count.ToString ();
				}
			} else {
				NGUITools.SetActive (goButtonOpen, false);
			}

			scrollView.ResetPosition ();
			timer = scrollTime;

			goBannerContain.GetComponent<UIWrapContent> ().SortBasedOnScrollMovement ();
		}

		public void Open()
		{
			scrollOn = true;
			// After padding, two banners give four items, so the button shows whenever more than
			// one banner was received.
			if (scrollItems != null && scrollItems.Count >= 2) {
				NGUITools.SetActive (goButtonOpen, true);
			} else {
				NGUITools.SetActive (goButtonOpen, false);
			}
				goButtonOpen.GetComponent<BoxCollider> ().enabled = true;

			if (scrollItems != null && scrollItems.Count > 0) {
				foreach (GameObject banner in scrollItems) {
					banner.GetComponent<BoxCollider> ().enabled = true;
					banner.GetComponent<UIDragScrollView> ().enabled = false;
				}
			}
		}

		public void Close()
		{
			scrollOn = false;
			NGUITools.SetActive (goButtonOpen, false);
			goButtonOpen.GetComponent<BoxCollider> ().enabled = false;
		}

		public void Show()
		{
			TweenAlpha tweenAlpha = GetComponent<TweenAlpha> ();
			if (tweenAlpha) {
				tweenAlpha.Play (false);
			}
		}
	}
}
