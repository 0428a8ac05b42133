/*
 * Shows all banners as a draggable list inside a panel that can be opened and closed. Setup
 * rebuilds the list through an AppUIScrollViewController. Open shows the panel and close button
 * and opens the controller. Close hides them and resets the scroll position. The close button
 * posts BannerClose rather than closing the panel itself.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix.Define;

namespace Zentenix
{
	public class BannerVerticalPanel : UIElement
	{
		public UIScrollView scrollView;
		public GameObject prefabBanner;
		public GameObject goButtonClose;
		public GameObject goPanel;
		public UILabel labelBannerNum;

		List<GameObject> scrollItems;

		/// <summary>
		/// Owns the built list items; it is disposed and recreated on each Setup and disposed on
		/// destroy.
		/// </summary>
		AppUIScrollViewController scrollViewController;

		#region UIElementImplements
		void Start()
		{
			EventDelegate.Add (goButtonClose.GetComponent<UIButton> ().onClick, OnClick);
		}

		void OnDestroy()
		{
			prefabBanner = null;
			if (scrollViewController != null) {
				scrollViewController.Dispose ();
				scrollViewController = null;
			}
		}

		void OnClick()
		{
			PostCue (new TopBarCue (Cue.Category.UI, TopBarCue.Id.BannerClose));
		}
		#endregion

		public void Setup(List<ProtocolService.Param.BannerInfo> bannerList)
		{
			int count = bannerList.Count;

			scrollItems = new List<GameObject> ();

			if (scrollViewController != null) {
				scrollViewController.Dispose ();
				scrollViewController = null;
			}
			// Any earlier controller is disposed first so repeated Setup calls do not leave one
			// behind; RemoveAll then clears items from the scroll view.
			scrollViewController = new AppUIScrollViewController(scrollView.gameObject,null, false);

			scrollView.gameObject.SetActive (true);
			scrollViewController.RemoveAll ();
				
			foreach (var bannerData in bannerList) {
				var item = scrollViewController.AddItem (prefabBanner, false);
				var pos = item.transform.localPosition;
				item.GetComponent<BoxCollider> ().enabled = true;
				// Unlike the horizontal strip, dragging over a banner scrolls this list, and the
				// label shows the full banner count with no padding.
				item.GetComponent<UIDragScrollView> ().enabled = true;
				var banner = item.GetComponent<BannerPanel> ();
				banner.Setup ((CommonDefine.Transition)bannerData.transition1, bannerData.transition2, bannerData.url, bannerData.path);
				var texAtlas = item.GetComponent<UITexture> ();
				MonoBehaviourSingleton<BannerManager>.Instance.SetBanner (texAtlas, BannerManager.Scene.Top, bannerData.path);
				scrollItems.Add (item);
			}

			if (labelBannerNum != null) {
				labelBannerNum.text = count.ToString ();
			}			
		}

		public void Open()
		{
			NGUITools.SetActive (goPanel, true);
			NGUITools.SetActive (goButtonClose, true);
			goButtonClose.GetComponent<BoxCollider> ().enabled = true;

			// Setup must run before Open, since scrollItems is created there.
			if (scrollItems.Count > 0) {
				foreach (GameObject banner in scrollItems) {
					banner.GetComponent<BoxCollider> ().enabled = true;
					banner.GetComponent<UIDragScrollView> ().enabled = true;
				}
			}

			if (scrollViewController != null) {
				scrollViewController.Open (false);
			}
		}

		public void Close()
		{
			NGUITools.SetActive (goPanel, false);
			NGUITools.SetActive (goButtonClose, false);
			goButtonClose.GetComponent<BoxCollider> ().enabled = false;

			if (scrollViewController != null) {
				scrollViewController.ResetScrollPosition ();
			}
		}

		public void Hide()
		{
			TweenAlpha tweenAlpha = GetComponent<TweenAlpha> ();
			if (tweenAlpha) {
				tweenAlpha.Play (false);
			}
		}
	}
}
