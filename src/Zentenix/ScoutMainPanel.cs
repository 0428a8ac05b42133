/*
 * Runs the scout screen. It takes ScoutCue messages from the Scout stream, builds a scrolling ring
 * of pack objects from the ScoutModel sent with MainPanelOpen, and switches between normal, ticket
 * and special modes from buttons and toggles. Draw requests arrive as cues and run as coroutines.
 * Each pass asks the server through ScoutSceneWorker, plays the result through
 * ScoutAnimationManager, and repeats while the player picks draw again; the loop and the animation
 * callbacks share resultWindowState. PanelUpdate shows the bonus state and redraws every pack in
 * packList. MainPanelOpen must come before the other cues, because the handlers read Scout and
 * packList, which it fills.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using System.Linq;
using Zentenix;
using Zentenix.Define;
using Zentenix.Scout;

namespace Zentenix
{
    /// <summary>
    /// Implements ICueReceiver so that OnReceivedCue gets the Scout stream cues registered in
    /// Start. Everything else in the class runs from those cues, from button clicks or from the
    /// public methods.
    /// </summary>
    public class ScoutMainPanel : UIElement, ICueReceiver<ScoutCue>
    {
        /// <summary>
        /// Buttons assigned in the inspector. Start routes all seven to OnClickButton, which tells
        /// them apart by comparing UIButton.current against each field by reference.
        /// </summary>
        [Serializable]
        public class ButtonGroup
        {
            public UIButton Main;
            public UIButton Detail;
            public UIButton Normal;
            public UIButton Ticket;
            public UIButton Special;
            public UIButton Dream;
            public UIButton Shop;
        }

        /// <summary>
        /// Mode toggles. This class only writes their values, always setting them from panelType so
        /// that exactly the toggle for the current mode is on.
        /// </summary>
        [Serializable]
        public class ToggleGroup
        {
            public UIToggle Normal;
            public UIToggle Ticket;
            public UIToggle Special;

        }

        /// <summary>
        /// Scene widgets assigned in the inspector. Wrap holds the pack objects and carries the
        /// UIWrapContent, UICenterOnChild and WrapContentCenterOn components that this class
        /// fetches from it by type.
        /// </summary>
        [Serializable]
        public class WidgetCollection
        {
            public UILabel Level;
            public UIScrollView ScrollView;
            public GameObject Wrap;
            public GameObject SaleObj;
            public GameObject SpecialObj;
            public BannerPanel Banner;
            public GameObject BannerPanel;
            public UILabel DreamAp;
            public GameObject DreamBonus;
        }

        /// <summary>
        /// Current mode of the panel. The class only compares these values; it never uses them as
        /// numbers.
        /// </summary>
        public enum PanelType
        {
            Normal = 0,
            Ticket = 1,
            Special = 2
        }

        /// <summary>
        /// Used only by PackListSet to place each pack object on the x axis.
        /// </summary>
        private const int ListItemWidth = 232;

        public ButtonGroup Buttons;

        public ToggleGroup Toggles;

        public WidgetCollection Widget;

        public BonusCountValues BonusInfoBar;

        /// <summary>
        /// PackListSet instantiates this once for each entry in scoutInfo.normal. Each instance
        /// must carry a ScoutPackValue component, which is read straight after creation.
        /// </summary>
        public GameObject packPrefab;

        /// <summary>
        /// Enabled when a draw coroutine starts and disabled when it ends. The big-card cues toggle
        /// its children, and BonusReachAnimationCheck creates the "timer" counter under it.
        /// </summary>
        public ScoutAnimationManager scoutAnimationManager;

        /// <summary>
        /// Turned on at the start of every normal or ticket draw coroutine.
        /// </summary>
        public Camera scoutSceneCamera;

        /// <summary>
        /// Roulette intro effect prefab. It is added as a child when a roulette bonus is first
        /// shown, either on panel open or during a draw.
        /// </summary>
        public GameObject bonusRouletteEvent;
        /// <summary>
        /// Counter prefab that BonusReachAnimationCheck instantiates under the animation manager as
        /// "timer".
        /// </summary>
        public GameObject bonusCountPrefab;
        /// <summary>
        /// Panel-level bonus counter. PanelUpdate, the bonus handlers and the roulette path show or
        /// hide it.
        /// </summary>
        public GameObject bonusCountParent;
        /// <summary>
        /// Window prefab that is opened after a draw ends in Back with a roulette or abend bonus.
        /// </summary>
        public GameObject bonusScoutRoulettePanel;

        /// <summary>
        /// When set, a successful draw skips the scout info refresh and the animation, and the loop
        /// ends with Finish, so the draw is never repeated.
        /// </summary>
        public bool DebugSkipAllEffect;
        /// <summary>
        /// Start resets the UIPlayTween components that sit directly on this object.
        /// </summary>
        public UIButton openButton;

        /// <summary>
        /// Map from cue id to handler. It is built on the first cue and reused after that.
        /// </summary>
        private Cue.CallBackTable<ScoutCue> callBackTable;

        /// <summary>
        /// Model delivered with MainPanelOpen. It is null before that cue, and most handlers
        /// dereference it.
        /// </summary>
        private ScoutModel Scout;

        private UICenterOnChild centerOnChild;

        private ScoutPackValue CenterPack;

        private ScoutSceneWorker scoutScene;

        /// <summary>
        /// Shared by the draw coroutines, the animation callbacks and OnReceivedCue_BonusTimeEnd.
        /// Onemore repeats the draw loop, Back ends it with the post-draw bonus handling, and
        /// Finish ends it without that handling. The value stays as set after a loop ends.
        /// </summary>
        private Zentenix.Scout.ScoutResultState resultWindowState;

        /// <summary>
        /// Cached in Start from bonusCountParent. PanelUpdate and BonusEffectSetSet write to this
        /// reference.
        /// </summary>
        private BonusCountValues BonusCount;

        private ScoutDetailPanel scoutDetailPanel;
        private SpecialScoutConfirmationPanel specialScoutConfirmation;

        /// <summary>
        /// Reset at the start of each StartScoutCoroutine and set once the player picks draw again.
        /// While it is set, a later result with more than one card starts its animation in skip
        /// mode.
        /// </summary>
        private bool m_isOnemore;

        /// <summary>
        /// Pack objects in display order, with list index equal to display index on the first
        /// build. PanelUpdate and OFFChange look packs up here by scoutId; PackButtonStatusChange
        /// uses packNo and Count.
        /// </summary>
        private List<ScoutPackValue> packList = new List<ScoutPackValue>();

        /// <summary>
        /// Current mode. Start sets it to Normal; the mode buttons, MainPanelOpen and
        /// OnClickSpecialScout change it.
        /// </summary>
        private ScoutMainPanel.PanelType panelType;

        /// <summary>
        /// Preparation label shown in place of SpecialObj when no special scout is available.
        /// PanelUpdate checks it for null before each use.
        /// </summary>
        private GameObject PreparedSpecialObj;

        /// <summary>
        /// Set when a bonus expires during a draw animation. After a Back result,
        /// StartScoutCoroutine shows the deferred popup, and TimeOutActionPanelCheck clears the
        /// flag.
        /// </summary>
        private bool timeOutAction = false;

        /// <summary>
        /// Set when the panel opens with a roulette bonus and its intro plays.
        /// BonusReachAnimationCheck clears it when bonusId becomes Non.
        /// </summary>
        private bool firstRoulette = false;

        /// <summary>
        /// Display index of the right neighbour of the centred pack, written by
        /// PackButtonStatusChange.
        /// </summary>
        private int rigfhtNo;

        /// <summary>
        /// Display index of the left neighbour of the centred pack, written by
        /// PackButtonStatusChange.
        /// </summary>
        private int leftNo;

        /// <summary>
        /// Looks up the preparation label under the parent of SpecialObj, so the reference exists
        /// before the first PanelUpdate.
        /// </summary>
        private void Awake()
        {
            base.Awake();
            this.PreparedSpecialObj = Widget.SpecialObj.transform.parent.gameObject.FindChildPath("Label_Preparation");
        }

        /// <summary>
        /// Wires up the panel. It finds the detail panel, the confirmation panel and the scout
        /// worker before registering for cues, because the cue handlers use scoutScene. All buttons
        /// go to one handler.
        /// </summary>
        private void Start()
        {
            this.panelType = ScoutMainPanel.PanelType.Normal;
            // Only UIPlayTween components on openButton itself are reset; tweens on its children
            // are not collected here.
            UIPlayTween[] componentsInChildren = this.openButton.GetComponents<UIPlayTween>();
            foreach (UIPlayTween uiplayTween in componentsInChildren)
            {
                uiplayTween.ResetToBeginning(uiplayTween.tweenTarget, uiplayTween.tweenGroup);
            }
            this.scoutDetailPanel = UIElement.FindElement<ScoutDetailPanel>(null);
            this.specialScoutConfirmation = UIElement.FindElement<SpecialScoutConfirmationPanel>(null);
            this.scoutScene = SceneManager.FindWorker<ScoutSceneWorker>();
            this.AddCueReceiver(Cue.Stream.Scout, this);
            UIButtonDelegater.DelegateAddAll(this.OnClickButton, new UIButton[]
            {
                this.Buttons.Ticket,
                this.Buttons.Main,
                this.Buttons.Detail,
                this.Buttons.Normal,
                this.Buttons.Special,
                this.Buttons.Dream,
                this.Buttons.Shop
            });
            this.BonusCount = this.bonusCountParent.GetComponent<BonusCountValues>();
            // The Dream button stays hidden until SetEventButton decides whether to show it.
            NGUITools.SetActive(this.Buttons.Dream.gameObject, false);
        }

        /// <summary>
        /// Lets WrapContentCenterOn move the wrapped pack items once per frame. Unity runs this
        /// after every Update, and the component is fetched again on each call.
        /// </summary>
        private void LateUpdate()
        {
            this.Widget.Wrap.GetComponent<WrapContentCenterOn>().DrumUpdate();
        }

        /// <summary>
        /// Removes this receiver from the cue stream before base teardown so that no cue reaches a
        /// destroyed panel, then drops the prefab and object references.
        /// </summary>
        public override void OnDestroy()
        {
            this.RemoveCueReceiver(this);
            this.packPrefab = null;
            this.bonusRouletteEvent = null;
            this.bonusCountPrefab = null;
            this.bonusCountParent = null;
            this.bonusScoutRoulettePanel = null;
            base.OnDestroy();
        }

        /// <summary>
        /// Attached to the dream scene's onBack by CoGoToDreamScout. When the player returns, it
        /// reloads scout info. It does nothing if Start never found the worker.
        /// </summary>
        private void OnBackToScout(object sender, object args)
        {
            if (this.scoutScene == null)
            {
                return;
            }
            StartCoroutine(this.scoutScene.CoRequestGetScoutInfo(false));
        }

        /// <summary>
        /// Started right after OnClickButton adds the DreamScout scene. It waits across frames for
        /// the event worker and its scene manager, then subscribes OnBackToScout.
        /// </summary>
        private IEnumerator CoGoToDreamScout()
        {
            EventDreamScoutSceneWorker EventDream = SceneManager.FindWorker<EventDreamScoutSceneWorker>();
            // The worker and scene manager are created after AddScene, so both are polled once a
            // frame until they exist.
            while (EventDream == null)
            {
                EventDream = SceneManager.FindWorker<EventDreamScoutSceneWorker>();
                yield return null;
            }
            DreamScoutSceneManager scene = EventDream.GetSceneManager();
            while (scene == null)
            {
                scene = EventDream.GetSceneManager();
                yield return null;
            }
            // Returning from the event scene reloads the scout info.
            scene.onBack += this.OnBackToScout;
            yield break;
        }

        /// <summary>
        /// Sends each cue to its handler by id. PlayerBigCardInfo and ManagerBigCardInfo share one
        /// handler, and both are wrapped in lambdas.
        /// </summary>
        public void OnReceivedCue(ScoutCue cue)
        {
            if (callBackTable == null)
            {
                callBackTable = new Cue.CallBackTable<ScoutCue>()
                    {
                        { ScoutCue.Id.MainPanelOpen, OnReceivedCue_MainPanelOpen },
                        { ScoutCue.Id.MainPanelUpdate, OnReceivedCue_MainPanelUpdate },
                        { ScoutCue.Id.BuyButtonClick, OnReceivedCue_BuyButtonClick },
                        { ScoutCue.Id.ScoutPlayStart, OnReceivedCue_ScoutPlayStart },
                        { ScoutCue.Id.TicketButtonClick, OnReceivedCue_TicketButtonClick },
                        { ScoutCue.Id.ScoutTicketPlayStart, OnReceivedCue_ScoutTicketPlayStart },
                        { ScoutCue.Id.PlayerBigCardInfo, c => OnReceivedCue_PlayerBigCard(c)},
                        { ScoutCue.Id.ManagerBigCardInfo, c => OnReceivedCue_PlayerBigCard(c)},
                        { ScoutCue.Id.PlayerBigCardInfoReturn, OnReceivedCue_PlayerBigCardReturn },
                        { ScoutCue.Id.BonusTimeEnd, OnReceivedCue_BonusTimeEnd },
                    };
            }
            callBackTable.Execute(cue);
        }

        /// <summary>
        /// Handles a timed bonus that has expired. Outside a running normal draw, resultWindowState
        /// is Back or Finish, or has never been set, so the else branch redraws the panel and shows
        /// the time-end popup at once.
        /// </summary>
        private void OnReceivedCue_BonusTimeEnd(ScoutCue cue)
        {
            // While a draw is running, the popup is deferred to the end of StartScoutCoroutine
            // through timeOutAction.
            ScoutBonusId bonusId = (ScoutBonusId)cue.parameter;
            if (resultWindowState == Zentenix.Scout.ScoutResultState.Onemore)
            {
                timeOutAction = true;
                if (bonusId == ScoutBonusId.ScoutDiscount)
                {
                    scoutAnimationManager.DiscountTimeOutSet();
                }
            }
            else
            {
                PanelUpdate();

                TimeOutActionPanelCheck();
            }
            // The discount display and costs are reset in both branches, including during an
            // animation.
            if (bonusId == ScoutBonusId.ScoutDiscount)
            {
                // Passing false to OFFChange hides the sale marker and has every pack's CostChange
                // drop the discount. The panel counter is then hidden as well.
                OFFChange(false);
                bonusCountParent.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Clears timeOutAction and asks the UI to open the bonus confirmation panel with the
        /// roulette-chance-time-end type. Expired bonuses use it, and so does the no-AP error
        /// during a draw.
        /// </summary>
        private void TimeOutActionPanelCheck()
        {
            timeOutAction = false;
            var param = new ScoutCue(Cue.Category.UI, ScoutCue.Id.BonusConfirmPanelOpen);
            var bonusConfirmParam = new ScoutCue.BonusConfirmParam();
            bonusConfirmParam.type = Zentenix.Scout.ScoutCautionPanelType.RouletteChanceTimeEnd;
            PostCue(param.With(bonusConfirmParam));
        }

        /// <summary>
        /// Hides every child of the animation manager, including any "timer" counter, while a big
        /// card is shown. PlayerBigCardInfoReturn sets all of them active again.
        /// </summary>
        private void OnReceivedCue_PlayerBigCard(ScoutCue cue)
        {
            foreach (Transform child in scoutAnimationManager.transform)
            {
                child.gameObject.SetActive(false);
            }
        }

        private void OnReceivedCue_PlayerBigCardReturn(ScoutCue cue)
        {
            foreach (Transform child in scoutAnimationManager.transform)
            {
                child.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Entry point of the screen. It stores the model, builds the packs, draws the bonus state,
        /// opens the panel and then picks the starting mode. cue.parameter must be a ScoutModel, or
        /// the cast throws.
        /// </summary>
        private void OnReceivedCue_MainPanelOpen(ScoutCue cue)
        {
            Scout = (ScoutModel)cue.parameter;

            PackListSet();

            PanelUpdate();

            // The roulette counter fades in after a 3-second delay so the roulette intro effect
            // plays first.
            if (Scout.bonusId == ScoutBonusId.Roulette)
            {
                // On panel open the intro effect is added under the panel.
                // BonusReachAnimationCheck adds it under the animation manager instead.
                GameObject eventRoulette = NGUITools.AddChild(base.gameObject, bonusRouletteEvent);
                TweenAnimationPlay(0, eventRoulette);
                SeHandler.Instance.Play(146);
                firstRoulette = true;
                bonusCountParent.SetActive(true);
                BonusCountValues countValues = bonusCountParent.gameObject
                    .GetComponent<BonusCountValues>();
                var tweens = bonusCountParent.gameObject
                    .GetComponents<TweenAlpha>();
                // First throws if the counter has no TweenAlpha in group 1. Group 1 is the fade
                // that TweenAnimationPlay(1, ...) starts below.
                var tweenAlpha = tweens.First(a => a.tweenGroup == 1);
                tweenAlpha.delay = 3.0f;
                countValues.BonusRouletteSet();
                TweenAnimationPlay(1, bonusCountParent.gameObject);
            }

            scoutScene.topBarScene.Widgets.bannerController.Hide(true);
            SeHandler.Instance.Play(3);
            Open();

            // ハイ&ロー連続中なら他を通さない（特殊スカウト扱い）
            if (Scout.specialId == SpecialScoutType.HighAndLowContinue)
            {
                HelpButtonSet(UnifiedUrl.Id.ScoutSpecial);
                PostCue(new ScoutCue(Cue.Category.Data, ScoutCue.Id.HighAndLowContinue));
                this.panelType = ScoutMainPanel.PanelType.Special;
                Play();
            }
            else if (Scout.transition == TransitionType.Special)
            {
                // A Special transition goes through OnClickSpecialScout, which may fetch data or
                // show the no-special confirmation instead of switching mode.
                HelpButtonSet(UnifiedUrl.Id.ScoutSpecial);
                OnClickSpecialScout();
            }
            else if (Scout.transition == TransitionType.Ticket)
            {
                // A Ticket transition opens the ticket panel and switches the mode. A transition
                // that matches none of these branches leaves panelType unchanged, which is Normal
                // on the first open.
                HelpButtonSet(UnifiedUrl.Id.ScoutTicket);
                PostCue(new ScoutCue(Cue.Category.Data, ScoutCue.Id.TicketPanelOpen));
                this.panelType = ScoutMainPanel.PanelType.Ticket;
                Play();
            }

            // The toggles are synced afterwards because each branch may have changed panelType.
            Toggles.Normal.value = this.panelType == ScoutMainPanel.PanelType.Normal;
            Toggles.Ticket.value = this.panelType == ScoutMainPanel.PanelType.Ticket;
            Toggles.Special.value = this.panelType == ScoutMainPanel.PanelType.Special;
        }

        /// <summary>
        /// Helpボタンの状態を切り替える
        /// </summary>
        /// <param name="sceneId"></param>
        private void HelpButtonSet(UnifiedUrl.Id sceneId)
        {
            // Swaps the top entry of the help button: the current id is popped and sceneId is
            // pushed, so switching modes does not grow the stack. Nothing happens when there is no
            // top bar.
            if (scoutScene.topBarScene != null)
            {
                scoutScene.topBarScene.HelpButton.Pop();
                scoutScene.topBarScene.HelpButton.Push(sceneId);
            }
        }

        /// <summary>
        /// If FirstDescriptionCheck returns true, the High&amp;Low description starts with an empty
        /// callback, and the miss-effect flow is left for a later call. Otherwise the leave-bonus
        /// and high-cost handling below runs.
        /// </summary>
        private void UIEOpenFinished()
        {
            scoutScene.topBarScene.Widgets.bannerController.Hide(true);
            // Checks the High&Low secretary description; a true result starts it and skips the
            // rest of the method.
            if (FirstDescriptionHelper.FirstDescriptionCheck(CommonDefine.SecretaryDescription.HighAndLow))
            {
                FirstDescriptionHelper.FirstDescriptionStart(CommonDefine.SecretaryDescription.HighAndLow, () =>
                    {
                    });
            }
            else
            {
                // When the High&Low time ran out, the confirmation is shown first and the
                // high-cost miss effect plays after it closes.
                if (Scout.highAndLowTimeOver)
                {
                    // The confirmation is opened with 4 as its argument, and the miss-panel cue is
                    // posted only from its close callback.
                    FindElement<SpecialScoutConfirmationPanel>().StartOpen(4, () =>
                        {
                            // 最初の開いた時に高額ハズレ演出再生
                            if (Scout.leaveBonusInfo != null && Scout.leaveBonusInfo.isGetPlayer > 0)
                            {
                                // Posted only when leaveBonusInfo exists and isGetPlayer is
                                // positive. The cue carries the player from evolutionPlayer.
                                PostCue(new ScoutCue(Cue.Category.Data, ScoutCue.Id.HighCostLeavePanelOpen).With(Scout.leaveBonusInfo.evolutionPlayer.player));
                            }
                        });
                }
                else
                {
                    // 最初の開いた時に高額ハズレ演出再生
                    if (Scout.leaveBonusInfo != null && Scout.leaveBonusInfo.isGetPlayer > 0)
                    {
                        PostCue(new ScoutCue(Cue.Category.Data, ScoutCue.Id.HighCostLeavePanelOpen).With(Scout.leaveBonusInfo.evolutionPlayer.player));
                    }
                    else
                    {
                        // With no leave-bonus player and a high-cost bonus, the model's high-cost
                        // abend type is set instead. This is not done on the timed-out path.
                        if (Scout.bonusId == ScoutBonusId.HighCost)
                        {
                            Scout.SetHighCostAbendType(true);
                        }
                    }
                }
            }
            
        }

        private void OnReceivedCue_MainPanelUpdate(ScoutCue cue)
        {
            PanelUpdate();
        }

        /// <summary>
        /// Turns a buy click into a request to open the play confirmation, carrying the same
        /// ScoutInfo. The draw itself starts only when ScoutPlayStart arrives.
        /// </summary>
        private void OnReceivedCue_BuyButtonClick(ScoutCue cue)
        {
            var scoutInfo = (ProtocolService.Param.ScoutInfo)cue.parameter;
            PostCue(new ScoutCue(Cue.Category.UI, ScoutCue.Id.ScoutPlayConfirmPanelOpen).With(scoutInfo));
        }

        private void OnReceivedCue_ScoutPlayStart(ScoutCue cue)
        {
            //ガチャ開始に失敗してたらガチャ結果（早回し演出）へ進ませないようにする
            var CurrentPlayInfo = (ScoutCue.ScoutPlayParam)cue.parameter;
            // The start is refused when the cost can no longer be paid, so the draw does not go on
            // to the result animation.
            if (Scout.CheckRetentionCost(CurrentPlayInfo.info, CurrentPlayInfo.packType))
            {
                // The cost is checked again inside the coroutine before each pass, because a
                // draw-again pass follows after points have already been spent.
                StartCoroutine(StartScoutCoroutine((ScoutCue.ScoutPlayParam)cue.parameter));
            }
            else
            {
                PostCue(new ScoutCue(Cue.Category.UI, ScoutCue.Id.ScoutCautionPanelOpen));
            }
            return;
        }

        /// <summary>
        /// Runs one or more paid draws for a pack. Each pass rechecks cost, sends the play request,
        /// updates the top-bar points, plays any pre-appearance, refreshes scout info and then
        /// animates. After the loop it handles the roulette and any deferred time-out.
        /// </summary>
        private IEnumerator StartScoutCoroutine(ScoutCue.ScoutPlayParam param)
        {
            // The state starts as Onemore so the loop runs at least once. While it is Onemore,
            // OnReceivedCue_BonusTimeEnd defers its popup by setting timeOutAction instead of
            // updating the panel during the animation.
            resultWindowState = Zentenix.Scout.ScoutResultState.Onemore;
            scoutSceneCamera.gameObject.SetActive(true);
            scoutAnimationManager.gameObject.SetActive(true);
            // Reset so that the first multi-card result of this session is not forced into skip
            // mode.
            m_isOnemore = false;
            // Each pass plays one draw. The loop repeats only while the result callback in
            // ScoutAnimation sets the state back to Onemore, which is the "draw again" choice.
            // Every error path sets Finish so the loop ends.
            while (resultWindowState == Zentenix.Scout.ScoutResultState.Onemore)
            {
                //ガチャ開始直前でプラチナ利用が復活できなかったら、早回し演出を実行しないようにする
                if (!Scout.CheckRetentionCost(param.info, param.packType))
                {
                    PostCue(new ScoutCue(Cue.Category.UI, ScoutCue.Id.ScoutCautionPanelOpen));
                    PanelUpdate();
                    resultWindowState = Zentenix.Scout.ScoutResultState.Finish;
                }
                else
                {
                    // For limited packs, the discount time-out effect is scheduled when this draw
                    // uses up the remaining discounted count: a single draw with platinumCount 1,
                    // or a ten draw with platinumCount 19 (19-10 = 9 < 10).
                    if (param.info.platinumMaxCount > 0)
                    {
                        // platinumCount is read from the current scoutInfo, which
                        // CoRequestGetScoutInfo refreshes after every draw. First throws if the
                        // scoutId is no longer listed.
                        var scoutInfo = Scout.scoutInfo.normal.Where(p => p.scoutId == param.info.scoutId).First();
                        if (param.packType == PackType.OnePack)
                        {
                            if (scoutInfo.platinumCount == 1)
                            {
                                scoutAnimationManager.DiscountTimeOutSet();
                            }
                        }
                        else if (param.packType == PackType.TenPack && (scoutInfo.platinumCount - 10) < 10)
                        {
                            scoutAnimationManager.DiscountTimeOutSet();
                        }
                    }

                    // Defaults that the response replaces on the success branch. The two error
                    // branches never read them.
                    ProtocolService.Param.PointInfo pointInfo = new ProtocolService.Param.PointInfo();
                    List<ProtocolService.Param.HitPlayerInfo> hitPlayerInfoList = new List<ProtocolService.Param.HitPlayerInfo>();
                    List<ProtocolService.Param.HitManagerInfo> hitManagerInfoList = new List<ProtocolService.Param.HitManagerInfo>();

                    //スカウトガチャ実行リクエスト
                    var service = scoutScene.RequestGetPlayInfo(param.info.scoutId, (int)param.packType, null);
                    yield return WaitTask(service);
                    //残りAPが足りないケース
                    if (service.statusCode == ProtocolStatusCode.PlayScoutGachaErrorNoAp)
                    {
                        // このケースはデータの不整合以外ではおきない
                        // そのためBonusTimeEndモードでポップアップを出す
                        TimeOutActionPanelCheck();
                        resultWindowState = Zentenix.Scout.ScoutResultState.Finish;
                    }
                    // 経験値不足でスカウトできないケース
                    else if (service.statusCode == ProtocolStatusCode.PlayScoutErrorNoLevel)
                    {
                        // このケースはデータの不整合以外ではおきない
                        bool isLoaded = false;
                        // The user status and scout info are refreshed before the panel is
                        // redrawn, so the level shown matches the server.
                        scoutScene.RequestUpdateUserStatus((ProtocolService.UpdateUserStatus.Response response) =>
                            {
                                isLoaded = true;
                            });
                        // Checks once per frame until the status callback has set isLoaded.
                        while (!isLoaded)
                        {
                            yield return null;
                        }
                        yield return StartCoroutine(scoutScene.CoRequestGetScoutInfo(false));
                        PanelUpdate();
                        resultWindowState = Zentenix.Scout.ScoutResultState.Finish;
                    }
                    else
                    {
                        // Every status other than the two checked above takes this branch and
                        // reads pointInfo and the hit lists from the response.
                        var pointInfoTemp = service.response.pointInfo;
                        hitPlayerInfoList = service.response.hitPlayerInfos.ToHitPlayerInfos();
                        hitManagerInfoList = service.response.hitManagerInfos;

                        pointInfo = pointInfoTemp;

                        //所持ポイントとAP回復のための、スカウトガチャ情報最新化（トップバー更新のため、最新化まえにリクエスト)
                        var task = PostCue(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdatePoint).With(pointInfo));
                        yield return WaitTask(task);

                        //スカウトガチャ情報最新化
                        var per = Zentenix.Scout.TypePlayerParamMaker.PerAppearCheck(hitPlayerInfoList);

                        // Stays false unless the pre-appearance callback reports a skip. That skip
                        // then also puts the draw animation in skip mode.
                        var AppearSkip = false;

                        // Positive per means a pre-appearance animation plays. A skip there also
                        // skips the draw animation through AppearSkip.
                        if (per > 0)
                        {
                            var PerAppearFinisehd = false;
                            // The callback sets both locals, and the loop below waits on the
                            // finished flag.
                            scoutAnimationManager.PerAppearAnimation(per, (isSkip) =>
                                {
                                    PerAppearFinisehd = true;
                                    AppearSkip = isSkip;
                                });
                            while (!PerAppearFinisehd)
                            {
                                yield return null;
                            }
                        }
                        if (!DebugSkipAllEffect)
                        {
                            // The top bar is hidden before the refresh. ChangeVisibleTopBar is
                            // passed to the animation so that it can change the bar's visibility
                            // again.
                            scoutScene.ChangeVisibleTopBar(false);
                            yield return StartCoroutine(scoutScene.CoRequestGetScoutInfo(false));
                            // Players and managers are merged into one list of card objects. Its
                            // Count decides the draw-again price and the skip rule in
                            // ScoutAnimation.
                            List<object> cardList = Zentenix.Scout.TypePlayerParamMaker.CardInfomationSet(hitPlayerInfoList, hitManagerInfoList);
                            // ScoutAnimation sets resultWindowState through its result callback,
                            // and that value decides whether this loop repeats.
                            yield return StartCoroutine(ScoutAnimation(param, cardList, AppearSkip));
                        }
                        else
                        {
                            // Ends the loop without animation, so the Back bonus handling below
                            // does not run.
                            resultWindowState = Zentenix.Scout.ScoutResultState.Finish;
                        }
                    }
                }
            }

            // Back is the only state that gets the post-draw bonus handling. Finish, from errors
            // or DebugSkipAllEffect, only hides the animation manager.
            if (resultWindowState == Zentenix.Scout.ScoutResultState.Back)
            {
                // AbendType takes priority: it opens the roulette with the stored bonusId and
                // clears the flag without asking the server. Otherwise the server roulette is
                // played first and its bonus_id is shown.
                if (Scout.bonusId == ScoutBonusId.Roulette || Scout.AbendType)
                {
                    // If the worker root has no game object, go stays null and no roulette window
                    // is created.
                    GameObject go = null;

                    if (scoutScene.Root.gameObject != null)
                    {
                        go = NGUITools.AddChild(scoutScene.Root.gameObject, bonusScoutRoulettePanel);
                        go.name = "Roulette";
                    }

                    // The panel counter is hidden while the roulette window is up. The window's
                    // callback redraws the panel through PanelUpdate.
                    bonusCountParent.gameObject.SetActive(false);
                    if (Scout.AbendType)
                    {
                        Scout.AbendType = false;

                        if (go != null)
                        {
                            go.GetComponent<ScoutRoulettePanel>().OpenWindowAbend(Scout.scoutInfo.bonusId, Scout, () =>
                            {
                                PanelUpdate();
                            });
                        }
                    }
                    else
                    {
                        // The server decides the roulette result, and its bonus_id is passed to
                        // the window together with the model.
                        var service = scoutScene.RequestPlayScoutRoulette();
                        yield return WaitTask(service);
                        if (go != null)
                        {
                            go.GetComponent<ScoutRoulettePanel>().OpenWindow(service.response.bonus_id, Scout, () =>
                            {
                                PanelUpdate();
                            });
                        }
                    }
                }
                else
                {
                    // Results with no roulette or abend only redraw the bonus state and the pack
                    // prices.
                    PanelUpdate();
                }

                // A bonus that ended during the animation is only reported now, after the result
                // screen has closed.
                if (timeOutAction)
                {
                    TimeOutActionPanelCheck();
                    PanelUpdate();
                }
            }
            
            // Runs for every end state, including the error and debug exits.
            scoutAnimationManager.gameObject.SetActive(false);
            yield return null;
        }

        /// <summary>
        /// Passes the tapped ticket data through unchanged to the ticket confirmation panel.
        /// </summary>
        private void OnReceivedCue_TicketButtonClick(ScoutCue cue)
        {
            PostCue(new ScoutCue(Cue.Category.UI, ScoutCue.Id.ScoutTicketConfirmPanelOpen).With(cue.parameter));
        }

        private void OnReceivedCue_ScoutTicketPlayStart(ScoutCue cue)
        {
            // cue.parameter must be a ScoutTicketParam.
            StartCoroutine(StartTicketScoutCoroutine((ScoutCue.ScoutTicketParam)cue.parameter));
        }

        private IEnumerator StartTicketScoutCoroutine(ScoutCue.ScoutTicketParam param)
        {
            // As in StartScoutCoroutine, each pass plays one draw; but the state is Finish until the result's callback
            // says "draw again", so a draw whose result never answers does not use another ticket.
            resultWindowState = Zentenix.Scout.ScoutResultState.Onemore;
            scoutSceneCamera.gameObject.SetActive(true);
            scoutAnimationManager.gameObject.SetActive(true);
            while (resultWindowState == Zentenix.Scout.ScoutResultState.Onemore)
            {
                resultWindowState = Zentenix.Scout.ScoutResultState.Finish;
                ProtocolService.PlayTicketScout.Response played = null;
                // The response arrives only through the callback. If the callback is never called,
                // played stays null, the pass is skipped and the loop ends with Finish.
                var service = scoutScene.RequestPlayTicketScout(param.ticketId, (int)param.packType, param.position, (res) => played = res);
                yield return WaitTask(service);
                if (played != null)
                {
                    // The tickets left are asked again: the ticket panel lists them and the result's one-more counts them.
                    yield return StartCoroutine(scoutScene.CoRequestGetScoutTicketInfo());
                    PostCue(new ScoutCue(Cue.Category.Data, ScoutCue.Id.TicketPanelOpen));
                    // Counts the tickets left for this id by adding up count over every matching
                    // entry, and treats a null list as empty. For example, two entries for the
                    // same ticketId with counts 2 and 3 give 5, and no entries give 0.
                    int ticketNum = (Scout.ticketsInfo ?? new List<ProtocolService.Param.TicketInfo>()).Where(t => t.ticketId == param.ticketId).Sum(t => t.count);
                    scoutScene.ChangeVisibleTopBar(false);
                    List<object> cardList = Zentenix.Scout.TypePlayerParamMaker.CardInfomationSet(played.hitPlayers, played.hitManagers);
                    // Unlike the normal flow, no bonus check delegate is passed here and the last
                    // argument is always false. A true result means draw again and sets Onemore;
                    // false sets Back.
                    yield return StartCoroutine(scoutAnimationManager.ScoutTicketStart(cardList, (b) =>
                        {
                            resultWindowState = b ? Zentenix.Scout.ScoutResultState.Onemore : Zentenix.Scout.ScoutResultState.Back;
                        }, scoutScene.ChangeVisibleTopBar, param.ticketId, ticketNum, false));
                    scoutAnimationManager.ClearScoutAnimation();
                }
            }
            scoutAnimationManager.gameObject.SetActive(false);
        }

        /// <summary>
        /// NormalScoutStart receives this as a delegate. It builds the bonus counter shown under
        /// the animation and returns whether the roulette panel should open. With bonusId Non it
        /// clears firstRoulette, hides the panel counter and returns NoReach without creating
        /// anything.
        /// </summary>
        public Zentenix.Scout.BounusReachType BonusReachAnimationCheck(bool animation)
        {
            var ret = Zentenix.Scout.BounusReachType.NoReach;
            if (Scout.bonusId == ScoutBonusId.Non)
            {
                firstRoulette = false;
                bonusCountParent.gameObject.SetActive(false);
                return ret;
            }
            // Fade delay in seconds: 3 when animating, otherwise 0. The abend, roulette and
            // discount paths below set it again.
            int tweenTime = 0;
            if (animation)
            {
                tweenTime = 3;
            }
            // Any earlier "timer" object is destroyed first so only one bonus counter exists under
            // the animation manager.
            foreach (Transform child in scoutAnimationManager.transform)
            {
                if (child.name == "timer")
                {
                    Destroy(child.gameObject);
                }
            }
            // UIE - BounusReachColumnプレハブ を作る
            GameObject go = NGUITools.AddChild(scoutAnimationManager.gameObject, bonusCountPrefab);
            go.name = "timer";
            BonusCountValues countValues = go.GetComponent<BonusCountValues>();
            var tweens = go.GetComponents<TweenAlpha>();
            var tweenAlpha = tweens.First(a => a.tweenGroup == 1);
            tweenAlpha.delay = tweenTime;
            // An abend with animation always shows the roulette intro and returns
            // RoulettePanelOpen, whatever bonusId is.
            if (Scout.AbendType && animation)
            {
                GameObject eventRoulette = NGUITools.AddChild(scoutAnimationManager.gameObject, bonusRouletteEvent);
                TweenAnimationPlay(0, eventRoulette);
                SeHandler.Instance.Play(146);
                tweenAlpha.delay = 3.0f;
                countValues.BonusRouletteSet();
                TweenAnimationPlay(1, go);
                return Zentenix.Scout.BounusReachType.RoulettePanelOpen;
            }
            switch (Scout.bonusId)
            {
                case ScoutBonusId.Roulette:
                    // Roulette cases. With animation and no firstRoulette: intro, a 3 s delay, and
                    // the counter. With firstRoulette, with or without animation: counter at once
                    // with delay 0. With neither: no counter shown. All of them return
                    // RoulettePanelOpen.
                    tweenAlpha.delay = 0;
                    // firstRoulette is set when the panel opens with an active roulette; the intro
                    // was already shown then, so it is not played again.
                    if (animation && !firstRoulette)
                    {
                        GameObject eventRoulette = NGUITools.AddChild(scoutAnimationManager.gameObject, bonusRouletteEvent);
                        TweenAnimationPlay(0, eventRoulette);
                        SeHandler.Instance.Play(146);
                        tweenAlpha.delay = 3.0f;

                    }
                    if (firstRoulette || animation)
                    {
                        countValues.BonusRouletteSet();
                        TweenAnimationPlay(1, go);
                    }
                    ret = Zentenix.Scout.BounusReachType.RoulettePanelOpen;
                    break;
                // A discount shows the counter at once with the remaining time from the scene
                // timer. An abend without animation shows nothing here, keeps the created object
                // and returns NoReach.
                case ScoutBonusId.ScoutDiscount:
                    if (!(Scout.AbendType))
                    {
                        countValues.BonusEffectSet((int)BonusValuesType.ScoutDiscount, scoutScene.timer.GetTimeString());
                        tweenAlpha.delay = 0;
                        TweenAnimationPlay(1, go);
                    }
                    break;
                // Other bonus types get no counter here, so the object just created is removed.
                default:
                    Destroy(go);
                    break;
            }
            return ret;
        }

        public void TweenAnimationPlay(int groupNum, GameObject go)
        {
            // Each call adds another UIPlayTween to go. All of them are reset before the new one
            // plays.
            UIPlayTween tween = go.gameObject.AddComponent<UIPlayTween>();
            // groupNum picks which tweens play: this class uses 0 for the intro effect and 1 for
            // the counter fade. includeChildren lets tweens on child objects in that group play
            // too.
            tween.tweenGroup = groupNum;
            tween.tweenTarget = go;
            tween.includeChildren = true;
            UIPlayTween[] tweens = go.gameObject.GetComponents<UIPlayTween>();
            foreach (UIPlayTween tweenEvent in tweens)
            {
                tweenEvent.ResetToBeginning(tweenEvent.tweenTarget, tweenEvent.tweenGroup);
            }
            // Plays the new tween forward from the start after all the resets.
            tween.Play(true);
        }

        /// <summary>
        /// Plays the normal result for the given cards and turns the player's choice into
        /// resultWindowState. For example, if a pack has onePlay 300 and tenPlay 2800, a 10-card
        /// result shows 2800 as the draw-again price and a 1-card result shows 300.
        /// </summary>
        public IEnumerator ScoutAnimation(ScoutCue.ScoutPlayParam param, List<object> cardList, bool isSkip = false)
        {
            // First throws if the scoutId is missing from the refreshed scoutInfo.
            var requestParam = this.Scout.scoutInfo.normal.Where(s => s.scoutId == param.info.scoutId).First();
            int moreOnePlay = requestParam.onePlay;
            // More than one card means a ten draw, so the "draw again" price shown is tenPlay;
            // otherwise it is onePlay.
            if (cardList.Count > 1)
            {
                moreOnePlay = requestParam.tenPlay;
            }
            // Skip is on when the pre-appearance was skipped, or when the result has more than one
            // card and the player has already picked draw again in this session.
            yield return StartCoroutine(scoutAnimationManager.NormalScoutStart(cardList, (b) =>
                {
                    if (b)
                    {
                        m_isOnemore = true;
                        resultWindowState = Zentenix.Scout.ScoutResultState.Onemore;
                    }
                    else
                    {
                        resultWindowState = Zentenix.Scout.ScoutResultState.Back;
                    }
                }, scoutScene.ChangeVisibleTopBar, moreOnePlay, param.info.scoutId, BonusReachAnimationCheck, isSkip || (m_isOnemore && cardList.Count > 1)));
            // Clears the finished animation before the caller's loop checks the state for another
            // pass.
            scoutAnimationManager.ClearScoutAnimation();
        }

        /// <summary>
        /// Redraws the bonus indicators and every pack from the current Scout. Discount shows the
        /// sale marker, reduced costs and the counter; HighCost and RarityUp show the counter and
        /// their button; anything else hides the counter. It then shows either the special object
        /// or its preparation label.
        /// </summary>
        private void PanelUpdate()
        {
            // SaleObj is hidden first; only the discount branch shows it again through
            // OFFChange(true).
            Widget.SaleObj.SetActive(false);
            if (Scout.bonusId == ScoutBonusId.ScoutDiscount)
            {
                this.OFFChange(true);
                this.BonusEffectSetSet(BonusValuesType.ScoutDiscount);
            }
            else if (Scout.bonusId == ScoutBonusId.HighCost)
            {
                this.BonusEffectSetSet(BonusValuesType.HighCost);
                this.BonusCount.HighCostButtonSet(true);
            }
            else if (Scout.bonusId == ScoutBonusId.RarityUp)
            {
                this.BonusEffectSetSet(BonusValuesType.RarityUp);
                this.BonusCount.RarityUpButtonSet(true);
            }
            else
            {
                bonusCountParent.gameObject.SetActive(false);
            }
            var target = this.Scout.scoutInfo.normal;
            foreach (var Pack in target)
            {
                var packData = Pack;
                // First() throws if a pack in scoutInfo.normal has no matching object in packList,
                // so any scoutId that appears after PackListSet needs a pack object first.
                ScoutPackValue pack = packList.Where(p => p.scoutInfo.scoutId == packData.scoutId).First();
                pack.PackInfoSet(Pack, this.Scout.scoutLevel);
            }
            // Any specialId above zero counts as an available special scout. Non and anything that
            // compares at or below zero show the preparation label.
            if (this.Scout.specialId > 0)
            {
                Widget.SpecialObj.SetActive(true);
                if (PreparedSpecialObj != null)
                {
                    PreparedSpecialObj.SetActive(false);
                }
            }
            else
            {
                Widget.SpecialObj.SetActive(false);
                if (PreparedSpecialObj != null)
                {
                    PreparedSpecialObj.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Shows the panel counter and fills it with the bonus type and the remaining-time string
        /// from the scene timer.
        /// </summary>
        private void BonusEffectSetSet(BonusValuesType id)
        {
            bonusCountParent.SetActive(true);
            BonusCount.BonusEffectSet((int)id, scoutScene.timer.GetTimeString());
        }

        /// <summary>
        /// Switches every listed pack between discounted and normal cost and sets the sale marker
        /// to match. As in PanelUpdate, every scoutId needs a matching pack in packList, or First
        /// throws.
        /// </summary>
        private void OFFChange(bool bonus)
        {
            Widget.SaleObj.SetActive(bonus);
            var target = this.Scout.scoutInfo.normal;
            foreach (var Pack in target)
            {
                var packData = Pack;
                ScoutPackValue ValueObj = packList.Where(p => p.scoutInfo.scoutId == packData.scoutId).First();
                ValueObj.CostChange(Pack, bonus);
            }
        }

        /// <summary>
        /// Sets up the banner and level label, then creates one pack object per normal scout with
        /// limited packs placed first. For example, infos A (max 0), B (max 5) and C (max 0) appear
        /// as B, A, C with display indices 0, 1 and 2. Finally it resets and recenters the scroll.
        /// </summary>
        private void PackListSet()
        {
            var banner = this.Scout.bannerInfo;
            if (banner != null)
            {
                // The banner's transition fields go to Setup, and BannerManager loads its image
                // for the scout scene from banner.path. Without banner info the whole banner panel
                // is hidden.
                Widget.Banner.Setup((CommonDefine.Transition)banner.transition1, banner.transition2, banner.url);
                UITexture ContentImage = Widget.Banner.gameObject.GetComponent<UITexture>();
                MonoBehaviourSingleton<BannerManager>.Instance.SetBanner(ContentImage, BannerManager.Scene.Scout, banner.path);
            }
            else
            {
                Widget.BannerPanel.SetActive(false);
            }
            // The localized level text is followed directly by the number, with no separator
            // added.
            Widget.Level.text = GetText(TextId.COMM_PARAMETER_LEVEL) + Scout.scoutLevel;
            var wrap = Widget.Wrap;
            // Existing children are hidden, not destroyed, before the new pack objects are added
            // as children.
            foreach (Transform child in wrap.transform)
            {
                child.gameObject.SetActive(false);
            }
            List<ProtocolService.Param.ScoutInfo> scoutInfoList = Scout.scoutInfo.normal;
            List<ProtocolService.Param.ScoutInfo> dispInfoList = new List<ProtocolService.Param.ScoutInfo>();
            //回数制限を持つガチャを先頭に表示させる
            foreach (var info in scoutInfoList)
            {
                if (info.platinumMaxCount > 0)
                {
                    dispInfoList.Add(info);
                }
            }
            // The second pass adds the unlimited packs; both groups keep their original relative
            // order.
            foreach (var info in scoutInfoList)
            {
                if (info.platinumMaxCount <= 0)
                {
                    dispInfoList.Add(info);
                }
            }

            int count = 0;
            foreach (ProtocolService.Param.ScoutInfo pack in dispInfoList)
            {
                GameObject packObject = AddChild(wrap.gameObject, packPrefab);
                ScoutPackValue scoutPack = packObject.GetComponent<ScoutPackValue>();
                scoutPack.PackInfoSet(pack, Scout.scoutLevel, count);
                // packList is appended to and never cleared here, so a second MainPanelOpen would
                // add duplicate entries for the same scoutId, and the First() lookups in
                // PanelUpdate and OFFChange would then hit the older objects.
                packList.Add(scoutPack);
                // Items are laid out left to right at 232 units apart: index 0 at x=0, index 1 at
                // 232, index 2 at 464. The wrap content relies on this fixed spacing.
                packObject.transform.localPosition = new Vector3(ListItemWidth * count, 0, 0);

                //チュートリアル中ならスクロールさせない
                if (MonoBehaviourSingleton<ApplicationModel>.Instance.IsTutorial)
                {
                    // Removing UIDragScrollView stops drags on this pack from scrolling the view
                    // during the tutorial.
                    Destroy(packObject.GetComponent<UIDragScrollView>());
                }
                count++;
            }
            // The centre callback uses packNo from PackInfoSet, which is the display index given
            // by count below, so packList index order and packNo match only while packList starts
            // empty.
            wrap.GetComponent<UICenterOnChild>().onCenter = (GameObject go) =>
            {
                PackButtonStatusChange(go.GetComponent<ScoutPackValue>());
            };

            // The steps run in this order: reset the scroll, re-sort the wrapped items, then
            // recenter. Recenter fires onCenter, which sets the buy-button state for the first
            // time.
            Widget.ScrollView.ResetPosition();
            Widget.Wrap.GetComponent<UIWrapContent>().SortBasedOnScrollMovement();
            Widget.Wrap.GetComponent<UICenterOnChild>().Recenter();
        }

        private void PackButtonStatusChange(ScoutPackValue centerPack)
        {
            // Neighbours wrap around the ring: with 5 packs and packNo 4 centred, the right
            // neighbour is 0 and the left is 3; with packNo 0, the left is 4. If there is only one
            // pack, both neighbours are 0, the pack itself.
            rigfhtNo = centerPack.packNo + 1 >= packList.Count ? 0 : centerPack.packNo + 1;
            leftNo = centerPack.packNo - 1 < 0 ? packList.Count - 1 : centerPack.packNo - 1;
            // Runs over every pack each time a pack is centred, so the enabled set always follows
            // the current centre.
            foreach (ScoutPackValue pack in packList)
            {
                // Only the centred pack and its two immediate neighbours can be bought; all other
                // packs are masked and their buy buttons are disabled, so a purchase is only
                // possible on a visible pack.
                if (pack.packNo == centerPack.packNo || pack.packNo == rigfhtNo || pack.packNo == leftNo)
                {
                    pack.Pack.BuyButton.isEnabled = true;
                    pack.Pack.PackMask.SetActive(false);
                }
                else
                {
                    
                    pack.Pack.BuyButton.isEnabled = false;
                    pack.Pack.PackMask.SetActive(true);
                }
            }
        }

        /// <summary>
        /// Shared click handler. It plays sound 1 for Main and sound 0 for every other button, then
        /// acts on the first button that matches. Special and Ticket do nothing when that mode is
        /// already on. Normal resets the help id and the mode but posts no cue.
        /// </summary>
        private void OnClickButton()
        {
            if (UIButton.current == Buttons.Main)
            {
                SeHandler.Instance.Play(1);
            }
            else
            {
                SeHandler.Instance.Play(0);
            }
            if (UIButton.current == Buttons.Main)
            {
                // Main leaves the scout screen: the end cue is posted before the panel closes.
                PostCue(new ScoutCue(Cue.Category.UI, ScoutCue.Id.ScoutPanelEnd));
                Close();
            }
            else
            {
                if (UIButton.current == Buttons.Detail)
                {
                    // Detail opens the detail panel as a coroutine and leaves the mode unchanged.
                    StartCoroutine(this.scoutDetailPanel.WindowOpen());
                }
                else
                {
                    if (UIButton.current == Buttons.Special && this.panelType != ScoutMainPanel.PanelType.Special)
                    {
                        OnClickSpecialScout();
                    }
                    else
                    {
                        if (UIButton.current == Buttons.Ticket && this.panelType != ScoutMainPanel.PanelType.Ticket)
                        {
                            this.panelType = ScoutMainPanel.PanelType.Ticket;
                            //切り替えたらUIEよみへ
                            HelpButtonSet(UnifiedUrl.Id.ScoutTicket);
                            PostCue(new ScoutCue(Cue.Category.Data, ScoutCue.Id.TicketPanelOpen));
                        }
                        else
                        {
                            if (UIButton.current == Buttons.Normal)
                            {
                                //切り替えたらUIEよみへ
                                HelpButtonSet(UnifiedUrl.Id.ScoutNormal);
                                this.panelType = ScoutMainPanel.PanelType.Normal;
                            }
                            else
                            {
                                if (UIButton.current == Buttons.Dream)
                                {
                                    // The dream scene is added first, then CoGoToDreamScout waits
                                    // for its worker so it can hook the return.
                                    SceneManager.AddScene(ScenePattern.DreamScout, new object[0]);
                                    StartCoroutine(CoGoToDreamScout());
                                }
                                else
                                {
                                    if (UIButton.current == Buttons.Shop)
                                    {
                                        // Shop only posts a cue and leaves this panel open.
                                        PostCue(new ScoutCue(Cue.Category.UI, ScoutCue.Id.GotoShopScene));
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        
        /// <summary>
        /// Closes the panel without posting ScoutPanelEnd, unlike the Main button.
        /// </summary>
        public void OnClickBannerButton()
        {
            Close();
        }

        /// <summary>
        /// Switches to special mode after the checks below. The last step posts the panel cue that
        /// matches specialId and calls Play. MainPanelOpen, OnClickButton and
        /// CoResetSpecialScoutInfo all call this method.
        /// </summary>
        public void OnClickSpecialScout()
        {
            if (Scout.specialId != SpecialScoutType.Non)
            {
                //切り替えたらUIEよみへ
                HelpButtonSet(UnifiedUrl.Id.ScoutSpecial);
                // The ticket panel is closed when leaving Ticket mode; Normal mode has no panel to
                // close.
                if (this.panelType == ScoutMainPanel.PanelType.Ticket)
                {
                    PostCue(new ScoutCue(Cue.Category.Data, ScoutCue.Id.TicketPanelClose));
                }
                this.panelType = ScoutMainPanel.PanelType.Special;
            }
            else
            {
                // Without a special scout, panelType is unchanged. The toggles are reset to it,
                // undoing the toggle the tap switched on.
                Toggles.Normal.value = this.panelType == ScoutMainPanel.PanelType.Normal;
                Toggles.Ticket.value = this.panelType == ScoutMainPanel.PanelType.Ticket;
                Toggles.Special.value = this.panelType == ScoutMainPanel.PanelType.Special;
                // The confirmation opens with 1 and no callback, and the method returns without
                // changing the mode.
                this.specialScoutConfirmation.StartOpen(1);
                return;
            }
            // Missing special scout data is fetched first; CoGetSpecialScoutInfo then opens the
            // panel itself without coming back here.
            if (!this.Scout.CheckSpecialScoutInfo())
            {
                StartCoroutine(CoGetSpecialScoutInfo());
                return;
            }
            //期限切れになっていないか
            if (!this.Scout.CheckBuySpecialScout())
            {
                //特殊スカウト閲覧時に期限切れ判定を行うサーバーの仕様
                StartCoroutine(CoResetSpecialScoutInfo());
                // CoResetSpecialScoutInfo reloads scout info, clears the stored special data and
                // then runs this method again from the top.
                return;
            }

            // panelType is already Special here. Each known type posts its own open cue and then
            // calls Play.
            switch (Scout.specialId)
            {
                // ハイ&ロー
                case SpecialScoutType.HighAndLow:
                    PostCue(new ScoutCue(Cue.Category.Data, ScoutCue.Id.HighAndLowOpen));
                    Play();
                    break;
                // リミッター
                case SpecialScoutType.Limiter:
                    PostCue(new ScoutCue(Cue.Category.Data, ScoutCue.Id.LimterPanelOpen));
                    Play();
                    break;
                // 新人応援
                case SpecialScoutType.NewComer:
                    PostCue(new ScoutCue(Cue.Category.Data, ScoutCue.Id.NewComorOpen));
                    Play();
                    break;

                default:
                    // An unknown type is only logged; the mode stays Special and no panel cue is
                    // posted.
                    Debug.Log("Error:: SpecialScout Open " + Scout.specialId.ToString());
                    break;
            }
        }

        /// <summary>
        /// Order matters: the scout info is reloaded before the special data is cleared, and only
        /// then does OnClickSpecialScout run again.
        /// </summary>
        private IEnumerator CoResetSpecialScoutInfo()
        {
            yield return StartCoroutine(scoutScene.CoRequestGetScoutInfo(false));

            Scout.SpecialScoutInfoClear();

            OnClickSpecialScout();
        }

        private IEnumerator CoGetSpecialScoutInfo()
        {
            // If specialId matches none of the types, the NewComer panel cue is posted by default
            // with no request.
            var id = ScoutCue.Id.NewComorOpen;
            if (Scout.specialId == SpecialScoutType.NewComer)
            {
                var service = scoutScene.RequestGetNewComerScoutInfo();
                yield return WaitTask(service);
            }
            else if (Scout.specialId == SpecialScoutType.Limiter)
            {
                var service = scoutScene.RequestGetLimiterScoutInfo();
                yield return WaitTask(service);
                id = ScoutCue.Id.LimterPanelOpen;
            }
            else if (Scout.specialId == SpecialScoutType.HighAndLow)
            {
                var service = scoutScene.RequestGetHighAndLowScoutInfo();
                yield return WaitTask(service);
                id = ScoutCue.Id.HighAndLowOpen;
            }

            // The panel cue and Play follow once the type's request, if there was one, has
            // finished.
            PostCue(new ScoutCue(Cue.Category.Data, id));
            Play();
        }
        
        /// <summary>
        /// Sets up the dream event controls. The bonus mark shows only while remainBonusTime is
        /// positive. The AP label fills its two wildcards from the arguments, so ap 3 and maxAp 5
        /// put "3" and "5" into the localized text.
        /// </summary>
        public void SetEventButton(int ap, int maxAp, long remainBonusTime)
        {
            // The event button is shown only while delayEndTime is positive. Start hides it until
            // this is called.
            NGUITools.SetActive(Buttons.Dream.gameObject, MonoBehaviourSingleton<ApplicationModel>.Instance.dreamScoutSummary.delayEndTime > 0);
            NGUITools.SetActive(Widget.DreamBonus, remainBonusTime > 0);
            Widget.DreamAp.text = GetText(TextId.EVENT_DREAMSCOUT_AP_NOW, new Dictionary<TextWildCard, string>
                {
                    { TextWildCard.DreamScoutAP, ap.ToString() },
                    { TextWildCard.DreamScoutAPMax, maxAp.ToString() },
                });
        }
    }
}
