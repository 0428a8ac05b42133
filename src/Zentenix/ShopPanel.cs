/*
 * Runs a shop screen with three tabs (gacha, item and platinum) plus a separate Tsukutama purchase
 * dialog. On opening, it waits for application data, fetches point, platinum and top-gacha info in
 * one batch, refreshes the sidebar badges and picks a starting tab from the scene parameter. Gacha
 * and item ids that are reported as read through cues are collected in two lists. These lists are
 * sent to the server, together with a fresh top-gacha request, whenever the user switches tabs,
 * and are sent again on close. Two step-up gacha windows pass control back and forth by posting
 * ShopCue messages, which come back into this panel through OnReceivedCue.
 */
#define DEBUG_LOG_OFF
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zentenix.Define;
using Zentenix.ProtocolService.Param;
using Zentenix.ProtocolService;
using GachaInfo = Zentenix.ProtocolService.Param.GachaInfo;

namespace Zentenix
{
    public class ShopPanel : UIElement
        , ICueReceiverBase
        , ICueReceiver<ShopCue>
    {
        /// <summary>
        /// The enum values are cast to int and passed to the sidebar color controller. Their order
        /// (Gacha, Item, Platinum) must therefore match the order of the button names registered in
        /// Start.
        /// </summary>
        private enum PanelState
        {
            Gacha, 
            Item,  
            Platinum,
        }

        #region [SerializeField]
        [System.Serializable]
        public class ButtonGroup
        {
            public UIButton BuyGacha;
            public UIButton BuyItem;
            public UIButton BuyTsukutama;
            public UIButton BuyPlatinum;
            public UIButton GoToMain;              // メインへ戻る
            public UIButton GoToScout;             // 突撃ガチャへ戻る
        }
        /// <summary>
        /// Sidebar and navigation buttons assigned in the inspector. A single OnClick handler
        /// serves all of them and tells them apart by UIButton.current.
        /// </summary>
        public ButtonGroup Buttons;

        [System.Serializable]
        public class PanelGroup
        {
            public UIElement BuyGacha;
            public UIElement BuyItem;
            public UIElement BuyPlatinum;
        }
        /// <summary>
        /// Content panels for each tab. SetPanelState opens one of them when the matching tab
        /// becomes active.
        /// </summary>
        public PanelGroup Panels;

        /// <summary>
        /// Added to the Sidebar child at runtime in Start. It stays null when that child is
        /// missing, and SetButtonColor then does nothing.
        /// </summary>
        private ButtonColorController buttonColorController = null;

#pragma warning disable 0414
        /// <summary>
        /// Scene object handed to the step-up select window that InitializeUI builds. It is not
        /// read anywhere else.
        /// </summary>
        [SerializeField] private GameObject stepupGachaSelectWindow = null;
#pragma warning restore 0414
        private AppUIWindow appUIstepupGachaSelectWindow = null;

#pragma warning disable 0414
        /// <summary>
        /// Scene object handed to the step-up confirm window that InitializeUI builds.
        /// </summary>
        [SerializeField] private GameObject stepupGachaConfirmWindow = null;
#pragma warning restore 0414
        private AppUIWindow appUIstepupGachaConfirmWindow = null;
        #endregion


        #region [private]
        /// <summary>
        /// Built the first time a cue arrives, then reused to route each ShopCue id to its handler.
        /// </summary>
        Cue.CallBackTable<ShopCue> callBackTable = null;

        /// <summary>
        /// Shop item ids reported as read by MarkItemAsRead cues. Duplicates are skipped. The list
        /// is flushed and cleared by UpdateShopInfo and CoClose.
        /// </summary>
        List<int> shopItemMarkAsReadList = new List<int>();
        /// <summary>
        /// Gacha ids reported as read by MarkGachaAsRead cues. They are handled the same way as the
        /// item list.
        /// </summary>
        List<int> gachaMarkAsReadList = new List<int>();

        private GameObject itemNewIcon;
        private GameObject gachaNewIcon;

        private GameObject specialScoutObj = null;
        private GameObject specialScoutBonusObj = null;
        private UILabel platinumStateLabel = null;

        /// <summary>
        /// Last successful platinum response. It is kept unchanged when a later fetch fails, and it
        /// stays null if no fetch has succeeded yet.
        /// </summary>
        GetShopPlatinum.Response shopPlatinumResponse = null;

        /// <summary>
        /// Last successful top-gacha response. UpdateWidgets reads it to drive the new-item badges
        /// and the scout indicators.
        /// </summary>
        GetTopGachaInfo.Response topGachaInfoResponse = null;

        /// <summary>
        /// For each tab, this holds the screen id to report and whether that report has already
        /// succeeded. Gacha and Item share the same screen id but keep separate flags, so each of
        /// them sends its own report once.
        /// </summary>
        Dictionary<PanelState, KeyValuePair<CommonDefine.TransitionScreen, bool>> transitionedScreens =
            new Dictionary<PanelState, KeyValuePair<CommonDefine.TransitionScreen, bool>>()
        {
            { PanelState.Gacha, new KeyValuePair<CommonDefine.TransitionScreen, bool>(CommonDefine.TransitionScreen.Shop_Gacha, false) },
            { PanelState.Item, new KeyValuePair<CommonDefine.TransitionScreen, bool>(CommonDefine.TransitionScreen.Shop_Gacha, false) },
            { PanelState.Platinum, new KeyValuePair<CommonDefine.TransitionScreen, bool>(CommonDefine.TransitionScreen.Shop_Platinum, false) }
        };
        #endregion


        #region [Unity lifecycle]
        // Use this for initialization

        void Awake()
        {
            // The base setup runs before the child lookups below, which rely on the serialized
            // Buttons being assigned.
            base.Awake();

            // Caches badge and indicator objects under the sidebar buttons so that UpdateWidgets
            // can toggle them without searching the hierarchy again.
            gachaNewIcon = UnityExtention.FindChildPath(Buttons.BuyGacha.gameObject, "Icon_New");
            itemNewIcon = UnityExtention.FindChildPath(Buttons.BuyItem.gameObject, "Icon_New");
            specialScoutObj = UnityExtention.FindChildPath(Buttons.GoToScout.gameObject, "Special_Scout");
            specialScoutBonusObj = UnityExtention.FindChildPath(Buttons.GoToScout.gameObject, "Bonus_Chance");
            // The platinum caption label sits under a State parent. UpdateWidgets shows or hides
            // that parent, not the label itself.
            platinumStateLabel = UnityExtention.FindChildPath(Buttons.BuyPlatinum.gameObject, "State/Label_Caption").GetComponent<UILabel>();
        }

        void Start()
        {
            // Every button routes to the same OnClick handler, which works out which one was
            // pressed.
            EventDelegate.Add(Buttons.BuyGacha.onClick, OnClick);
            EventDelegate.Add(Buttons.BuyItem.onClick, OnClick);
            EventDelegate.Add(Buttons.BuyTsukutama.onClick, OnClick);
            EventDelegate.Add(Buttons.BuyPlatinum.onClick, OnClick);
            EventDelegate.Add(Buttons.GoToMain.onClick, OnClick);
            EventDelegate.Add(Buttons.GoToScout.onClick, OnClick);

            GameObject sideBar = UnityExtention.FindChild(gameObject, "Sidebar");
            if (sideBar != null)
            {
                buttonColorController = sideBar.AddComponent<ButtonColorController>();
                if (buttonColorController != null)
                {
                    // The name order matches the PanelState values (Gacha = 0, Item = 1, Platinum
                    // = 2) that SetButtonColor passes as indices.
                    List<string> buttonNames = new List<string>();
                    buttonNames.Add("Button_Gacha");
                    buttonNames.Add("Button_Item");
                    buttonNames.Add("Button_Platinum");

                    buttonColorController.SetButtonList("Button_Item", buttonNames);
                }
            }
            // The step-up windows must exist before cue reception starts, because the cue handlers
            // open them directly.
            InitializeUI();

            // From this point, ShopCue messages on the Shop stream reach OnReceivedCue.
            AddCueReceiver(Cue.Stream.Shop, this);
        }

        void OnDestroy()
        {
            // Stops cue delivery first, so that no handler can touch the windows after FinalizeUI
            // has disposed them.
            RemoveCueReceiver(this);
            FinalizeUI();
        }

        void Update()
        { }
        #endregion


        #region [Event handlers]
        public void OnClick()
        {
            if (UIButton.current == Buttons.BuyGacha)
            {
                SeHandler.Instance.Play(SeHandler.SeType.DECIDE);
                // Tab clicks pass false, so the sidebar color is not changed here. Only the static
                // Reopen entry points recolor.
                RequestPanel(PanelState.Gacha, false);
            }
            else if (UIButton.current == Buttons.BuyItem)
            {
                SeHandler.Instance.Play(SeHandler.SeType.DECIDE);
                RequestPanel(PanelState.Item, false);
            }
            else if (UIButton.current == Buttons.BuyTsukutama)
            {
                SeHandler.Instance.Play(SeHandler.SeType.DECIDE);
                // The Tsukutama purchase runs in its own helper dialog and does not change the
                // panel state. The result callback is empty.
                ShopTsukutamaHelper.Instance.Open(resultOk =>
                {

                });
            }
            else if (UIButton.current == Buttons.BuyPlatinum)
            {
                SeHandler.Instance.Play(SeHandler.SeType.DECIDE);
                RequestPanel(PanelState.Platinum, false);
            }
            else if (UIButton.current == Buttons.GoToMain)
            {
                // Input is blocked before closing, so that no further taps are handled while the
                // close coroutine flushes read marks and transitions.
                Basic.AllowInput = false;
                SeHandler.Instance.Play(SeHandler.SeType.CANCEL);

                Close();
            }
            else if(UIButton.current == Buttons.GoToScout)
            {
                Basic.AllowInput = false;
                SeHandler.Instance.Play(SeHandler.SeType.DECIDE);

                // Closes the shop and passes Scout_New as the close argument to CoClose and then
                // to the base close.
                Close(ScenePattern.Scout_New);
            }
        }

        /// <summary>
        /// Open sequence: wait for data, fetch info, choose the starting tab, run the base open
        /// animation, and then tell the tutorial that the shop guide can start.
        /// </summary>
        protected override IEnumerator CoOpen(object o)
        {
            // Polls once per frame until the application reports that its data is ready.
            while (!ApplicationCore.dataReady)
            {
                yield return null;
            }

            // Read marks left from an earlier session are dropped, so that only marks made during
            // this opening are sent.
            shopItemMarkAsReadList.Clear();
            gachaMarkAsReadList.Clear();
            // UpdateWidgets runs even when the batch fails. It then hides the badges whose
            // responses are still null.
            yield return StartCoroutine(GetShopInfo(UpdateWidgets));

            var parameters = SceneManager.GetParameter(ScenePattern.Shop);
            if (parameters != null && parameters.Length > 0)
            {
                // Only the first scene parameter is used, and it is cast to a Transition. A
                // Transition value other than the three shop cases opens no tab.
                var transition = (CommonDefine.Transition)parameters[0];
                switch (transition)
                {
                    case CommonDefine.Transition.Shop_Gacha:
                        {
                            SetPanelState(PanelState.Gacha);
                            SetButtonColor(PanelState.Gacha);
                            break;
                        }
                    case CommonDefine.Transition.Shop_Item:
                        {
                            SetPanelState(PanelState.Item);
                            SetButtonColor(PanelState.Item);
                            break;
                        }
                    case CommonDefine.Transition.Shop_Platinum:
                        {
                            SetPanelState(PanelState.Platinum);
                            SetButtonColor(PanelState.Platinum);
                            break;
                        }
                }
            }
            else
            {
                // With no parameter, the shop starts on the gacha tab.
                SetPanelState(PanelState.Gacha);
                SetButtonColor(PanelState.Gacha);
            }

            yield return StartCoroutine(base.CoOpen(o));

            // The guide is notified only after the base open has finished, with the back-to-main
            // button as its target object.
            TutorialUtility.NotifyGuideReady(TutorialScenario.GuideSequence.Shop, Buttons.GoToMain.gameObject);
        }

        protected override IEnumerator CoClose(object o)
        {
            // Read marks collected while the shop was open are sent before the panel closes.
            ProtocolServiceList serviceList = GetMarkAsReadServiceList();

            if (serviceList.Count > 0)
            {
                ExecMultiApi multiApi = ProtocolManager.RequestMulti(serviceList);
                // Waits for the batch to finish but does not check whether it succeeded. The lists
                // are cleared below in either case.
                yield return WaitTask(multiApi);
            }

            shopItemMarkAsReadList.Clear();
            gachaMarkAsReadList.Clear();

            yield return StartCoroutine(base.CoClose(o));
        }
        #endregion

        // ---

        /// <summary>
        /// 状態制御
        /// </summary>
        /// <param name="state"></param>
        void SetPanelState(PanelState state)
        {
            // Each case opens the tab's panel and disables that tab's own button, so the active
            // tab cannot be clicked again while the other two stay clickable.
            switch (state)
            {
                case PanelState.Gacha:
                    {
                        // Only the gacha tab skips updating the help-button scene id during the
                        // tutorial. The other tabs always set it.
                        if (!MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial)    // チュートリアル中はシーン情報送らない
                        {
                            SetSceneId(UnifiedUrl.Id.Shop_Gacha);
                        }
                        
                        Panels.BuyGacha.Open();

                        Buttons.BuyGacha.isEnabled = false;
                        Buttons.BuyItem.isEnabled = true;
                        Buttons.BuyPlatinum.isEnabled = true;
                    }
                    break;
                case PanelState.Item:
                    {
                        SetSceneId(UnifiedUrl.Id.Shop_Shopping);
                        Panels.BuyItem.Open();

                        Buttons.BuyGacha.isEnabled = true;
                        Buttons.BuyItem.isEnabled = false;
                        Buttons.BuyPlatinum.isEnabled = true;
                    }
                    break;
                case PanelState.Platinum:
                    {
                        SetSceneId(UnifiedUrl.Id.Shop_Platinum);
                        // The platinum panel receives the cached response, which is null if no
                        // platinum fetch has succeeded.
                        Panels.BuyPlatinum.Open(shopPlatinumResponse);

                        Buttons.BuyGacha.isEnabled = true;
                        Buttons.BuyItem.isEnabled = true;
                        Buttons.BuyPlatinum.isEnabled = false;
                    }
                    break;
                default:
					break;

            }
            // The server is told about the screen for every state, including the default case, but
            // RequestTransitionScreen returns early once a state has been reported.
            RequestTransitionScreen(state);
        }

        void SetButtonColor( PanelState state ){
            if( buttonColorController != null ){
                // The enum value is used as the index into the button list registered in Start.
                buttonColorController.SetEnable((int)state);
            }
        }


        /// <summary>
        /// APIで情報取得
        /// </summary>
        /// <param name="onAction"></param>
        /// <returns></returns>
        IEnumerator GetShopInfo( System.Action onAction = null )
        {
            // All three info requests go out as one batch, so a single wait covers them.
            ProtocolServiceList serviceList = new ProtocolServiceList();
            serviceList.Add(new GetPointInfo());
            serviceList.Add(new GetShopPlatinum());
            serviceList.Add(new GetTopGachaInfo());

            ExecMultiApi multiApi = ProtocolManager.RequestMulti(serviceList);
            yield return WaitTask(multiApi);

            if( multiApi.isSuccess )
            {
                // Responses are handled one after another. Any error dialog blocks the following
                // ones until it is dismissed.
                yield return StartCoroutine(CoGetPointInfo(serviceList.GetServiceResponse<GetPointInfo>() as GetPointInfo.Response));
                yield return StartCoroutine(CoGetShopPlatinum(serviceList.GetServiceResponse<GetShopPlatinum>() as GetShopPlatinum.Response));
                yield return StartCoroutine(CoGetTopGachaInfo(serviceList.GetServiceResponse<GetTopGachaInfo>() as GetTopGachaInfo.Response));
            }

            // The callback runs whether or not the batch succeeded.
            if (onAction != null)
            {
                onAction();
            }
        }

        /// <summary>
        /// API 情報更新
        /// </summary>
        /// <param name="onAction"></param>
        /// <returns></returns>
        IEnumerator UpdateShopInfo( System.Action onAction = null )
        {
            // Nothing is requested unless read marks are pending. In that case the callback runs
            // straight away, with no refresh.
            ProtocolServiceList serviceList = GetMarkAsReadServiceList();
            if (serviceList.Count > 0)
            {
                // The top-gacha request is appended after the read-mark requests, so the refreshed
                // badge flags arrive in the same batch that sends the marks.
                serviceList.Add(new GetTopGachaInfo());

                ExecMultiApi multiApi = ProtocolManager.RequestMulti(serviceList);
                yield return WaitTask(multiApi);

                if (multiApi.isSuccess)
                {
                    yield return StartCoroutine(CoGetTopGachaInfo(serviceList.GetServiceResponse<GetTopGachaInfo>() as GetTopGachaInfo.Response));

                    UpdateWidgets();
                }
            }

            // Both lists are cleared even when the batch fails, so marks from a failed send are
            // not retried.
            gachaMarkAsReadList.Clear();
            shopItemMarkAsReadList.Clear();

            if (onAction != null)
            {
                onAction();
            }
        }

        /// <summary>
        /// 既読APIリスト生成
        /// </summary>
        /// <returns></returns>
        ProtocolServiceList GetMarkAsReadServiceList()
        {
            // Builds up to two ConfirmedSettings requests, with readType 2 for gacha ids and 1 for
            // shop item ids. For example, gacha ids [5, 7] and no item ids produce one request
            // with readType 2 and readIds [5, 7].
            ProtocolServiceList protocolServiceList = new ProtocolServiceList();

            if (gachaMarkAsReadList.Count > 0)
            {
                ConfirmedSettings confirmedSettings = new ConfirmedSettings();
                confirmedSettings.request.readType = 2;
                // The request is given the member list itself rather than a copy of its contents.
                confirmedSettings.request.readIds = gachaMarkAsReadList;
                protocolServiceList.Add(confirmedSettings);
            }
            if (shopItemMarkAsReadList.Count > 0)
            {
                ConfirmedSettings confirmedSettings = new ConfirmedSettings();
                confirmedSettings.request.readType = 1;
                confirmedSettings.request.readIds = shopItemMarkAsReadList;
                protocolServiceList.Add(confirmedSettings);
            }

            return protocolServiceList;
        }

        /// <summary>
        /// APIレスポンス受取
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        IEnumerator CoGetPointInfo( GetPointInfo.Response response )
        {
            // A null response (when no matching response is found in the batch) is ignored, and
            // the stored point info is left unchanged.
            if (response == null)
            {
                yield break;
            }

            if (response.status == (int)ErrorCode.StatusCode.SUCCESS)
            {
                // On success, the point info is stored in the shared application model, not in
                // this panel.
                MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo = response.pointInfo;
            }
            else
            {
                // On a status error, a dialog is shown and this coroutine waits, one frame at a
                // time, until its close callback clears the flag.
                bool isBusy = true;
                MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(
                    (ErrorCode.StatusCode)response.status,
                    (_) => isBusy = false);
                while (isBusy)
                {
                    yield return null;
                }
            }
        }

        /// <summary>
        /// APIレスポンス受取
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        IEnumerator CoGetShopPlatinum( GetShopPlatinum.Response response )
        {
            if (response == null)
            {
                yield break;
            }

            if (response.status == (int)ErrorCode.StatusCode.SUCCESS)
            {
                // Cached here so that the platinum tab and the caption label can use it. On an
                // error status, the previous value is kept.
                shopPlatinumResponse = response;
            }
            else
            {
                bool isBusy = true;
                MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(
                    (ErrorCode.StatusCode)response.status,
                    (_) => isBusy = false);
                while (isBusy)
                {
                    yield return null;
                }
            }
        }

        /// <summary>
        /// APIレスポンス受取
        /// </summary>
        /// <param name="response"></param>
        /// <returns></returns>
        IEnumerator CoGetTopGachaInfo( GetTopGachaInfo.Response response )
        {
            if (response == null)
            {
                yield break;
            }

            if (response.status == (int)ErrorCode.StatusCode.SUCCESS)
            {
                // On success this replaces the previous response. UpdateWidgets must be called
                // afterwards to reflect it.
                topGachaInfoResponse = response;
            }
            else
            {
                bool isBusy = true;
                MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(
                    (ErrorCode.StatusCode)response.status,
                    (_) => isBusy = false);
                while (isBusy)
                {
                    yield return null;
                }
            }
        }

        void RequestPanel( PanelState state, bool buttonColorControled )
        {
            // Pending read marks are flushed and the badges refreshed before the tab switches, so
            // the tab change waits for that request when marks exist.
            StartCoroutine(UpdateShopInfo(() =>
            {
                SetPanelState(state);
                if( buttonColorControled )
                {
                    SetButtonColor( state );
                }
            }));
        }

        void RequestGetPlatinum()
        {
            // Refetches all shop info, rather than only the read marks, so that the platinum tab
            // opens with an up-to-date platinum response.
            StartCoroutine(GetShopInfo(() =>
            {
                UpdateWidgets();
                SetPanelState(PanelState.Platinum);
                SetButtonColor(PanelState.Platinum);
            }));
        }

        #region [Scene transition]
        void SetSceneId( UnifiedUrl.Id sceneId )
        {
            // Updates the top bar's help button for the current tab. Nothing happens if the top
            // bar worker is not present.
            TopBarSceneWorker worker = SceneManager.FindWorker<TopBarSceneWorker>();
            if (worker != null)
            {
                worker.HelpButton.SetSceneId(sceneId);
            }
        }
        #endregion

        void UpdateWidgets()
        {
            if (topGachaInfoResponse != null)
            {
                // Any non-zero flag shows the badge.
                itemNewIcon.SetActive((topGachaInfoResponse.shopNewFlag != 0));
                gachaNewIcon.SetActive((topGachaInfoResponse.gachaNewFlag != 0));

                // An active scout bonus takes priority. It shows the bonus indicator and hides the
                // special-scout one. Otherwise the special-scout indicator appears only for a
                // non-zero specialScoutId, so a NONE bonus with id 0 hides both.
                if (topGachaInfoResponse.scoutBonusInfo.state != (int)CommonDefine.ScoutBonusState.NONE)
                {
                    specialScoutBonusObj.SetActive(true);
                    specialScoutObj.SetActive(false);
                }
                else
                {
                    specialScoutBonusObj.SetActive(false);
                    specialScoutObj.SetActive(topGachaInfoResponse.specialScoutId != 0);
                }
            }
            else
            {
                // With no top-gacha data, all four indicators are hidden.
                itemNewIcon.SetActive(false);
                gachaNewIcon.SetActive(false);
                specialScoutBonusObj.SetActive(false);
                specialScoutObj.SetActive(false);
            }

            if (shopPlatinumResponse != null)
            {
                if(shopPlatinumResponse.type == (int)CommonDefine.PlatinumType.Day)
                {
                    // Day-type platinum shows the remaining day count, inserted through the
                    // SHOP_REST_DAY wildcard. For example, a remainingDays value of 3 inserts "3"
                    // into that text.
                    platinumStateLabel.text = GetText(TextId.SHOP_REST_DAY,new Dictionary<TextWildCard,string>(){
                        { TextWildCard.SHOP_REST_DAY, shopPlatinumResponse.remainingDays.ToString()  }
                    });
                }
                else if (shopPlatinumResponse.type == (int)CommonDefine.PlatinumType.Continue)
                {
                    platinumStateLabel.text = GetText(TextId.SHOP_PLATINUM_TYPE_CONTINUE);
                }
                else
                {
                    platinumStateLabel.text = GetText(TextId.SHOP_PLATINUM_TYPE_NONE);
                }

                // The caption's parent is shown only when platinum data exists.
                platinumStateLabel.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                platinumStateLabel.transform.parent.gameObject.SetActive(false);
            }
        }

        void RequestTransitionScreen( PanelState state )
        {
            // States missing from the table are never reported.
            if (!transitionedScreens.ContainsKey(state)) return;
            // Each state is reported at most once after a successful response. A failed request
            // leaves the flag false, so the next switch to that state tries again.
            if (transitionedScreens[state].Value) return;
            ProtocolCommon.RequestTransitionScreen((int)transitionedScreens[state].Key, res =>
            {
                if (res.status == (int) ErrorCode.StatusCode.SUCCESS)
                {
                    var key = transitionedScreens[state].Key;
                    // The key is re-read and the pair rebuilt, because KeyValuePair is immutable
                    // and only its flag changes.
                    transitionedScreens[state] = new KeyValuePair<CommonDefine.TransitionScreen, bool>(key, true);
                }
            });
        }

        #region [spcial method]
        void InitializeUI()
        {
            // Both windows are created without a first constructor argument, around the serialized
            // scene objects.
            appUIstepupGachaSelectWindow = new ShopStepupGachaSelectWindow(null, stepupGachaSelectWindow);
            // Closing the select window with a selected item opens the confirm window through a
            // cue. A close with no item ends the flow.
            appUIstepupGachaSelectWindow.onClose += ( sender, arg ) =>
            {
                ShopStepupGachaSelectedItem selectedItem = arg as ShopStepupGachaSelectedItem;

                if (selectedItem != null)
                {
                    PostCue(new ShopCue(Cue.Category.UI, ShopCue.Id.GachaStepupConfirmOpen).With(selectedItem));
                }
                else
                {
                    // Close.
                }
            };

            appUIstepupGachaConfirmWindow = new ShopStepupGachaConfirmWindow(null, stepupGachaConfirmWindow);
            // Closing the confirm window with a chosen bonus starts the step-up play cue. With
            // UnselectedBonusId it reopens the select window for the same gacha. A null result
            // ends the flow.
            appUIstepupGachaConfirmWindow.onClose += (sender, arg) =>
            {
                ShopStepupGachaSelectedItem selectedItem = arg as ShopStepupGachaSelectedItem;

                if (selectedItem != null)
                {
                    if (selectedItem.bonusId != ShopStepupGachaSelectedItem.UnselectedBonusId)
                    {
                        PostCue(new ShopCue(Cue.Category.UI, ShopCue.Id.PrePlayStepupGacha).With(selectedItem));
                    }
                    else
                    {
                        PostCue(new ShopCue(Cue.Category.UI, ShopCue.Id.GachaStepupSelectOpen).With(selectedItem.gachaInfo));
                    }
                }
                else
                {
                    // Close.
                }
            };
        }

        /// <summary>
        /// Both windows are disposed and the fields cleared, so a repeated call does nothing.
        /// </summary>
        void FinalizeUI()
        {
            if( appUIstepupGachaConfirmWindow != null )
            {
                appUIstepupGachaConfirmWindow.Dispose();
                appUIstepupGachaConfirmWindow = null;
            }

            if( appUIstepupGachaSelectWindow != null )
            {
                appUIstepupGachaSelectWindow.Dispose();
                appUIstepupGachaSelectWindow = null;
            }
        }

        /// <summary>
        /// ガチャタブへの遷移
        /// シーン変更なしでガチャタブのみ更新
        /// </summary>
        public static void ReopenGacha()
        {
            // Finds an active ShopPanel in the scene. If none is open, the call does nothing.
            ShopPanel shopPanel = GameObject.FindObjectOfType<ShopPanel>();
            if( shopPanel != null )
            {
                // Passing true recolors the sidebar as well, because the tab switch was not
                // started by a sidebar click.
                shopPanel.RequestPanel(PanelState.Gacha, true);
            }
        }


        /// <summary>
        /// ショップタブへの遷移
        /// シーン変更なしでショップタブのみ更新
        /// </summary>
        public static void ReopenItem()
        {
            ShopPanel shopPanel = GameObject.FindObjectOfType<ShopPanel>();
            if( shopPanel != null )
            {
                shopPanel.RequestPanel( PanelState.Item, true );
            }
        }


        /// <summary>
        /// プラチナタブへの遷移
        /// シーン変更なしでプラチナタブのみ更新
        /// </summary>
        public static void ReopenPlatinum()
        {
            ShopPanel shopPanel = GameObject.FindObjectOfType<ShopPanel>();
            if( shopPanel != null )
            {
                // Uses the full refetch instead of RequestPanel, so the platinum response is
                // current before the tab opens.
                shopPanel.RequestGetPlatinum();
            }
        }
        #endregion


        #region [ICueReceiver]
        public void OnReceivedCue(ShopCue cue)
        {
            if (callBackTable == null)
            {
                // The parameter is cast with as, so a parameter of the wrong type reaches the
                // handler as null.
                callBackTable = new Cue.CallBackTable<ShopCue>
                {
                    { ShopCue.Id.GachaStepupSelectOpen, c => OnReceivedCue_GachaStepupSelect(c, c.parameter as GachaInfo) },
                    { ShopCue.Id.GachaStepupConfirmOpen, c => OnReceivedCue_GachaStepupConfirmOpen(c, c.parameter as ShopStepupGachaSelectedItem) },
                    { ShopCue.Id.MarkGachaAsRead, c => OnReceivedCue_MarkGachaAsRead(c, c.parameter as GachaInfo) },
                    { ShopCue.Id.MarkItemAsRead, c => OnReceivedCue_MarkItemAsRead(c, c.parameter as ShopItemList) }
                };
            }
            callBackTable.Execute(cue);
        }

        void OnReceivedCue_GachaStepupSelect( ShopCue cue, GachaInfo param )
        {
            // Opens the select window with the gacha info carried by the cue.
            appUIstepupGachaSelectWindow.Open(param);
        }

        void OnReceivedCue_GachaStepupConfirmOpen( ShopCue cue, ShopStepupGachaSelectedItem param )
        {
            // Opens the confirm window with the item picked in the select window.
            appUIstepupGachaConfirmWindow.Open(param);
        }

        void OnReceivedCue_MarkGachaAsRead(ShopCue cue, GachaInfo gachaInfo)
        {
            // Each gacha id is queued only once, however many cues report it before the next
            // flush.
            if (gachaMarkAsReadList.Contains(gachaInfo.gachaId) == false)
            {
                gachaMarkAsReadList.Add(gachaInfo.gachaId);
            }
        }
        void OnReceivedCue_MarkItemAsRead(ShopCue cue, ShopItemList shopItemList)
        {
            // Each shop item id is queued only once until the next flush.
            if (shopItemMarkAsReadList.Contains(shopItemList.shopItemid) == false)
            {
                shopItemMarkAsReadList.Add(shopItemList.shopItemid);
            }
        }
        #endregion
    }
}
