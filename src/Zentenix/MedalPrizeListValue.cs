/*
 * Fills one row of the medal prize list from a MedalPrize and turns a click on the row into an
 * ExchangeConfirm cue. ItemSetting sets exchangeable before the normal or special setup reads it.
 * Those setups in turn set itemType and medalNum, which the mini card choice and the click cue use
 * afterwards. A row that cannot be exchanged shows a sold-out object and gets no click handler.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;
using static Zentenix.Define.CommonDefine;
using Zentenix.Define.Player;
using Rarity = Zentenix.Define.CommonDefine.Rarity;
namespace Zentenix
{
	public class MedalPrizeListValue : MonoBehaviourExtends
	{
		private const int ItemMaxNum = 999;

		[Serializable]
		public class PrizeItems
		{
			public UISprite itemIcon;
			public UILabel name;
			public UILabel possessionsNum;
			public GameObject possessionBG;
			public UILabel exchangeableNum;
			public UILabel medalNum;
			public GameObject normalSoldOutObj;
			public GameObject specialSoldOutObj;
			public UILabel soldOutAtrrive;
			public GameObject specialItemObj;
			public UILabel exchangeableDate;
			public UIButton confirmButton;
		}

		public PrizeItems prize;
		public UIPlayTween tween;

		public bool exchangeable;
		public bool specialItem;
		public int prizeId;
		public MedalPrize m_PrizeInfo;
		#region InitItem
		public void  ItemSetting(bool special,MedalPrize prizeInfo,GameObject minicard)
		{
			m_PrizeInfo = prizeInfo;
			prizeId              = prizeInfo.prizeId;
			prize.exchangeableNum.text  = prizeInfo.exchangeableNum.ToString();
			// The wildcard is set before GetText so the possession text can include the count.
			SetWildCard(TextWildCard.COMMON_VALUE_0, prizeInfo.possessionNum.ToString());
			prize.possessionsNum.text      = GetText(TextId.EXCITE_MEDAL_PRIZE_POSSESSION_WC);               
			possessionNum                  = prizeInfo.possessionNum;

			exchangeable = false;

			// Only a positive exchangeableNum makes the row exchangeable. Zero or a negative value
			// leaves it sold out.
			if(prizeInfo.exchangeableNum > 0)
			{
				exchangeable = true;
			}

			if(special)
			{
				specialItem = special;
				SpecialItemSet(prizeInfo);
				// RARITY prizes hide the possession label and its background in both branches.
				if(prizeInfo.prizeType == (int)PresentType.RARITY)
				{
					NGUITools.SetActive(prize.possessionsNum.gameObject, false);
					NGUITools.SetActive(prize.possessionBG, false);
				}
			}
			else
			{
				NormalItemSet(prizeInfo);
				if(prizeInfo.prizeType == (int)PresentType.RARITY)
				{
					NGUITools.SetActive(prize.possessionsNum.gameObject, false);
					NGUITools.SetActive(prize.possessionBG, false);
				}
			}
			this.minicard = minicard;

			// itemType is only known after NormalItemSet or SpecialItemSet has run, so these
			// checks must follow them. For DURABLE_PLAYER, the possession text is replaced by a
			// rarity text built from possessionNum.
			if(itemType == PresentType.DURABLE_PLAYER)
			{
				PlayerRarityTypeSet(possessionNum);
			}

			if(itemType == PresentType.DURABLE_PLAYER)
			{
				// Player and trainer prizes show a mini card at the icon's position and hide the
				// icon; the two calls differ only in their last argument. Other types get a sprite
				// looked up by type and master id.
				GameObject minicardObj = NGUITools.AddChild(gameObject, this.minicard);
				minicardObj.transform.localPosition = prize.itemIcon.transform.localPosition;
				MiniCardDrawer drawer = minicardObj.GetComponent<MiniCardDrawer>();
				drawer.SetSimplePlayerInfo(prizeInfo.prizeMasterId, prizeInfo.parameters, false);
				prize.itemIcon.gameObject.SetActive(false);
			}
			else if(itemType == PresentType.DURABLE_TRAINER)
			{
				GameObject minicardObj = NGUITools.AddChild(gameObject, this.minicard);
				minicardObj.transform.localPosition = prize.itemIcon.transform.localPosition;
				MiniCardDrawer drawer = minicardObj.GetComponent<MiniCardDrawer>();
				drawer.SetSimplePlayerInfo(prizeInfo.prizeMasterId, prizeInfo.parameters,true);
				prize.itemIcon.gameObject.SetActive(false);
			}
			else
			{
				string iconAsset = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSpecialItemSpriteName(ScenePattern.ExciteMatch, (PresentType)prizeInfo.prizeType, prizeInfo.prizeMasterId);
				ItemImageUtility.SetSprite(prize.itemIcon, iconAsset);

				prize.itemIcon.gameObject.SetActive(true);
			}

		}
			

		void NormalItemSet(MedalPrize spec)
		{
			// A sold-out row clears the arrival text. When stockResetAt is non-empty, the text is
			// filled with the day and month of the parsed reset time. If parsing throws, including
			// on a null value, the text stays empty.
			if(!exchangeable)
			{
				prize.normalSoldOutObj.SetActive(true);
				prize.soldOutAtrrive.text = string.Empty;
				if(spec.stockResetAt != string.Empty)
				{
					try
					{
						DateTime nextArrivalDay = DateTime.Parse(spec.stockResetAt);
						prize.soldOutAtrrive.text  = GetText(TextId.EXCITE_NEXT_ARRIVAL_DAY,new Dictionary<TextWildCard, string>(){{TextWildCard.EXCITE_MEDAL_PRIZE_STOCK_RESET_DAY, nextArrivalDay.Day.ToString()},{TextWildCard.EXCITE_MEDAL_PRIZE_STOCK_RESET_MONTH, nextArrivalDay.Month.ToString()}} );
					}
					catch(Exception)
					{

					}
				}
			}
			else
			{
				EventDelegate.Add(prize.confirmButton.onClick, OnClickPrizeItem);
			}
			prize.medalNum.text     = spec.requiredMedalNum.ToString();
			prize.name.text         = MedalExchangeWorker.GetDisplayItemName(spec);

			itemType = (PresentType)spec.prizeType;
			medalNum = spec.requiredMedalNum;
		}


		 void SpecialItemSet(MedalPrize spec)
		{
			if(!exchangeable)
			{
				prize.specialSoldOutObj.SetActive(true);
			}
			else
			{
				EventDelegate.Add(prize.confirmButton.onClick, OnClickPrizeItem);
			}
			prize.specialItemObj.SetActive(true);
			prize.medalNum.text = spec.requiredMedalNum.ToString();
			prize.name.text     = MedalExchangeWorker.GetDisplayItemName(spec);

			// endAt must match "yyyy/MM/dd HH:mm", or ParseExact throws. Nothing here catches
			// that, so ItemSetting stops part way. The year is dropped from the shown text.
			DateTime prizeEndTime = DateTime.ParseExact(spec.endAt, "yyyy/MM/dd HH:mm", System.Globalization.CultureInfo.InvariantCulture);
			prize.exchangeableDate.text = prizeEndTime.ToString("MM/dd HH:mm");

			itemType = (PresentType)spec.prizeType;
			medalNum = spec.requiredMedalNum;
		}

		void PlayerRarityTypeSet(int num)
		{
			// Zero or a negative value shows the no-possession text. Larger values are capped at 6
			// before the cast, so 9 is shown as Rarity 6.
			if(num <= 0)
			{
				prize.possessionsNum.text      = GetText(TextId.EXCITE_MEDAL_PRIZE_POSSESSION_NO);
			}
			else
			{
				if(num > 6)
				{
					num = 6;
				}

				SetWildCard(TextWildCard.COMMON_VALUE_2, PlayerDefines.GetRarityString((Rarity)(num)));
				prize.possessionsNum.text      = GetText(TextId.EXCITE_MEDAL_POSSESSION_CARD_WC); 
			}
		}
		#endregion
		#region PrizeClick

		void OnClickPrizeItem()
		{
			if(SeHandler.Instance != null)
			{
			    SeHandler.Instance.Play((int)SeFileList.CONFIRM);
			}
	        // Each click asks to exchange exactly one unit. The cue carries the row's id, prize
	        // info, required medals and type.
	        PostCue(new MedalCue(Cue.Category.Data, MedalCue.Id.ExchangeConfirm).With(new MedalCue.ExchangeConfirmParam()
				{
					specialItem = specialItem,
					prizeId = prizeId	,
					prizeInfo = m_PrizeInfo,
					medalNum = medalNum,
					itemType = itemType,
					exchangeNum = 1
				}));
		}

		#endregion

		public int medalNum;
		public int Number;
		private GameObject minicard = null;
		private int possessionNum;
		/// <summary>
		/// Set by NormalItemSet or SpecialItemSet from prizeType. It is read by ItemSetting and
		/// sent in the click cue.
		/// </summary>
		private PresentType itemType;
	}
}
