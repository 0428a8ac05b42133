/*
 * Drives one row of the item shop. Awake looks up child widgets by name. ShopItemPanel binds
 * server data to the row with the one-argument UpdateWidgets. After a purchase, the two-argument
 * overload adjusts the local remaining and held counts without asking the server again. Both
 * overloads draw the row through InternalUpdateWidgets. A tap on the buy button runs CoBuyItem,
 * which checks expiry and then currency, optionally waits on a caution dialog, and then opens the
 * Confirm panel. The new icon's render callback posts a MarkItemAsRead cue at most once per
 * binding.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Zentenix;
using Zentenix.Define;
using Zentenix.ProtocolService;
using Param = Zentenix.ProtocolService.Param;

namespace Zentenix
{
	public class ShopItemListItem : MonoBehaviourExtends
	{
		/// <summary>
		/// アイテム情報の群
		/// </summary>
		[System.Serializable]
		public class ItemInfoGroup
		{
			/// <summary>
			/// アイテム名ラベル
			/// </summary>
			public UILabel itemNameLabel;
			/// <summary>
			/// アイテム説明ラベル
			/// </summary>
			public UILabel explainLabel;
			/// <summary>
			/// アイテム合計ラベル
			/// </summary>
			public UILabel priceCountLabel;
			/// <summary>
			/// アイテム価格ラベル
			/// </summary>
			public UILabel priceLabel;
			/// <summary>
			/// アイテム所持数ラベル
			/// </summary>
			public UILabel amountLabel;
			/// <summary>
			/// アイテム所持数オブジェクト
			/// </summary>
			public GameObject amountObj;
			/// <summary>
			/// アイテム在庫ラベル
			/// </summary>
			public UILabel remainingLabel;
			/// <summary>
			/// アイテム期間ラベル
			/// </summary>
			public UILabel termLabel;
			/// <summary>
			/// アイテムアイコンスプライト
			/// </summary>
			public UISprite itemIconSprite;
			/// <summary>
			/// 期間限定スプライト
			/// </summary>
			public UISprite limitSprite;
			/// <summary>
			/// キャンペーンスプライト
			/// </summary>
			public UISprite saleSprite;
		};

		/// <summary>
		/// 遷移先の群
		/// </summary>
		[System.Serializable]
		public class PanelGroup
		{
			/// <summary>
			/// 購入確認ダイアログ
			/// </summary>
			public UIElement Confirm;
			/// <summary>
			/// 期限切れ or 所持上限エラー
			/// </summary>
			public UIElement Caution;
		};

		public ItemInfoGroup ItemInfo;
		/// <summary>
		/// Both groups are serializable classes, so their widget references are assigned in the
		/// inspector.
		/// </summary>
		public PanelGroup Panels;

		/// <summary>
		/// 購入ボタン
		/// </summary>
		private UIButtonCustom buyItemButton;
		/// <summary>
		/// 売り切れ時テキスト
		/// </summary>
		private UILabel buyButtonLabel;
		/// <summary>
		/// アイテム情報
		/// </summary>
		private Param.ShopItemList shopItemList;
		/// <summary>
		/// アイテムの所持数
		/// </summary>
		private int itemHoldNum;
		/// <summary>
		/// アイテムの残り個数
		/// </summary>
		private int itemRemainNum;

		/// <summary>
		/// 新着アイコン
		/// </summary>
		private GameObject newIcon;
		/// <summary>
		/// すでに表示キューを立てたかどうか
		/// </summary>
		private bool cuePosted;
		/// <summary>
		/// ルーキーアイコン
		/// </summary>
		private GameObject rookieIcon;
		/// <summary>
		/// ルーキーテキスト
		/// </summary>
		private UILabel rookieLabel;

		/// <summary>
		/// 補填アイコンオブジェクト
		/// </summary>
		private GameObject restoreObject;
		/// <summary>
		/// 補填テキス
		/// </summary>
		private UILabel restoreLabel;

		/// <summary>
		/// Awake
		/// </summary>
		void Awake()
		{
			// The buy button is optional. If it is missing, buyItemButton stays null, OnClick
			// never blocks a tap, and InternalUpdateWidgets skips the button state.
			GameObject parent = UnityExtention.FindChild(this.gameObject, "Button_Buy", true);
			if (parent != null)
			{
				buyItemButton = parent.GetComponent<UIButtonCustom>();
				buyButtonLabel = buyItemButton.GetComponentInChildren<UILabel>();

				if(parent.gameObject.GetComponent<UIDragScrollView>() == null)
				{
					// Adding a drag-scroll component lets a drag that starts on the button still
					// scroll the parent list.
					parent.gameObject.AddComponent<UIDragScrollView>();
				}
			}

			// The prefab must contain Icon_New, Icon_Beginner, Label_Sale_Title, Restore and
			// Label_Restore, because these lookups are used without null checks.
			newIcon = UnityExtention.FindChild(this.gameObject, "Icon_New", true);
			UISprite uiSprite = newIcon.GetComponent<UISprite>();
			if(uiSprite != null)
			{
				// The callback fires as the icon is drawn, which is how the row tells that it is
				// actually on screen.
				uiSprite.onRender += OnRenderNewIcon;
			}

			rookieIcon = UnityExtention.FindChildPath(this.gameObject, "Icon_Beginner");
			rookieLabel = UnityExtention.FindChildPath(this.gameObject, "Label_Sale_Title").GetComponent<UILabel>();

			restoreObject = UnityExtention.FindChildPath(this.gameObject, "Restore");
			restoreLabel = UnityExtention.FindChildPath(restoreObject, "Label_Restore").GetComponent<UILabel>();
		}

		/// <summary>
		/// 毎フレーム実行される各マテリアルの描画時コールバック
		/// </summary>
		void OnRenderNewIcon(Material mat)
		{
			// The row stays null until UpdateWidgets binds data, so renders before then do
			// nothing.
			if (shopItemList != null)
			{
				// cuePosted is reset on every UpdateWidgets(list) call. A rebound row that is
				// still unread can therefore post the cue once more.
				if (!cuePosted)
				{
					// 未読のとき
					if (shopItemList.readFlag == 0)
					{
						// 既読にするためのキューを投げる
						PostCue(new ShopCue(Cue.Category.UI, ShopCue.Id.MarkItemAsRead).With(this.shopItemList));
					}

					// 1回キューを投げたら投げないでおく
					cuePosted = true;
				}
			}
		}

		/// <summary>
		/// 購入ボタンがタップされたタイミングで呼ばれる
		/// </summary>
		public void OnClick()
		{
			// A disabled button, meaning sold out, ignores the tap.
			if (buyItemButton != null && !buyItemButton.isEnabled)
			{
				return;
			}

			SeHandler.Instance.Play((int)SoundDefine.SE_ID.NAVIGATE_SELECT);
			// The purchase runs as a coroutine because it may have to wait for the caution dialog
			// to close.
			StartCoroutine(CoBuyItem());
		}

		/// <summary>
		/// ウィジェットの更新
		/// </summary>
		public void UpdateWidgets(Param.ShopItemList shopItemList)
		{
			cuePosted = false;
			this.shopItemList = shopItemList;
			// This local copy is what later purchases decrement. The bound object's numRemain is
			// left unchanged.
			itemRemainNum = this.shopItemList.numRemain;

			// アイテムが一種類の場合は所持チケット数を表示する
			if (this.shopItemList.itemList.Count == 1)
			{
				// Only a single-item bundle shows a held count. For any other bundle the count is
				// 0 and the amount display is hidden.
				itemHoldNum = this.shopItemList.itemList[0].own_count;
			}
			else
			{
				itemHoldNum = 0;
			}

			InternalUpdateWidgets(this.shopItemList, itemRemainNum, itemHoldNum);
		}

		/// <summary>
		/// このインスタンスが持つ shopItemId が引数と同じかどうかチェック
		/// </summary>
		public bool CheckShopItemId(int itemId)
		{
			// ShopItemPanel uses this to find the row that matches a purchase.
			return this.shopItemList.shopItemid == itemId;
		}

		/// <summary>
		/// 売り切れの状態かどうか
		/// </summary>
		public bool IsSoldOut
		{
			// This reads numRemain on the bound object, not the locally decremented itemRemainNum.
			get { return this.shopItemList.numRemain == 0; }
		}

		/// <summary>
		/// ウィジェットの更新
		/// </summary>
		public void UpdateWidgets(Param.ShopItemList shopItemList, int buyItemNum)
		{
			// ShopItemPanel passes each purchase to every row, and rows for other shop items
			// return here unchanged.
			if (this.shopItemList.shopItemid != shopItemList.shopItemid)
			{
				return;
			}
			// 無限の時はRemainは変化しない
			if (this.shopItemList.type == (int)ShopItemInfo.Type.NORMAL_ENDLESS)
			{
				// 残り数表示を残りが無限に見せかける
			}
			else
			{
				// ここでインスタンスの残り数を再計算（各デバイスによる誤差を防ぐ目的）
				itemRemainNum -= buyItemNum;
			}

			// アイテムの中身を更新
			for (int i = 0; i < this.shopItemList.itemList.Count; i++)
			{
				// ここでインスタンスのアイテムの中身を再計算（各デバイスによる誤差を防ぐ目的）
				this.shopItemList.itemList[i].own_count += this.shopItemList.itemList[i].item_count * buyItemNum;
				// The owned count grows by the bundle size times the purchase count and is then
				// capped. For example, 8 owned + 3 × 2 = 14, capped at a max_count of 10, gives
				// 10.
				this.shopItemList.itemList[i].own_count = Mathf.Min(this.shopItemList.itemList[i].own_count, this.shopItemList.itemList[i].max_count);
			}

			// アイテムが一種類の場合は所持チケット数を表示する
			if (this.shopItemList.itemList.Count == 1)
			{
				// For example, a held count of 8 with an item_count of 3 and 2 bought becomes 8 +
				// 6 = 14.
				itemHoldNum += this.shopItemList.itemList[0].item_count * buyItemNum;
			}
			else
			{
				// For multi-item bundles the purchase count is added, but the amount label stays
				// hidden for these bundles.
				itemHoldNum += buyItemNum;
			}

			// 更新
			this.InternalUpdateWidgets(this.shopItemList, itemRemainNum, itemHoldNum);
		}

		/// <summary>
		/// ウィジェットの更新
		/// </summary>
		private void InternalUpdateWidgets(Param.ShopItemList shopItem, int itemNum, int holdNum)
		{
			int priceNum = shopItem.price;
			
			ItemInfo.itemNameLabel.text = shopItem.itemName;
			ItemInfo.explainLabel.text = shopItem.itemDetail;

			string restDateString = string.Empty;
			DateTime restDateTime;
			// An empty or unparseable expiry date leaves restDateString empty, and the term label
			// is blanked below.
			if (DateTime.TryParse(shopItem.expiredDate, out restDateTime))
			{
				restDateString = TimeUtility.DateToStr(TimeUtility.DateToStrFormat.yyyyMMddHHmm, restDateTime);
			}
			if (!string.IsNullOrEmpty(restDateString))
			{
				ItemInfo.termLabel.text = GetText(TextId.SHOP_REST_DATE, new Dictionary<TextWildCard, string>()
				{
					{ TextWildCard.SHOP_ITEM_TICKET_REST_DATE,    restDateString },
				});
			}
			else
			{
				ItemInfo.termLabel.text = string.Empty;
			}

			// アイテムが一種類の場合は所持チケット数を表示する
			if (shopItem.itemList.Count == 1)
			{
				// The held count appears only for single-item bundles, matching the rule in
				// UpdateWidgets.
				ItemInfo.amountLabel.text = GetText(TextId.SHOP_HOLD_NUM, new Dictionary<TextWildCard, string>()
				{
					{ TextWildCard.SHOP_ITEM_BALL_HOLD_NUM,    holdNum.ToString() },
				});
				ItemInfo.amountObj.SetActive(true);
			}
			else
			{
				ItemInfo.amountObj.SetActive(false);
			}
			
			if (buyItemButton != null)
			{
				// The button is enabled exactly when the remaining count is above zero, and its
				// label switches between purchase and sold out to match.
				buyItemButton.isEnabled = itemNum > 0;
				if (buyItemButton.isEnabled)
				{
					buyButtonLabel.text = GetText(TextId.SHOP_BALL_PURCHASE);
				}
				else
				{
					buyButtonLabel.text = GetText(TextId.SHOP_REMAINING_SOLD_OUT);
				}
			}

			ShopSceneWorker.SetItemIcon(ItemInfo.itemIconSprite, shopItem);

			// The remaining-count label is filled for every type, but SetCampaignImage hides it
			// for any type other than TERM, SALE and REPLACE.
			ItemInfo.remainingLabel.text = GetText(TextId.SHOP_REMAINING_ITEM, new Dictionary<TextWildCard, string>()
			{
				{ TextWildCard.SHOP_ITEM_COUNT,    itemNum.ToString() },
			});

			// priceCountLabel always shows the literal 1, while priceLabel shows the item price in
			// the same text format.
			ItemInfo.priceCountLabel.text = GetText(TextId.SHOP_USE_BALL_NUM, new Dictionary<TextWildCard, string>()
			{
				{ TextWildCard.SHOP_ITEM_USE_BALL_NUM,    1.ToString() },
			});
			ItemInfo.priceLabel.text = GetText(TextId.SHOP_USE_BALL_NUM, new Dictionary<TextWildCard, string>()
			{
				{ TextWildCard.SHOP_ITEM_USE_BALL_NUM,    priceNum.ToString() },
			});

			// This runs before the rookie block, so the rookie path can override the sprite states
			// it sets.
			SetCampaignImage((ShopItemInfo.Type)shopItem.type);

			// ルーキー以外の時はまず非表示にしておいて、他の処理で表示する
			if (shopItem.rookie_condition >= 2 && shopItem.rookie_condition <= 4)
			{
				// The rookie icon shows only when readFlag is 1, while the new icon at the end
				// shows only when readFlag is 0, so the two are never shown together.
				NGUITools.SetActive(rookieIcon, shopItem.readFlag == 1);

				NGUITools.SetActive(rookieLabel.gameObject, true);
				ItemInfo.limitSprite.enabled = false;
				// In rookie mode both campaign sprites are hidden, overriding SetCampaignImage.
				ItemInfo.saleSprite.enabled = false;
				if (rookieLabel != null)
				{
					switch ((ShopItemInfo.RookieCondition)shopItem.rookie_condition)
					{
						case ShopItemInfo.RookieCondition.LEVEL:
							// A nonzero restriction_over selects the "over" text. Otherwise the
							// "under" text is used with restriction_under. The other two cases
							// follow the same rule.
							if (shopItem.restriction_over != 0)
							{
								rookieLabel.text = GetText(TextId.SHOP_LEVEL_RESTRICTION_OVER, new Dictionary<TextWildCard, string>()
								{
									{ TextWildCard.SHOP_ITEM_CAMPAIGN_OVER,    shopItem.restriction_over.ToString() },
								});
							}
							else
							{
								rookieLabel.text = GetText(TextId.SHOP_LEVEL_RESTRICTION_UNDER, new Dictionary<TextWildCard, string>()
								{
									{ TextWildCard.SHOP_ITEM_CAMPAIGN_UNDER,    shopItem.restriction_under.ToString() },
								});
							}
							break;
						case ShopItemInfo.RookieCondition.LEAGUE:
							if (shopItem.restriction_over != 0)
							{
								// League restrictions are shown as rank text from
								// ConvertLeagueRankToString, not as raw numbers.
								rookieLabel.text = GetText(TextId.SHOP_CLASS_RESTRICTION_OVER, new Dictionary<TextWildCard, string>()
								{
									{ TextWildCard.SHOP_ITEM_CAMPAIGN_OVER,    ConvertLeagueRankToString(shopItem.restriction_over) },
								});
							}
							else
							{
								rookieLabel.text = GetText(TextId.SHOP_CLASS_RESTRICTION_UNDER, new Dictionary<TextWildCard, string>()
								{
									{ TextWildCard.SHOP_ITEM_CAMPAIGN_UNDER,    ConvertLeagueRankToString(shopItem.restriction_under) },
								});
							}
							break;
						case ShopItemInfo.RookieCondition.DAYS:
							if (shopItem.restriction_over != 0)
							{
								rookieLabel.text = GetText(TextId.SHOP_DAYS_RESTRICTION_OVER, new Dictionary<TextWildCard, string>()
								{
									{ TextWildCard.SHOP_ITEM_CAMPAIGN_OVER,    shopItem.restriction_over.ToString() },
								});
							}
							else
							{
								rookieLabel.text = GetText(TextId.SHOP_DAYS_RESTRICTION_UNDER, new Dictionary<TextWildCard, string>()
								{
									{ TextWildCard.SHOP_ITEM_CAMPAIGN_UNDER,    shopItem.restriction_under.ToString() },
								});
							}
							break;
					}
					rookieLabel.NoLocalize();
				}
			}
			else
			{
				NGUITools.SetActive(rookieIcon, false);
				NGUITools.SetActive(rookieLabel.gameObject, false);
			}

			// 補填アイテムのとき
			if (shopItem.type == (int)ShopItemInfo.Type.REPLACE)
			{
				NGUITools.SetActive(restoreObject, true);
				NGUITools.SetActive(restoreLabel.gameObject, true);

				if (restoreLabel != null)
				{
					// The wording depends on the repeat type. Each case fills the time
					// placeholder, and the weekly and week-of-month cases also fill a day-of-week
					// name.
					switch ((CommonDefine.RepeatType)shopItem.replaseRepeatType)
					{
						case CommonDefine.RepeatType.DAY_CYCLE:
							restoreLabel.text = GetText(TextId.SHOP_RESTORE_EVERY_DAY, new Dictionary<TextWildCard, string>()
							{ 
								// [hh:mm 形式で表示]
								{ TextWildCard.SHOP_ITEM_RESTORE_TIME, shopItem.replaseRepeatTime },
							});
							break;
						case CommonDefine.RepeatType.WEEK_CYCLE:
							restoreLabel.text = GetText(TextId.SHOP_RESTORE_EVERY_WEEK, new Dictionary<TextWildCard, string>()
							{ 
								// [曜日 __ 形式で表示]
								{ TextWildCard.SHOP_ITEM_RESTORE_DAY, MonoBehaviourSingleton<TextManager>.Instance.GetDayOfWeekString(shopItem.replaseRepeatDayOfWeek) },
								// [hh:mm 形式で表示]
								{ TextWildCard.SHOP_ITEM_RESTORE_TIME, shopItem.replaseRepeatTime },
							});
							break;
						case CommonDefine.RepeatType.MONTH_CYCLE:
							restoreLabel.text = GetText(TextId.SHOP_RESTORE_EVERY_MONTH, new Dictionary<TextWildCard, string>()
							{ 
								// [__日 形式で表示]
								{ TextWildCard.SHOP_ITEM_RESTORE_DATE, shopItem.replaseRepeatDay.ToString() },
								// [hh:mm 形式で表示]
								{ TextWildCard.SHOP_ITEM_RESTORE_TIME, shopItem.replaseRepeatTime },
							});
							break;
						case CommonDefine.RepeatType.WEEK_MONTH_CYCLE:
							restoreLabel.text = GetText(TextId.SHOP_RESTORE_EVERY_WEEK_MONTH, new Dictionary<TextWildCard, string>()
							{ 
								// [第__週]
								{ TextWildCard.SHOP_ITEM_RESTORE_NUM_OF_WEEK, shopItem.replaseRepeatWeek.ToString() },
								// [曜日 __ 形式で表示]
								{ TextWildCard.SHOP_ITEM_RESTORE_DAY, MonoBehaviourSingleton<TextManager>.Instance.GetDayOfWeekString(shopItem.replaseRepeatDayOfWeek) },
								// [hh:mm 形式で表示]
								{ TextWildCard.SHOP_ITEM_RESTORE_TIME, shopItem.replaseRepeatTime },
							});
							break;
						default:
							// An unrecognised repeat type hides the restore display even for a
							// replacement item.
							NGUITools.SetActive(restoreObject, false);
							NGUITools.SetActive(restoreLabel.gameObject, false);
							break;
					}
					restoreLabel.NoLocalize();
				}
			}
			else
			{
				NGUITools.SetActive(restoreObject, false);
				NGUITools.SetActive(restoreLabel.gameObject, false);
			}

			newIcon.SetActive(shopItem.readFlag == 0);
		}

		/// <summary>
		///	タイプによって画像の設定を行う
		/// </summary>
		private void SetCampaignImage(ShopItemInfo.Type type)
		{
			// TERM, SALE and REPLACE set identical states. Every other type hides the sale sprite
			// and the term and remaining labels. limitSprite is disabled in every branch.
			switch (type)
			{
				case ShopItemInfo.Type.TERM:
					ItemInfo.limitSprite.enabled	= false;
					ItemInfo.saleSprite.enabled		= true;
					ItemInfo.termLabel.enabled		= true;
					ItemInfo.remainingLabel.enabled = true;
					break;
				case ShopItemInfo.Type.SALE:
					ItemInfo.limitSprite.enabled	= false;
					ItemInfo.saleSprite.enabled		= true;
					ItemInfo.termLabel.enabled		= true;
					ItemInfo.remainingLabel.enabled = true;
					break;
				case ShopItemInfo.Type.REPLACE:
					ItemInfo.limitSprite.enabled	= false;
					ItemInfo.saleSprite.enabled		= true;
					ItemInfo.termLabel.enabled		= true;
					ItemInfo.remainingLabel.enabled = true;
					break;
				default:
					ItemInfo.limitSprite.enabled	= false;
					ItemInfo.saleSprite.enabled		= false;
					ItemInfo.termLabel.enabled		= false;
					ItemInfo.remainingLabel.enabled = false;
					break;
			}
		}

		/// <summary>
		/// アイテム購入を試みるコルーチン
		/// </summary>
		private IEnumerator CoBuyItem()
		{
			// Expiry is checked before currency, so an expired item shows the expiry caution even
			// when funds are also short.
			if (EndOfTerm())
			{
				Panels.Caution.Open(1);
			}
			else if (LackOfTsukutama())
			{
				Panels.Caution.Open(3);
			}
			else
			{
				// 注意事項
				if (shopItemList.cautionFlag == (int)CommonDefine.FlagType.On)
				{
					string title = GetText(TextId.SHOP_ITEM_TICKET_CAUTION_TITLE);
					string message = GetText(TextId.SHOP_ITEM_TICKET_CAUTION_TEXT);
					string button_str = GetText(TextId.COMM_CLOSE);
					// The dialog callback clears isBusy, and the loop below yields one frame at a
					// time until then. This way Confirm opens only after the caution is dismissed.
					bool isBusy = true;

					// ダイアログを表示する
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowErrorDialog_OneButton( title, message, button_str,
						(SystemDialogManager.Button button) => {  isBusy = false;} );

					while (isBusy)
					{
						yield return null;
					}
				}

				if (Panels.Confirm != null)
				{
					Panels.Confirm.Open(shopItemList);
				}
			}
		}

		/// <summary>
		/// 足りない場合はtrue
		/// </summary>
		private bool LackOfTsukutama()
		{
			// Only a price strictly above the balance counts as short. For example, a price of 100
			// with a balance of 100 returns false.
			if (shopItemList.price > ShopSceneWorker.AmountOfTsukutama)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// 期限切れの場合はtrue
		/// </summary>
		private bool EndOfTerm()
		{
			// The endless type never expires, so its date is never parsed.
			if (shopItemList.type == (int)ShopItemInfo.Type.NORMAL_ENDLESS)
			{
				return false;
			}

			try
			{
				// A null or unparseable date throws here and falls through to return true. For
				// non-endless types this blocks the purchase as expired, and it matches the blank
				// term label that TryParse produces.
				DateTime expiredTime = DateTime.Parse(shopItemList.expiredDate);
				DateTime nowTime = RealServerTime.GetCurrentRealTime();
				// The comparison uses RealServerTime.GetCurrentRealTime, not the device clock.
				return expiredTime < nowTime;
			}
			catch (System.Exception)
			{
			}

			return true;
		}

		/// <summary>
		/// リーグのアイテムをランク表示に変更
		/// </summary>
		private string ConvertLeagueRankToString(int leagueRank)
		{
			string convertResult = "";

			// Ranks outside the listed leagues fall back to the COMM_RANK2 text.
			switch ((CommonDefine.League)leagueRank)
			{
				case CommonDefine.League.BRONZE_2:
					convertResult = GetText(TextId.COMM_RANK2);
					break;
				case CommonDefine.League.SILVER_3:
					convertResult = GetText(TextId.COMM_RANK3);
					break;
				case CommonDefine.League.GOLD_4:
					convertResult = GetText(TextId.COMM_RANK4);
					break;
				case CommonDefine.League.PLATINUM_5:
					convertResult = GetText(TextId.COMM_RANK5);
					break;
				case CommonDefine.League.DIAMOND_6:
					convertResult = GetText(TextId.COMM_RANK6);
					break;
				case CommonDefine.League.RAINBOW_7:
					convertResult = GetText(TextId.COMM_RANK7);
					break;
				default:
					convertResult = GetText(TextId.COMM_RANK2);
					break;
			}

			// The same suffix text is appended to every rank string.
			convertResult += GetText(TextId.INFO_TOURNAMENT_WEB_TABLE_TITLE_CONDITION);

			return convertResult;
		}
	}
}
