/*
 * Runs the contract-extension screen. The player picks fielders, pitchers or managers from source
 * lists, the picks stack in a drop pane, and the panel works out how many tickets of each kind
 * they would use before it allows a confirm. Ticket counts and the three lists come from
 * ContractSceneWorker, either returned at once or delivered through a callback. They fill the list
 * panels and then targetList, targetManagerList and the rows in targeItemsList. Every add, remove
 * or clear recomputes the source-list exclusions and useTicketCount, which decides whether Decide
 * is enabled. Confirming sends the picked ids to the worker, shows a completion dialog, and on OK
 * clears the picks and asks the worker to refresh, while shop and main-screen navigation is only
 * reported through EventHandler.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using static Zentenix.Define.CommonDefine;
using Zentenix.ProtocolService.Param;
using static Zentenix.ProtocolService.ExtensionContract;


namespace Zentenix
{
    /// <summary>
    /// Extend-contract screen. The player and manager picks are kept in targetList and
    /// targetManagerList, their stack-view rows in targeItemsList, and the ticket counts they need
    /// in useTicketCount.
    /// </summary>
    public class ExtendContractMainPanel : UIElement
    {
        #region Fields

        // 画面遷移アニメーションのグループID
        private const int TweenGroupOpen = 1;
        /// <summary>
        /// Played on the panel's own gameObject when Button_Main is pressed, before GoToMain is
        /// posted.
        /// </summary>
        private const int TweenGroupClose = 4;
        /// <summary>
        /// Used for both the confirm and the completion dialog, which share DialogPanel.Base as
        /// their tween target.
        /// </summary>
        private const int TweenGroupOpenConfirmDialog = 3;
        private const int TweenGroupCloseCautionDialog = 4;
        /// <summary>
        /// Played on PlayerList.gameObject each time the fielder or pitcher list is opened.
        /// </summary>
        private const int TweenGroupBackupListOpen = 1;

        // Audio定義
        private const int AlertConfirm = 1;
        /// <summary>
        /// Sound ids passed to SeHandler. AlertConfirm is used for Button_Main.
        /// </summary>
        private const int AlertComplete = 2;
        /// <summary>
        /// Played right after the 0.3 s delay that comes before the confirm dialog animates.
        /// </summary>
        private const int DialogOpen = 3;

        // 表示数
        private const int StackViewItemCount = 2;

        // 残り契約年数の上限
        private const int ContractYearLimit = 80;

        // 延長される年数
        private const int ExtendedYears = 20;

        [Serializable]
        public class WidgetsGroup
        {
            /// <summary>
            /// Both tweens target this root. The open animation is reset on it in Start and played
            /// on it in CoOpen.
            /// </summary>
            public GameObject ScreenAll;
        }

        [Serializable]
        public class SidebarGroup
        {
            /// <summary>
            /// Owned counts, copied from worker.TicketCount by UpdateTicketCount. They are not
            /// reduced by the current picks.
            /// </summary>
            public UILabel FielderTicketCount;
            public UILabel PitcherTicketCount;
            public UILabel CommonTicketCount;
        }

        [Serializable]
        public class SelectedPaneGroup
        {
            public UISprite FlashDropArea;
            /// <summary>
            /// Holds the picked rows as child objects. It is re-sorted on every add and remove.
            /// </summary>
            public UIScrollViewCustom DropStackView;
            /// <summary>
            /// Shown whenever no pick remains and hidden on the first add.
            /// </summary>
            public UILabel NoTargetLabel;
            /// <summary>
            /// Hidden until PanelOpen, and enabled only when at least one pick exists and no use
            /// count goes past what is owned.
            /// </summary>
            public UIButton DecideButton;
        }

        [Serializable]
        public class DialogPanelGroup
        {
            /// <summary>
            /// Parent of both dialogs. Opening either one animates this object.
            /// </summary>
            public UIPanel Base;
            public UIAlertDialogHelper ConfirmDialog;
            public UIAlertDialogHelper CompleteDialog;
            /// <summary>
            /// Use counts shown in the confirm dialog, copied from useTicketCount without
            /// recomputing.
            /// </summary>
            public UILabel FielderUseTicketCount;
            public UILabel PitcherUseTicketCount;
            public UILabel CommonUseTicketCount;
            /// <summary>
            /// Rest counts, owned minus used, computed when the confirm dialog opens.
            /// </summary>
            public UILabel FielderRestTicketCount;
            public UILabel PitcherRestTicketCount;
            public UILabel CommonRestTicketCount;
        }

        [Serializable]
        public class ColorsGroup
        {
            public Color32 LimitOver = new Color32(227, 51, 51, 255);
            public Color32 LimitUnder = new Color32(255, 255, 255, 255);
        }

        // ウィジェットを格納したクラスオブジェクト
        public WidgetsGroup Widgets;
        public SidebarGroup Sidebar;
        public SelectedPaneGroup SelectedPane;
        public DialogPanelGroup DialogPanel;
        public ColorsGroup Colors;
        /// <summary>
        /// Instantiated under DropStackView once per pick. The reference is dropped in OnDestroy.
        /// </summary>
        public GameObject ContractTargetListItemPrefab;
        public SelectPlayerListPanel PlayerList;
        public ManagerListPanel ManagerList;
        /// <summary>
        /// Owned counts, replaced by worker.TicketCount in UpdateTicketCount and read by the use
        /// and rest calculations.
        /// </summary>
        public ContractSceneWorker.TicketCountGroup ticketCount;
        /// <summary>
        /// What the current picks would consume. UpdateUseTicketCount overwrites it after each
        /// change to the picks.
        /// </summary>
        public ContractSceneWorker.TicketCountGroup useTicketCount;


        // 契約ワーカー
        private ContractSceneWorker worker;

        // 一覧
        private List<PlayerInfo> fielderList;
        /// <summary>
        /// The latest lists from the worker, overwritten on each open and by Contract All.
        /// </summary>
        private List<PlayerInfo> pitcherList;
        private List<ManagerCard> managerList;

        // 選択対象一覧
        private List<PlayerInfo> targetList;
        /// <summary>
        /// Picked managers, matched by info.planLineId. Each one costs one common ticket.
        /// </summary>
        private List<ManagerCard> targetManagerList;
        /// <summary>
        /// Row components for both kinds of pick, in the order they were added.
        /// </summary>
        private List<ExtendContractTargetListItem> targeItemsList;

        /// <summary>
        /// Created in Start instead of being serialized. Every animation coroutine in this class
        /// runs through playTween.
        /// </summary>
        private UIPlayTween playTween;
        private UIPlayTween playTween2;

        /// <summary>
        /// True while the manager list is the visible source list. CoRefresh reads it to choose
        /// which list to reload.
        /// </summary>
        private bool managerOpenFlg;

        // Event handler
        public event Action<object, ExtendContractEventArgs> EventHandler;

        #endregion

        #region MonoBehaviour functions and event

        /// <summary>
        /// The collections are created before Start so that adding, removing and counting tickets
        /// never meet a null list. useTicketCount is replaced with a fresh instance, which discards
        /// any value set in the inspector.
        /// </summary>
        public override void Awake()
        {
            base.Awake();

            targetManagerList = new List<ManagerCard>();
            targetList = new List<PlayerInfo>();
            targeItemsList = new List<ExtendContractTargetListItem>();
            useTicketCount = new ContractSceneWorker.TicketCountGroup();
        }

        /// <summary>
        /// Drops the prefab reference before the base teardown.
        /// </summary>
        public override void OnDestroy()
        {
            ContractTargetListItemPrefab = null;
            base.OnDestroy();
        }

        /// <summary>
        /// Use this for initialization
        /// </summary>
        private void Start()
        {
            /* 表示初期設定 */
            ManagerList.gameObject.SetActive(false);
            // PanelOpen, Refresh and every list coroutine call worker, so they depend on Start
            // having run first.
            worker = SceneManager.FindWorker<ContractSceneWorker>();
            SelectedPane.DropStackView.GetComponent<UIScrollContent>().notCalculateWidgetBoundsInactive = true;


            /* アニメーション設定 */
            playTween = gameObject.AddComponent<UIPlayTween>();
            // Both tweens animate the whole screen, enable it if it is disabled, include child
            // tweens, and reset before each play.
            playTween.tweenTarget = Widgets.ScreenAll;
            playTween.ifDisabledOnPlay = AnimationOrTween.EnableCondition.EnableThenPlay;
            playTween.includeChildren = true;
            playTween.resetOnPlay = true;

            playTween2 = gameObject.AddComponent<UIPlayTween>();
            playTween2.tweenTarget = Widgets.ScreenAll;
            playTween2.ifDisabledOnPlay = AnimationOrTween.EnableCondition.EnableThenPlay;
            playTween2.includeChildren = true;
            playTween2.resetOnPlay = true;

            /* コールバック設定 */
            this.PlayerList.Callbacks.OnDoubleClick = OnDoubleClickMiniCard;
            this.PlayerList.Callbacks.OnClick = OnClickMiniCard;
            // The customize hook does nothing, so rows stay as the list builds them.
            this.PlayerList.Callbacks.OnItemCustomize = OnPlayerListItemCustomize;
            this.ManagerList.Callbacks.OnDoubleClick = OnDoubleClickManagerCard;
            // Clicks on either list reach one of the two OnClickMiniCard overloads, chosen by
            // argument type: PlayerInfo or ManagerCard.
            this.ManagerList.Callbacks.OnClick = OnClickMiniCard;

            SelectedPane.DecideButton.gameObject.SetActive(false);

            // The screen starts at the start of the open animation and stays there until PanelOpen
            // plays it.
            playTween.ResetToBeginning(Widgets.ScreenAll, TweenGroupOpen);

        }

        /// <summary>
        /// Update is called once per frame
        /// </summary>
        private void Update()
        {

        }

        #endregion


        #region Elemental methods

        /// <summary>
        /// ボタンクリック
        /// </summary>
        public void OnButtonClick()
        {
            // Mainボタンは確認音を鳴らす
            if (UIButton.current.name == "Button_Main")
            {
                SeHandler.Instance.Play(AlertConfirm);
            }
            else
            {
                SeHandler.Instance.Play(SeHandlerSounds.Button);
            }

            // Dispatches on the clicked widget's name. An unrecognised name only plays the button
            // sound.
            switch (UIButton.current.name)
            {
                case "Toggle_Player_Batter":
                    // managerOpenFlg is set along with the visible list, so a later Refresh
                    // reopens the same source list.
                    managerOpenFlg = false;
                    PlayerList.gameObject.SetActive(true);
                    ManagerList.gameObject.SetActive(false);
                    StartCoroutine(CoOpenFielderList());
                    break;

                case "Toggle_Player_Pitcher":
                    managerOpenFlg = false;
                    PlayerList.gameObject.SetActive(true);
                    ManagerList.gameObject.SetActive(false);
                    StartCoroutine(CoOpenPitcherList());
                    break;

                case "Toggle_Player_Manager":
                    // The player list is hidden before the manager list loads, so only one source
                    // list is active at a time.
                    managerOpenFlg = true;
                    PlayerList.gameObject.SetActive(false);
                    ManagerList.gameObject.SetActive(true);
                    StartCoroutine(CoOpenManagerList());
                    // Both coroutines start side by side here. CoRefresh instead runs them one
                    // after the other.
                    StartCoroutine(ManagerList.managerListOpen());
                    break;

                case "Button_Contract_All":
                    // Throws away the current picks and replaces them with every eligible entry
                    // from all three lists.
                    StartCoroutine(CoContractAll());
                    break;

                case "Button_Ticket":
                    // Opening the shop is left to whatever handles EventHandler.
                    postEvent(ExtendContractEventType.GoToShop, null);
                    break;

                case "Button_Decide":
                    // The button can only be clicked when UpdateUseTicketCount has enabled it.
                    OpenConfirmDialog();
                    break;

                case "Button_Main":
                    // GoToMain is posted only after the close animation finishes.
                    StartCoroutine(playTween.CoAnimationPlay(gameObject, TweenGroupClose,
                        () => {
                            postEvent(ExtendContractEventType.GoToMain, null);
                        }));
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// With no subscriber the event is dropped silently. obj carries the card info for
        /// double-click events and is null for navigation events.
        /// </summary>
        protected virtual void postEvent(ExtendContractEventType type, object obj = null)
        {
            if (EventHandler != null)
            {
                EventHandler(this, new ExtendContractEventArgs(type, obj));
            }
        }

        public void PanelOpen()
        {
            // Open comes from the UIElement base and is called before any list loads.
            Open(null);

            // Decide is hidden in Start and only shown once the panel is opened.
            SelectedPane.DecideButton.gameObject.SetActive(true);

            // CoOpen reads the ticket counts, plays the open animation, then loads the fielder
            // list.
            StartCoroutine(CoOpen());
        }

        private IEnumerator CoOpen()
        {
            UpdateTicketCount();

            bool isFinish = false;
            // The callback and the isFinish loop keep the coroutine waiting until the tween
            // reports finished, even if the animation coroutine itself returns earlier.
            yield return StartCoroutine(playTween.CoAnimationPlayInputGuard(Widgets.ScreenAll, TweenGroupOpen, () =>
            {
                isFinish = true;
            }));

            while (!isFinish)
            {
                yield return null;
            }

            // 野手一覧を表示
            yield return StartCoroutine(CoOpenFielderList());

            // The check decides whether the first-visit explanation is due. Its completion
            // callback is empty, so nothing follows it.
            if (FirstDescriptionHelper.FirstDescriptionCheck(Define.CommonDefine.SecretaryDescription.FIRST_EXTEND_CONTRACT_MAIN))
            {
                // The first-visit explanation only runs after the fielder list has opened.
                FirstDescriptionHelper.FirstDescriptionStart(Define.CommonDefine.SecretaryDescription.FIRST_EXTEND_CONTRACT_MAIN, () => { });
            }
        }


        // 画面更新
        public void Refresh()
        {
            StartCoroutine(CoRefresh());
        }

        private IEnumerator CoRefresh()
        {
            // Ticket counts are read again first, so use counts are checked against the new
            // ownership before the list reloads.
            UpdateTicketCount();

            // Refresh reopens whichever list was showing: managers, fielders or pitchers.
            if (managerOpenFlg)
            {
                yield return StartCoroutine(CoOpenManagerList());
                yield return StartCoroutine(ManagerList.managerListOpen());
            }
            else if (PlayerList.State == SelectPlayerListPanel.StateType.OpenFieldPlayers)
            {
                ManagerList.gameObject.SetActive(false);
                yield return StartCoroutine(CoOpenFielderList());
            }
            else
            {
                // Any PlayerList state other than OpenFieldPlayers reloads the pitcher list.
                ManagerList.gameObject.SetActive(false);
                yield return StartCoroutine(CoOpenPitcherList());
            }
        }


        // チケット所持数更新
        private void UpdateTicketCount()
        {
            // ticketCount must be replaced before UpdateUseTicketCount runs, because the use and
            // overflow math reads it.
            ticketCount = worker.TicketCount;

            // The sidebar shows owned counts, not what would remain after the picks.
            Sidebar.FielderTicketCount.text = ticketCount.Fielder.ToString();
            Sidebar.PitcherTicketCount.text = ticketCount.Pitcher.ToString();
            Sidebar.CommonTicketCount.text = ticketCount.Common.ToString();

            UpdateUseTicketCount();
        }

        // 延長対象野手一覧表示
        private IEnumerator CoOpenFielderList()
        {
            bool isFinish = false;
            // The lambda also assigns fielderList, so a delayed result replaces the null that was
            // returned.
            fielderList = worker.GetFielderList(list =>
            {
                fielderList = list;
                isFinish = true;
            });

            // The worker may return the list at once. A null return means it is still loading, so
            // wait until the callback sets isFinish.
            if (fielderList == null)
            {
                while (!isFinish)
                {
                    yield return null;
                }
            }

            // Same call as for pitchers except the second argument, which is true here and false
            // there.
            PlayerList.SetPlayerList(fielderList, true, true, true, false);

            SeHandler.Instance.Play(SeHandlerSounds.PopUp);
            // Waiting on the list animation means CoOpen's first-visit check only starts after the
            // list has finished opening.
            yield return StartCoroutine(playTween.CoAnimationPlayInputGuard(PlayerList.gameObject, TweenGroupBackupListOpen));
        }

        // 延長対象投手一覧表示
        private IEnumerator CoOpenPitcherList()
        {
            bool isFinish = false;
            pitcherList = worker.GetPitcherList(list =>
            {
                pitcherList = list;
                isFinish = true;
            });

            if (pitcherList == null)
            {
                while (!isFinish)
                {
                    yield return null;
                }
            }

            // Pitchers pass false where fielders pass true.
            PlayerList.SetPlayerList(pitcherList, false, true, true, false);

            SeHandler.Instance.Play(SeHandlerSounds.PopUp);
            yield return StartCoroutine(playTween.CoAnimationPlayInputGuard(PlayerList.gameObject, TweenGroupBackupListOpen));
        }

        // 延長対象監督一覧表示
        private IEnumerator CoOpenManagerList()
        {
            bool isFinish = false;
            managerList = worker.GetManagerList(list =>
            {
                managerList = list;
                isFinish = true;
            });

            // Same as the player lists: a null return means wait for the callback.
            if (managerList == null)
            {
                while (!isFinish)
                {
                    yield return null;
                }
            }

            // No tween or animation runs here. Callers start ManagerList.managerListOpen beside or
            // after this coroutine.
            ManagerList.SetManagerList(managerList, worker.firstManagerId, false);

            SeHandler.Instance.Play(SeHandlerSounds.PopUp);
        }

        // 延長該当者一括選択
        private IEnumerator CoContractAll()
        {
            bool isFinish = false;
            fielderList = worker.GetFielderList(list =>
            {
                fielderList = list;
                isFinish = true;
            });

            if (fielderList == null)
            {
                while (!isFinish)
                {
                    yield return null;
                }
            }

            // isFinish is reset before each request, so the callback from the previous list cannot
            // end the next wait.
            isFinish = false;
            pitcherList = worker.GetPitcherList(list =>
            {
                pitcherList = list;
                isFinish = true;
            });

            if (pitcherList == null)
            {
                while (!isFinish)
                {
                    yield return null;
                }
            }

            isFinish = false;
            managerList = worker.GetManagerList(list =>
            {
                managerList = list;
                isFinish = true;
            });


            if (managerList == null)
            {
                while (!isFinish)
                {
                    yield return null;
                }
            }

            // Contract All picks players with contractFlag 0 and managers with hasFlag 1.
            List<PlayerInfo> targetFielder = fielderList.FindAll(i => i.contractFlag == 0);
            List<PlayerInfo> targetPitcher = pitcherList.FindAll(i => i.contractFlag == 0);
            List<ManagerCard> targetManager = managerList.FindAll(i => i.info.hasFlag == 1);

            // スタックビューの初期化
            ClearStackView();

            // 延長対象野手を追加
            foreach (PlayerInfo playerInfo in targetFielder)
            {
                // Each pick goes through the year-limit check, so every entry at or over the limit
                // opens its own error dialog and is skipped.
                AddStackView(playerInfo);
            }

            // 延長対象投手を追加
            foreach (PlayerInfo playerInfo in targetPitcher)
            {
                AddStackView(playerInfo);
            }

            // 延長対象監督を追加
            foreach (ManagerCard managerInfo in targetManager)
            {
                // Each add recomputes exclusions and ticket use, so the Decide state after these
                // loops reflects all accepted picks.
                AddStackView(managerInfo);
            }
        }
       
        // ダブルクリック時のイベント通知
        public void OnDoubleClickManagerCard(GameObject cardPlace, ManagerCard info)
        {
            SeHandler.Instance.Play(SeHandlerSounds.Button);
            // Only forwards the card to the event subscriber. Nothing is added to the picks.
            postEvent(ExtendContractEventType.DoubleClickManagerCard, info);
        }

        // ダブルクリック時のイベント通知
        public void OnDoubleClickMiniCard(GameObject cardPlace, PlayerInfo info)
        {
            SeHandler.Instance.Play(SeHandlerSounds.Button);
            postEvent(ExtendContractEventType.DoubleClickMiniCard, info);
        }

        // クリックで右の一覧に追加
        public void OnClickMiniCard(GameObject card, ManagerCard managerCard)
        {
            // AddStackView does no duplicate check. Repeat picks are kept out by the exclusion
            // lists it pushes to the source panels.
            AddStackView(managerCard);
            // The drop sound plays even when the year-limit check rejects the pick and an error
            // dialog opens.
            SeHandler.Instance.Play(SeHandlerSounds.Drop);
        }

        // クリックで右の一覧に追加
        public void OnClickMiniCard(GameObject card, PlayerInfo info)
        {
            AddStackView(info);
            SeHandler.Instance.Play(SeHandlerSounds.Drop);
        }

        /// <summary>
        /// Registered as PlayerList's item-customize callback. The body is empty.
        /// </summary>
        private void OnPlayerListItemCustomize(GameObject go, PlayerListItemProperty property)
        {
            // なにもしない
        }
        private IEnumerator CoContractLimitError() // 契約年数制限
        {
            // A new wildcard dictionary is built on every call, so separate rejections do not
            // share state.
            Dictionary<TextWildCard, string> wc = new Dictionary<TextWildCard, string>();
            // Puts the limit value into the error text so the message matches ContractYearLimit.
            wc[TextWildCard.REMAIN_CONTRACT_YEAR_LIMIT] = ContractYearLimit.ToString();
            yield return MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowErrorDialog_OneButton(
                                    GetText(TextId.COMM_CONFIRM),
                                    GetText(TextId.CONTRACT_LIMIT_EXPLANATION, wc),
                                     GetText(TextId.FIRE_OK)); // OKボタン
        }

        // 対象一覧の選手追加
        private void AddStackView(PlayerInfo info)
        {
            // A player with ContractYearLimit (80) or more remaining years is rejected with a
            // dialog and nothing is added.
            if (info.remaining >= ContractYearLimit)
            {
                StartCoroutine(CoContractLimitError());
                return;
            }
            // The pick list grows before its row exists. Row counting in UpdateStackViewForAdd
            // reads these lists, not targeItemsList.
            targetList.Add(info);

            // NGUITools.AddChild instantiates the prefab as a child of the drop stack view, on
            // that view's layer.
            GameObject go = NGUITools.AddChild(SelectedPane.DropStackView.gameObject, ContractTargetListItemPrefab);
            ExtendContractTargetListItem script = go.GetComponent<ExtendContractTargetListItem>();
            targeItemsList.Add(script);
            script.Setup(info);
            // Double-clicking a row raises the same event as the source list does. It passes the
            // card's own Info rather than the captured info.
            script.MiniCard.OnDoubleClickAction = (obj) =>
            {
                OnDoubleClickMiniCard(script.MiniCard.gameObject, script.MiniCard.Info);
            };

            // リーダーマークは常に非表示
            script.MiniCard.SetLeaderIcon(false);

            UpdateStackViewForAdd();
        }

        // 対象一覧の監督追加
        private void AddStackView(ManagerCard info)
        {
            // Managers follow the same 80-year limit, checked on info.remaining.
            if (info.info.remaining >= ContractYearLimit)
            {
                StartCoroutine(CoContractLimitError());
                return;
            }
            // Added to the manager list only. Player exclusions and fielder/pitcher counts are
            // untouched by manager picks.
            targetManagerList.Add(info);

            GameObject go = NGUITools.AddChild(SelectedPane.DropStackView.gameObject, ContractTargetListItemPrefab);
            ExtendContractTargetListItem script = go.GetComponent<ExtendContractTargetListItem>();
            targeItemsList.Add(script);
            script.SetupManager(info);

            // Manager rows route double-clicks through MiniManagerCard and its mCard, not
            // MiniCard.
            script.MiniManagerCard.OnDoubleClickAction = (obj) =>
            {
                OnDoubleClickManagerCard(script.MiniManagerCard.gameObject, script.MiniManagerCard.mCard);
            };

            UpdateStackViewForAdd();
        }

        // 対象一覧の選手複数追加
        private void AddStackViewMulti(List<PlayerInfo> list)
        {
            // Unlike AddStackView, no year-limit check runs here. Scrolling, exclusions and ticket
            // counts are updated once, after the whole batch.
            foreach (PlayerInfo info in list)
            {
                targetList.Add(info);

                GameObject go = NGUITools.AddChild(SelectedPane.DropStackView.gameObject, ContractTargetListItemPrefab);
                ExtendContractTargetListItem script = go.GetComponent<ExtendContractTargetListItem>();
                targeItemsList.Add(script);
                script.Setup(info);

                script.MiniCard.OnDoubleClickAction = (obj) =>
                {
                    OnDoubleClickMiniCard(script.MiniCard.gameObject, script.MiniCard.Info);
                };
            }
            UpdateStackViewForAdd();
        }

        // 対象一覧の監督複数追加
        private void AddStackViewMulti(List<ManagerCard> list)
        {
            // Same batch pattern for managers: no limit check, and one update at the end.
            foreach (ManagerCard info in list)
            {
                targetManagerList.Add(info);

                GameObject go = NGUITools.AddChild(SelectedPane.DropStackView.gameObject, ContractTargetListItemPrefab);
                ExtendContractTargetListItem script = go.GetComponent<ExtendContractTargetListItem>();
                targeItemsList.Add(script);
                script.SetupManager(info);

                script.MiniCard.OnDoubleClickAction = (obj) =>
                {
                    OnDoubleClickMiniCard(script.MiniCard.gameObject, script.MiniCard.Info);
                };
            }
            UpdateStackViewForAdd();
        }

        // 一覧追加時の調整
        private void UpdateStackViewForAdd()
        {
            // ドロップエリアのメッセージ処理
            if (SelectedPane.NoTargetLabel.gameObject.activeSelf)
            {
                NGUITools.SetActive(SelectedPane.NoTargetLabel.gameObject, false);
            }

            // UIScrollView の設定
            ExtendContractTargetListItem.OnReturn = RemoveStackView;
            SelectedPane.DropStackView.GetComponent<UIScrollContent>().SortCurrentOrder();
            // With more than StackViewItemCount (2) rows, the view scrolls to the bottom so the
            // newest pick is visible. Otherwise its position is reset.
            if (targetList.Count + targetManagerList.Count > StackViewItemCount)
            {
                // Bounds are invalidated before the jump so the new row is counted when finding
                // the bottom.
                SelectedPane.DropStackView.InvalidateBounds();
                SelectedPane.DropStackView.JumpToBottom();
            }
            else
            {
                SelectedPane.DropStackView.ResetPosition();
            }

            // Picked players are passed to the source list as exclusions so they cannot be picked
            // twice. The list is only sent when it is not empty.
            List<long> excludeIdList = targetList.Select(playerInfo => playerInfo.playerId).ToList();
            if (excludeIdList.Count > 0)
            {
                PlayerList.SetExclusionList(excludeIdList, true);
                PlayerList.ScrollView.UpdatePosition();
            }

            // Managers are excluded by planLineId, players by playerId.
            List<int> excludeIdList2 = targetManagerList.Select(managerInfo => managerInfo.info.planLineId).ToList();
            if (excludeIdList2.Count > 0)
            {
                ManagerList.SetExclusionList(excludeIdList2);
                ManagerList.ScrollView.UpdatePosition();
            }

            // Run last, after the lists are final, so the Decide state matches the new pick count.
            UpdateUseTicketCount();
        }

        // 対象一覧の削除
        private void RemoveStackView(ExtendContractTargetListItem item)
        {
            // A row with no player Info is a manager row, matched by planLineId.
            if (item.Info != null)
            {
                // The pick is found again by playerId, so a row whose Info is a different object
                // with the same id still removes the right entry.
                PlayerInfo playerInfo = targetList.Find(i => i.playerId == item.Info.playerId);
                targetList.Remove(playerInfo);
                targeItemsList.Remove(item);

                // This is always pushed, even when empty, so the last removed pick shows up again
                // in the source list.
                List<long> excludeIdList = targetList.Select(playerInfo2 => playerInfo2.playerId).ToList();
                PlayerList.SetExclusionList(excludeIdList, true);
                PlayerList.ScrollView.UpdatePosition();
            }
            else
            {
                // Manager rows carry their card in mInfo, and matching uses its planLineId.
                ManagerCard managerInfo = targetManagerList.Find(i => i.info.planLineId == item.mInfo.info.planLineId);
                targetManagerList.Remove(managerInfo);
                targeItemsList.Remove(item);

                List<int> excludeIdList = targetManagerList.Select(managerInfo2 => managerInfo2.info.planLineId).ToList();
                ManagerList.SetExclusionList(excludeIdList);
                ManagerList.ScrollView.UpdatePosition();
            }

            // The row is destroyed only after both lists and the exclusions are updated.
            NGUITools.Destroy(item.gameObject);


            // ドロップエリアのメッセージ処理
            if (targetList.Count == 0 && targetManagerList.Count == 0)
            {
                NGUITools.SetActive(SelectedPane.NoTargetLabel.gameObject, true);
            }


            // UIScrollView の設定
            SelectedPane.DropStackView.GetComponent<UIScrollContent>().SortCurrentOrder();
            // Bounds are invalidated so the removed row no longer counts.
            // RestrictWithinBounds(false) then moves the content back inside its bounds with a
            // spring instead of snapping.
            SelectedPane.DropStackView.InvalidateBounds();

            // 強制移動
            SelectedPane.DropStackView.RestrictWithinBounds(false);

            // Removing a pick can bring ticket use back within ownership and enable Decide again.
            UpdateUseTicketCount();
        }

        // 対象一覧の全削除
        private void ClearStackView()
        {
            // Both pick lists are emptied first so the exclusion lists built below are empty.
            targetList.Clear();
            targetManagerList.Clear();
            foreach (ExtendContractTargetListItem item in targeItemsList)
            {
                // A row whose object is already gone compares equal to null under Unity's equality
                // and is skipped.
                if (item != null)
                {
                    NGUITools.Destroy(item.gameObject);
                }
            }

            // ドロップエリアのメッセージ処理
            NGUITools.SetActive(SelectedPane.NoTargetLabel.gameObject, true);

            // Cleared after the loop, not inside it, so the list is not changed while it is being
            // enumerated.
            targeItemsList.Clear();
            // Both lists were just cleared, so empty exclusions are sent and every entry shows
            // again in the source lists.
            List<long> excludeIdList = targetList.Select(playerInfo => playerInfo.playerId).ToList();
            PlayerList.SetExclusionList(excludeIdList, true);
            PlayerList.ScrollView.UpdatePosition();

            List<int> excludeIdList2 = targetManagerList.Select(managerInfo => managerInfo.info.planLineId).ToList();
            ManagerList.SetExclusionList(excludeIdList2);
            ManagerList.ScrollView.UpdatePosition();

            // With no picks, every use count ends at zero and Decide is disabled.
            UpdateUseTicketCount();
        }

        // 使用チケット数を更新
        private void UpdateUseTicketCount()
        {
            // Rebuilt from scratch on every call, from the two pick lists and ticketCount.
            int fielderCount = 0;
            int pitcherCount = 0;
            int commonCount = 0;

            // 野手と投手を数える
            foreach (PlayerInfo info in targetList)
            {
                // Only type 1 counts as a fielder. Every other type is charged to pitcher tickets.
                if (info.type == 1)
                {
                    fielderCount++;
                }
                else
                {
                    pitcherCount++;
                }
            }

            // 超えた分を格納
            int overFielderCount = 0;
            // Example: owned Fielder 3, Pitcher 2, Common 4; picks of 5 fielders, 3 pitchers and 1
            // manager. Fielder overflow is 2 and fielderCount is capped at 3. Pitcher overflow is
            // 1 and pitcherCount is capped at 2. The pitcher overflow takes 1 common ticket, the
            // fielder overflow takes 2 of the remaining 3, and the manager adds 1, so Common is 4.
            // That does not exceed 4, so Decide stays enabled.
            if (fielderCount > ticketCount.Fielder)
            {
                overFielderCount = fielderCount - ticketCount.Fielder;
                fielderCount = ticketCount.Fielder;
            }
            int overPitcherCount = 0;
            if (pitcherCount > ticketCount.Pitcher)
            {
                overPitcherCount = pitcherCount - ticketCount.Pitcher;
                pitcherCount = ticketCount.Pitcher;
            }

            // 共通チケットで補修
            bool flagOverOrigin = false;   // true なら、コモンチケットが足りない
            // Pitcher overflow is covered from common tickets before fielder overflow. When common
            // tickets run short, fielders are the ones left uncovered.
            if (overPitcherCount > 0)      // 投手の分を
            {
                commonCount = Math.Min(overPitcherCount, ticketCount.Common);
                overPitcherCount -= commonCount;
                // Overflow that common tickets cannot cover is added back, so the use count
                // exceeds the owned count and flagOverOrigin disables Decide.
                if (overPitcherCount > 0)  // 投手オーバーが残っていたら、投手として扱う
                {
                    flagOverOrigin = true;
                    pitcherCount += overPitcherCount;
                }
            }
            if (overFielderCount > 0)      // 野手の分を
            {
                // Whatever the pitcher overflow left. With Common 4 and a pitcher overflow of 1,
                // this is 3.
                int restCommonCount = ticketCount.Common - commonCount;
                commonCount += Math.Min(overFielderCount, restCommonCount);
                // Example: fielder overflow 5 with 3 common left gives 2, which is added to
                // fielderCount, so owning 3 fielder tickets shows a use of 5. An overflow of 2
                // gives -1, and nothing is added.
                overFielderCount -= restCommonCount;
                if (overFielderCount > 0)  // 野手オーバーが残っていたら、野手として扱う
                {
                    flagOverOrigin = true;
                    fielderCount += overFielderCount;
                }
            }

            // 共通チケットを追加
            commonCount += targetManagerList.Count;
            // Managers are added after the player overflow, so they alone can push Common past
            // ownership even when all players fit.
            if (commonCount > ticketCount.Common)
            {
                flagOverOrigin = true;
            }

            // 確定ボタンの制御
            SelectedPane.DecideButton.isEnabled = !flagOverOrigin && ((targetList.Count > 0) || (targetManagerList.Count > 0));

            // 格納
            useTicketCount.Fielder = fielderCount;
            // These are the values the confirm dialog shows. They are not recomputed when it
            // opens.
            useTicketCount.Pitcher = pitcherCount;
            useTicketCount.Common = commonCount;
        }


        /// <summary>
        /// 契約 確定ダイアログを開く
        /// </summary>
        private void OpenConfirmDialog()
        {
            // Reads the counts from the last UpdateUseTicketCount. This method changes no pick.
            DialogPanel.FielderUseTicketCount.text = useTicketCount.Fielder.ToString();
            DialogPanel.PitcherUseTicketCount.text = useTicketCount.Pitcher.ToString();
            DialogPanel.CommonUseTicketCount.text = useTicketCount.Common.ToString();

            // Rest counts are owned minus used. Decide is disabled whenever use exceeds ownership.
            int fielderRest = ticketCount.Fielder - useTicketCount.Fielder;
            int pitcherRest = ticketCount.Pitcher - useTicketCount.Pitcher;
            int commonRest = ticketCount.Common - useTicketCount.Common;

            DialogPanel.FielderRestTicketCount.text = fielderRest.ToString();
            DialogPanel.PitcherRestTicketCount.text = pitcherRest.ToString();
            DialogPanel.CommonRestTicketCount.text = commonRest.ToString();

            // The completion view is hidden so only the confirm view shows inside the shared base.
            NGUITools.SetActive(DialogPanel.CompleteDialog.gameObject, false);
            NGUITools.SetActive(DialogPanel.ConfirmDialog.gameObject, true);

            // ダイアログ側にコールバック登録
            DialogPanel.ConfirmDialog.OnOK = () =>
            {
                Contract();
            };
            // Cancel does nothing, so the picks and counts stay as they were.
            DialogPanel.ConfirmDialog.OnCancel = () =>
            {
            };

            // The dialog content is filled before the open coroutine starts its delay.
            StartCoroutine(CoDistinctionPanelOpen());
        }

        /// <summary>
        /// 契約 確定ダイアログオープン
        /// </summary>
        private IEnumerator CoDistinctionPanelOpen()
        {
            // Input is blocked during the 0.3 s delay so the dialog cannot be triggered twice
            // before it opens.
            Basic.AllowInput = false;
            SeHandler.Instance.Play(SeHandlerSounds.Button);
            yield return new WaitForSeconds(0.3f);

            SeHandler.Instance.Play(DialogOpen);
            // The tween coroutine is started but not awaited, so input is turned back on while the
            // dialog is still animating.
            StartCoroutine(playTween.CoAnimationPlayInputGuard(DialogPanel.Base.gameObject, TweenGroupOpenConfirmDialog));
            Basic.AllowInput = true;
        }

        /// <summary>
        /// 契約 実行ボタン押下時の処理
        /// </summary>
        private void Contract()
        {
            // 選手ID一覧を取得
            List<long> playerIdList = targetList.Select(i => i.playerId).ToList();

            // キャッシュのクリア
            long teamId = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId;
            // Cached player data is dropped before the request so later card views fetch the
            // extended contract instead of the cached one.
            foreach (long playerId in playerIdList)
            {
                BigCardSceneWorker.DeleteCachePlayer(teamId, playerId);
            }

            // 監督ID一覧を取得
            List<long> managerIdList = targetManagerList.Select(i => (long)i.info.planLineId).ToList();

            // 契約依頼
            worker.RequestExtensionContract(playerIdList, managerIdList, response => 
            {
                // The response is not inspected. The completion dialog opens whenever the worker
                // invokes this callback.
                OpenCompleteDialog();
            });
        }

        /// <summary>
        /// 契約 完了ダイアログを開く
        /// </summary>
        private void OpenCompleteDialog()
        {
            // 契約完了メッセージ
            SetWildCard(TextWildCard.REMAINING_YEARS_EXTENDED, ExtendedYears.ToString());
            // SetWildCard must run before GetText so the message carries ExtendedYears (20).
            DialogPanel.CompleteDialog.Message.text = GetText(TextId.CONTRACT_EXTENDED_EXPLANATION);

            // The confirm view is hidden as the completion view shows.
            NGUITools.SetActive(DialogPanel.CompleteDialog.gameObject, true);
            NGUITools.SetActive(DialogPanel.ConfirmDialog.gameObject, false);

            // ダイアログ側にコールバック登録
            DialogPanel.CompleteDialog.OnOK = () =>
            {
                // After OK, the selection is cleared and the worker refreshes the ticket counts
                // and lists.
                UpdateAllList();
            };
            // Same tween group as the confirm dialog, played on the shared base.
            StartCoroutine(playTween.CoAnimationPlayInputGuard(DialogPanel.Base.gameObject, TweenGroupOpenConfirmDialog));
        }
        /// <summary>
        /// Local picks are cleared before the worker reloads its data.
        /// </summary>
        private void UpdateAllList()
        {
            // スタックビューの初期化
            ClearStackView();

            // 画面更新
            worker.Refresh();
        }
        #endregion

    }
}
