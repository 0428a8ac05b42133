/*
 * Drives one row of the medal prize exchange list. InitializeUI is meant to run once: it looks up
 * the row's child widgets by path, hooks the row's UIButton to OnClickPanel and, when a prefab is
 * given, instantiates it under the "Item" child as a mini card, then hands off to UpdateWidgets.
 * UpdateWidgets stores the MedalPrize in prizeInfo and sets the widgets from it: the cost icon and
 * text by requiredMedalType, the icon or the mini card by prizeType, then term, possession, name,
 * stock and the sold-out mask. OnClickPanel later reads the same prizeInfo to decide whether to
 * pass the prize to onClick.
 */
using UnityEngine;
using System;
using Zentenix.ProtocolService.Param;
using Zentenix.Define;
using System.Collections.Generic;
using PresentType = Zentenix.Define.CommonDefine.PresentType;
using MedalPrize = Zentenix.ProtocolService.Param.MedalPrize;

namespace Zentenix
{

	/// <summary>
	/// ペナントメダル 景品履歴
	/// </summary>
	public class PennantMedalItemWindow : MonoBehaviour
	{

		/// <summary>
		/// Receives the stored prize when the row is clicked; it is called only while the prize's
		/// exchangeableNum is not zero.
		/// </summary>
		public Action<MedalPrize> onClick;

		// ボタン
		private UIButton button;

		/// <summary>
		/// おすすめマーク
		/// </summary>
		private GameObject recommendIcon;

		/// <summary>
		/// アイテムアこん
		/// </summary>
		private UISprite itemIcon;

		/// <summary>
		/// ラベル
		/// </summary>
		private UILabel termLabel;

		/// <summary>
		/// 所持数ラベル
		/// </summary>
		private UILabel haveItemNumber;

		/// <summary>
		/// アイテム名ラベル
		/// </summary>
		private UILabel itemName;

		/// <summary>
		/// 在庫数ラベル
		/// </summary>
		private UILabel stockNumber;

		/// <summary>
		/// 勲章数ラベル
		/// </summary>
		private UILabel medalNumber;

		/// <summary>
		/// 在庫0枚のときにかかるマスク
		/// </summary>
		private GameObject soldOut;

		/// <summary>
		/// 次の入荷予定日程
		/// </summary>
		private UILabel arriveLabel;

		// データ保持
		private MedalPrize prizeInfo;

		/// <summary>
		/// ミニカード
		/// </summary>
		private GameObject miniCardObject;

		/// <summary>
		/// 文字背景
		/// </summary>
		private GameObject textBgObject;

		/// <summary>
		/// 勲章画像
		/// </summary>
		private GameObject medalImage;

		/// <summary>
		/// SP魂画像
		/// </summary>
		private GameObject spSoulImage;

		/// <summary>
		/// Most lookups are guarded, so a row without a given child leaves that field null and
		/// UpdateWidgets skips that widget. Icon_Medal and Icon_SPSoul are expected to exist,
		/// because UpdateWidgets toggles them without a check.
		/// </summary>
		public void InitializeUI(GameObject prefab, MedalPrize prize, bool isRecommend)
		{
			//ボタン押下
			this.button = this.gameObject.GetComponent<UIButton>();
			if(this.button != null)
			{
				EventDelegate.Add(this.button.onClick, this.OnClickPanel);
			}

			//おすすめアイコン取得
			this.recommendIcon = this.gameObject.FindChildPath("Recommend");

			//商品アイコン取得
			var work = this.gameObject.FindChildPath("Item");
			if(work != null)
			{
				this.itemIcon = work.GetComponent<UISprite>();
				if (prefab != null)
				{
					// The mini card is parented under the item icon's object and reset to local
					// origin with unit scale so it takes the icon's slot; UpdateWidgets then shows
					// either it or the sprite.
					miniCardObject = NGUITools.AddChild(work, prefab);
					miniCardObject.transform.localPosition = Vector3.zero;
					miniCardObject.transform.localScale = Vector3.one;

				}
			}
			this.medalImage = this.gameObject.FindChildPath("Icon_Medal");
			this.spSoulImage = this.gameObject.FindChildPath("Icon_SPSoul");

			//有効期限
			work = this.gameObject.FindChildPath("Label_Term");
			if(work != null)
			{
				this.termLabel = work.GetComponent<UILabel>();
			}

			//アイテム所持数
			work = this.gameObject.FindChildPath("Label_Own_Count");
			if(work != null)
			{
				this.haveItemNumber = work.GetComponent<UILabel>();
			}

			//商品名
			work = this.gameObject.FindChildPath("Label_Item_Name");
			if(work != null)
			{
				this.itemName = work.GetComponent<UILabel>();
			}

			// セット数
			work = this.gameObject.FindChildPath("Label_Set_Caption");
			if(work != null)
			{
				this.stockNumber = work.GetComponent<UILabel>();
			}

			// 必要枚数
			work = this.gameObject.FindChildPath("Label_Medal");
			if(work != null)
			{
				this.medalNumber = work.GetComponent<UILabel>();
			}

			//売り切れ
			work = this.gameObject.FindChildPath("Sold_Out");
			if(work != null)
			{
				this.soldOut = work;
			}

			//売り切れ：再入荷日程
			work = this.gameObject.FindChildPath("Sold_Out/Label_Arrive");
			if(work != null)
			{
				this.arriveLabel = work.GetComponent<UILabel>();
			}

			// 所持数がいつもと違う使い方なので背景用に表示するオブジェクトを取得
			this.textBgObject = this.gameObject.FindChildPath("Text_BG_2");

			// データ更新
			this.UpdateWidgets(prize, isRecommend);
		}

