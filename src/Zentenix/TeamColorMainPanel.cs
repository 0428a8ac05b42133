/*
 * Drives the main team color screen: the frame setting areas, the ticket count or remaining-days
 * display, the scrolling list of colors and a sidebar that switches to the dictionary, decides or
 * returns. Data arrives through the first OpenTeamColor cue and is kept in teamColorData; every
 * later redraw (PanelSet, TicketInfoSet, ViewListSet) reads from it. Cues from the TeamColor and
 * TeamOrganization streams are routed through callback tables built on first use. The flags
 * isBusy, IsWork, AllowInput, reOpen and windowType together decide which sidebar clicks act.
 * delayTime carries the length of the list animation into CoPlay, so the panel waits for the
 * animation.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zentenix.Define;
using Zentenix.TeamColor;

namespace Zentenix
{
    public class TeamColorMainPanel : UIElement, ICueReceiver<TeamOrganizationCue>, ICueReceiver<TeamColorCue>
    {            
        #region private variables
        /// <summary>
        /// リストアニメーション表示 再生間隔.
        /// </summary>
        private const float ListAnimationDeley = 0.1f;

        /// <summary>
        /// リストアニメーション表示 一度に表示するリスト最大数.
        /// </summary>
        private const int ListMaxNum = 11;

        /// <summary>
        /// リストアニメーション表示 リストの表示高さ.
        /// </summary>
        private const int ListItemHeight = 32;

        /// <summary>
        /// リストアニメーション表示 アニメ開始時の最低時間.
        /// </summary>
        private const float ListStartAnimationDeley = 0.2f;
        #endregion
        
        #region public variables
        /// <summary>ウインドウ区分</summary>
        public enum WindowType
        {
            /// <summary>
            /// TeamColorMain is the frame and list view; Dictionary is set when this panel closes
            /// and asks for the dictionary panel.
            /// </summary>
            TeamColorMain,                      // チームカラーメインパネル
            Dictionary,                         // 続刊パネル
        }

        /// <summary>ウインドウ区分</summary>
        public WindowType windowType = WindowType.TeamColorMain;

        /// <summary>
        /// PanelSet gives each of the SetAreas one ColorListPrefab row, fed from frameDataList at
        /// the same index.
        /// </summary>
        [System.Serializable]
        public class WidgetCollection
        {
            /// <summary>
            /// 総合力表示 ラベル
            /// </summary>
            public UILabel TotalParameterLabel;

            /// <summary>
            /// 総合力効果パネル表示ボタン
            /// </summary>
            public UIButton EffectPanelButton;

            /// <summary>
            /// スクロールビュー
            /// </summary>
            public UIScrollView ScrollView;

            /// <summary>
            /// 9枠の設定エリア
            /// </summary>
            public GameObject[] SetAreas;

            /// <summary>
            /// メッセージ
            /// </summary>
            public GameObject Message;
        }
        public WidgetCollection Widget;

        /// <summary>
        /// TicketInfoSet shows either RemainingDayObj or RemainingObj, chosen by whether any rest
        /// days remain.
        /// </summary>
        [System.Serializable]
        public class TicketCollection
        {
            /// <summary>
            /// 残枚数表示 ラベル
            /// </summary>
            public UILabel Remaining;

            /// <summary>
            /// 残枚数表示 オブジェクト
            /// </summary>
            public GameObject RemainingObj;

            /// <summary>
            /// 残期間表示 ラベル
            /// </summary>
            public UILabel RemainingDay;

            /// <summary>
            /// 残期間表示 オブジェクト
            /// </summary>
            public GameObject RemainingDayObj;

            /// <summary>
            /// 加算ボタン
            /// </summary>
            public UIButton PlusButton;

            /// <summary>
            ///　警告ボタン
            /// </summary>
            public UIButton AlertButton;
        }
        public TicketCollection Ticket;

        /// <summary>
        /// All five buttons share OnClickSidebarButton, which tells them apart through
        /// UIButton.current.
        /// </summary>
        [System.Serializable]
        public class SidebarCollection
        {
            /// <summary>
            /// メインパネル切替えボタン
            /// </summary>
            public UIButton TeamColorMainButton;

            /// <summary>
            /// 辞書パネル切替えボタン
            /// </summary>
            public UIButton DictionaryButton;

            /// <summary>
            /// 決定ボタン
            /// </summary>
            public UIButton DecideButton;

            /// <summary>
            /// 戻るボタン
            /// </summary>
            public UIButton ReturnButton;

            /// <summary>
            /// チームカラー切り替えボタン
            /// </summary>
            public UIButton TeamColorButton; 
        }
        public SidebarCollection Sidebar;

        /// <summary>
        /// チームカラーリスト項目.
        /// </summary>
        public GameObject ColorListPrefab;

        /// <summary>
        /// チームカラー一覧　項目
        /// </summary>
		public GameObject ColorSingleLinePrefab;

        /// <summary>
        /// サイドメニューパネル
        /// </summary>
        public GameObject SidePanel;

        /// <summary>
        /// 情報準備中フラグ (実行中のパネルは無効)
        /// </summary>
        public bool IsWork = false;
        #endregion

        #region private variables
        /// <summary>
        /// Cueコールバックテーブル情報.
        /// </summary>
        private Cue.CallBackTable<TeamColorCue> callBackTable = null;

        /// <summary>
        /// Cueコールバックテーブル情報.
        /// </summary>
        private Cue.CallBackTable<TeamOrganizationCue> callBackTeamOrganizationTable = null;

        /// <summary>
        /// チームカラーパネルに表示するデータ.
        /// </summary>
        private TeamColorData teamColorData = null;

        /// <summary>
        /// チームカラー辞書パネル
        /// </summary>
        private TeamColorDictionaryPanel dicPanel;

        /// <summary>
        /// オープンアニメキューイング管理用
        /// </summary>
        private float delayTime = 0f;

        /// <summary>
        /// 再表示フラグ
        /// </summary>
        private bool reOpen = false;

        /// <summary>
        /// サイドメニュー色操作
        /// </summary>
        private ButtonColorController colorController = null;

        /// <summary>
        /// パネルビジー状態
        /// </summary>
        private bool isBusy = false;
        #endregion

        #region mono method

        /// <summary>
        /// 開始処理
        /// </summary>
        void Start()
        {
            // 追加ボタン
            if (!SystemSetting.IsCBTVersion)
            {
                // In the CBT build the plus button gets no handler and is also hidden by CoOpen
                // and TicketInfoSet; the alert button opens the same ticket dialog in both builds.
                EventDelegate.Add(Ticket.PlusButton.onClick, OnClickAddTicket);
            }
            EventDelegate.Add(Ticket.AlertButton.onClick, OnClickAddTicket);

            // 効果一覧
            EventDelegate.Add(Widget.EffectPanelButton.onClick, OnEffectPanelButton);

            // The sidebar handlers, CloseTeamColor and CoPlayTemporaryAll use dicPanel directly,
            // so they rely on this lookup finding the dictionary panel.
            dicPanel = UIElement.FindElement<TeamColorDictionaryPanel>();

            AddCueReceiver(Cue.Stream.TeamColor, this);
            AddCueReceiver(Cue.Stream.TeamOrganization, this);

            UIButton[] Sidebars = new UIButton[] { Sidebar.TeamColorMainButton, Sidebar.DictionaryButton, Sidebar.DecideButton, Sidebar.ReturnButton, Sidebar.TeamColorButton };
            UIButtonDelegater.DelegateAddAll(OnClickSidebarButton, Sidebars);

            // ボタンの色変更だけ独立させる
            colorController = SidePanel.AddComponent<ButtonColorController>();
            // Only the coloring of the two named buttons is handed to the controller; CoOpen and
            // ButtonControll later choose its state with SetEnable(0) or SetEnable(1).
            if (colorController != null)
            {
                List<string> list = new List<string>() { "Button_Team_Color", "Button_Team_Color_List" };
                colorController.SetButtonList("Button_Team_Color", list);
            }

            // ビジー状態にする
            isBusy = true;
        }

        /// <summary>
        /// 破棄処理
        /// </summary>
        public override void OnDestroy()
        {
            // Undoes the cue registrations made in Start and drops the prefab references.
            base.OnDestroy();
            RemoveCueReceiver(this);
            ColorSingleLinePrefab = null;
            ColorListPrefab = null;
        }

        /// <summary>
        /// 外からパネルを開きなおす為のメソッド.
        /// </summary>
        /// <param name="o">UIEOpenメソッドと同じ.</param>
        protected override IEnumerator CoPlay(object o)
        {
            // Input stays off until UIEPlayFinished turns it back on.
            AllowInput = false;
            Widget.ScrollView.ResetPosition();
            // Waits at least 0.3 seconds, or longer when the list animation needs it, e.g. 1.5
            // seconds after a full page of 11 rows.
            float dTime = Mathf.Max(delayTime, 0.3f);
            yield return new WaitForSeconds(dTime);
            SeHandler.Instance.Play(3);
            yield return StartCoroutine(base.CoPlay(o));
        }

        /// <summary>
        /// UIエフェクト完了時に呼び出されるメソッド.
        /// </summary>
        private void UIEPlayFinished()
        {
            AllowInput = true;
        }

        /// <summary>
        /// <see cref="UIElement"/>のコルーチン.覗きだすアニメーションが終了した時に呼び出されます.
        /// </summary>
        /// <param name="o">引数.</param>
        protected override IEnumerator CoOpen(object o)
        {
            // ScreenID設定
            PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.PushSceneId).With(Zentenix.Define.UnifiedUrl.Id.TEAM_COLOR_MAIN));

            // Every open resets the sidebar to the main view: the main button is disabled, the
            // dictionary button enabled and input blocked.
            colorController.SetEnable(0);
            Sidebar.TeamColorMainButton.isEnabled = false;
            Sidebar.DictionaryButton.isEnabled = true;
            AllowInput = false;

            // チケット購入は完全無効.
            if (SystemSetting.IsCBTVersion) { Ticket.PlusButton.gameObject.SetActive(false); }

            // reOpen is set only when Decide is pressed from the dictionary view; it is reset
            // here, so only that one open plays the other sound.
            if (reOpen == true)
            {
                // こちらでは何もしない.
                reOpen = false;
                SeHandler.Instance.Play(100);
            }
            else
            {
                SeHandler.Instance.Play(3);
            }
            
            // The base open runs to completion before the player order panel's input is enabled
            // and the busy flag is cleared.
            yield return StartCoroutine(base.CoOpen(o));

            // サイドメニューを有効にする
            UIElement.FindElement<PlayerOrderMainPanel>().AllowInput = true;

            // The first-visit description starts only when the check passes, and its completion
            // callback does nothing.
            if (FirstDescriptionHelper.FirstDescriptionCheck(CommonDefine.SecretaryDescription.TeamColor))
            {
                FirstDescriptionHelper.FirstDescriptionStart(CommonDefine.SecretaryDescription.TeamColor, 
                                                                ()=>
                                                                {
                                                                });
            }
            
            // Until this point OnClickSidebarButton ignores every click; Start and CoOpenTeamColor
            // both set isBusy, and only the end of CoOpen clears it.
            isBusy = false;
        }
                  
        /// <summary>
        /// Cueを受信.
        /// </summary>
        /// <param name="_cue">Cue.</param>
        public void OnReceivedCue(TeamColorCue _cue)
        {
            if (callBackTable == null)
            {
                // OpenSelectPanel only blocks input and ReturnMainPanel only restores it;
                // ReOpenTeamColor redraws and restores input in CoReOpenTeamColor.
                callBackTable = new Cue.CallBackTable<TeamColorCue>()
                {
                    {TeamColorCue.Id.OpenTeamColor, (TeamColorCue c) => StartCoroutine(CoOpenTeamColor(c))},
                    {TeamColorCue.Id.OpenSelectPanel, (TeamColorCue c) => AllowInput = false},
                    {TeamColorCue.Id.ReturnMainPanel, (TeamColorCue c) => AllowInput = true},
                    {TeamColorCue.Id.ReOpenTeamColor, CoReOpenTeamColor},
                };
            }

            callBackTable.Execute(_cue);
        }

        /// <summary>
        /// Cueを受信.
        /// </summary>
        /// <param name="_cue">Cue.</param>
        public void OnReceivedCue(TeamOrganizationCue _cue)
        {
            if (callBackTeamOrganizationTable == null)
            {
                // The only TeamOrganization cue handled here is the caution dialog's button
                // result.
                callBackTeamOrganizationTable = new Cue.CallBackTable<TeamOrganizationCue>()
                {
                    {TeamOrganizationCue.Id.CautionDialogButton, OnReceivedCue_CautionDialog}
                };
            }

            callBackTeamOrganizationTable.Execute(_cue);
        }
        #endregion

        #region private method

        /// <summary>
        /// チームカラーパネル再表示
        /// </summary>
        /// <param name="cue">キュー</param>
        private void CoReOpenTeamColor(TeamColorCue cue)
        {
            // 情報を受け取る
            TeamColorCue.ReOpenType type = (TeamColorCue.ReOpenType)(int)cue.parameter;
            // 差分確認
            Sidebar.DecideButton.isEnabled = teamColorData.TeamColorDifferenceInfo();

            // Ticket redraws tickets and frames; Color redraws frames and plays a sound; Default
            // redraws both, then either reopens the panel (after Decide from the dictionary) or
            // re-enables the Return and Dictionary buttons that Decide disabled.
            if (type == TeamColorCue.ReOpenType.Ticket)
            {
                TicketInfoSet();
                PanelSet();
            }
            else if (type == TeamColorCue.ReOpenType.Color)
            {
                PanelSet();
                SeHandler.Instance.Play(100);
            }
            else if (type == TeamColorCue.ReOpenType.Default)
            {
                TicketInfoSet();
                PanelSet();

                if (reOpen == true)
                {
                    Open();
                }
                else
                {
                    Sidebar.ReturnButton.isEnabled = true;
                    Sidebar.DictionaryButton.isEnabled = true;
                }
            }
            
            // Input is restored for every reopen type, including one that matches no branch.
            AllowInput = true;
        }

        /// <summary>
        /// UIE OPEN完了イベント
        /// </summary>
        private void UIEOpenFinished()
        {
            // Re-enables the two buttons that the Decide branch of OnClickSidebarButton disables.
            Sidebar.ReturnButton.isEnabled = true;
            Sidebar.DictionaryButton.isEnabled = true;
        }

        /// <summary>
        /// チームカラー画面開く.
        /// </summary>
        /// <param name="cue">Cue</param>
        /// <returns>コルーチン</returns>
        private IEnumerator CoOpenTeamColor(TeamColorCue cue)
        {
            // Set busy until CoOpen finishes, so sidebar clicks during loading are ignored.
            isBusy = true;
            // Only the first OpenTeamColor cue supplies data; later cues reuse the stored
            // teamColorData, and the redraws below read it again.
            if (teamColorData == null)
            {
                teamColorData = (TeamColorData)cue.parameter;
                windowType = WindowType.TeamColorMain;
            }

            // IsWork lets Decide act. Return clears it; the cancel path of the TeamColorLost
            // dialog sets it again.
            IsWork = true;

            PanelSet();
            TicketInfoSet();
            ViewListSet();

            // One frame passes between building the list and calling Open.
            yield return null;

            // 同じフローを流す
            Open();
        }

        /// <summary>
        /// セット
        /// </summary>
        private void PanelSet()
        {
            Widget.TotalParameterLabel.text = teamColorData.totalWarPower.ToString();

            // リスト削除
            foreach (GameObject go in Widget.SetAreas)
            {
                // Children are counted first and destroyed by index; Unity defers Destroy to the
                // end of the frame, so the indices do not shift during the loop.
                int count = go.transform.childCount;

                for (int i = 0; i < count; i++)
                {
                    Transform child = go.transform.GetChild(i);
                    Destroy(child.gameObject);
                }
            }

            // 本情報 
            int cnt = 0;
            // Each area gets one new row fed from frameDataList at the same index, so the list
            // needs at least as many entries as there are areas; cnt is also passed to the row as
            // its index.
            foreach (GameObject set in Widget.SetAreas)
            {
                GameObject obj = AddChild(set, ColorListPrefab);
                obj.GetComponent<TeamColorSettingListValue>().SettingListSet(teamColorData.frameDataList[cnt], cnt);
                cnt++;
            }
        }

        /// <summary>
        /// チケット情報セット
        /// </summary>
        private void TicketInfoSet()
        {
            // Each call first hides the alert button and both remaining-info displays, then shows
            // exactly one display below.
            if (SystemSetting.IsCBTVersion)
            {
                Ticket.PlusButton.gameObject.SetActive(false);
            }
            else
            {
                Ticket.PlusButton.gameObject.SetActive(true);
            }
            Ticket.AlertButton.gameObject.SetActive(false);
            Ticket.RemainingDayObj.SetActive(false);
            Ticket.RemainingObj.SetActive(false);

            // 期間券系
            if (teamColorData.farmeRestDays > 0)
            {
                Ticket.RemainingDay.text = teamColorData.farmeRestDays.ToString();
                Ticket.RemainingDayObj.SetActive(true);

                // Fewer than 3 days left swaps the plus button for the alert button: 2 days shows
                // the alert, 3 days keeps the plus button.
                if (teamColorData.farmeRestDays < 3)
                {
                    Ticket.PlusButton.gameObject.SetActive(false);
                    Ticket.AlertButton.gameObject.SetActive(true);
                }
            }
            else
            {
                // With zero or fewer rest days, the ticket count is set as the Integer_120
                // wildcard value before the COLOR_REMAINING text is fetched for the label.
                SetWildCard(TextWildCard.Integer_120, teamColorData.farmeTicketNum.ToString());

                Ticket.Remaining.text = GetText(TextId.COLOR_REMAINING);
                Ticket.RemainingObj.SetActive(true);
            }
        }

        /// <summary>
        /// リスト表示セット.
        /// </summary>
        private void ViewListSet()
        {
            // リスト編集
            List<ExtendTeamColorInfo> spec = teamColorData.GetExtendTeamColorInfo();

			// スクロールビューのリストを削除
			Widget.ScrollView.GetComponent<UIScrollContent>().ClearAll();
            // The empty-list message is hidden first and shown again only when there are no
            // entries; list building still runs for an empty list.
            Widget.Message.SetActive(false);

            if (spec.Count <= 0)
            {
                Widget.Message.SetActive(true);
            }

            List<GameObject> list = new List<GameObject>();
            foreach (ExtendTeamColorInfo e in spec)
            {
                GameObject go = AddChild(Widget.ScrollView.gameObject, this.ColorSingleLinePrefab);
                // isNew is held as a number, and any positive value shows the NEW mark.
                bool isNew = (e.colorInfo.isNew > 0) ? true : false;
                go.GetComponent<TeamColorListValue>().SimpleInfoSet(e.colorSpec, isNew);
                list.Add(go);
            }

            // 0.4 seconds is the delay before the first row starts to move.
            SetupListAnimation(Widget.ScrollView, list, ListItemHeight, ListMaxNum, 0.4f, ListAnimationDeley);
        }

        /// <summary>
        /// リストスクロースビューのアニメーションセット
        /// </summary>
        /// <param name="scrollView">スクロールビュー</param>
        /// <param name="itemList">アイテムリスト</param>
        /// <param name="itemHeight">アイテム高さ</param>
        /// <param name="itemCountInPage">ページ内のアイテム数</param>
        /// <param name="startDelay">初回再生までの遅延時間(Sec)</param>
        /// <param name="incrementalDelay">アイテムが再生されるごとに加算される遅延時間(Sec)</param>
        void SetupListAnimation(UIScrollView scrollView, List<GameObject> itemList, int itemHeight, int itemCountInPage, float startDelay, float incrementalDelay)
        {
            // データに添った順にならべる
            scrollView.GetComponent<UIScrollContent>().SortSimple();

            // Every row position uses z 0.
            const float invokeDelta = 0.0f;

            // リストの位置を決める
            for (int i = 0; i < itemList.Count; i++)
            {
                GameObject obj = itemList[i].gameObject;
                // Each row is placed at its final slot first at -itemHeight * i, e.g. row 2 at
                // -64, and then ResetPosition is called.
                obj.transform.localPosition = new Vector3(0f, -itemHeight * i, invokeDelta);
            }

            scrollView.ResetPosition();

            // リストの総数と一度に表示出来る個数を比較する
            int count = Mathf.Min(itemList.Count, itemCountInPage);
            TweenPosition tpLast = null;

            // アニメーションを組んでいく
            // アップデートコール回数遅延.
            delayTime = ListAnimationDeley;

            // パネルの大きさ.
            float panelH = -scrollView.panel.height;

            // Only the first min(count, 11) rows animate. Each starts at the panel's negative
            // height and slides to its slot after startDelay + incrementalDelay * i, e.g. row 3
            // starts after 0.4 + 0.3 = 0.7 seconds.
            for (int i = 0; i < count; i++)
            {
                // tween position.
                GameObject current = itemList[i].gameObject;
                // Each row prefab must carry a TweenPosition; the row is also moved to the start
                // point at once, so it does not appear at its slot before the tween runs.
                TweenPosition tp = current.GetComponent<TweenPosition>();
                tp.from = new Vector3(0f, panelH, invokeDelta);
                tp.to = new Vector3(0f, -itemHeight * i, invokeDelta);
                tp.delay = startDelay + incrementalDelay * i;

                // 可視的にちらつきを修正
                current.transform.localPosition = new Vector3(0f, panelH, invokeDelta);

                // The last animated row has the largest delay, so its delay is added to delayTime,
                // e.g. 11 rows give 0.1 + 0.4 + 1.0 = 1.5 seconds, which CoPlay then waits.
                tpLast = tp;
            }

            // 表示以上のリストは非表示にする
            for (int i = count; i < itemList.Count; i++)
            {
                // Rows past the first page lose their tween and stay fixed at their final slot.
                GameObject current = itemList[i];
                Destroy(current.GetComponent<TweenPosition>());
                current.transform.localPosition = new Vector3(0f, -itemHeight * i, invokeDelta);
            };

            // 最終的なリストの位置を調整してもらう
            if (tpLast != null)
            {
                // 遅延終了までの時間を調整.
                delayTime += tpLast.delay;

                // When the last row lands, the scrollbars and position are refreshed once, and the
                // callback list is cleared so later runs of that tween do not repeat the refresh.
                tpLast.SetOnFinished(
                    delegate {
                        scrollView.UpdateScrollbars();
                        scrollView.ResetPosition();
                        tpLast.onFinished.Clear();
                    });
            }
        }

        /// <summary>
        /// 効果一覧ボタン押下
        /// </summary>
        private void OnEffectPanelButton()
        {
            SeHandler.Instance.Play(0);

            // Input stays off until the effect panel's close button posts ReturnMainPanel.
            this.AllowInput = false;
            // The effect panel's OpenEffectPanel handler casts this parameter to
            // EffectPanelPlayerInfo and reads these three fields.
            PostCue(new TeamColorCue(Cue.Category.UI, TeamColorCue.Id.OpenEffectPanel).
                                      With(new TeamColorCue.EffectPanelPlayerInfo()
                                            { 
                                              effectedPlayerInfo = teamColorData.effectedPlayerInfo,
                                              fielderPlayers = teamColorData.fielderPlayers,
                                              pitcherPlayers = teamColorData.pitcherPlayers
                                            }));
        }

        /// <summary>
        /// チケット追加ボタン押下
        /// </summary>
        private void OnClickAddTicket()
        {
            SeHandler.Instance.Play(0);

            // The dialog parameters are filled from the stored ticket count, rest days and limit
            // in teamColorData.
            TeamOrganizationCue.TicketDialogParam dialogParam = new TeamOrganizationCue.TicketDialogParam();
            dialogParam.type = TeamOrganizationCue.TicketDialogType.TeamColorUp;
            dialogParam.isChanged = true;
            dialogParam.ticketNum = teamColorData.farmeTicketNum;
            dialogParam.day = teamColorData.farmeRestDays;
            dialogParam.limitTime = teamColorData.frameLimit;

            PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.TicketDialog).With(dialogParam));
        }

        /// <summary>
        /// コーチング契約解除ダイアログの応答
        /// </summary>
        /// <param name="cue">Cue</param>
        private void OnReceivedCue_CautionDialog(TeamOrganizationCue cue)
        {
            // The parameter must be a CautionDialogButtonParam, or the cast throws.
            TeamOrganizationCue.CautionDialogButtonParam dialogParam = (TeamOrganizationCue.CautionDialogButtonParam)cue.parameter;

            switch (dialogParam.type)
            {
                // TeamColorLost is the dialog that Return posts when differences exist: OK leaves
                // for the player order screen, and cancel readies and reopens this panel.
                case TeamOrganizationCue.CautionDialogType.TeamColorLost:
                    if (dialogParam.isOK == true)
                    {
                        Sidebar.DecideButton.isEnabled = false;

                        PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.PopSceneId));
                        PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.SideBarMenuButton).With(TeamOrganizationCue.SideBarButtonId.PlayerOrder));
                    }
                    else
                    {
                        // IsWork is set again because the Return click cleared it.
                        IsWork = true;
                        UIPlayTween[] arrayTween = Sidebar.TeamColorButton.GetComponents<UIPlayTween>();
                        StartCoroutine(CoPlayTemporaryAll(arrayTween));
                        Open();
                    }
                    break;
                // With OK on TeamColorLostMain, the differences are cleared and the main menu is
                // requested; cancel does nothing.
                case TeamOrganizationCue.CautionDialogType.TeamColorLostMain:
                    if (dialogParam.isOK == true)
                    {
                        teamColorData.TeamColorDifferenceInfoClear();
                        PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.SideBarMenuButton).With(TeamOrganizationCue.SideBarButtonId.MainMenu));
                    }
                    break;
            }
        }

        /// <summary>
        /// 再生後、戻す
        /// </summary>
        /// <param name="playTweens">UIPlayTween群</param>
        /// <returns>コルーチン</returns>
        private IEnumerator CoPlayTemporaryAll(UIPlayTween[] playTweens)
        {
            // Waits one frame before blocking input.
            yield return null;

            this.AllowInput = false;
            bool finish = false;

            // 辞書画面から開いたら親画面へ戻す
            if(this.windowType == WindowType.Dictionary)
            {
                // Leaving from the dictionary view closes the dictionary panel and switches back
                // to the main view.
                this.windowType = WindowType.TeamColorMain;
                dicPanel.Close();
            }
            // 最後にあるコールバックを書き換える
            EventDelegate.Add(playTweens[playTweens.Length - 1].onFinished, delegate()
            {
                // Only the last tween's finish is awaited, so the array must hold at least one
                // UIPlayTween.
                finish = true;
            });
            
            // 再生させる
            foreach (UIPlayTween tween in playTweens)
            {
                tween.PlayTemporary();
            }

            // Input comes back only after that last tween has finished.
            while (!finish)
            {
                yield return null;
            }
            // 解除する
            this.AllowInput = true;
        }

        /// <summary>
        /// ボタンの状態を操作
        /// </summary>
        private IEnumerator ButtonControll(int index)
        {
            // Applies the button color state one frame after the call.
            yield return null;

            colorController.SetEnable(index);
        }

        /// <summary>
        /// サイドバーボタン押下
        /// </summary>
        private void OnClickSidebarButton()
        {
            // ビジー状態なら通知を無視
            if (isBusy) { return; }

            // メイン
            if (UIButton.current == Sidebar.TeamColorMainButton)
            {
                // メインに帰る
                if (windowType == WindowType.TeamColorMain)
                {
                    // Already on the main view, so there is nothing to switch.
                    return;
                }

                // 遷移できなければ帰る.
                if (dicPanel.animation)
                {
                    // The switch is refused while the dictionary panel is animating, and the
                    // button colors are set back with SetEnable(1).
                    StartCoroutine(ButtonControll(1));
                    return;
                }

                Sidebar.TeamColorMainButton.isEnabled = false;
                Sidebar.DictionaryButton.isEnabled = true;

                this.windowType = WindowType.TeamColorMain;

                SeHandler.Instance.Play(0);
                // Reopens this panel while the dictionary panel closes.
                Play();
                dicPanel.Close();
            }

            // 辞書
            else if (UIButton.current == Sidebar.DictionaryButton)
            {
                // 遷移できなければ帰る.
                if (!AllowInput)
                {
                    // Refused while input is blocked, and the button colors are set back with
                    // SetEnable(0).
                    StartCoroutine(ButtonControll(0));
                    return;
                }

                Sidebar.TeamColorMainButton.isEnabled = true;
                Sidebar.DictionaryButton.isEnabled = false;
                AllowInput = false;

                this.windowType = WindowType.Dictionary;
                // This panel closes, and DictionaryPanelOpen asks for the dictionary panel to
                // open.
                this.Close();
                
                SeHandler.Instance.Play(0);
                PostCue(new TeamColorCue(Cue.Category.UI, TeamColorCue.Id.DictionaryPanelOpen));                
            }

            // 決定/編集
            else if (UIButton.current == Sidebar.DecideButton)
            {
                // 開きかけ中は何も出来ないようにする
                if (IsWork == false) { return; }

                // From the dictionary view, Decide needs the dictionary panel's input, closes that
                // panel and sets reOpen, so a later Default reopen calls Open. From the main view
                // it needs this panel's input.
                if (windowType == WindowType.Dictionary)
                {
                    if (!dicPanel.AllowInput)
                    {
                        return;
                    }

                    // 再表示をする
                    this.windowType = WindowType.TeamColorMain;
                    dicPanel.Close();
                    reOpen = true;
                }
                else if (windowType == WindowType.TeamColorMain)
                {
                    // 遷移できなければ帰る.
                    if (!AllowInput)
                    {
                        return;
                    }
                }

                SeHandler.Instance.Play(137);
                // These two buttons are turned back on by UIEOpenFinished or by a Default reopen
                // that does not reopen the panel.
                Sidebar.DictionaryButton.isEnabled = false;
                Sidebar.ReturnButton.isEnabled = false;

                // After DecideButtonClick is posted, input stays off until a ReOpenTeamColor or
                // ReturnMainPanel cue turns it on.
                PostCue(new TeamColorCue(Cue.Category.UI, TeamColorCue.Id.DecideButtonClick));
                AllowInput = false;
            }

            // 戻る
            else if (UIButton.current == Sidebar.ReturnButton)
            {
                // Clearing IsWork makes Decide do nothing until the panel is readied again.
                IsWork = false;
                SeHandler.Instance.Play(1);
               
                // 確認
                if (teamColorData.TeamColorDifferenceInfo())
                {
                    // With unsaved differences the caution dialog is posted and the return tweens
                    // are played; the answer comes back as TeamColorLost in
                    // OnReceivedCue_CautionDialog.
                    PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.CautionDialog).With(TeamOrganizationCue.CautionDialogType.TeamColorLost));

                    UIPlayTween[] arrayTween = Sidebar.ReturnButton.GetComponents<UIPlayTween>();
                    StartCoroutine(CoPlayTemporaryAll(arrayTween));
                }
                else
                {
                    // With no differences the screen is left at once.
                    CloseTeamColor();
                }
            }
        }

        /// <summary>
        /// 試合開始へと戻る
        /// </summary>
        private void CloseTeamColor()
        {
            // The dictionary panel is closed whichever view is current, then the return tweens
            // play and the order screen is requested.
            dicPanel.Close();

            // 戻すアニメーション
            UIPlayTween[] arrayTween = Sidebar.ReturnButton.GetComponents<UIPlayTween>();
            StartCoroutine(CoPlayTemporaryAll(arrayTween));

            // サイドメニューを有効にする
            UIElement.FindElement<PlayerOrderMainPanel>().AllowInput = true;

            // ScreenID解除
            PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.PopSceneId));

            // サイドメニューを操作
            PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.SideBarMenuButton).With(TeamOrganizationCue.SideBarButtonId.PlayerOrder));
        }
        #endregion
    }
}
