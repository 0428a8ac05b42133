/*
 * Shows the confirmation panel for one level-up condition item, listing each requirement of its
 * condition spec and marking unmet ones in red. A LevelUpItemPanelOpen cue carries the clicked
 * icon's GameObject, and ConfirmPanelOpen reads its LevelUpIconValue and looks up the spec.
 * ConditionLabelSet then recomputes openFlg and isShortageMp, which decide the caution view and
 * the OK button. OK either starts an MP recovery flow, when MP is the only shortage, or posts
 * LevelUpItemStart with the condition id. A LevelUpItemPanelClose cue closes the panel and stamps
 * the icon.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

namespace Zentenix
{
	public class LevelUpItemConfirmPanel : MonoBehaviourExtends
	, ICueReceiver<LevelUpCue>
	{
		public class TweenGroup
		{
			public const int OpenPanel = 3;
			public const int ClosePanel = 4;

			public const int IconStamp = 10;
		}

		[Serializable]
		public class Widget
		{
			public UILabel ItemName;
			public UISprite Image;
			public GameObject Caution;
			public GameObject Confirmation;
			public UILabel ConditionLabel;
		}

		public Widget iconItemDetail;

		public UIButton	okButton;
		public UIButton	cancelButton;
		private Cue.CallBackTable<LevelUpCue> callBackTable = null;
		private UIPlayTween[] tween;
		private GameObject obj;
		private string conditionId;
		private UIPlayTween			playTween;
		private BaseballBuildingConditionSpec spec;
		private List<string> text = new List<string>();
		private LevelUpIconValue iconValue;
		private bool isShortageMp = false;
		/// <summary>
		/// Maps a league rank to its class text id, and only ranks 1 to 6 have entries.
		/// </summary>
		private Dictionary<int, string> leagueNames = new Dictionary<int, string>
		{
			{ 1, TextId.PENNANT_CLASS_D }
			,{ 2, TextId.PENNANT_CLASS_C }
			,{ 3, TextId.PENNANT_CLASS_B }
			,{ 4, TextId.PENNANT_CLASS_A }
			,{ 5, TextId.PENNANT_CLASS_S }
			,{ 6, TextId.PENNANT_CLASS_SS }
		};
		
		/// <summary>
		/// Becomes false once any requirement is unmet, and is reset to true at the start of each
		/// ConditionLabelSet.
		/// </summary>
		private bool openFlg = true;

		private void Start()
		{
			EventDelegate.Add( okButton.onClick, () => // 決定
			{
				StartCoroutine( GetPreparationItem() );
			} );
			EventDelegate.Add( cancelButton.onClick, () => // 戻る
			{
				SeHandler.Instance.Play(1);
			} );

			AddCueReceiver( Cue.Stream.LevelUp, this );
			playTween = gameObject.AddComponent<UIPlayTween>();
			playTween.tweenTarget = gameObject;
			playTween.ifDisabledOnPlay = AnimationOrTween.EnableCondition.EnableThenPlay;
			playTween.includeChildren = true;
			playTween.resetOnPlay = true;
		}

		private void OnDestroy()
		{
			RemoveCueReceiver(this);
		}

		public void OnReceivedCue( LevelUpCue cue )
		{
			if( callBackTable == null )
			{
				// The table is built on the first cue, and the open cue's parameter must be the
				// icon GameObject.
				callBackTable = new Cue.CallBackTable<LevelUpCue>()
				{
					{ LevelUpCue.Id.LevelUpItemPanelOpen, (x) => { ConfirmPanelOpen((GameObject)x.parameter); } },
					{ LevelUpCue.Id.LevelUpItemPanelClose, ConfirmPanelClose },
				};
			}
			callBackTable.Execute( cue );
		}

		private void ConfirmPanelOpen( GameObject icon , bool playOpenAnim = true )
		{
			obj = icon;
			iconValue = obj.GetComponent<LevelUpIconValue>();
			if( iconValue != null )
			{
				//施設建設用にセットされている場合
				if( iconValue.iconSetFlg == false )
				{
					// An icon already stamped by IconTweenOff does not reopen the panel.
					return;
				}
			}
			
			tween = obj.GetComponents<UIPlayTween>();
			spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetBaseballBuildingConditionSpec( iconValue.itemId );
			conditionId = spec.ConditionId;
			iconItemDetail.ItemName.text = spec.TypeId;
			iconItemDetail.Image.spriteName = spec.Image;
			
			ConditionLabelSet();
			// OK stays usable when MP is the only shortage, so the player can go recover MP. For
			// example, this happens with a spec Mp of 50, 30 MP held and every other requirement
			// met.
			okButton.isEnabled = openFlg || isShortageMp;
			if( ! openFlg )
			{
				iconItemDetail.Caution.gameObject.SetActive(true);
				iconItemDetail.Confirmation.gameObject.SetActive(false);
			}
			else
			{
				iconItemDetail.Caution.gameObject.SetActive(false);
				iconItemDetail.Confirmation.gameObject.SetActive(true);
			}
			
			// The MP recovery callback reopens the panel with false, which refreshes the labels
			// and button without replaying the open sound and tween.
			if( ! playOpenAnim )
			{
				return;
			}

			SeHandler.Instance.Play(3);
			StartCoroutine( playTween.CoAnimationPlay( gameObject, TweenGroup.OpenPanel ) );
		}

		private void ConditionLabelSet()
		{
			// All label state is reset first, because the panel is reused for every icon.
			iconItemDetail.ConditionLabel.text = string.Empty;
			text.Clear();
			openFlg = true;
			isShortageMp = false;
			var causalElement = new List<string>(); // OK可否の要素一覧を突っ込むリスト
			// Each requirement below adds one line to text. When a requirement is unmet, its line
			// turns red and its text id is recorded in causalElement.
			if( spec.Mp > 0 )
			{
				text.Add( spec.Mp + GetText(TextId.COMM_PARAMETER_MP) );
				if( MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.mp < spec.Mp )
				{
					SetCondetionItemCaution();
					causalElement.Add(TextId.COMM_PARAMETER_MP);
				}
			}
			if( spec.Yp > 0 )
			{
				text.Add( spec.Yp + GetText(TextId.COMM_PARAMETER_YP) );
				if( MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.ap < spec.Yp )
				{
					SetCondetionItemCaution();
					causalElement.Add(TextId.COMM_PARAMETER_YP);
				}
			}
			if( spec.Population > 0 )
			{
				// The numeral wildcard is set before GetText so each line carries its own number,
				// and the next requirement overwrites it.
				SetWildCard( TextWildCard.Numeral, spec.Population.ToString() );
				text.Add( GetText(TextId.HOMETOWN_LEVELUP_POPULATION) );
				if( MonoBehaviourSingleton<ApplicationModel>.Instance.hometownInfo.population < spec.Population )
				{
					SetCondetionItemCaution();
					causalElement.Add(TextId.HOMETOWN_LEVELUP_POPULATION);
				}
			}
			if( spec.Life > 0 )
			{
				SetWildCard( TextWildCard.Numeral, spec.Life.ToString() );
				text.Add( GetText(TextId.HOMETOWN_LEVELUP_LIFE) );
				if( MonoBehaviourSingleton<ApplicationModel>.Instance.hometownInfo.life < spec.Life )
				{
					SetCondetionItemCaution();
					causalElement.Add(TextId.HOMETOWN_LEVELUP_LIFE);
				}
			}
			if( spec.Economy > 0 )
			{
				SetWildCard( TextWildCard.Numeral, spec.Economy.ToString() );
				text.Add( GetText(TextId.HOMETOWN_LEVELUP_ECONOMY) );
				if( MonoBehaviourSingleton<ApplicationModel>.Instance.hometownInfo.economy < spec.Economy )
				{
					SetCondetionItemCaution();
					causalElement.Add(TextId.HOMETOWN_LEVELUP_ECONOMY);
				}
			}
			if( spec.Amusement > 0 )
			{
				SetWildCard( TextWildCard.Numeral, spec.Amusement.ToString() );
				text.Add( GetText(TextId.HOMETOWN_LEVELUP_AMUSEMENT) );
				if( MonoBehaviourSingleton<ApplicationModel>.Instance.hometownInfo.amusement < spec.Amusement )
				{
					SetCondetionItemCaution();
					causalElement.Add(TextId.HOMETOWN_LEVELUP_AMUSEMENT);
				}
			}
			if( spec.Traffic > 0 )
			{
				SetWildCard( TextWildCard.Numeral, spec.Traffic.ToString() );
				text.Add( GetText(TextId.HOMETOWN_LEVELUP_TRAFFIC) );
				if( MonoBehaviourSingleton<ApplicationModel>.Instance.hometownInfo.traffic < spec.Traffic )
				{
					SetCondetionItemCaution();
					causalElement.Add(TextId.HOMETOWN_LEVELUP_TRAFFIC);
				}
			}
			// Rank 1 counts as no requirement, and the wildcard joins the class name with the
			// class suffix text.
			if( spec.League > 1 )
			{
				SetWildCard( TextWildCard.Name, string.Concat(GetText(leagueNames[spec.League]), GetText(TextId.PENNANT_CLASS)) );
				text.Add( GetText(TextId.HOMETOWN_LEVELUP_LEAGUE) );
				if( MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.leagueRankType < spec.League )
				{
					SetCondetionItemCaution();
					causalElement.Add(TextId.HOMETOWN_LEVELUP_LEAGUE);
				}
			}
			// 球団経営事業レベル1件分
			if( spec.StadiumLevel > 0 )
			{
				SetWildCard( TextWildCard.Numeral, spec.StadiumLevel.ToString() );
				text.Add( GetText(TextId.HOMETOWN_LEVELUP_STADIUMLV) );
				// The stadium level comes from the ball club facility stored under key 1, resolved
				// to its spec's Level.
				ProtocolService.Param.FacilityInfo info = MonoBehaviourSingleton<ApplicationModel>.Instance.ballClubFacilityInfoDictonary[1L];
				BaseballBuildingSpec baseSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetBaseballBuildingSpec(info.facilityId);
				if( baseSpec.Level < spec.StadiumLevel )
				{
					SetCondetionItemCaution();
					causalElement.Add(TextId.HOMETOWN_LEVELUP_STADIUMLV);
				}
			}
			// 街経営事業レベル1件分
			if( spec.CompanyId > 0 && spec.CompanyLevel > 0 )
			{
				TownInstitutionSpec townSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetCapitalizedBuildingSpec( spec.CompanyId, spec.CompanyLevel );
				string cotegoryName = BuildingUtility.GetCotegoryName((Define.CommonDefine.TownType)townSpec.Category);
				string subCategoryName = BuildingUtility.GetSubCotegoryName((BuildingUtility.SubCotegoryId)townSpec.SubCategory);
				
				// 外部テキスト取得が余りに長くなったので個別対応 ( □□を○○ LV.XXに建設する )
				string cotentEx = GetText( TextId.HOMETOWN_LEVELUP_ITEMLV, new WildCardValue(){
					{ TextWildCard.FacilityType, GetText(cotegoryName) },
					{ TextWildCard.FacilityName, GetText(subCategoryName) },
					{ TextWildCard.Name, townSpec.CompanyName },
					{ TextWildCard.Numeral, spec.CompanyLevel.ToString() }}
				);
				text.Add( cotentEx );
				ProtocolService.Param.FacilityInfo info = new ProtocolService.Param.FacilityInfo(); // 対象施設が無いために強引に代入。超気持ち悪い
				// status is preset to -1, so it reads 3 only if GetMaxLevelInExistFacility writes
				// that back through ref.
				info.status = -1;
				int maxLevel = MonoBehaviourSingleton<ApplicationModel>.Instance.GetMaxLevelInExistFacility( spec.CompanyId, ref info );
				if( maxLevel < spec.CompanyLevel // 指定レベルが足りていない
				|| info.status == 3 ) // 撤去工事が入っているか
				{
					SetCondetionItemCaution();
	                causalElement.Add(TextId.HOMETOWN_LEVELUP_ITEMLV);
            	}
			}
			// オーナーレベル
			if( spec.OwnerLevel > 1 && spec.OwnerLevel <= OwnerGradeManager.MaxOwnerLevel )
			{
				SetWildCard( TextWildCard.Numeral, spec.OwnerLevel.ToString() );
				text.Add( GetText(TextId.HOMETOWN_LEVELUP_OWNERLV) );
				if( MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.ownerLevel < spec.OwnerLevel )
				{
					SetCondetionItemCaution();
					causalElement.Add(TextId.HOMETOWN_LEVELUP_OWNERLV);
				}
			}
			// オーナーグレード
			else if( spec.OwnerLevel > 1 )
			{
				SetWildCard( TextWildCard.OwnerGradeName, OwnerGradeManager.GetOwnerGradeNameFromLevel(spec.OwnerLevel) );
				text.Add( GetText(TextId.HOMETOWN_LEVELUP_OWNERGR_WC) );
				ProtocolService.Param.PointInfo pointInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo;
				// A user already past MaxOwnerLevel is compared by raw owner level. Otherwise the
				// level is derived from the point grade and grade level.
				int curOwnerLevel = (MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.ownerLevel > OwnerGradeManager.MaxOwnerLevel) 
					? // 既に特別オーナーグレードの場合はレベルを参照、通常だと32を返すのでまずい
						MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.ownerLevel 
					: OwnerGradeManager.GetOwnerLevelFromGrade( pointInfo.grade, pointInfo.grade_level, 0 );
				if( curOwnerLevel < spec.OwnerLevel )
				{
					SetCondetionItemCaution();
					causalElement.Add(TextId.HOMETOWN_LEVELUP_OWNERGR_WC);
				}
			}
			// Joins the lines with newlines and puts none before the first line.
			int i = 1;
			foreach( string dst in text )
			{
				if( i > 1 )
				{
					iconItemDetail.ConditionLabel.text += "\n" + dst;
				}
				else
				{
					iconItemDetail.ConditionLabel.text += dst;
				}
				++i;
			}
			
			// This is true only when MP is the single unmet requirement. Any other shortage, alone
			// or with MP, leaves OK disabled.
			isShortageMp = causalElement.Count == 1 && causalElement[0] == TextId.COMM_PARAMETER_MP;
		}
		
		private void SetCondetionItemCaution()
		{
			// This must run right after the matching text.Add, because it colours the last entry.
			// The [FF0000] and [-] markers are NGUI colour tags that turn the line red.
			openFlg = false;
			text[ text.Count - 1 ] = "[FF0000]" + text[ text.Count - 1 ] + "[-]";
		}

		private IEnumerator GetPreparationItem()
		{
			SeHandler.Instance.Play(0);
			if( isShortageMp
			&&  spec != null )
			{
				// When invoked, the callback reopens this panel without animation, which
				// recomputes the shortage and button state.
				var recoverTarget = new HomeTownSceneWorker.MpRecoverTarget( spec.Mp, () =>
				{
					if( obj != null )
					{
						ConfirmPanelOpen( obj, false );
					}
				});
				// The cue takes an object array whose first slot is the recover target and whose
				// second slot is null.
				object[] ob = new object[]{ recoverTarget, null };
				SimpleTask task = PostCue( new HomeTownCue( Cue.Category.UI, HomeTownCue.Id.RequestGetMpRecoverTicketInfo ).With( ob ) );
				yield return WaitTask( task );
				
				while( HomeTownShortageMpPanel.isOpen ) // 本当は窓開きっぱだったら書きたくない
				{
					yield return null;
				}
				
				// Once the shortage panel closes, the icon gets a checkmark if LevelUpMainPanel
				// reports the item as retrieved.
				if( LevelUpMainPanel.ItemRetrieveCheck( iconValue.itemId ) )
				{
					iconValue.CheckmarkSet();
				}
				yield break;
			}
			// Input stays blocked until the close cue runs ConfirmPanelClose, which allows input
			// again.
			AllowInput = false;
			PostCue( new LevelUpCue( Cue.Category.Data, LevelUpCue.Id.LevelUpItemStart ).With( conditionId ) );
		}

		private void ConfirmPanelClose( LevelUpCue cue )
		{
			StartCoroutine( playTween.CoAnimationPlay( gameObject, TweenGroup.ClosePanel ) );
			AllowInput = true;
			// Marks the icon as used so it cannot reopen this panel, then plays only its
			// IconStamp-group tweens forward.
			iconValue.IconTweenOff();
			
			foreach( UIPlayTween t in tween )
			{
				if( t.tweenGroup == TweenGroup.IconStamp )
				{
					t.Play(true);
				}
			}
		}
	}
}