		/// <summary>
		/// 更新
		/// </summary>
		public void UpdateWidgets(MedalPrize prize, bool isRecommend)
		{
			this.prizeInfo = prize;

			// requiredMedalType 0 selects the medal image and 2 the SP soul image; any other value
			// hides both here and leaves the cost label untouched further down.
			medalImage.SetActive(prizeInfo.requiredMedalType == 0);
			spSoulImage.SetActive(prizeInfo.requiredMedalType == 2);

			// The mask is cleared first so a reused row does not keep an earlier sold-out state;
			// it is turned back on near the end only when exchangeableNum is exactly 0.
			if(this.soldOut != null)
			{
				this.soldOut.SetActive(false);
			}

			if(this.recommendIcon != null)
			{
				this.recommendIcon.SetActive(isRecommend);
			}
			if(this.itemIcon != null)
			{
				// Point and currency types show the sprite set by SetItemIconSprite and hide the
				// mini card; the two card types fill and show the mini card and disable the
				// sprite. Any other prizeType leaves both as they were.
				PresentType type = (PresentType)prize.prizeType;
				switch (type)
				{
					case PresentType.ITEM:
					case PresentType.BONUS_POINT:
					case PresentType.GUILD_GOLD:
					case PresentType.CHARM_POINT:
					case PresentType.GUILD_COIN:
						//アイテム
						PennantMedalSceneManager.SetItemIconSprite(this.itemIcon, prize);
						this.itemIcon.enabled = true;
						//カードは非表示
						this.miniCardObject.SetActive(false);
						break;
					case PresentType.CARD:
					case PresentType.CHARM_CARD:
						//カード
						PennantMedalSceneManager.SetMiniCard(this.miniCardObject, prize);
						this.itemIcon.enabled = false;
						this.miniCardObject.SetActive(true);
						break;
				}
			}

			//期限
			if(this.termLabel != null)
			{
				// With no end date the label is blanked and hidden; otherwise the end date string
				// fills the DATE wildcard of the exchange-period text.
				if(string.IsNullOrEmpty(prize.endAt))
				{
					this.termLabel.text = string.Empty;
					this.termLabel.gameObject.SetActive(false);
				}
				else
				{
					this.termLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.MAIN_EXCHANGES_EXCHANGE_PERIOD, new Dictionary<TextWildCard, string>() { { TextWildCard.DATE, prize.endAt } });
					this.termLabel.gameObject.SetActive(true);
				}
			}


			//ここから
			if (prize.prizeType == (int)PresentType.ITEM)
			{
				if (this.textBgObject != null)
				{
					this.textBgObject.SetActive(false);
				}
				if (this.haveItemNumber != null)
				{
					this.haveItemNumber.gameObject.SetActive(false);
				}
			}
			else
			{
				if (this.textBgObject != null)
				{
					this.textBgObject.SetActive(true);
				}
				if (this.haveItemNumber != null)
				{
					this.haveItemNumber.gameObject.SetActive(true);
					this.haveItemNumber.text = this.GetHaveItemStatus(prize);
				}
			}
			//ここまで


