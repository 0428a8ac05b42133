/*
 * Drives one scout pack widget: PackInfoSet picks one display state from the user's platinum flag,
 * the facility level and the pack's platinum counts, and decides whether the buy button's click
 * handler is attached. It then sets the pack image and calls CostChange to write the one and ten
 * pack prices. A click plays a sound and posts a buy cue carrying the last ScoutInfo given, so
 * PackInfoSet must run before the button is usable.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	public class ScoutPackValue : MonoBehaviourExtends
	{
		[Serializable]
		public class PackWidgetCollection
		{
			public GameObject LevelObj;//　募集所レベル不足
			public UILabel LevelLabel;
			public GameObject PlatinumObj; //プラチナ非会員、回数不足
			public GameObject PlatinumMemberObj;//プラチナ会員
			public UILabel PlatinumPackLabel;
			public GameObject PlatinumMask;
			public UILabel OnePackLabel;
			public UISprite OnePackImage;
			public UILabel TenPackLabel;
			public UISprite TenPackImage;
			public GameObject PackMask;
			public UISprite Image;
			public UIButton BuyButton;
			
		}

		public PackWidgetCollection Pack;

		public  Zentenix.ProtocolService.Param.ScoutInfo scoutInfo;
		
		public int packNo;

		private GameObject platinumExpObj;

		/// <summary>
		/// Hides both platinum overlays and the optional explanation child up front so only the
		/// branch chosen in PackInfoSet turns one on.
		/// </summary>
		void Awake()
		{
			Pack.PlatinumObj.SetActive(false);
			Pack.PlatinumMemberObj.SetActive(false);
			platinumExpObj = UnityExtention.FindChild(this.gameObject,"Platinum_Explanation",true);
			if(platinumExpObj != null)
			{
				platinumExpObj.SetActive(false);
			}
		}

		public void PackInfoSet( ProtocolService.Param.ScoutInfo info, int level, int no = -1)
		{
			// The default of -1 keeps the current packNo.
			if( no >= 0 )
			{
				this.packNo = no;
			}
			scoutInfo = info;
			int plflg = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.isPlatinum;
			// Checked first: a non-member sees the platinum notice even when the level is also too
			// low.
			if(plflg == 0 && info.platinumMaxCount > 0)
			{
				//プラチナ非会員
				Pack.PlatinumObj.SetActive(true);
				Pack.PlatinumMemberObj.SetActive(false);
				if(platinumExpObj != null)
				{
					platinumExpObj.SetActive(true);
				}
				EventDelegate.Remove( Pack.BuyButton.onClick , new EventDelegate.Callback(OnClickButton));
			}
			else if(level < info.level )
			{
				// This branch neither adds nor removes the click handler, leaving whatever an
				// earlier call set.
				Pack.LevelObj.SetActive(true);
				SetWildCard(TextWildCard.SCOUT_CENTER_COND_LEVEL,info.level.ToString() );
				Pack.LevelLabel.text = GetText(TextId.SCOUT_CENTER_ENABLE_CONDITION_WC);
			}
			else if(info.platinumMaxCount > 0)
			{
				//プラチナ会員
				Pack.PlatinumMemberObj.SetActive(true);
				// Both wildcards are set before GetText reads the text for the label.
				SetWildCard(TextWildCard.PLATINUM_BOX_LEFTCOUNT,info.platinumCount.ToString());
				SetWildCard(TextWildCard.PLATINUM_BOX_MAXCOUNT,info.platinumMaxCount.ToString());

				Pack.PlatinumPackLabel.text = GetText(TextId.SCOUT_WEEK_ENABLE_WC);
				if(platinumExpObj != null)
				{
					platinumExpObj.SetActive(true);
				}
				// With no platinum draws left the button is disconnected and masked; otherwise the
				// handler is attached.
				if(info.platinumCount == 0)
				{
					EventDelegate.Remove( Pack.BuyButton.onClick , new EventDelegate.Callback(OnClickButton));
					Pack.PlatinumMask.SetActive(true);
				}
				else
				{
					EventDelegate.Add( Pack.BuyButton.onClick , new EventDelegate.Callback(OnClickButton));
				}
			}
			else
			{
				EventDelegate.Add( Pack.BuyButton.onClick , new EventDelegate.Callback(OnClickButton));
			}
			ScoutPackImageSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetScoutPackImageSpec(1, info.scoutId);
			// Falls back to the default random pack sprite when no image spec exists for this
			// scoutId.
			if( spec != null )
			{
				Pack.Image.spriteName = spec.PackImage;
			}
			else
			{
				Pack.Image.spriteName = "UIParts_pack_normal_random";
			}
			CostChange( info, false );
		}

		public void CostChange(ProtocolService.Param.ScoutInfo info, bool off)
		{
			// The same wildcard is reused for both prices, so each label's GetText must directly
			// follow its own SetWildCard.
			SetWildCard(TextWildCard.COMM_GET_YP,info.onePlay.ToString() );
			Pack.OnePackLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_GET_YP_WC);
			SetWildCard(TextWildCard.COMM_GET_YP,info.tenPlay.ToString() );
			Pack.TenPackLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_GET_YP_WC);
			// off swaps in the alternate part sprite and white labels; otherwise the regular
			// sprite with yellow labels is used.
			if( off )
			{
				Pack.OnePackImage.spriteName = "UIParts_pack_parts_2";
				Pack.TenPackImage.spriteName = "UIParts_pack_parts_2";
				Pack.OnePackLabel.color = new Color32(255, 255, 255, 255);
				Pack.TenPackLabel.color = new Color32(255, 255, 255, 255);
			}
			else
			{
				Pack.OnePackImage.spriteName = "UIParts_pack_parts";
				Pack.TenPackImage.spriteName = "UIParts_pack_parts";
				Pack.OnePackLabel.color = new Color32(255, 220, 58, 255);
				Pack.TenPackLabel.color = new Color32(255, 220, 58, 255);
			}
		}


		private void OnClickButton(){
			SeHandler.Instance.Play(UGUISoundSpec.Id.COMM_BUTTON_DECISION);
			PostCue(new ScoutCue(Cue.Category.Data,ScoutCue.Id.BuyButtonClick).With(scoutInfo));
		}
	}
	
}
