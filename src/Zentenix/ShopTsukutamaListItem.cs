/*
 * Shows one row of the shop list with up to two purchasable items and runs the purchase for
 * whichever is clicked. UpdateWidgets stores the items and the underAge code, then fills each
 * slot's labels, icon, price and background. A click sets the static IAPHelper.isBusy and starts
 * CoBuyTukutama. That coroutine may open the birth-date panel, the purchase-limit panel or a pass
 * confirmation dialog, waiting on them through the shared isWaiting and isAbort flags that their
 * close callbacks clear. It then buys through the store on mobile or through a server request on
 * PC. When a pass purchase completes, onPassPurchased is raised.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	public class ShopTsukutamaListItem : MonoBehaviourExtends
	{
		/// <summary>
		/// Values of the underAge code: 0 opens the birth-date panel before buying, 1 applies the
		/// charge limit, and 2 buys without a limit.
		/// </summary>
		const int Unregistered = 0;
		const int UnderAge = 1;
		const int OverAge = 2;

		/// <summary>
		/// Items whose type equals this value skip the campaign switch and take the fixed layout in
		/// UpdateWidgetsAppleDummy.
		/// </summary>
		const int APPLE_DUMMY = 1000;
		const string ICON_TAMA_NAME = "UIParts_icon";
		const string ICON_PASS_NAME = "UIParts_icon_pass";

		[System.Serializable]
		public class TukutamaInfo
		{
			public UILabel caption;
			public UISprite bg;
			public UILabel count;
			public UILabel explain;
			public UILabel price;
			public UISprite campaignSprite;
			public UISprite icon;
			public UIButtonCustom button;
		}

		[System.Serializable]
		public class PanelGroup
		{
			public UIElement Confirm;
			public UIElement Birth;
			public UIElement PurchaseLimit;
		}

		[SerializeField]
		private TukutamaInfo[] tukutamaInfo;

		public PanelGroup Panels;

		[SerializeField]
		private GameObject[] itemRoot;

		[SerializeField]
		private Color[] bgColor;

		/// <summary>
		/// Items in slot order; OnClick1 buys index 0 and OnClick2 buys index 1.
		/// </summary>
		List<Zentenix.ProtocolService.Param.ScItem> scItem;
		private int underAge;
		/// <summary>
		/// Shared between CoBuyTukutama and the panel and dialog callbacks, which end its waits and
		/// say whether to stop.
		/// </summary>
		private bool isWaiting;
		private bool isAbort;
		public System.Action onPassPurchased;
		/// <summary>
		/// Set when a PC purchase succeeds and read once when the Confirm panel closes, so
		/// onPassPurchased fires only for passes.
		/// </summary>
		private bool passPurchased;

		private void Start ()
		{
			Panels.Confirm.onPlay += OnPlayConfirm;
			Panels.Confirm.onClose += OnCloseConfirm;
			Panels.Birth.onClose += OnCloseSetBirth;
			Panels.PurchaseLimit.onClose += OnClosePurchaseLimit;

			foreach(var obj in itemRoot) {
				// Adding UIDragScrollView to the price button lets a drag that starts on it still
				// scroll the list.
				GameObject priceObj = obj.FindChildPath("Button_Price");
				GameObject goTarget = null;
				goTarget = priceObj;
				if (goTarget  != null && goTarget.GetComponent<UIDragScrollView>() == null)
				{
					goTarget.AddComponent<UIDragScrollView>();
				}

			}
		}
		
		private void Update ()
		{
			
		}

		public void OnClick1 ()
		{
			// The static flag blocks a second purchase, including from other rows; CoBuyTukutama
			// clears it on each of its exits.
			if (IAPHelper.isBusy) {
				return;
			}
			IAPHelper.isBusy = true;
			SeHandler.Instance.Play(SystemSeID.SU0002);
			StartCoroutine(CoBuyTukutama(scItem[0]));
		}

		public void OnClick2 ()
		{
			if (IAPHelper.isBusy) {
				return;
			}
			IAPHelper.isBusy = true;
			SeHandler.Instance.Play(SystemSeID.SU0002);
			StartCoroutine(CoBuyTukutama(scItem[1]));
		}

		public void UpdateWidgets (Zentenix.ProtocolService.Param.ScItem lhs, Zentenix.ProtocolService.Param.ScItem rhs, int underAge)
		{
			scItem = new List<Zentenix.ProtocolService.Param.ScItem>();
			if (lhs != null) {
				scItem.Add(lhs);
			}
			if (rhs != null) {
				scItem.Add(rhs);
			}
			this.underAge = underAge;

			// With a single item the second slot is hidden and only tukutamaInfo[0] is filled.
			if (scItem.Count == 1) {
				itemRoot[0].SetActive(true);
				itemRoot[1].SetActive(false);
				UpdateWidgets(tukutamaInfo[0], scItem[0]);
			} else {
				itemRoot[0].SetActive(true);
				itemRoot[1].SetActive(true);
				UpdateWidgets(tukutamaInfo[0], scItem[0]);
				UpdateWidgets(tukutamaInfo[1], scItem[1]);
			}
		}

		void UpdateWidgets (TukutamaInfo panel, Zentenix.ProtocolService.Param.ScItem scItem)
		{
			// Returning early keeps the dummy item out of the normal kind and campaign handling.
			if (scItem.type == APPLE_DUMMY) {
				UpdateWidgetsAppleDummy(panel, scItem);
				return;
			}
			UpdateWidgetsInternal(panel, scItem);
		}

		private void UpdateWidgetsInternal (TukutamaInfo panel, Zentenix.ProtocolService.Param.ScItem scItem)
		{
			// Kind 0 is shown as balls and kind 1 as a pass; other kinds leave the icon and
			// caption as they were.
			if (scItem.scKind == 0) {
				panel.icon.spriteName = ICON_TAMA_NAME;
				panel.caption.text = GetText(TextId.TUKUBALL_BALL_SALE_NAME);
			} else if (scItem.scKind == 1) {
				panel.icon.spriteName = ICON_PASS_NAME;
				panel.caption.text = GetText(TextId.PASSPORT_LABEL);
			}

			if (scItem.scKind == 1) {
				panel.count.text = string.Empty;
			} else {
				// The count shows paid plus bonus, so paySC 100 and presentSC 20 display as 120.
				var totalSC = scItem.paySC + scItem.presentSC;
				panel.count.text = GetText(TextId.TUKUBALL_BALL_SALE_NUM, 
					new System.Collections.Generic.Dictionary<TextWildCard, string>
					{
						{ TextWildCard.Tukuball_Num, totalSC.ToString() },
					});
			}

			panel.explain.text = scItem.scName;

			// Only a pass already bought is blocked: its price becomes the error text and its
			// button is disabled.
			var isPassPurchasable = !(scItem.scKind == 1 && scItem.passPurchased == 1);
			if (isPassPurchasable) {
				var price = scItem.price;
				panel.price.text = GetText(TextId.TUKUBALL_BALL_PRICE, 
					new System.Collections.Generic.Dictionary<TextWildCard, string>
					{
						{ TextWildCard.Tukuball_Price, price.ToString() },
					});
				panel.button.isEnabled = true;
			} else {
				panel.price.text = GetText(TextId.PASSPORT_ERROR);
				panel.button.isEnabled = false;
			}


			// Types 1 to 3 pick bgColor[0] to bgColor[2], and 2 and 3 also show a campaign sprite;
			// other types leave both as they were.
			switch (scItem.type) {
			case 1:
				panel.campaignSprite.enabled = false;
				panel.bg.color = bgColor[0];
				break;
			case 2:
				panel.campaignSprite.enabled = true;
				panel.campaignSprite.spriteName = "UIparts_text_2";
				panel.bg.color = bgColor[1];
				break;
			case 3:
				panel.campaignSprite.enabled = true;
				panel.campaignSprite.spriteName = "UIparts_text_1";
				panel.bg.color = bgColor[2];
				break;
			}
		}

		private void UpdateWidgetsAppleDummy (TukutamaInfo panel, Zentenix.ProtocolService.Param.ScItem scItem)
		{
			panel.caption.text = "プラチナセット";
			panel.count.text = string.Empty;
			panel.explain.text = string.Empty;

			var price = scItem.price;
			panel.price.text = GetText(TextId.TUKUBALL_BALL_PRICE,
				new System.Collections.Generic.Dictionary<TextWildCard, string>
					{
						{ TextWildCard.Tukuball_Price, price.ToString() },
					});
			
			panel.campaignSprite.enabled = false;
			panel.bg.color = bgColor[0];
		}

		private System.Collections.IEnumerator CoBuyTukutama (Zentenix.ProtocolService.Param.ScItem scItem)
		{
			// After the birth panel closes, OnCloseSetBirth has replaced underAge, so the limit
			// check below uses the new value.
			if (underAge == Unregistered) {
				isWaiting = true;
				isAbort = false;
				Panels.Birth.Open();
				while (isWaiting) {
					yield return null;
				}
				if (isAbort) {
					IAPHelper.isBusy = false;
					yield break;
				}
			}
			// For example, an under-age user with possibleCharge 1000 trying a price of 1200 sees
			// the limit panel, and the purchase ends once it closes.
			if (underAge == UnderAge && scItem.price > IAPHelper.possibleCharge) {
				isWaiting = true;
				Panels.PurchaseLimit.Open(IAPHelper.possibleCharge);
				while (isWaiting) {
					yield return null;
				}
				IAPHelper.isBusy = false;
				yield break;
			}

			if(scItem.scKind == 1) {
				string title = GetText(TextId.PASSPORT_EXPLANATORY_CHECK);
				string message = GetText(TextId.PASSPORT_EXPLANATORY_TEXT);
				string button_left = GetText(TextId.PASSPORT_OK);
				string button_right = GetText(TextId.PASSPORT_CANCEL);

				isWaiting = true;
				isAbort = false;
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(
					title, 
					message, 
					button_left,
					button_right,
					(SystemDialogManager.Button button) => {
						// Right cancels; pressing either button ends the wait.
						isAbort = button == SystemDialogManager.Button.Right;
						isWaiting = false;
					}
				);

				while( isWaiting){
					yield return null;
				}

				if (isAbort) {
					IAPHelper.isBusy = false;
					yield break;
				}
			}


			// On mobile, pending store transactions are retried before the new purchase starts.
			if (Application.isMobilePlatform) {
				yield return StartCoroutine(CoRetryBuyTsukutamaMobile());
				yield return StartCoroutine(CoBuyTsukutamaMobile(scItem));
			} else {
				yield return StartCoroutine(CoBuyTsukutamaPC(scItem));
			}
			// Cleared only after the purchase coroutines finish, so the shop stays locked for the
			// whole purchase.
			IAPHelper.isBusy = false;
			yield break;
		}
		
		private void OnPlayConfirm(UIElement element, object arg)
		{
			// Clears the shared wait flags when the Confirm panel plays.
			isWaiting = false;
			isAbort = false;
		}

		private void OnCloseConfirm(UIElement element, object arg)
		{
			// Fires onPassPurchased only when the PC purchase that opened this panel was a pass,
			// then resets the flag for the next purchase.
			if (passPurchased) {
				onPassPurchased.Call();
			}
			passPurchased = false;
		}

		private void OnCloseSetBirth (UIElement element, object arg)
		{
			// Birth panel Args record the chosen age and continue; a null argument from its Close
			// button aborts the purchase.
			var args = arg as ShopTsukutamaInputAge.Args;
			if (args != null) {
				isWaiting = false;
				isAbort = false;
				underAge = args.adult ? OverAge : UnderAge;
			} else {
				isWaiting = false;
				isAbort = true;
			}
		}

		private void OnClosePurchaseLimit (UIElement element, object arg)
		{
			isWaiting = false;
		}

		private System.Collections.IEnumerator CoBuyTsukutamaPC (Zentenix.ProtocolService.Param.ScItem scItem)
		{
			var service = new Zentenix.ProtocolService.BuyShopSCList();
			service.request.scid = scItem.scid;
			// The URL from the response, if any, opens in the web view before the Confirm panel is
			// shown.
			service.onReceiveResponse += (s) => {
				var response = s.responseObject as Zentenix.ProtocolService.BuyShopSCList.Response;
				if (response.status == 0) {
					if (!string.IsNullOrEmpty(response.url)) {
						WebViewHelper.Open(response.url, true);
					}
					// This has to be set before the panel opens, because OnCloseConfirm reads it.
					passPurchased = scItem.scKind == 1;
					Panels.Confirm.Open(0);
				} else {
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)response.status, null);
				}
			};
			
			yield return ProtocolManager.Request(service);		
		}

		private System.Collections.IEnumerator CoRetryBuyTsukutamaMobile ()
		{
			var isBusy = true;
			// Waits until IAPHelper.Retry reports it has finished, whatever the outcome.
			IAPHelper.Retry( () => {
				isBusy = false;
			});

			while (isBusy) {
				yield return null;
			}
		}

		private System.Collections.IEnumerator CoBuyTsukutamaMobile (Zentenix.ProtocolService.Param.ScItem scItem)
		{
			var productId = scItem.productId;
			// An item without a product id ends here without contacting the store.
			if (!string.IsNullOrEmpty(productId)) {
				var isBusy = true;
				// The price is stored before BuyProduct is called.
				IAPHelper.buyItemPrice = scItem.price;
				IAPHelper.BuyProduct(
					productId, 
					(Zentenix.Define.IAP.Result result) => {
						if (result == Zentenix.Define.IAP.Result.Success) {
							string title = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_CONFIRM);
							string message = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.TUKUBALL_MESSAGE_PURCHASE_SUCCESS);
							string buttonStr = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_OK);
							MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(
								title, 
								message,
								buttonStr, 
								(SystemDialogManager.Button button) => {
									// For a pass, onPassPurchased fires only after the success
									// dialog is dismissed.
									if (scItem.scKind == 1) {
										onPassPurchased.Call();
									}
								}
							);
							ShopTsukutamaHelper.Instance.Refresh();
						}
						// Any result ends the wait, but only Success shows the dialog and
						// refreshes the shop.
						isBusy = false;
					}
				);
				while (isBusy) {
					yield return null;
				}
			}
		}
	}
}
