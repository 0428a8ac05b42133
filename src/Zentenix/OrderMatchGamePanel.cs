/*
 * Drives the order-match screen: it shows the period, win-medal count, ranking and the three order
 * conditions, reveals opponent team entries, and reports server constraint errors in a caution
 * window. Start resets the team entries, finds the boost-ticket ("twice") indicators by scene path
 * and attaches the ticket panel; SetGamePanel, SetTwiceObject and the update methods rely on that
 * setup having run. SetGamePanel fills the labels and then runs the SetErrorMode coroutine, which
 * either shows a lack/error caption or plays the team entries in and posts a SearchPlayer cue.
 * Ticket state is kept in currentTicketInfoList, which OpenTwiceResultWindow edits before
 * refreshing the indicator and the ticket panel.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix {

	public class OrderMatchGamePanel: MonoBehaviourExtends {

		public UILabel OrderLabel;
		public UILabel SecondOrderLabel;
		public UILabel ThirdOrderLabel;
		public UILabel TermLabel;
		public UILabel RankLabel;
		public UILabel WinMedalLabel;
		public UIButton RewardButton;
		public UIButton RewardCloseButton;

		public UIButton RankingRewardButton;
		public UIButton RankingRewardCloseButton;

		public GameObject OrderLackCaption;
		public GameObject OrderErrorCaption;
		public OrderMatchResult ResultPanel;

		public List<OrderMatchTeamValue> TeamValueList;

		public ExciteMatchResultPanel ResultItem;

		private readonly Color32 NormalColor = new Color32( 255, 255, 255, 255 );

		/// <summary>
		/// Each team entry's tweens are rewound and the entry hidden here, so that SetErrorMode can
		/// later show it and play the tweens forward from their start. The ticket panel and the
		/// three indicators built below are used by SetGamePanel and the ticket methods, so this
		/// must run before them.
		/// </summary>
		void Start() {
			if(RewardButton != null) {
				EventDelegate.Add( RewardButton.onClick, OpenRewardWindow );
			}

			foreach( OrderMatchTeamValue teamValue in TeamValueList ) {
				foreach( UITweener tween in teamValue.gameObject.GetComponents<UITweener>() ) {
					tween.ResetToBeginning();
				}
                NGUITools.SetActive(teamValue.gameObject, false);
            }

			EventDelegate.Add( RewardCloseButton.onClick, delegate(){
				if(SeHandler.Instance != null){
					SeHandler.Instance.Play(1);
				}
			});

            EventDelegate.Add(RankingRewardCloseButton.onClick, delegate () {
                if (SeHandler.Instance != null) {
                    SeHandler.Instance.Play(1);
                }
            });

            RankLabel.text = " ";
			TermLabel.text = " ";
			WinMedalLabel.text = " ";

            // The ticket panel component is added at runtime to the object named
            // "Panel_Double_Ticket" rather than assigned in the inspector.
            GameObject go = GameObject.Find("Panel_Double_Ticket");
            TwicePanel = go.AddComponent<ExciteMatchTwiceTicketPanel>();

            // Each indicator is always constructed, even if its path is not found; SetObject is
            // then skipped and its inner objects stay unset.
            SkillTwiceInformation = new TwiceInformationObject();
            GameObject target = GameObject.Find("ExciteMatch/ExciteMatch/Panel_Excite_Match/Panel_Qualification_Match/Panel_Battle_New/Skill/Double_Material");
            if (target != null) {
                SkillTwiceInformation.SetObject(target);
            }
            MedalTwiceInformation = new TwiceInformationObject();
            target = GameObject.Find("ExciteMatch/ExciteMatch/Panel_Excite_Match/Panel_Qualification_Match/Panel_Battle_New/Skill/Double_Medal");
            if (target != null) {
                MedalTwiceInformation.SetObject(target);
            }
            YpTwiceInformation = new TwiceInformationObject();
            target = GameObject.Find("ExciteMatch/ExciteMatch/Panel_Excite_Match/Panel_Qualification_Match/Panel_Battle_New/Skill/Double_YP");
            if (target != null) {
                YpTwiceInformation.SetObject(target);
            }

            target = GameObject.Find("ExciteMatch/ExciteMatch/Panel_Excite_Match/Panel_Qualification_Match/Panel_Battle_New/Skill/Button_Ticket");
            if (target != null) {
                TwiceWindowButton = target.GetComponent<UIButton>();
                // Opening the ticket window plays sound 0 through the static SeHandler.Play, not
                // the Instance call used elsewhere.
                EventDelegate.Add(TwiceWindowButton.onClick, delegate () {
                    SeHandler.Play(0);
                    TwicePanel.OpenWindow();
                });
            }
            // Starts empty so OpenTwiceResultWindow returns false until SetGamePanel supplies
            // ticket data.
            currentTicketInfoList = new List<ExciteMatchBoostTicketInfo>();
        }

		void Update() {

		}

		/// <summary>
		/// 選択したチーム編成でマッチングを開始
		/// </summary>
		private void StartExciteMatch() {
			// 試合開始
			PostCueNR( new ExciteMatchCue( Cue.Category.UI, ExciteMatchCue.Id.StartExciteMatch ).With( this.SelectedTeamId ) );
		}
		/// <summary>
		/// マッチングを開始するチーム編成を選ぶリストウィンドウを開く
		/// </summary>
		private void OpenOrderList() {
            if (SeHandler.Instance != null) {
	            SeHandler.Instance.Play(0);
	        }
            // Both order-panel flags are cleared before the list opens, so the list opens with
            // neither mode set.
            ExciteMatchOrderPanel.NPBTeamFlag = false;
            ExciteMatchOrderPanel.DreamMatchFlag = false;
            PostCueNR( new ExciteMatchCue( Cue.Category.UI, ExciteMatchCue.Id.ChangeHelpButton ).With( Define.UnifiedUrl.Id.ORDER_MATCH_ORDER_DETAIL ));
			PostCueNR( new ExciteMatchCue( Cue.Category.UI, ExciteMatchCue.Id.OpenOrderList ).With( this.SelectedTeamId ) );
		}

		public long SelectedTeamId = 0;

		/// <summary>
		/// Rewinds the reward list to its top before the window shows. The list is found through
		/// the button's UIPlayTween target; if the tween, its target or a scroll view is missing,
		/// the method returns early and sound 3 is not played.
		/// </summary>
		private void OpenRewardWindow() {
			if(SeHandler.Instance != null){
				SeHandler.Instance.Play(0);
			}

            UIPlayTween tween = RewardButton.GetComponent<UIPlayTween>();
            if(tween == null) {
            	return;
            }

            GameObject windowObject = tween.tweenTarget;
            if(windowObject == null) {
            	return;
            }

            UIScrollView scroll = windowObject.GetComponentInChildren<UIScrollView>();
            if(scroll == null) {
            	return;
            }


            scroll.ResetPosition();
            
			if(SeHandler.Instance != null){
				SeHandler.Instance.Play(3);
			}
            
		}

		/// <summary>
		/// Fills the panel for one match period. The ticket list is copied into
		/// currentTicketInfoList and the indicators refreshed before anything else, so ticket state
		/// is current even when exciteMatchId is 0 and the panel drops to blank mode. Ends by
		/// running SetErrorMode, so the team entries appear only after the labels are set.
		/// </summary>
		public IEnumerator SetGamePanel(int exciteMatchId, int wincount, int ranking, List<int> clearConditionRanks, List<ExciteMatchCondition> conditionList, ExciteMatchInfo info, List<ExciteMatchBoostTicketInfo> ticketInfo) {
            this.currentTicketInfoList = new List<ExciteMatchBoostTicketInfo>(ticketInfo);
            SetTwiceObject(ticketInfo);
            TwicePanel.SetWindow(ticketInfo);

            if (info.exciteMatchId == 0) {
				ShiftBlankMode();
				yield break;
			}

			if(RankingRewardButton != null) {
				// Handlers are cleared first because this runs on each refresh; without the Clear,
				// each call would add one more handler and a click would post the cue several
				// times. The delegate captures this call's exciteMatchId.
				RankingRewardButton.onClick.Clear();
				EventDelegate.Add( RankingRewardButton.onClick, delegate() {
					if(SeHandler.Instance != null) {
						SeHandler.Instance.Play(0);
					}
					PostCueNR( new ExciteMatchRankingCue( Cue.Category.UI, ExciteMatchRankingCue.Id.SelectRewardLineUp ).With( exciteMatchId ) );
				} );
			}

			// 期限
			var endTimeString = info.endAt;
			// When the end time has at least two colons, the last colon and everything after it
			// are dropped, e.g. "10:30:00" becomes "10:30". A string with one colon or none is
			// left unchanged.
			if (endTimeString.Contains(":") && endTimeString.IndexOf(":") != endTimeString.LastIndexOf(":")) {
				var indexOf = endTimeString.LastIndexOf (":");
				endTimeString = endTimeString.Remove (indexOf);
			}
			
			// Team entries are hidden again here; SetErrorMode decides whether they are shown.
			foreach (var teamValue in this.TeamValueList) {
				NGUITools.SetActive(teamValue.gameObject, false);
			}

			// Conditions are shown only when exactly three arrive. A condition is drawn as cleared
			// only when isClear is 1 and no team order error is flagged, so an order error shows
			// all three as not cleared.
			if( !conditionList.IsNullOrEmpty() && conditionList.Count == 3) {
				// 条件
				ConditionItems [0].SetCondition (!OrderMatchWorker.TeamOrderError && conditionList [0].isClear == 1, conditionList [0].name, 0);
				ConditionItems [1].SetCondition (!OrderMatchWorker.TeamOrderError && conditionList [1].isClear == 1, conditionList [1].name, 1);
				ConditionItems [2].SetCondition (!OrderMatchWorker.TeamOrderError && conditionList [2].isClear == 1, conditionList [2].name, 2);

				if(ResultPanel != null) {
					ResultPanel.SetOrderCondition( conditionList );
				}
			}

			// 勝利数
			if(wincount >= 1000000){
				wincount = 999999;
			}

			// ランキング
			if (ranking >= 1000000) {
				ranking = 999999;         
			}

			TermLabel.text = GetText(TextId.EXCITE_TIME_LIMIT_WC, new Dictionary<TextWildCard, string>(){{TextWildCard.EXCITE_MATCH_ENDAT,endTimeString}});
			WinMedalLabel.text = GetText(TextId.EXCITE_MEDAL_COUNT_WC, new Dictionary<TextWildCard, string>(){{TextWildCard.COMMON_COUNT_1,wincount.ToString()}});
			// A ranking of 0 means no participation and a negative ranking means outside the
			// ranked range; only positive values are printed as a rank.
			if (ranking == 0) {
				RankLabel.text = GetText(TextId.EXCITE_NO_JOIN);
			} else if (ranking < 0) {
				RankLabel.text = GetText(TextId.EXCITE_OUT_OF_RANGE);
			} else {
				RankLabel.text = GetText(TextId.EXCITE_RANK_WC, new Dictionary<TextWildCard, string> () {{ TextWildCard.EXCITE_MATCH_MY_RANKING,ranking.ToString () }});
			}

			yield return StartCoroutine( SetErrorMode() );
			yield break;
		}

		/// <summary>
		/// Rewinds every team entry's tweens, then puts each entry into its standby state.
		/// </summary>
		public void ShiftStandByMode() {
			SetBlank();
			foreach( OrderMatchTeamValue teamValue in TeamValueList ) {
				teamValue.SetStandBy();
			}
		}

		public void SetBlank() {
			// 値のクリア
			foreach( OrderMatchTeamValue teamValue in TeamValueList ) {
				foreach( UITweener tween in teamValue.gameObject.GetComponents<UITweener>() ) {
					tween.ResetToBeginning();
				}
			}
		}

		/// <summary>
		/// Used when no match is open (exciteMatchId 0): the order label gets normal color and the
		/// not-open text, the term and rank labels are blanked, and the team entries go to standby.
		/// </summary>
		public void ShiftBlankMode() {
			OrderLabel.color = NormalColor;
			OrderLabel.text = GetText( TextId.EXCITE_NO_OPEN );
			TermLabel.text = " ";
			RankLabel.text = " ";

			ShiftStandByMode();
		}

		/// <summary>
		/// 対戦相手のチーム情報の表示
		/// </summary>
		public void SetOpponentTeam(List<ExciteMatchOpponentTeamInfo> infoList) {
			if( infoList == null || infoList.Count <= 0 ) {
				return;
			}

			int count = 0;
			// チーム情報の格納先情報
			this.SelectedTeamId = 0;

			foreach( ExciteMatchOpponentTeamInfo teamInfo in infoList ) {
				this.TeamValueList[count].SetOrderMatchTeam( teamInfo, (count + 1) );
				count++;
			}
			// Sound 4 plays only when at least one team was set and the scene is in Match order
			// mode.
			if (count != 0 && ExciteMatchSceneWorker.GetOrderMode () == ExciteMatchScenePanel.OrderMode.Match) {
				SeHandler.Instance.Play(4);
			}
		}

		public void ButtonReset() {
			foreach( OrderMatchTeamValue teamValue in TeamValueList ) {
				teamValue.ButtonReset();
			}
		}

		public void ChangeButtons(int beforeBp) {
			foreach( OrderMatchTeamValue teamValue in TeamValueList ) {
				teamValue.SetButtons(beforeBp);

			}
		}

		/// <summary>
		/// Both captions are hidden first so only one can show. An order error takes precedence
		/// over an order lack; either flag keeps the team entries hidden and skips the search. With
		/// neither flag, the entries are shown, their tweens played forward, and a SearchPlayer cue
		/// posted.
		/// </summary>
		private IEnumerator SetErrorMode() {
			NGUITools.SetActive( OrderLackCaption, false );
			NGUITools.SetActive( OrderErrorCaption, false );
			if ( OrderMatchWorker.TeamOrderError || OrderMatchWorker.TeamOrderLack ) {
				foreach ( OrderMatchTeamValue teamValue in TeamValueList ) {
					NGUITools.SetActive( teamValue.gameObject, false );
				}
				if ( OrderMatchWorker.TeamOrderError != false) {
					SetOrderErrorMode();
				} else if ( OrderMatchWorker.TeamOrderLack != false) {
					SetOrderLackMode();
				}
			}
			else {
				foreach( OrderMatchTeamValue teamValue in TeamValueList ) {
					NGUITools.SetActive( teamValue.gameObject, true );
					foreach( UITweener tween in teamValue.gameObject.GetComponents<UITweener>() ) {
						tween.PlayForward();
					}
				}

				PostCueNR( new ExciteMatchCue( Cue.Category.UI, ExciteMatchCue.Id.SearchPlayer ) );
			}
			yield break;
		}

		private void SetOrderLackMode() {
			NGUITools.SetActive( OrderLackCaption, true );
			NGUITools.SetActive( OrderErrorCaption, false );
		}

		private void SetOrderErrorMode() {
			NGUITools.SetActive( OrderLackCaption, false );
			NGUITools.SetActive( OrderErrorCaption, true );
		}

        /// <summary>
        /// サーバー側の制約エラーなどの表示(順序・条件・Ticket数の表示)
        /// </summary>
        /// <param name="ErrorCode">The error code.</param>
        public bool SetErrorMode( int ErrorCode )
		{
			NGUITools.SetActive(CautionItems.TicketCaption, false);
			NGUITools.SetActive(CautionItems.OrderChangedCaption, false);
			NGUITools.SetActive(CautionItems.ConditionChangedCaption, false);

			// These delegates bind ReturnTop and RetrySearch by method name, so renaming either
			// method would leave the OK button with no working handler.
			SettingButton(CautionItems.ConditionChangedOkButton, new EventDelegate(this,"ReturnTop"));
			SettingButton(CautionItems.OrderChangedOkButton, new EventDelegate(this, "RetrySearch"));

			// The error code is set as a text wildcard before any caption text is fetched, so the
			// captions can include it.
			SetWildCard(TextWildCard.COMMON_COUNT_3, ErrorCode.ToString());

			switch(ErrorCode){
			case 2204:
			{
				BpCaptionPanel.SetTicketCaption(ExciteMatchSceneWorker.GetSelectBp());
				if(SeHandler.Instance != null){
					SeHandler.Instance.Play(2);
				}
				return false;
			}
			case 2205:
			{
				NGUITools.SetActive( CautionItems.OrderChangedCaption, true );
				CautionItems.OrderChangedCaptionLabel.text = GetText(TextId.E_EXCITE_MATCH_OPPONENT_ORDER_CHANGE);
				break;
			}
			case 2206:
			{
				NGUITools.SetActive( CautionItems.ConditionChangedCaption, true );
				CautionItems.ConditionChangedCaptionLabel.text = GetText(TextId.E_EXCITE_MATCH_ORDER_CONDITION_CHANGE);
				break;
			}
			default:
				OpenResultWindow();
				return true;
			}
			NGUIExtensions.ResetToBeginningWithPlay(CautionItems.WindowObject, 3);
			if(SeHandler.Instance != null){
				SeHandler.Instance.Play(2);
			}
            return false;
		}

		private void SettingButton(UIButton button,EventDelegate method)
		{
			// Clearing before adding keeps one handler per button however often SetErrorMode runs.
			button.onClick.Clear();
			EventDelegate.Add(button.onClick, method);
		}

		/// <summary>
		/// メインシーンに戻る
		/// </summary>
		private void ReturnTop() {
			PostCue( new ExciteMatchCue( Cue.Category.UI, ExciteMatchCue.Id.ReturnTopWindow ).With( true ) );
		}
		/// <summary>
		/// 対戦相手リスト再取得
		/// </summary>
		private void RetrySearch() {
			PostCueNR( new ExciteMatchCue( Cue.Category.UI, ExciteMatchCue.Id.SearchPlayer ) );
		}


		/// <summary>
		/// 勝敗ウィンドウオープンへ遷移
		/// </summary>
		public void OpenResultWindow() {
			ResultItem.OpenResult (ExciteMatchResultPanel.ResultSceneType.OrderMatch);
		}

		[System.Serializable]
		public class CautionCollection
		{
			public GameObject WindowObject;

			public GameObject TicketCaption;
			public UIButton TicketReturnButton;
			public UIButton TicketOptionButton;

			public GameObject OrderChangedCaption;
			public UILabel OrderChangedCaptionLabel;
			public UIButton OrderChangedOkButton;

			public GameObject ConditionChangedCaption;
			public UILabel ConditionChangedCaptionLabel;
			public UIButton ConditionChangedOkButton;
		}

		public List<OrderMatchConditionItem> ConditionItems;
		public CautionCollection CautionItems;
		public OrderMatchBpCaption BpCaptionPanel;

        /// <summary>
        /// Wraps one boost indicator: the parent object, its "On" child with the "Label_Time"
        /// countdown label, and its "Off" child.
        /// </summary>
        private class TwiceInformationObject {
            public GameObject InformationObject;
            public GameObject EnableObject;
            public GameObject DisableObject;
            public UILabel TimeLabel;

            public TwiceInformationObject() { }

            public void SetObject(GameObject parent) {
                if (parent == null) {
                    return;
                }
                this.InformationObject = parent;
                // FindChild is called with true, as for the other two children; SetObject expects
                // the "On" child to contain "Label_Time".
                this.EnableObject = parent.FindChild("On", true);
                GameObject target = this.EnableObject.FindChild("Label_Time", true);
                this.TimeLabel = target.GetComponent<UILabel>();
                this.DisableObject = parent.FindChild("Off", true);
            }

            /// <summary>
            /// Shows "On" or "Off". When disabling, any running countdown is cleared and the time
            /// label emptied so no stale time remains.
            /// </summary>
            public void SetEnable(bool enable) {
                NGUITools.SetActive(this.EnableObject, enable);
                NGUITools.SetActive(this.DisableObject, !enable);
                if (enable == false) {
                    CountDownTimer timer = this.TimeLabel.GetComponent<CountDownTimer>();
                    if(timer != null) {
                        timer.Clear();
                    }
                    this.TimeLabel.text = string.Empty;
                }
            }

            /// <summary>
            /// The label's UILocalizeCustom is disabled so the countdown alone sets its text. A
            /// CountDownTimer is added on first use and reused afterwards. A span of zero or less
            /// clears the timer and label and returns without starting a countdown.
            /// </summary>
            public void SetCountDown(TimeSpan span, string text_id, TextWildCard wild) {
                if (this.TimeLabel.GetComponent<UILocalizeCustom>() != null) {
                    this.TimeLabel.GetComponent<UILocalizeCustom>().enabled = false;
                }

                CountDownTimer timer = this.TimeLabel.GetComponent<CountDownTimer>();
                if (timer == null) {
                    timer = this.TimeLabel.gameObject.AddComponent<CountDownTimer>();
                    timer.labelCountDown = this.TimeLabel;
                }
                if(span.TotalSeconds <= 0.0d) {
                    timer.Clear();
                    TimeLabel.text = string.Empty;
                    return;
                }
                timer.SetCountDownWildCard(text_id, wild);
                timer.SetEndTime(span.ToString(), false, true, true);
                // When the countdown ends, the indicator switches itself to "Off" and empties the
                // label.
                timer.SetFinishCallback(delegate {
                    this.SetEnable(false);
                    this.TimeLabel.text = string.Empty;
                });
            }
        }

        private TwiceInformationObject SkillTwiceInformation;
        private TwiceInformationObject MedalTwiceInformation;
        private TwiceInformationObject YpTwiceInformation;
        private UIButton TwiceWindowButton;
        private ExciteMatchTwiceTicketPanel TwicePanel;
        private List<ExciteMatchBoostTicketInfo> currentTicketInfoList;

        /**
         * チーム対戦/次の対戦相手画面で、倍増チケットの表示を更新する
         * @para1 : 更新した倍増チケット情報
         */
        public void SetTwiceObject(List<ExciteMatchBoostTicketInfo> infoList) {
            bool materialEnable = false;
            bool medalEnable = false;
            bool ypEnable = false;
            if (infoList.IsNullOrEmpty() == false) {
                ExciteMatchBoostTicketInfo materialInfo = infoList.Find(x => x.type == (int)Define.CommonDefine.ExciteMatchTicketType.Material);
                if (materialInfo != null) {
                    materialEnable = this.SetTicketInfo(this.SkillTwiceInformation, materialInfo, TextId.EXCITE_MATERIAL_TIME, TextWildCard.EXCITE_MATCH_TICKET_TYPE_1);
                }
                ExciteMatchBoostTicketInfo medalInfo = infoList.Find(x => x.type == (int)Define.CommonDefine.ExciteMatchTicketType.Medal);
                if (medalInfo != null) {
                    medalEnable = this.SetTicketInfo(this.MedalTwiceInformation, medalInfo, TextId.EXCITE_MEDAL_TIME, TextWildCard.EXCITE_MATCH_TICKET_TYPE_2);
                }
                ExciteMatchBoostTicketInfo ypInfo = infoList.Find(x => x.type == (int)Define.CommonDefine.ExciteMatchTicketType.Yp);
                if (ypInfo != null) {
                    ypEnable = this.SetTicketInfo(this.YpTwiceInformation, ypInfo, TextId.EXCITE_YP_TIME, TextWildCard.EXCITE_MATCH_TICKET_TYPE_3);
                }
            }
            SkillTwiceInformation.SetEnable(materialEnable);
            MedalTwiceInformation.SetEnable(medalEnable);
            YpTwiceInformation.SetEnable(ypEnable);
            TwicePanel.SetWindow(infoList);
        }

        /**
         * チーム対戦/次の対戦相手画面での、倍増エリア表示更新処理
         * @para1 : 更新対象の倍増チケットtype
         */
        public void UpdateTwiceObject(int type) {
            List<ExciteMatchBoostTicketInfo> infoList = this.currentTicketInfoList;
            TwiceInformationObject caption = null;
            ExciteMatchBoostTicketInfo info = this.currentTicketInfoList.Find(x => x.type == type);
            string id = string.Empty;
            TextWildCard wild = TextWildCard.NONE;
            switch ((Define.CommonDefine.ExciteMatchTicketType)type) {
                case Define.CommonDefine.ExciteMatchTicketType.Material:
                    caption = this.SkillTwiceInformation;
                    id = TextId.EXCITE_MATERIAL_TIME;
                    wild = TextWildCard.EXCITE_MATCH_TICKET_TYPE_1;
                    break;
                case Define.CommonDefine.ExciteMatchTicketType.Medal:
                    caption = this.MedalTwiceInformation;
                    id = TextId.EXCITE_MEDAL_TIME;
                    wild = TextWildCard.EXCITE_MATCH_TICKET_TYPE_2;
                    break;
                case Define.CommonDefine.ExciteMatchTicketType.Yp:
                    caption = this.YpTwiceInformation;
                    id = TextId.EXCITE_YP_TIME;
                    wild = TextWildCard.EXCITE_MATCH_TICKET_TYPE_3;
                    break;
            }
            if(caption != null && info != null) {
                caption.SetEnable(this.SetTicketInfo(caption, info, id, wild));
            }
            this.TwicePanel.UpdateWindow(info, type);
        }

        /**
         * 倍増情報の更新（1-メソッドの下請け）
         * @para1 : 倍増情報
         * @para2 : 表示対象の倍増情報テキストID
         * @para3 : digitnum表記で使用する文字置換文字列
         * @return : 倍増適用中の場合はtrue
         */
        private bool SetTicketInfo(TwiceInformationObject caption, ExciteMatchBoostTicketInfo info, string text_id, TextWildCard wild) {
            // A ticket counts as active only when its rate is above 1 and some boost time remains,
            // e.g. rate 2 with 0 seconds left gives false and starts no countdown.
            bool enable = (info.rate > 1);
            if (enable) {
                TimeSpan span = TimeSpan.FromSeconds(info.remaingBoostSec);
                if(span.TotalSeconds > 0.0d) {
                    caption.SetCountDown(span, text_id, wild);
                }
                else {
                    enable = false;
                }
            }
            return enable;
        }

        /**
         * 倍増終了通知受信時の挙動。
         * @para1  : 倍増時間サーバー側カウントダウンのタイムスパン
         * @para2  : ticketタイプ
         * @para3  : チケット逆算するか否か。ここでいうチケットは、previewResult - useResultの計算結果、符号逆転でイメージしてください
         * @para4  : 逆算するときの値
         * @return : ticketタイプがこのエリアに存在しない場合はfalse
         */
        public bool OpenTwiceResultWindow(TimeSpan span, int itemType, int payType, int itemCount) {
            // Returns false, changing nothing, when no ticket data is held or the type has no
            // entry. Otherwise the entry's remaining seconds are replaced by the span, truncated
            // to whole seconds (90.7 s gives 90). Only when payType is 0 is the item count
            // overwritten with itemCount. The indicator and the ticket panel's result window are
            // then refreshed from the edited entry.
            if(this.currentTicketInfoList.IsNullOrEmpty()) {
                return false;
            }
            if (this.currentTicketInfoList.Find(x => x.type == itemType) != null) {
                this.currentTicketInfoList.Find(x => x.type == itemType).remaingBoostSec = (int)span.TotalSeconds;
                if(payType == 0) {
                    currentTicketInfoList.Find(x => x.type == itemType).itemInfo.itemNum = itemCount;
                }
            }
            else {
                return false;
            }
            this.UpdateTwiceObject(itemType);
            this.TwicePanel.OpenResultWindow(span, itemType);
            return true;
        }
    }
}
