/*
 * Shop screen that lists the purchasable items, a banner and links to terms. CoOpen fills the list
 * from a GetShopSCList response when purchasing is active, or hides the banner and shows the end
 * notice otherwise. UpdateWidgets stores the charge limits in IAPHelper and creates one
 * ShopTsukutamaListItem for every two items. Closing sends UpdateUserStatus and closes once the
 * reply arrives. All buttons are ignored while IAPHelper.isBusy is set, which CoOpen clears after
 * the open finishes and purchases set.
 */
using UnityEngine;

namespace Zentenix
{
	public class ShopTsukutamaPanel : UIElement
	{
		[System.Serializable]
		public class ButtonGroup
		{
			public UIButton Close;
			public UIButton Terms;
			public UIButton Breakdown;
			public UIButton Law;
		}
		
		[System.Serializable]
		public class PanelGroup
		{
			public UIElement Breakdown;
		}
		
		public ButtonGroup Buttons;
		public PanelGroup Panels;

		[SerializeField]
		private GameObject listItemPrefab;

		private UIScrollView scrollView;
		private UIScrollBar scrollBar;
		/// <summary>
		/// Created on the first UpdateWidgets call and disposed in OnDestroy.
		/// </summary>
		private AppUIScrollViewController appScrollView = null;

		private UITexture banner;
		/// <summary>
		/// Reset on each UpdateWidgets; an empty value makes a banner click do nothing.
		/// </summary>
		private string bannerLinkUrl;

		private GameObject serviceEndText;

		public override void Awake ()
		{
			base.Awake ();
			scrollView = GetComponentInChildren<UIScrollView>();
			scrollBar = GetComponentInChildren<UIScrollBar>();

			banner = UnityExtention.FindChild(gameObject, "Banner").GetComponent<UITexture>();
			UIButton btn = banner.GetComponent<UIButton>();
			EventDelegate.Add(btn.onClick, OnBannerClick);

			serviceEndText = UnityExtention.FindChild(gameObject, "End_Announce");
		}

		private void Start ()
		{
			EventDelegate.Add(Buttons.Close.onClick, OnClick);
			EventDelegate.Add(Buttons.Terms.onClick, OnClick);
			EventDelegate.Add(Buttons.Breakdown.onClick, OnClick);
			EventDelegate.Add(Buttons.Law.onClick, OnClick);
		}
		
		private void Update ()
		{
		}

		/// <summary>
		/// The reply refreshes isYCSale and the top bar; the panel closes whether or not the status
		/// is an error.
		/// </summary>
		private void Close ()
		{
			var service = new Zentenix.ProtocolService.UpdateUserStatus();
			service.onReceiveResponse += (s) => {
				var response = s.responseObject as Zentenix.ProtocolService.UpdateUserStatus.Response;
				if (response.status == 0) {
					MonoBehaviourSingleton<ApplicationModel>.Instance.isYCSale = response.isYCSale == 1;
					PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdateAll));
				} else {
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
				}
				Close (null);
			};