			//アイテム名
			if(this.itemName != null)
			{
				Dictionary<TextWildCard, string> wildList = new Dictionary<TextWildCard, string>() { { TextWildCard.AMOUNT, prize.prizeNum.ToString() } };
				this.itemName.text = MonoBehaviourSingleton<TextManager>.Instance.ToPreformattedText(prize.name, wildList);
			}

			//在庫数
			if(this.stockNumber != null)
			{
				// A stock of zero or less gives empty text rather than a remaining-set message; a
				// positive count such as 3 fills the NUMBER wildcard with "3".
				if (0 >= prize.exchangeableNum)
				{
					this.stockNumber.text = string.Empty;
				}
				else
				{
					this.stockNumber.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PENNANT_MEDAL_REMAIN_SET, new Dictionary<TextWildCard, string>() {
						{ TextWildCard.NUMBER, prize.exchangeableNum.ToString() },
					});
				}
			}

			//勲章数／SPかけら数
			if (prizeInfo.requiredMedalType == 0)
			{
				if (this.medalNumber != null)
				{
					this.medalNumber.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PENNANT_MEDAL_NEED_MEDAL, new Dictionary<TextWildCard, string>() {
						{ TextWildCard.VALUE, prize.requiredMedalNum.ToString() },
					});
				}
			}
			else if (prizeInfo.requiredMedalType == 2)
			{
				if (this.medalNumber != null)
				{
					this.medalNumber.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.MAIN_EXCHANGES_NEED_SP_SOUL, new Dictionary<TextWildCard, string>() {
						{	TextWildCard.VALUE, prize.requiredMedalNum.ToString()	},
					});
				}
			}
			else
			{
				//知らない
			}

			// Only an exact zero counts as sold out: the mask appears and the next-arrival label
			// shows stockResetAt, or is hidden when that string is empty. A negative count gets
			// neither the mask nor a stock message.
			if(prize.exchangeableNum == 0)
			{
				if(this.soldOut != null)
				{
					this.soldOut.SetActive(true);
				}

				//再入荷
				if (string.IsNullOrEmpty(prize.stockResetAt))
				{
					this.arriveLabel.gameObject.SetActive(false);
				}
				else
				{
					this.arriveLabel.gameObject.SetActive(true);
					this.arriveLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PENNANT_MEDAL_EXCHANGE_ITEM_NEXT_ARRIVAL, new Dictionary<TextWildCard, string>() {{ TextWildCard.DESCRIPTION, prize.stockResetAt }});
				}
			}
		}

		/// <summary>
		/// 交換アイテム所持数に関する文章を返す
		/// </summary>
		/// <param name="prize"></param>
		/// <returns></returns>
		private string GetHaveItemStatus(MedalPrize prize)
		{
			// Point and currency types report the held amount through the COUNT wildcard. CARD and
			// CHARM_CARD only say whether any is held, meaning possessionNum above 0. Every other
			// type yields an empty string.
			PresentType type = (PresentType)prize.prizeType;
			switch (type)
			{
				case PresentType.BONUS_POINT:
				case PresentType.GUILD_GOLD:
				case PresentType.CHARM_POINT:
				case PresentType.GUILD_COIN:
					return MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PENNANT_MEDAL_POSSESION_COUNT, new Dictionary<TextWildCard, string>() { { TextWildCard.COUNT, prize.possessionNum.ToString() } });
				case PresentType.CARD:
					if(0 >= prize.possessionNum)
					{
						return MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PENNANT_MEDAL_NO_POSSESION);
					}
					else
					{
						return MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PENNANT_MEDAL_POSSESION);
					}
				case PresentType.CHARM_CARD:
					if (0 >= prize.possessionNum)
					{
						return MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PENNANT_MEDAL_NO_POSSESION);
					}
					else
					{
						return MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.PENNANT_MEDAL_POSSESION);
					}
				default:
					return string.Empty;
			}
		}

		/// <summary>
		/// パネルを押下したとき
		/// </summary>
		private void OnClickPanel()
		{
			// This uses the same rule as the sold-out mask: only an exchangeableNum of exactly 0
			// blocks the callback.
			if(this.onClick != null && this.prizeInfo.exchangeableNum != 0)
			{
				this.onClick(this.prizeInfo);
			}
		}
	}
}
