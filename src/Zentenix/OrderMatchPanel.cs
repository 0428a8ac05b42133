/*
 * Drives the order-match screen. SetOrderMatchPanel applies a match-info response to the header
 * labels, skill-key banner and three countdown timers, and SetTicketCount later adjusts the
 * battle-point display and timers as points are spent or restored locally. Three coroutines
 * (SetUnconfirmationResult, ChangeSkillKeyType, BpRecoverEvent) each show a caption and yield
 * every frame until ConfirmationEvent sets the shared EventWaiting flag, so a caller can chain
 * them. When a countdown attached to UpdateOrderMatch finishes, it posts a cue to reopen the
 * screen, and the update flag blocks repeats until SetOrderMatchPanel releases it.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zentenix {

	public class OrderMatchPanel : MonoBehaviourExtends {

		/// <summary>
		/// Hour and minute of the daily reset used by SetDefaultCountDown; with 22 and 00 the
		/// countdown runs to 22:00:00 server time.
		/// </summary>
		private const int lastTime = 22;
		private const int lastminite = 00;

		[System.Serializable]
		public class HeaderCollection {
			public GameObject HeaderObject;
			public UILabel UserTicketLabel;
			public UILabel MaxTicketLabel;
			public UILabel TeamPower;
			public UILabel MedalCountLabel;
			public UIButton RecoverButton;
		}

		[System.Serializable]
		public class RewardIcon {
			public GameObject IconObject;
			public GameObject CountObject;
			public UISprite SkillSprite;
			public UISprite LevelSprite;

			/// <summary>
			/// Shows the icon, and shows its count badge only when more than one item drops. Level
			/// and skill sprites are set only if a level spec exists for the item id; otherwise the
			/// icon keeps its previous sprites. SkillIconDictionary must contain the spec's
			/// material type, because it is read with the indexer.
			/// </summary>
			public void SetIcon( Zentenix.ProtocolService.Param.DropSkillMaterial material ) {
				NGUITools.SetActive( this.IconObject, true );
				NGUITools.SetActive( this.CountObject, material.itemNum > 1 );
				// The count label is optional, so a Count object without a UILabel only toggles
				// visibility.
				UILabel label = this.CountObject.GetComponentInChildren<UILabel>();
				if( label != null ) {
					label.NoLocalize();
					label.text = MonoBehaviourSingleton<TextManager>.Instance.GetText( TextId.EXCITE_RESULT_PRIZE_MULTIPLE, new Dictionary<TextWildCard, string>() { { TextWildCard.Num, material.itemNum.ToString()}}, false );
				}

				SkillMaterialLevelSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillMaterialLevelSpec( material.itemId );
				if( spec == null ) return;

				Zentenix.Define.Skill.SkillDefines.SetMaterialLevelIcon( this.LevelSprite, spec.Level );
				this.SkillSprite.spriteName = ExciteMatchResultCaption.SkillIconDictionary[spec.MaterialType];

			}
		}

		[System.Serializable]
		public class ConfirmShopItem {
			public GameObject ConfirmationObject;
			public UILabel SkillTypeNameLabel;
			public UILabel SkillKeyCountLabel;
			public UIButton DecideButton;
		}

		[System.Serializable]
		public class BpBar {
			public UILabel TimeLabel;
		}

		/// <summary>
		/// Maps skill material type group ids 1 to 7 to banner sprite names; any other id leaves
		/// the banner hidden in SetOrderMatchPanel.
		/// </summary>
		private Dictionary<int, string> SkillKeyBannerDictionary = new Dictionary<int, string>() {
			{ 1, "UIParts_skill_banner_1" },
			{ 2, "UIParts_skill_banner_2" },
			{ 3, "UIParts_skill_banner_3" },
			{ 4, "UIParts_skill_banner_4" },
			{ 5, "UIParts_skill_banner_5" },
			{ 6, "UIParts_skill_banner_6" },
            { 7, "UIParts_skill_banner_7" },
		};

		public HeaderCollection HeaderItems;
		public MedalExchangeMainPanel MedalPanel;
		public RankingPanel RankPanel;

		public GameObject ConfirmationPanel;
		public List<RewardIcon> RewardList;

		public UILabel UnConfirmationResultLabel;
		public UILabel UnconfirmationRewardLabel;
		public UIButton ConfirmationButton;
		public OrderMatchGamePanel GamePanel;

		public UIDrumrollWindow DrumRollWindow;
		public UIButton DecideButton;
		public UIButton CancelButton;
		public UILabel DecideButtonCaption;

		public UIButton SkillChangeButton;
		public UILabel SkillTimeLabel;
		public UILabel SkillKeyLabel;
		public UISprite SkillKeySprite;

		public GameObject SkillKeyConfirmation;

		public GameObject SkillChangeConfirmation;
		public UILabel SkillChangeConfirmationLabel;
		public UIButton SkillConfirmationEventButton;

		public ConfirmShopItem ConfirmShopPanel;
		public BpBar BpBarItems;
		public OrderMatchSkillKeyCaption SkillKeyCaptionPanel;

		public OrderMatchBpSelectPanel BpSelectPanel;

		public GameObject bannerObject;

		/// <summary>
		/// Platinum is used for the max ticket label when isPlatinumUpBattlePoint is 1, and Effect
		/// for team power when isEnabledEventPower is 1.
		/// </summary>
		private Color32 NormalColor   = new Color32( 255, 255, 255, 255 );
		private Color32 PlatinumColor = new Color32( 245, 133,   0, 255 );
		private Color32 EffectColor   = new Color32( 254, 240,  84, 255 );

		/// <summary>
		/// Set true by ConfirmationEvent. Each confirmation coroutine resets it to false and then
		/// polls it once per frame, so only one of them should wait at a time.
		/// </summary>
		private bool EventWaiting = false;

		/// <summary>
		/// Skill keys held, from SetOrderMatchPanel; zero or less switches the drum roll to the
		/// stone-spending path.
		/// </summary>
		private int currentCount = 0;

		/// <summary>
		/// True while a reload cue is pending, so several timers finishing together post only one
		/// OpenOrderMatch cue.
		/// </summary>
		private bool update = false;

		/// <summary>
		/// Last battle point count applied; SetTicketCount compares the new value with it to decide
		/// whether timers grow or shrink.
		/// </summary>
		private int bpCount = 0;
		private int maxBpCount = 0;

		/// <summary>
		/// Clears labels before any response arrives, wires buttons, and binds reward icons to
		/// scene objects by path.
		/// </summary>
		void Start() {
			this.HeaderItems.UserTicketLabel.text = string.Empty;
			this.HeaderItems.MaxTicketLabel.text = string.Empty;

			EventDelegate.Add( SkillChangeButton.onClick, OpenDrumroll );
			EventDelegate.Add( DecideButton.onClick, DecideDrumRoll );

			EventDelegate.Add( CancelButton.onClick, delegate () {
				if( SeHandler.Instance != null ) SeHandler.Instance.Play( 1 );
			} );

			this.SkillTimeLabel.text = " ";
			NGUITools.SetActive( this.SkillKeySprite.gameObject, false );
			this.SkillKeyLabel.text = string.Empty;

			this.BpBarItems.TimeLabel.text = string.Empty;

			this.HeaderItems.MedalCountLabel.text = string.Empty;
			this.HeaderItems.TeamPower.text = "0";

			// The recover button is wired only when the free-ticket caption exists; otherwise it
			// stays disabled.
			if( this.GamePanel.BpCaptionPanel.RecoverCaptionFree.CapObject != null ) {
				EventDelegate.Add( HeaderItems.RecoverButton.onClick, delegate () {
					if( SeHandler.Instance != null ) SeHandler.Instance.Play( 0 );
					this.GamePanel.BpCaptionPanel.SetTicketFreeCaption();
				} );
			}
			else {
				HeaderItems.RecoverButton.isEnabled = false;
			}

			// Icons are matched by position: entry n, counting from 1, takes
			// Skill_Material_n/Count if found and otherwise keeps its inspector reference.
			int count = 1;
			foreach( RewardIcon icon in this.RewardList ) {
				GameObject Obj = GameObject.Find( "Panel_Confirmation_2_New/Explanation_1/Skill_Material/Skill_Material_" + count.ToString() + "/Count" );

				if( Obj != null ) icon.CountObject = Obj;
				count++;
			}

			// A seventh icon is built from scene paths and appended only if its root exists and
			// the list holds six or fewer entries.
			RewardIcon LastRewardIcon = new RewardIcon();
			LastRewardIcon.IconObject = GameObject.Find( "Panel_Confirmation_2_New/Explanation_1/Skill_Material/Skill_Material_7" );
			GameObject SkillObj = GameObject.Find( "Panel_Confirmation_2_New/Explanation_1/Skill_Material/Skill_Material_7" );
			if( SkillObj != null ) LastRewardIcon.SkillSprite = SkillObj.GetComponent<UISprite>();
			SkillObj = GameObject.Find( "Panel_Confirmation_2_New/Explanation_1/Skill_Material/Skill_Material_7/Lv" );
			if( SkillObj != null ) LastRewardIcon.LevelSprite = SkillObj.GetComponent<UISprite>();
			SkillObj = GameObject.Find( "Panel_Confirmation_2_New/Explanation_1/Skill_Material/Skill_Material_7/Count" );
			if( SkillObj != null ) LastRewardIcon.CountObject = SkillObj;
			{
				// Requires the panel to sit under a UIRoot; the banner is looked up from there and
				// left unchanged if not found.
				SkillObj = UnityExtention.FindChildPath( this.gameObject.GetComponentInParent<UIRoot>().gameObject, "ExciteMatch/ExciteMatch/Panel_Excite_Match/Button_BG/Banner" );
				if( SkillObj != null ) this.bannerObject = SkillObj;
			}
			if( LastRewardIcon.IconObject != null && this.RewardList.Count <= 6 ) this.RewardList.Add( LastRewardIcon );
		}

		void Update() {
		}

		private void OnClickChange() {
		}

		/// <summary>
		/// Applies one match-info response to the whole panel and always returns true. keyCount is
		/// the number of skill keys held.
		/// </summary>
		public bool SetOrderMatchPanel( Zentenix.ProtocolService.GetExciteMatchInfo.Response response, int keyCount ) {

			this.GamePanel.BpCaptionPanel.SetItem( ExciteMatchSceneWorker.UserStoneCount, response.battlePoint, response.maxBattlePoint );
			// Sorts the recover tickets by ascending recoverPoint before they reach the caption
			// panel.
			response.recoverTicketInfos.Sort( ( Zentenix.ProtocolService.Param.RecoverItemInfo a,  Zentenix.ProtocolService.Param.RecoverItemInfo b ) => {
				return a.recoverPoint - b.recoverPoint;
			});
			this.GamePanel.BpCaptionPanel.SetTicketCount( response.recoverTicketInfos );

			this.SkillTimeLabel.text = string.Empty;
			this.BpBarItems.TimeLabel.text = string.Empty;
			NGUITools.SetActive( this.SkillKeySprite.gameObject, false );
			this.SkillKeyLabel.text = string.Empty;

			this.bpCount = response.battlePoint;
			this.maxBpCount = response.maxBattlePoint;

			// Recovery is offered only while battle points are below the maximum.
			this.HeaderItems.RecoverButton.isEnabled = bpCount < maxBpCount;

			Zentenix.ProtocolService.Param.ExciteMatchInfo info = response.currentMatch;
			int teamPower = response.teamPower;
			int medalNum = response.medalNum;

			// A count above the cap is wrapped in NGUI colour markup; for example 12 with max 10
			// shows a yellow "12".
			string userTicket = this.bpCount <= maxBpCount ? this.bpCount.ToString() : "[c][fef052]" + this.bpCount.ToString() + "[-][/c]";
			this.HeaderItems.UserTicketLabel.text = userTicket;

			this.HeaderItems.MaxTicketLabel.color = response.isPlatinumUpBattlePoint == 1 ? this.PlatinumColor : this.NormalColor;
			this.HeaderItems.MaxTicketLabel.text = this.maxBpCount.ToString();

			this.HeaderItems.TeamPower.color = response.isEnabledEventPower == 1 ? this.EffectColor : this.NormalColor;
			this.HeaderItems.TeamPower.text = teamPower.ToString();

			this.HeaderItems.MedalCountLabel.text = GetText( TextId.EXCITE_MEDAL_NUM_WC, new Dictionary<TextWildCard, string>() { { TextWildCard.MedalRemain, medalNum.ToString() } } );

			// The game panel fills in a coroutine, so it can finish after this method returns.
			StartCoroutine( this.GamePanel.SetGamePanel( info.exciteMatchId, info.winNum, info.rank, response.clearConditionRanks, response.conditions, info, response.boostTicketInfos ) );

			// The remaining time must be a string TimeSpan.Parse accepts. At zero or below, the
			// skill timer gets no new end time and its label stays cleared.
			System.TimeSpan skillTime = System.TimeSpan.Parse( response.skillMaterialKeyRemainingTime );
			if( skillTime.TotalSeconds > 0 ) {
				this.SkillTimeLabel.GetComponent<CountDownTimer>().SetCountDownWildCard( TextId.EXCITE_SKILL_TIME_KEY_WC, TextWildCard.SkillTime );
				this.SkillTimeLabel.GetComponent<CountDownTimer>().SetEndTime( skillTime.ToString(), false, false, true );
				this.SkillTimeLabel.GetComponent<CountDownTimer>().SetFinishCallback( delegate () {
					this.UpdateOrderMatch();
				} );
			}
			this.SkillTimeLabel.alpha = 1f;

			// The label timer counts down to full recovery, while the panel's own timer counts
			// down to the next single point.
			System.TimeSpan time = System.TimeSpan.Parse( response.battlePointRecovaryRemainingTime );
			if( time.TotalSeconds > 0 ) {
				this.BpBarItems.TimeLabel.GetComponent<CountDownTimer>().SetCountDownWildCard( TextId.EXCITE_BP_RECOVER_CAPTION_WC, TextWildCard.BpTime );
				this.BpBarItems.TimeLabel.GetComponent<CountDownTimer>().SetEndTime( time.ToString(), false, false, true );
				this.BpBarItems.TimeLabel.GetComponent<CountDownTimer>().SetFinishCallback( delegate () {
					this.UpdateOrderMatch();
				} );

				// Hours are dropped and one interval's minutes are subtracted at most once. With a
				// 5-minute interval and 12:30 left, this gives 7:30. With 5:00 left it gives 0:00,
				// which is replaced by a full interval.
				System.TimeSpan recoverTime = new System.TimeSpan( 0, time.Minutes, time.Seconds );
				if( time.Minutes >= ExciteMatchSceneWorker.BpRecover.Minutes ) 
				{ 
					recoverTime = new System.TimeSpan( 0, time.Minutes - ExciteMatchSceneWorker.BpRecover.Minutes, time.Seconds );
				}
				if( recoverTime.TotalSeconds == 0 ) {
					recoverTime = ExciteMatchSceneWorker.BpRecover;
				}
				// The per-point timer runs only when more than one interval remains; otherwise the
				// label timer alone covers the last point.
				if( time.TotalSeconds > ExciteMatchSceneWorker.BpRecover.TotalSeconds ) {
					this.GetComponent<CountDownTimer>().SetEndTime( recoverTime.ToString(), false, false, true );
					this.GetComponent<CountDownTimer>().SetFinishCallback( delegate () {
						this.UpdateOrderMatch();
					} );
				}
				else {
					this.GetComponent<CountDownTimer>().Clear();
				}
			}
			else {
				// No recovery is pending, so both timers are cleared.
				this.GetComponent<CountDownTimer>().Clear();
				this.BpBarItems.TimeLabel.GetComponent<CountDownTimer>().Clear();
				this.BpBarItems.TimeLabel.text = string.Empty;
			}

			this.BpSelectPanel.SetBpSelectPanel( this.bpCount, this.maxBpCount, time, response.eventBonusTimeRemainingSec, response.eventStartAt, response.eventEndAt, response.isPlatinumUpBattlePoint == 1 );
			this.currentCount = keyCount;
			this.SkillKeyLabel.text = GetText( TextId.EXCITE_SKILL_KEY_COUNT_WC, new Dictionary<TextWildCard, string>() { { TextWildCard.KeyNum, this.currentCount.ToString() } } );

			if( this.SkillKeyBannerDictionary.ContainsKey( response.skillMaterialTypeGroupId ) ) {
				this.SkillKeySprite.spriteName = this.SkillKeyBannerDictionary[response.skillMaterialTypeGroupId];
				NGUITools.SetActive( this.SkillKeySprite.gameObject, true );
			}

			// The update guard is released only after the first-time description closes, so
			// expiring timers cannot reload the screen during it.
			NGUITools.SetActive( this.bannerObject, false );
			if( FirstDescriptionHelper.FirstDescriptionCheck( Zentenix.Define.CommonDefine.SecretaryDescription.EXCITE_MATCH_START ) ) {
				FirstDescriptionHelper.FirstDescriptionStart( Zentenix.Define.CommonDefine.SecretaryDescription.EXCITE_MATCH_START, delegate () {
					this.update = false;
				} );
			}
			else {
				this.update = false;
			}

			return true;
		}

		/// <summary>
		/// Updates the header for a local change in battle points and retimes the recovery
		/// countdowns to match.
		/// </summary>
		public void SetTicketCount( int ticket ) {

			string userTicket = ticket <= maxBpCount ? ticket.ToString() : "[c][fef052]" + ticket.ToString() + "[-][/c]";
			this.HeaderItems.UserTicketLabel.text = userTicket;

			this.HeaderItems.MaxTicketLabel.text = this.maxBpCount.ToString();

			if( ticket > this.bpCount ) {
				// Points rose. If the full-recovery timer has already run out, both timers are
				// cleared; otherwise the next-point timer restarts at one full interval.
				System.TimeSpan time = this.BpBarItems.TimeLabel.GetComponent<CountDownTimer>().span;
				if( time.TotalSeconds <= 0 ) {
					this.GetComponent<CountDownTimer>().Clear();
					this.BpBarItems.TimeLabel.GetComponent<CountDownTimer>().Clear();
					this.BpBarItems.TimeLabel.text = string.Empty;
				}
				else {
					this.GetComponent<CountDownTimer>().SetEndTime( ExciteMatchSceneWorker.BpRecover.ToString(), false, false, false );
				}
			}
			else if( ticket < this.bpCount ) {
				// Points fell, so the full-recovery time grows by one interval per point spent.
				// For example, 3 points spent with 4:00 left and a 5:00 interval gives 19:00.
				System.TimeSpan time = this.BpBarItems.TimeLabel.GetComponent<CountDownTimer>().span;
				System.TimeSpan total = time;
				for( int i=0; i < (this.bpCount - ticket); i++ ) {
					total = total + ExciteMatchSceneWorker.BpRecover;
				}

				this.BpBarItems.TimeLabel.GetComponent<CountDownTimer>().SetCountDownWildCard( TextId.EXCITE_BP_RECOVER_CAPTION_WC, TextWildCard.BpTime );
				this.BpBarItems.TimeLabel.GetComponent<CountDownTimer>().SetEndTime( total.ToString(), false, false, false );

				if( time.TotalSeconds > ExciteMatchSceneWorker.BpRecover.TotalSeconds ) {
					// As in SetOrderMatchPanel, the next-point timer is retimed only when more
					// than one interval remains. It uses the current span's minutes and seconds
					// without subtraction.
					System.TimeSpan recoverTime = new System.TimeSpan( 0, time.Minutes, time.Seconds );
					if( recoverTime.TotalSeconds <= 0 ) {
						recoverTime = ExciteMatchSceneWorker.BpRecover;
					}
					this.GetComponent<CountDownTimer>().SetEndTime( recoverTime.ToString(), false, false, false );
				}
			}

			// Stored last so both branches above compare against the previous value.
			this.bpCount = ticket;
		}

		/// <summary>
		/// Shows each unconfirmed match result in turn and waits for its confirm button before
		/// moving to the next.
		/// </summary>
		public System.Collections.IEnumerator SetUnconfirmationResult( List<Zentenix.ProtocolService.Param.ExciteMatchResult> resultList ) {
			foreach( var result in resultList ) {
				this.EventWaiting = false;

				var tweens = this.ConfirmationPanel.GetComponents<UITweener>();

				// Cleared first so the delegate added for the previous result does not fire again.
				this.ConfirmationButton.onClick.Clear();

				this.UnConfirmationResultLabel.text = GetText( TextId.PENNANT_CONPETITION_RESULT_WC, new Dictionary<TextWildCard, string>
				{ { TextWildCard.winNum, result.winNum.ToString() }, { TextWildCard.loseNum, result.loseNum.ToString() }, { TextWildCard.drawNum, result.drawNum.ToString() } } );

				// The displayed medals include the boost; for example 10 medals at rate 2 shows
				// 20.
				int medalNum = result.medalNum * result.medalBoostRate;
				this.UnconfirmationRewardLabel.text = GetText( TextId.EXCITE_GET_MEDAL_WC, new Dictionary<TextWildCard, string>()
				{ { TextWildCard.MedalRemain, medalNum.ToString() } } );

				int count = 0;
				// Icons beyond the number of dropped materials are hidden. count advances only for
				// shown icons, so materials fill icons in list order.
				foreach( RewardIcon icon in this.RewardList ) {
					if( count >= result.skillMaterials.Count ) {
						NGUITools.SetActive( icon.IconObject, false );
					}
					else {
						if( icon.CountObject != null )
							NGUITools.SetActive( icon.CountObject, ( result.skillMaterials[count].itemNum > 1 ) );
						icon.SetIcon( result.skillMaterials[count] );
						count++;
					}
				}

				if( SeHandler.Instance != null ) SeHandler.Instance.Play( 3 );

				// Confirming requests point info with an empty callback, then releases the wait.
				EventDelegate.Add( this.ConfirmationButton.onClick, delegate () {
					ExciteMatchSceneWorker.GetPointInfo( delegate ( Zentenix.ProtocolService.GetPointInfo.Response response ) {
					} );
					ConfirmationEvent();
				} );

				// Only tweens in group 3 are replayed from the start to bring the caption in.
				foreach( var tween in tweens ) {
					if( tween.tweenGroup != 3 ) continue;
					tween.ResetToBeginning();
					tween.PlayForward();
				}

				if( SeHandler.Instance != null ) SeHandler.Instance.Play( 3 );
				while( !this.EventWaiting ) yield return null;
			}
			yield break;
		}

		/// <summary>
		/// Shows the new skill key type's name and waits for confirmation. If the group id has no
		/// spec, it ends at once without waiting.
		/// </summary>
		public System.Collections.IEnumerator ChangeSkillKeyType( int skillTypeId ) {
			this.EventWaiting = false;

			this.SkillConfirmationEventButton.onClick.Clear();

			SkillMaterialTypeGroupSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillMaterialTypeGroupSpec( skillTypeId );
			if( spec == null ) yield break;
			var tweens = this.SkillChangeConfirmation.GetComponents<UITweener>();

			this.SkillChangeConfirmationLabel.text = spec.Name;

			EventDelegate.Add( this.SkillConfirmationEventButton.onClick, delegate () {
				// Passing false plays sound 1 instead of the click sound.
				ConfirmationEvent( false );
			} );

			foreach( var tween in tweens ) {
				if( tween.tweenGroup != 3 ) continue;
				tween.ResetToBeginning();
				tween.PlayForward();
			}

			if( SeHandler.Instance != null ) SeHandler.Instance.Play( 3 );
			while( !this.EventWaiting ) yield return null;
		}

		/// <summary>
		/// Shows the BP recovery caption for the given counts and waits until its decide button is
		/// pressed.
		/// </summary>
		public System.Collections.IEnumerator BpRecoverEvent( int bpCount, int maxBpCount ) {
			this.EventWaiting = false;

			this.GamePanel.BpCaptionPanel.RecoverCaption.DecideButton.onClick.Clear();

			EventDelegate.Add( this.GamePanel.BpCaptionPanel.RecoverCaption.DecideButton.onClick, delegate () {
				ConfirmationEvent();
			});

			this.GamePanel.BpCaptionPanel.SetRecoverCaption( bpCount, maxBpCount );

			if( SeHandler.Instance != null ) SeHandler.Instance.Play( 3 );
			while( !this.EventWaiting ) yield return null;
		}

		/// <summary>
		/// Plays sound 0 for a click and 1 otherwise, then releases whichever coroutine is waiting.
		/// </summary>
		private void ConfirmationEvent( bool click = true ) {
			int seId = click == true ? 0 : 1;
			if( SeHandler.Instance != null ) SeHandler.Instance.Play( seId );
			this.EventWaiting = true;
		}

		private void OpenDrumroll() {
			if( SeHandler.Instance != null ) SeHandler.Instance.Play( 0 );
			PostCueNR( new ExciteMatchCue( Cue.Category.UI, ExciteMatchCue.Id.OpenSkillKeyDrumRoll ) );
		}

		/// <summary>
		/// Fills the drum roll with every skill material type group and preselects currentID. With
		/// no specs it returns before enabling the decide button or changing the list.
		/// </summary>
		public void SetDrumRoll( int currentID ) {
			if( SeHandler.Instance != null ) SeHandler.Instance.Play( (int)Zentenix.Define.Sound.SeVoiceId.VOICE_002_CHARA_3013 );
			List<SkillMaterialTypeGroupSpec> specs = MonoBehaviourSingleton<ApplicationModel>.Instance.GetSkillMaterialTypeGroupSpecList();
			if( specs.IsNullOrEmpty() ) return;

			List<DrumrollElementInfo> drumrollList = new List<DrumrollElementInfo>();

			DecideButton.isEnabled = true;

			foreach( var spec in specs ) {
				var info = new DrumrollElementInfo( 0, string.Empty );
				info.id = spec.GroupId;
				info.label = spec.Name;
				drumrollList.Add( info );
			}

			// The wildcard must be set before GetText so the caption shows the key count.
			SetWildCard( TextWildCard.KeyNum, this.currentCount.ToString() );
			this.DrumRollWindow.SetCaption( GetText( TextId.EXCITE_SKILL_KEY_HAVE_COUNT_WC ) );
			this.DrumRollWindow.SetDrumrollList( drumrollList );

			this.DrumRollWindow.SetTarget( currentID );

			// With no keys left, the decide caption changes to the spend-stones wording.
			if( this.currentCount <= 0 ) {
				this.DecideButtonCaption.text = GetText( TextId.TICKET_BALL_USE );
			}
			else {
				this.DecideButtonCaption.text = GetText( TextId.COMM_OK );
			}
		}

		/// <summary>
		/// With keys, posts DecideSkillKey carrying the selected group id. Without keys, it opens
		/// the stone-spending caption and first fetches the stone cost from the server if no cost
		/// is stored yet.
		/// </summary>
		public void DecideDrumRoll() {
			if( SeHandler.Instance != null ) SeHandler.Instance.Play( 0 );
			UIDrumrollElement element = this.DrumRollWindow.GetSelectedElement();
			if( this.currentCount > 0 )  {
				PostCueNR( new ExciteMatchCue( Cue.Category.UI, ExciteMatchCue.Id.DecideSkillKey ).With( element.id ) );
			}
			else {
				if( ExciteMatchSceneWorker.UseSkillKeyStone > 0 ) {
					this.SkillKeyCaptionPanel.SetSkillKeyCaption( ExciteMatchSceneWorker.UserStoneCount, element.label, (int)element.id );
				}
				else {
					ProtocolCommon.RequestGetUseSCCount( Define.CommonDefine.ConsumptionSce.CES_MAX, delegate( Zentenix.ProtocolService.GetUseSCCount.Response res ) {
						ExciteMatchSceneWorker.UseSkillKeyStone = res.useSC;
						this.SkillKeyCaptionPanel.SetSkillKeyCaption( ExciteMatchSceneWorker.UserStoneCount, element.label, (int)element.id );
					} );
				}
			}
		}

		/// <summary>
		/// Posts the reload cue at most once until SetOrderMatchPanel clears the flag.
		/// </summary>
		private void UpdateOrderMatch() {
			if( this.update == true ) return;

			this.update = true;
			PostCueNR( new ExciteMatchCue( Cue.Category.UI, ExciteMatchCue.Id.OpenOrderMatch ) );
		}

		/// <summary>
		/// Replays the group-3 tweens to bring in the BP caption, then plays sound 3.
		/// </summary>
		public void AppearBpCaption() {
			var tweens = this.GamePanel.BpCaptionPanel.GetComponents<UITweener>();
			foreach( var tween in tweens ) {
				if( tween.tweenGroup != 3 ) continue;
				tween.ResetToBeginning();
				tween.PlayForward();
			}

			if( SeHandler.Instance != null ) SeHandler.Instance.Play( 3 );
		}

		/// <summary>
		/// Counts the skill label down to the next 22:00:00 server time. At 21:30:00 the span is
		/// 0:30:00, and at 23:00:00 the next day's reset gives 23:00:00.
		/// </summary>
		public void SetDefaultCountDown() {
			System.DateTime now = RealServerTime.GetCurrentRealTime();
			System.TimeSpan currentTime = new System.TimeSpan( now.Hour, now.Minute, now.Second );
			System.TimeSpan resetTime = new System.TimeSpan( lastTime, lastminite, 0 );

			if( currentTime.Hours > resetTime.Hours || ( currentTime.Hours == resetTime.Hours && currentTime.Minutes > resetTime.Minutes ) ||
				( currentTime.Hours == resetTime.Hours && currentTime.Minutes == resetTime.Minutes && currentTime.Seconds > resetTime.Seconds ) ||
				currentTime.Hours == resetTime.Hours && currentTime.Minutes == resetTime.Minutes && currentTime.Seconds == resetTime.Seconds )
			{
				// At or past the reset time, the target moves a day ahead.
				resetTime += new System.TimeSpan( 0, 24, 0, 0 );
			}

			System.TimeSpan endTime = resetTime - currentTime;

			this.SkillTimeLabel.GetComponent<CountDownTimer>().SetCountDownWildCard( TextId.EXCITE_SKILL_TIME_WC, TextWildCard.SkillTime );

			// At exactly 22:00:00 the span is 24 hours, which TimeSpan.ToString would print with a
			// day part. It is formatted from TotalHours instead, giving "24:0:0".
			if( currentTime.Hours == resetTime.Hours && currentTime.Minutes == resetTime.Minutes && currentTime.Seconds == resetTime.Seconds ) {
				this.SkillTimeLabel.GetComponent<CountDownTimer>().SetEndTime( string.Format( "{0}:{1}:{2}", endTime.TotalHours, endTime.Minutes, endTime.Seconds ), false, false, true );
			}
			else {
				this.SkillTimeLabel.GetComponent<CountDownTimer>().SetEndTime( endTime.ToString(), false, false, true );
			}

			if( endTime.TotalSeconds > 0 ) {
				this.SkillTimeLabel.GetComponent<CountDownTimer>().SetFinishCallback( delegate () {
					this.UpdateOrderMatch();
				} );
			}
			else {
				this.SkillTimeLabel.GetComponent<CountDownTimer>().SetFinishCallback( delegate () {
				} );
			}

			// Hidden here; SetOrderMatchPanel sets alpha back to 1.
			this.SkillTimeLabel.alpha = 0f;
		}

		/// <summary>
		/// Opens the BP select panel.
		/// </summary>
		public void SetBpSelectPanel() {
			this.BpSelectPanel.OpenBpSelectPanel();
		}
	}
}