			ProtocolManager.Request(service);
		}

		public void OnClick ()
		{
			// Clicks are ignored during a purchase and until CoOpen has finished opening.
			if (IAPHelper.isBusy) {
				return;
			}
			if (UIButton.current == Buttons.Terms) {
				SeHandler.Instance.Play(SystemSeID.SU0002);
				WebViewHelper.Open(Define.UnifiedUrl.Id.TSUKUTAMA_TERMS);
			} else if (UIButton.current == Buttons.Breakdown) {
				SeHandler.Instance.Play(SystemSeID.SU0002);
				Panels.Breakdown.Open();
			} else if (UIButton.current == Buttons.Law) {
				SeHandler.Instance.Play(SystemSeID.SU0002);
				WebViewHelper.Open(Define.UnifiedUrl.Id.TSUKUTAMA_TERMS_LAW);
			} else if (UIButton.current == Buttons.Close) {
				Basic.AllowInput = false;
				SeHandler.Instance.Play(SystemSeID.SU0003);
				Close ();
			}
		}

		private void OnBannerClick()
		{
			if (!string.IsNullOrEmpty(bannerLinkUrl)) {
				WebViewHelper.Open(bannerLinkUrl, true);
			}
		}

		protected override System.Collections.IEnumerator CoOpen (object o)
		{
			if (MonoBehaviourSingleton<SystemSetting>.Instance.isPurchaseActive) {
				// If o is not this response type, the cast gives null and UpdateWidgets only
				// clears the list and the banner link.
				var response = o as Zentenix.ProtocolService.GetShopSCList.Response;
				UpdateWidgets(response);
			} else if (banner != null) {
				banner.gameObject.SetActive(false);
			}
			if (serviceEndText != null) {
				// The end notice is shown exactly when purchasing is inactive.
				serviceEndText.SetActive(!MonoBehaviourSingleton<SystemSetting>.Instance.isPurchaseActive);
			}
			
			SeHandler.Play(SystemSeID.DialogOpen);
			yield return StartCoroutine(base.CoOpen (o));
			// Clearing the flag here ends the click lock held while the panel opens.
			IAPHelper.isBusy = false;
		}

		public void UpdateWidgets (Zentenix.ProtocolService.GetShopSCList.Response response)
		{
			// Later calls reuse the controller and remove the previous rows.
			if (appScrollView == null) {
				appScrollView = new AppUIScrollViewController(scrollView.gameObject, scrollBar.gameObject);
			} else {
				appScrollView.RemoveAll();
			}
			
			UIGrid grid = scrollView.gameObject.GetComponent<UIGrid>();
			
			bannerLinkUrl = string.Empty;
			if (response != null) {
				if (banner != null) {
					if (string.IsNullOrEmpty (response.bannerUrl)) {
						banner.gameObject.SetActive (false);
					} else {
						banner.gameObject.SetActive (true);
						bannerLinkUrl = response.linkUrl;
						MonoBehaviourSingleton<BannerManager>.Instance.SetBanner (banner, BannerManager.Scene.Shop, response.bannerUrl);
					}
				}

				// An empty list keeps the previous IAPHelper limits and leaves the list empty.
				if (response.scList.Count > 0) {
					IAPHelper.possibleMaxCharge = response.possibleMaxCharge;
					IAPHelper.possibleCharge = response.possibleCharge;
					IAPHelper.buyItemPrice = 0;

					// あって欲しくないけれど、念のためチェックする
					if (response.scList.Count % 2 != 0) {
						response.scList.Add(null);
					}
					// Items are paired per row: 5 items become 6 after padding with null, giving
					// rows (0,1), (2,3) and (4,null).
					for (int i = 0; i < response.scList.Count; i += 2) {
						var obj = appScrollView.AddItem(listItemPrefab, false);
						if (obj != null) {
							var listItem = obj.GetComponent<ShopTsukutamaListItem>();
							if (listItem != null) {
								listItem.UpdateWidgets(response.scList[i], response.scList[i + 1], response.underAge);
								listItem.onPassPurchased = OnPassPurchased;
							}
							if (grid != null) {
								BoxCollider lincCollider = obj.GetComponent<BoxCollider>();
								if (lincCollider != null) {
									// Each row's collider height is set to the grid's cell height.
									lincCollider.size = new Vector3(lincCollider.size.x, grid.cellHeight, lincCollider.size.z);
								}
							}
						}
					}

					appScrollView.Open(false);
				}
			}
		}

		public override void OnDestroy ()
		{
			if (appScrollView != null) {
				appScrollView.Dispose();
				appScrollView = null;
			}
			
			base.OnDestroy ();
		}

		private void OnPassPurchased ()
		{
			// On mobile the description starts at once; on PC it starts only after the server
			// confirms the pass was bought.
			if (Application.isMobilePlatform) {
				FirstDescriptionHelper.FirstDescriptionStart(Define.CommonDefine.SecretaryDescription.PassportPurchased);
			} else {
				// PC
				var service = new Zentenix.ProtocolService.CheckZensavikPassportPurchased();
				service.onReceiveResponse += (s) => {
					var response = s.responseObject as Zentenix.ProtocolService.CheckZensavikPassportPurchased.Response;
					if (response.status == 0) {
						if (response.purchased == 1) {
							FirstDescriptionHelper.FirstDescriptionStart(Define.CommonDefine.SecretaryDescription.PassportPurchased);
						}

					} else {
						MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)response.status, null);
					}
				};
				
				ProtocolManager.Request(service);
			}
		}
	}
}
