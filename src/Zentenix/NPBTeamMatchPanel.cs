/*
 * Drives a screen that switches between a page of twelve NPB rival teams and one page per
 * dream-match entry, using ApplicationModel.selectDreamMatchPanel as the page index (0 is the NPB
 * page, 1 to Count are dream-match entries). Start binds button handlers and resolves child
 * widgets by path; SetupData must then supply the NPB, dream-match and BP data before OpenNPBMatch
 * or OpenDreamMatch can read them. The forward and back buttons step the index around a cycle of
 * Count + 1 pages, enable the matching tween group and repaint through PanelSlide. Dream-match
 * start buttons post a cue carrying useBp, eventId and strongType, and order-check buttons fetch
 * both team orders before handing off to the scene worker. Two coroutines play the reward
 * animations for one or all twelve teams defeated.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zentenix;
using Zentenix.Define;
using ProtocolService = Zentenix.ProtocolService;
using Player = Zentenix.Define.Player;

namespace Zentenix
{
/// <summary>
/// エキサイトシリーズ用NPB12球団選択UI
/// </summary>
public class NPBTeamMatchPanel : UIElement
{

    /// <summary>
    /// Number of extra-goal slots in the dream-match view. It sizes ExtraGoalItems and bounds the
    /// loops that resolve Goal_1..Goal_2 and fill them in OpenDreamMatch.
    /// </summary>
    private const int ExtraGoalNum = 2;
    /// <summary>
    /// Number of reward rows (Reward_1..Reward_3). It sizes DreamMatchRewardItems and bounds the
    /// reward loop in OpenDreamMatch.
    /// </summary>
    private const int DreamMatchRewardNum = 3;
    /// <summary>
    /// Public widget references that this class never assigns. OpenNPBMatch writes the texts and
    /// disables StartButton and OrderButton and shows CautionObject when the team order is lacking.
    /// </summary>
    public UILabel TitleLabel;
    public UILabel TeamNameLabel;
    public UILabel TeamParameterLabel;
    public UILabel DefeatConditionLabel;
    public UIButton StartButton;
    public UIButton OrderButton;
    public GameObject TeamLogoPlace;
    public GameObject CautionObject;

    /// <summary>
    /// Parent for the reward animation. Each event coroutine activates it, adds an
    /// EventPlayerPrefab instance as a child and deactivates it once playback ends.
    /// </summary>
    public GameObject EventPlayerPanel;
    public GameObject EventPlayerPrefab;

    /// <summary>
    /// Supplies DreamMatchResult for the condition strings and won states in the dream view, and
    /// receives the NPB outcome in StartNPBMatch.
    /// </summary>
    public ExciteMatchResultPanel ResultPanel;


    
    /// <summary>
    /// Maps team keys to logo sprite names. This class does not read it, so any caller must use the
    /// keys exactly as they are spelled here.
    /// </summary>
    public static Dictionary<string, string> NPBTeamSpriteDictionary =
        new Dictionary<string, string>
        {
            {"lions", "UIparts_teamlogo_lions"},
            {"howks", "UIparts_teamlogo_hawks"},
            {"fighters", "UIparts_teamlogo_fighters"},
            {"marines", "UIparts_teamlogo_marines"},
            {"baffalos", "UIparts_teamlogo_buffaloes"},
            {"eagles", "UIparts_teamlogo_eagles"},
            {"dragons", "UIparts_teamlogo_dragons"},
            {"yakult", "UIparts_teamlogo_swallows"},
            {"giants", "UIparts_teamlogo_giants"},
            {"tigers", "UIparts_teamlogo_tigers"},
            {"carp", "UIparts_teamlogo_carp"},
            {"baystars", "UIparts_teamlogo_baystars"}
        };

    /// <summary>
    /// Team slots that OpenNPBMatch fills in order from NPBTeamMatchData.ResultList. Slot 0 becomes
    /// the default selection when no team is selected yet.
    /// </summary>
    public List<NPBTeamMatchTeam> NpbTeamList;

    /// <summary>
    /// May be replaced in IninalizeObject by the OrderMatchBpCaption found under the UI root.
    /// SetupData and BPRecoverEvent write their BP figures into it.
    /// </summary>
    public OrderMatchBpCaption bpCaption;
    /// <summary>
    /// Set by SetupData. bp compared with maxBp decides whether the recover button is enabled and
    /// which colour the numerator label uses.
    /// </summary>
    public NPBTeamMatchWorker.BPDataReceiver BPData;
    /// <summary>
    /// Set by SetupData. It provides ResultList, DefeatNum, NextReward and TeamPower for both
    /// pages.
    /// </summary>
    private NPBTeamMatchWorker.NPBMatchReceiver NPBTeamMatchData;
    /// <summary>
    /// Sorted by orderNo in SetupData. Page index n shows element n - 1, because index 0 is
    /// reserved for the NPB page.
    /// </summary>
    private List<ProtocolService.Param.ExciteMatchSeriesInfo> DreamMatchDataList;

    /// <summary>
    /// Label colours. NormalColor is the default, PlatinumColor marks the denominator when
    /// isPlatinum is set, and EffectColor marks a numerator that exceeds maxBp.
    /// </summary>
    private readonly Color32 NormalColor = new Color32(255, 255, 255, 255);
    private readonly Color32 PlatinumColor = new Color32(245, 133, 000, 255);
    private readonly Color32 EffectColor = new Color32(254, 240, 084, 255);

    /// <summary>
    /// Page index that means the NPB page in the selection cycle. Dream-match pages use 1 to
    /// DreamMatchDataList.Count.
    /// </summary>
    public static readonly int NPBPanelNumber = 0;
    /// <summary>
    /// Static, so the choice outlives this instance. A value of 0 or less counts as "nothing
    /// chosen", and OpenOrderList sends it negated.
    /// </summary>
    public static int SelectedTeamNumber = 0;


    /// <summary>
    /// パネル最初位置
    /// </summary>
    private readonly float PanelOutOfPositionY = 2000.0f;


    /// <summary>
    /// ドリームマッチバナータイム
    /// </summary>
    private readonly float PickUpPlayerChangeTime = 2.0f;

    /// <summary>
    /// Tween group ids. The forward and back select buttons carry UIPlayTweens for the NPB group
    /// (99/66) and the dream group (88/77), and these same ids pick out the UITweeners under each
    /// root when that root is parked.
    /// </summary>
    private readonly int NPBPanelForwardTweenGroup = 99;
    private readonly int NPBPanelBackTweenGroup = 66;
    private readonly int DreamMatchPanelForwardTweenGroup = 88;
    private readonly int DreamMatchPanelBackTweenGroup = 77;
    private readonly int SelectButtonMoveAnimTweenGroup = 33;
    /// <summary>
    /// Both roots are found by child path in IninalizeObject. Moving one to PanelOutOfPositionY on
    /// local Y takes it out of view.
    /// </summary>
    private GameObject NPBTeamsRoot;
    private GameObject DreamMatchRoot;


    /// <summary>
    /// Shared title and caption labels. The NPB page shows the caption, while the dream page hides
    /// it and replaces the title.
    /// </summary>
    private UILabel informationTitleLabel;
    private UILabel informationCaptionLabel;

    /// <summary>
    /// Both holders are created here so that IninalizeObject can fill their fields before any data
    /// arrives.
    /// </summary>
    private BpItems bpItem = new BpItems();
    private DreamMatchItems dreamMatchItems = new DreamMatchItems();

    /// <summary>
    /// Page arrows. OpenNPBMatch hides both when there is no dream-match data, because the cycle
    /// would then hold only the NPB page.
    /// </summary>
    private UIButton selectForwardButton;
    private UIButton selectBackButton;


    /// <summary>
    /// World positions captured in IninalizeObject and restored in SetupData. Parking the panels
    /// uses local Y instead.
    /// </summary>
    private Vector3 defaultNPBPanelPosition;
    private Vector3 defaultDreamMatchPanelPosition;

    /// <summary>
    /// Filled from the UIPlayTween components on the select buttons, split by tween group.
    /// SetupData passes all four to AddRange, so both select buttons must have been found before
    /// SetupData runs.
    /// </summary>
    private UIPlayTween[] selectNPBForwardTweens;
    private UIPlayTween[] selectNPBBackTweens;
    private UIPlayTween[] selectDreamMatchForwardTweens;
    private UIPlayTween[] selectDreamMatchBackTweens;

    /// <summary>
    /// Bottom banner, found by absolute path under the UI root. It is hidden on the NPB page and
    /// shows the gacha banner on dream pages.
    /// </summary>
    private BannerPanel shopBannarPanel;
    private UITexture shopBannarTexture;
    private UIButton shopBannarButton;
    /// <summary>
    /// Index into playerBannerUrl of the pickup card on screen. It resets to 0 on each dream-page
    /// open and advances in RepeatPickUpCardTween.
    /// </summary>
    private int showingPickupCard;

    /// <summary>
    /// Runs once per component, before the first frame. SetupData relies on the roots and tween
    /// arrays that IninalizeObject resolves here.
    /// </summary>
    private void Start()
    {

        EventDelegate.Add(OrderButton.onClick, OpenOrderList);
        StartButton.isEnabled = true;
        OrderButton.isEnabled = true;


        // Resolves every child widget and binds the remaining button handlers.
        IninalizeObject();
        
    }

    private void Update()
    {
    }

    /// <summary>
    /// パネルを開く。
    /// </summary>
    public void OpenNPBMatch()
    {
        // Points the shared help button at the NPB help page. OpenDreamMatch and OpenOrderList
        // send other ids through the same cue.
        PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.ChangeHelpButton).With((int)Zentenix.Define.UnifiedUrl.Id.UHELP_MJ_EXMA_TOP));
        // Tells the order panel that the current context is the NPB list and not a dream match.
        ExciteMatchOrderPanel.DreamMatchFlag = false;
        DreamMatchPanelOutOfPosition();
        // Stops any pickup-card rotation started by a dream page, because the card is not visible
        // here.
        CancelInvoke(RepeatPickUpCardTween);
        AllowInput = true;
        // start walks NpbTeamList in step with ResultList. A null slot ends the loop, leaving the
        // later results unassigned.
        int start = 0;
        foreach (var npbResult in NPBTeamMatchData.ResultList)
        {
            if (NpbTeamList[start] == null)
            {
                break;
            }
            NpbTeamList[start].SetNpbTeam(npbResult.TeamNumber, npbResult.Winning);
            var startToggle = NpbTeamList[start].GetComponent<UIToggle>();
            startToggle.value = false;
            var btn = NpbTeamList[start].gameObject.GetComponent<UIButton>();
            // This method runs on each slide back to the NPB page, so the previous handlers are
            // cleared first. Otherwise each visit would add another cue and sound handler to the
            // same button.
            btn.onClick.Clear();
            // Binds by method name to PostCueNR on the team object. The first parameter carries a
            // SelectNPBTeam cue with that team's number.
            var Event = new EventDelegate(NpbTeamList[start], "PostCueNR");
            Event.parameters[0].value = new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.SelectNPBTeam).With(npbResult.TeamNumber);
            btn.onClick.Add(Event);
            EventDelegate.Add(btn.onClick, () => { if (SeHandler.Instance != null) { SeHandler.Instance.Play((int)CommonSE.ButtonTap); } });
            start++;
        }
        // On the first visit SelectedTeamNumber is 0, so slot 0's team becomes the selection and
        // its toggle is switched on. A later visit keeps the earlier choice.
        if (SelectedTeamNumber <= 0)
        {
            SelectedTeamNumber = NpbTeamList[0].TeamNumber;
            var startToggle = NpbTeamList[0].GetComponent<UIToggle>();
            startToggle.value = true;
        }
        // Below 12 defeats the progress text is shown, for example DefeatNum 5 gives beat count
        // "5", next clear count "6" and NextReward. From 12 on, the completion texts replace it.
        if (NPBTeamMatchData.DefeatNum < 12)
        {
            DefeatConditionLabel.text = GetText(TextId.EXCITE_NPB_REWARD_WC, new Dictionary<TextWildCard, string> {
                { TextWildCard.ExciteMatchNpbBeatNum, NPBTeamMatchData.DefeatNum.ToString() },
                { TextWildCard.ExciteMatchDreamMatchClearNum, (NPBTeamMatchData.DefeatNum + 1).ToString() },
                { TextWildCard.ExciteMatchNpbPresent, NPBTeamMatchData.NextReward } });
            // The title names the reward spec for 12 defeats. When that spec is missing, a fixed
            // literal is used.
            var reward0 = MonoBehaviourSingleton<ApplicationModel>.Instance.GetExciteMatchPracticeVictoryRewardSpecList(12);
            if (reward0 != null)
            {
                TitleLabel.text = GetText(TextId.EXCITE_NPB_PRESENT_WC, new Dictionary<TextWildCard, string> {
                    { TextWildCard.PresentGetMessage, reward0.Name }});
            }
            else
            {
                TitleLabel.text = "12球団撃破でBP上限+1！";
            }
        }
        else
        {
            DefeatConditionLabel.text = GetText(TextId.EXCITE_NPB_CONGRATULATIONS);
            TitleLabel.text = GetText(TextId.EXCITE_NPB_COMPLEATE);
        }
        TeamParameterLabel.text = NPBTeamMatchData.TeamPower.ToString();

        // Registers the start handler on each open.
        EventDelegate.Add(StartButton.onClick, StartNPBMatch);

        // When the team order is lacking, both match actions are disabled and the caution object
        // explains why.
        if (NPBTeamMatchWorker.LackTeamOrder)
        {
            StartButton.isEnabled = false;
            OrderButton.isEnabled = false;
            NGUITools.SetActive(CautionObject, true);
        }
        else
        {
            StartButton.isEnabled = true;
            OrderButton.isEnabled = true;
            NGUITools.SetActive(CautionObject, false);
        }

        // The arrows appear only when at least one dream match exists.
        bool selectEnable = !DreamMatchDataList.IsNullOrEmpty();
        selectForwardButton.gameObject.SetActive(selectEnable);
        selectBackButton.gameObject.SetActive(selectEnable);

        // Recovery is offered only while bp is below maxBp. For example 10 of 10 disables the
        // button.
        bpItem.RecoverButton.isEnabled = (BPData.bp < BPData.maxBp);

        NGUITools.SetActive(shopBannarPanel.gameObject, false);

        informationTitleLabel.text = GetText(TextId.EXCITE_NPB_MATCH);
        informationTitleLabel.NoLocalize();
        NGUITools.SetActive(informationCaptionLabel.gameObject, true);

        // Shows the first-time description once, using the check for this screen's id. The
        // completion callback is empty.
        if (FirstDescriptionHelper.FirstDescriptionCheck(CommonDefine.SecretaryDescription.SD_EXCITE_NPBMATCH))
        {
            FirstDescriptionHelper.FirstDescriptionStart(CommonDefine.SecretaryDescription.SD_EXCITE_NPBMATCH, () =>
            {
            });
        }
    }

    /// <summary>
    /// Repaints the dream page for the current page index. Invalid data routes to
    /// CoErrorDreamMatchDialog, which resets the index to the NPB page and reopens it.
    /// </summary>
    public void OpenDreamMatch()
    {
        PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.ChangeHelpButton).With((int)Zentenix.Define.UnifiedUrl.Id.UHELP_MJ_DRMA_TOP));
        ExciteMatchOrderPanel.DreamMatchFlag = true;
        // Parks the NPB panel and disables its slide tweens so that only the dream panel stays in
        // view.
        NpbMatchPanelOutOfPosition();
        TeamParameterLabel.text = NPBTeamMatchData.TeamPower.ToString();

        if (DreamMatchDataList.IsNullOrEmpty())
        {
            StartCoroutine(CoErrorDreamMatchDialog("ドリームマッチ情報がありません！"));
            return;
        }
        // The index must lie in 1..Count. For example, with Count 2 an index of 3 fails because 2
        // < 3, and an index of 0 fails the first test.
        if (MonoBehaviourSingleton<ApplicationModel>.Instance.selectDreamMatchPanel <= NPBPanelNumber || DreamMatchDataList.Count < MonoBehaviourSingleton<ApplicationModel>.Instance.selectDreamMatchPanel)
        {
            StartCoroutine(CoErrorDreamMatchDialog("ドリームマッチ選択パネルが異常です！"));
            return;
        }
        int clearedNum = 0;
        informationTitleLabel.text = GetText(TextId.EXCITE_DREAM_MATCH);
        informationTitleLabel.NoLocalize();
        NGUITools.SetActive(informationCaptionLabel.gameObject, false);


        // Subtracts one because index 0 is the NPB page.
        var dreamMatchInfo = DreamMatchDataList[MonoBehaviourSingleton<ApplicationModel>.Instance.selectDreamMatchPanel - 1];
        dreamMatchItems.LimitLabel.text = GetText(TextId.EXCITE_DREAM_MATCH_PERIOD, new Dictionary<TextWildCard, string> { { TextWildCard.ExciteMatchDreamMatchStartAt, dreamMatchInfo.startAt }, { TextWildCard.ExciteMatchDreamMatchEndAt, dreamMatchInfo.endAt } });
        dreamMatchItems.LimitLabel.NoLocalize();
        // A non-negative npbTeamId is drawn as an NPB logo by team number. Any other value falls
        // back to logoId.
        if (MonoBehaviourSingleton<TeamLogoManager>.IsExist)
        {
            if (dreamMatchInfo.npbTeamId > -1)
            {
                MonoBehaviourSingleton<TeamLogoManager>.Instance.SetNpbTeamLogoWidget(dreamMatchItems.TeamLogo, (Player.TeamNo)dreamMatchInfo.npbTeamId);
            }
            else
            {
                MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(dreamMatchItems.TeamLogo, dreamMatchInfo.logoId, false);
            }
        }
        // Restarts the rotation from the first banner. InvokeRepeating runs only with two or more
        // banners, first after 2 s and then every 2 s, and a single banner is shown without
        // rotation.
        CancelInvoke(RepeatPickUpCardTween);
        showingPickupCard = 0;
        if (dreamMatchInfo.playerBannerUrl.Count > 1)
        {
            InvokeRepeating(RepeatPickUpCardTween, PickUpPlayerChangeTime, PickUpPlayerChangeTime);
        }
        if (dreamMatchInfo.playerBannerUrl.Count > 0)
        {
            MonoBehaviourSingleton<BannerManager>.Instance.SetBanner(dreamMatchItems.PickUpCard, BannerManager.Scene.ExciteMatch, dreamMatchInfo.playerBannerUrl[showingPickupCard]);
        }
        dreamMatchItems.TeamName.text = dreamMatchInfo.teamName;
        dreamMatchItems.TeamName.NoLocalize();
        dreamMatchItems.TeamExplain.text = dreamMatchInfo.teamInfo;
        dreamMatchItems.TeamExplain.NoLocalize();
        NGUITools.SetActive(dreamMatchItems.Caution, NPBTeamMatchWorker.LackTeamOrder);

        // Both bounds apply: no more than ExtraGoalNum slots exist, and fewer conditions leave the
        // remaining slots blank.
        for (int i = 0; i < ExtraGoalNum; i++)
        {
            // The struct holds only references, so copying it out of the array still writes to the
            // same widgets.
            var extraGoal = dreamMatchItems.ExtraGoalItems[i];
            if (i >= dreamMatchInfo.conditionList.Count)
            {
                extraGoal.Label.text = string.Empty;
                NGUITools.SetActive(extraGoal.Star, false);
                continue;
            }
            var extraGoalInfo = dreamMatchInfo.conditionList[i];

            extraGoal.Label.text = ResultPanel.DreamMatchResult.GetConditionString(extraGoalInfo);
            extraGoal.Label.NoLocalize();
            NGUITools.SetActive(extraGoal.Star, (extraGoalInfo.isClear == 1));
            // clearedNum counts cleared extra goals here and won difficulties below. Its maximum
            // is 2 + 3 = 5, and it is compared with the reward thresholds.
            clearedNum += extraGoalInfo.isClear == 1 ? 1 : 0;
        }

        // The slots are indexed by the enum (Normal 0, Strong 1, Strongest 2), while strongType
        // runs the other way: 3 is Normal, 2 is Strong and 1 is Strongest.
        var teamDifficulty0 = dreamMatchItems.TeamDifficultyItems[(int)DreamMatchDifficult.Normal];
        var teamDifficulty1 = dreamMatchItems.TeamDifficultyItems[(int)DreamMatchDifficult.Strong];
        var teamDifficulty2 = dreamMatchItems.TeamDifficultyItems[(int)DreamMatchDifficult.Strongest];

        // First throws InvalidOperationException when no element matches, so strongList must
        // contain strongType 1, 2 and 3.
        var eventInfo0 = dreamMatchInfo.strongList.First(f => f.strongType == 3);
        var eventInfo1 = dreamMatchInfo.strongList.First(f => f.strongType == 2);
        var eventInfo2 = dreamMatchInfo.strongList.First(f => f.strongType == 1);
        teamDifficulty0.StrenghLabel.text = GetText(TextId.EXCITE_DREAM_MATCH_NPC_TEAM_POWER, new Dictionary<TextWildCard, string> { { TextWildCard.ExciteMatchTotalParam, eventInfo0.teamPower.ToString() } });
        teamDifficulty0.StrenghLabel.NoLocalize();
        teamDifficulty1.StrenghLabel.text = GetText(TextId.EXCITE_DREAM_MATCH_NPC_TEAM_POWER, new Dictionary<TextWildCard, string> { { TextWildCard.ExciteMatchTotalParam, eventInfo1.teamPower.ToString() } });
        teamDifficulty1.StrenghLabel.NoLocalize();
        teamDifficulty2.StrenghLabel.text = GetText(TextId.EXCITE_DREAM_MATCH_NPC_TEAM_POWER, new Dictionary<TextWildCard, string> { { TextWildCard.ExciteMatchTotalParam, eventInfo2.teamPower.ToString() } });
        teamDifficulty2.StrenghLabel.NoLocalize();

        // "F2" gives two decimals, for example 0.5 becomes "0.50", using the current culture's
        // decimal separator.
        teamDifficulty0.WinRateLabel.text = GetText(TextId.EXCITE_DREAM_MATCH_NPC_WIN_RATE, new Dictionary<TextWildCard, string> { { TextWildCard.ExciteMatchAverateRate, eventInfo0.winAverage.ToString("F2") } });
        teamDifficulty0.WinRateLabel.NoLocalize();
        teamDifficulty1.WinRateLabel.text = GetText(TextId.EXCITE_DREAM_MATCH_NPC_WIN_RATE, new Dictionary<TextWildCard, string> { { TextWildCard.ExciteMatchAverateRate, eventInfo1.winAverage.ToString("F2") } });
        teamDifficulty1.WinRateLabel.NoLocalize();
        teamDifficulty2.WinRateLabel.text = GetText(TextId.EXCITE_DREAM_MATCH_NPC_WIN_RATE, new Dictionary<TextWildCard, string> { { TextWildCard.ExciteMatchAverateRate, eventInfo2.winAverage.ToString("F2") } });
        teamDifficulty2.WinRateLabel.NoLocalize();

        NGUITools.SetActive(teamDifficulty0.Star, (eventInfo0.isWon == 1));
        NGUITools.SetActive(teamDifficulty1.Star, (eventInfo1.isWon == 1));
        NGUITools.SetActive(teamDifficulty2.Star, (eventInfo2.isWon == 1));
        clearedNum += eventInfo0.isWon == 1 ? 1 : 0;
        clearedNum += eventInfo1.isWon == 1 ? 1 : 0;
        clearedNum += eventInfo2.isWon == 1 ? 1 : 0;

        // Difficulties unlock in a chain: Strong needs Normal won and Strongest needs Strong won,
        // and every start needs a complete team order. For example, only Normal won gives Normal
        // and Strong enabled and Strongest disabled.
        teamDifficulty0.StartButton.isEnabled = !NPBTeamMatchWorker.LackTeamOrder;
        teamDifficulty1.StartButton.isEnabled = !NPBTeamMatchWorker.LackTeamOrder && eventInfo0.isWon == 1;
        teamDifficulty2.StartButton.isEnabled = !NPBTeamMatchWorker.LackTeamOrder && eventInfo1.isWon == 1;

        // The BP cost label is visible for Normal and for each level whose previous level is won,
        // matching the unlock chain above.
        NGUITools.SetActive(teamDifficulty0.UseBpLabel.gameObject, true);
        teamDifficulty0.UseBpLabel.text = GetText(TextId.EXCITE_DREAM_MATCH_BP_EXPENSE, new Dictionary<TextWildCard, string> { { TextWildCard.ExciteMatchDreamMatchPickCost, eventInfo0.useBp.ToString() } });
        teamDifficulty0.UseBpLabel.NoLocalize();

        NGUITools.SetActive(teamDifficulty1.UseBpLabel.gameObject, eventInfo0.isWon == 1);
        teamDifficulty1.UseBpLabel.text = GetText(TextId.EXCITE_DREAM_MATCH_BP_EXPENSE, new Dictionary<TextWildCard, string> { { TextWildCard.ExciteMatchDreamMatchPickCost, eventInfo1.useBp.ToString() } });
        teamDifficulty1.UseBpLabel.NoLocalize();

        NGUITools.SetActive(teamDifficulty2.UseBpLabel.gameObject, eventInfo1.isWon == 1);
        teamDifficulty2.UseBpLabel.text = GetText(TextId.EXCITE_DREAM_MATCH_BP_EXPENSE, new Dictionary<TextWildCard, string> { { TextWildCard.ExciteMatchDreamMatchPickCost, eventInfo2.useBp.ToString() } });
        teamDifficulty2.UseBpLabel.NoLocalize();

        // Lock visuals mirror the unlock chain. Normal never shows them, and the others show them
        // until the previous level is won.
        NGUITools.SetActive(teamDifficulty0.LockLabel.gameObject, false);
        NGUITools.SetActive(teamDifficulty0.LockObject, false);

        NGUITools.SetActive(teamDifficulty1.LockLabel.gameObject, !(eventInfo0.isWon == 1));
        NGUITools.SetActive(teamDifficulty1.LockObject, !(eventInfo0.isWon == 1));
        // The lock text names the level to beat, which is Normal for the Strong slot and Strong
        // for the Strongest slot.
        teamDifficulty1.LockLabel.text = GetText(TextId.EXCITE_DREAM_MATCH_RELEASE, new Dictionary<TextWildCard, string> {
            { TextWildCard.ExciteMatchLevel, GetText(TextId.EXCITE_DREAM_MATCH_LEVEL_NORMAL) }});
        teamDifficulty1.LockLabel.NoLocalize();

        NGUITools.SetActive(teamDifficulty2.LockLabel.gameObject, !(eventInfo1.isWon == 1));
        NGUITools.SetActive(teamDifficulty2.LockObject, !(eventInfo1.isWon == 1));
        teamDifficulty2.LockLabel.text = GetText(TextId.EXCITE_DREAM_MATCH_RELEASE, new Dictionary<TextWildCard, string> {
            { TextWildCard.ExciteMatchLevel, GetText(TextId.EXCITE_DREAM_MATCH_LEVEL_STRONG) }});
        teamDifficulty2.LockLabel.NoLocalize();

        // Viewing the opposing order depends only on the team order check, not on the unlock
        // chain.
        teamDifficulty0.OrderCheckButton.isEnabled = !NPBTeamMatchWorker.LackTeamOrder;
        teamDifficulty1.OrderCheckButton.isEnabled = !NPBTeamMatchWorker.LackTeamOrder;
        teamDifficulty2.OrderCheckButton.isEnabled = !NPBTeamMatchWorker.LackTeamOrder;

        // Rows follow rewardList, which SetupData sorted by clearCondition ascending. Rows without
        // an entry are blanked, and a row is marked clear when clearedNum reaches its threshold,
        // for example clearedNum 3 clears conditions 1–3 and not 4.
        for (int i = 0; i < DreamMatchRewardNum; i++)
        {
            var dmReward = dreamMatchItems.DreamMatchRewardItems[i];
            if (i >= dreamMatchInfo.rewardList.Count)
            {
                dmReward.StarNumLabel.text = string.Empty;
                dmReward.RewardLabel.text = string.Empty;
                NGUITools.SetActive(dmReward.Clear, false);
                continue;
            }
            var dmRewardInfo = dreamMatchInfo.rewardList[i];

            dmReward.StarNumLabel.text = GetText(TextId.EXCITE_DREAM_MATCH_ACHIEVED, new Dictionary<TextWildCard, string>() { { TextWildCard.ExciteMatchNum, dmRewardInfo.clearCondition.ToString() } });
            dmReward.StarNumLabel.NoLocalize();
            NGUITools.SetActive(dmReward.Clear, (clearedNum >= dmRewardInfo.clearCondition));

            // Only the first rewardInfos entry is named. An empty list gives an empty name inside
            // the reward text.
            var rewardName = dmRewardInfo.rewardInfos.IsNullOrEmpty() ? string.Empty : MonoBehaviourSingleton<TextManager>.Instance.GetAchievedRewardItemName((CommonDefine.PresentType)dmRewardInfo.rewardInfos[0].type, dmRewardInfo.rewardInfos[0].id, dmRewardInfo.rewardInfos[0].num);
            dmReward.RewardLabel.text = GetText(TextId.EXCITE_DREAM_MATCH_ACHIEVED_REWARD, new Dictionary<TextWildCard, string>() { { TextWildCard.PresentGetMessage, rewardName } });
            dmReward.RewardLabel.NoLocalize();
        }

        // Gives the result panel this entry's conditions and won states so that it can evaluate a
        // later match against them.
        ResultPanel.DreamMatchResult.SetExtraGoalCondition(dreamMatchInfo.conditionList);
        ResultPanel.DreamMatchResult.SetIsWon(dreamMatchInfo.strongList);

        // The bottom banner is shown only on dream pages, loaded from the entry's gacha banner
        // URL.
        NGUITools.SetActive(shopBannarPanel.gameObject, true);
        shopBannarButton.isEnabled = true;

        MonoBehaviourSingleton<BannerManager>.Instance.SetBanner(shopBannarTexture, BannerManager.Scene.ExciteMatch, dreamMatchInfo.gachaBannerUrl);
    }

    /// <summary>
    /// ＮＰＢ画面を最初の位置に移動する。
    /// </summary>
    public void NpbMatchPanelOutOfPosition()
    {
        // Disables the NPB forward and back tweeners first. A running slide tween would otherwise
        // keep moving the root away from the parked position.
        foreach (var npbTween in NPBTeamsRoot.GetComponentsInChildren<UITweener>().Where((UITweener t) => { return t.tweenGroup == NPBPanelBackTweenGroup || t.tweenGroup == NPBPanelForwardTweenGroup; }))
        {
            npbTween.enabled = false;
        }
        // Parks the root at local Y 2000, out of view.
        UnityExtention.SetLocalPositionY(NPBTeamsRoot.transform, PanelOutOfPositionY);
    }
    /// <summary>
    /// ドリーム画面を最初の位置に移動する。
    /// </summary>
    public void DreamMatchPanelOutOfPosition()
    {
        // Same parking as the NPB panel, using the dream-match tween groups.
        foreach (var dreamTween in DreamMatchRoot.GetComponentsInChildren<UITweener>().Where((UITweener t) => { return t.tweenGroup == DreamMatchPanelBackTweenGroup || t.tweenGroup == DreamMatchPanelForwardTweenGroup; }))
        {
            dreamTween.enabled = false;
        }
        UnityExtention.SetLocalPositionY(DreamMatchRoot.transform, PanelOutOfPositionY);
    }

    /// <summary>
    /// Parks both roots without disabling their tweens.
    /// </summary>
    public void AllPanelOutOfPosition()
    {
        UnityExtention.SetLocalPositionY(NPBTeamsRoot.transform, PanelOutOfPositionY);
        UnityExtention.SetLocalPositionY(DreamMatchRoot.transform, PanelOutOfPositionY);
    }

    public void AllPanelOpenPlayTween()
    {
        // Restarts every tweener under this object whose group is 1. StopAndReset comes before
        // PlayForward so that each one starts from its beginning.
        foreach (var tween in gameObject.GetComponentsInChildren<UITweener>().Where((UITweener t) => { return t.tweenGroup == 1; }))
        {
            tween.StopAndReset();
            tween.PlayForward();
        }
    }


    /// <summary>
    /// Sets up the recover caption and replaces the decide button's handlers with one that plays a
    /// tap sound. When useBp, eventId and strong are all positive, it also posts
    /// DreamMatchSelectUseBp with them in the same order as the StartDreamMatch methods.
    /// </summary>
    public void BPRecoverEvent(int bp, int max, int useBp, int eventId, int strong)
    {
        bpCaption.SetRecoverCaption(bp, max);
        bpCaption.RecoverCaption.DecideButton.onClick.Clear();
        EventDelegate.Add(bpCaption.RecoverCaption.DecideButton.onClick, () => {
            if (SeHandler.Instance != null)
            {
                SeHandler.Instance.Play((int)CommonSE.ButtonTap);
            }
            if (useBp > 0 && eventId > 0 && strong > 0)
            {
                List<int> num = new List<int>();
                num.Add(useBp);
                num.Add(eventId);
                num.Add(strong);
                PostCue(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.DreamMatchSelectUseBp).With(num));
            }
        } );
        // This sound plays when the caption is prepared, not when the decide button is clicked.
        if (SeHandler.Instance != null)
        {
            SeHandler.Instance.Play((int)CommonSE.FadeOut);
        }

    }

    /// <summary>
    /// カードの再生
    /// </summary>
    private void RepeatPickUpCardTween()
    {
        // Cancels itself and resets the index when the page index no longer points at a dream
        // entry, for example after CoErrorDreamMatchDialog has reset it to 0.
        if (DreamMatchDataList.IsNullOrEmpty() || MonoBehaviourSingleton<ApplicationModel>.Instance.selectDreamMatchPanel <= NPBPanelNumber || DreamMatchDataList.Count < MonoBehaviourSingleton<ApplicationModel>.Instance.selectDreamMatchPanel)
        {
            CancelInvoke(RepeatPickUpCardTween);
            showingPickupCard = 0;
            return;
        }
        var dreamMatchInfo = DreamMatchDataList[MonoBehaviourSingleton<ApplicationModel>.Instance.selectDreamMatchPanel - 1];
        // Wraps around the banner list. With 3 banners the index goes 0→1→2→0.
        showingPickupCard = (showingPickupCard + 1) % dreamMatchInfo.playerBannerUrl.Count;
        MonoBehaviourSingleton<BannerManager>.Instance.SetBanner(dreamMatchItems.PickUpCard, BannerManager.Scene.ExciteMatch, dreamMatchInfo.playerBannerUrl[showingPickupCard]);
        // Restarts the card tween from its beginning for each new banner.
        dreamMatchItems.PickUpTween.ResetToBeginning();
        dreamMatchItems.PickUpTween.Play(true);
    }

    /// <summary>
    /// Advances the page index around Count + 1 pages. With Count 2 it goes 0→1→2→0.
    /// </summary>
    private void OnClickForward()
    {
        if (SeHandler.Instance != null)
        {
            SeHandler.Instance.Play((int)CommonSE.ButtonTap);
        }
        MonoBehaviourSingleton<ApplicationModel>.Instance.selectDreamMatchPanel = (MonoBehaviourSingleton<ApplicationModel>.Instance.selectDreamMatchPanel + 1) % (DreamMatchDataList.Count + 1);
        // Landing on the NPB page plays the NPB forward tweens, and landing on a dream page plays
        // the dream forward tweens. The other set is disabled so that only one animation drives
        // the button.
        if (MonoBehaviourSingleton<ApplicationModel>.Instance.selectDreamMatchPanel == NPBPanelNumber)
        {
            foreach (UIPlayTween playTween in selectNPBForwardTweens)
            {
                playTween.enabled = true;
                playTween.ResetToBeginning();
                playTween.Play(true);
            }
            foreach (UIPlayTween playTween in selectDreamMatchForwardTweens)
            {
                playTween.enabled = false;
            }
        }
        else
        {
            foreach (UIPlayTween playTween in selectDreamMatchForwardTweens)
            {
                playTween.enabled = true;
                playTween.ResetToBeginning();
                playTween.Play(true);
            }
            foreach (UIPlayTween playTween in selectNPBForwardTweens)
            {
                playTween.enabled = false;
            }
        }
        // Repaints whichever page the new index names.
        PanelSlide();
    }

    private void OnClickBack()
    {
        if (SeHandler.Instance != null)
        {
            SeHandler.Instance.Play((int)CommonSE.ButtonTap);
        }
        // Adding Count before the modulo steps back by one with wraparound. With Count 2 it goes
        // 0→2, 2→1, 1→0.
        MonoBehaviourSingleton<ApplicationModel>.Instance.selectDreamMatchPanel = (MonoBehaviourSingleton<ApplicationModel>.Instance.selectDreamMatchPanel + DreamMatchDataList.Count) % (DreamMatchDataList.Count + 1);
        if (MonoBehaviourSingleton<ApplicationModel>.Instance.selectDreamMatchPanel == NPBPanelNumber)
        {
            foreach (UIPlayTween playTween in selectNPBBackTweens)
            {
                playTween.enabled = true;
                playTween.ResetToBeginning();
                playTween.Play(true);
            }

            foreach (UIPlayTween playTween in selectDreamMatchBackTweens)
            {
                playTween.enabled = false;
            }
        }
        else
        {
            foreach (UIPlayTween playTween in selectDreamMatchBackTweens)
            {
                playTween.enabled = true;
                playTween.ResetToBeginning();
                playTween.Play(true);
            }

            foreach (UIPlayTween playTween in selectNPBBackTweens)
            {
                playTween.enabled = false;
            }
        }
        PanelSlide();

    }

    /// <summary>
    /// Repaints the page for the current index: 0 opens the NPB page, and any other value opens the
    /// matching dream entry.
    /// </summary>
    void PanelSlide()
    {
        if (MonoBehaviourSingleton<ApplicationModel>.Instance.selectDreamMatchPanel == NPBPanelNumber)
        {
            OpenNPBMatch();
        }
        else
        {
            OpenDreamMatch();
        }
    }

    /// <summary>
    /// Banner click handler, bound in IninalizeObject. It plays a tap sound and asks the scene
    /// worker, when one exists, to close the excite-match scene.
    /// </summary>
    public void OnClickBannerButton()
    {
        if (SeHandler.Instance != null)
        {
            SeHandler.Instance.Play((int)CommonSE.ButtonTap);
        }
        var myWorker = SceneManager.FindWorker<ExciteMatchSceneWorker>();
        if (myWorker != null)
        {
            myWorker.CloseExciteMatchScene();
        }
    }

    /// <summary>
    /// Resets the index to the NPB page before the dialog, so a pending rotation cancels itself.
    /// After the dialog is dismissed it posts OpenNPBMatch to show the NPB page.
    /// </summary>
    private IEnumerator CoErrorDreamMatchDialog(string err)
    {
        MonoBehaviourSingleton<ApplicationModel>.Instance.selectDreamMatchPanel = NPBPanelNumber;
        yield return MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowErrorDialog_OneButton(GetText(TextId.OTHER_ERROR_CAPTION), err, GetText(TextId.COMM_OK));
        PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.OpenNPBMatch));
    }

    /// <summary>
    /// Checks the outcome for the selected team and passes the team and result to the result panel.
    /// </summary>
    private void StartNPBMatch()
    {
        if (SeHandler.Instance != null)
        {
            SeHandler.Instance.Play((int)CommonSE.ButtonTap);
        }
        var result = ExciteMatchSceneWorker.CheckWinning(SelectedTeamNumber);
        ResultPanel.SetNPBResult(SelectedTeamNumber, result);
    }

    /// <summary>
    /// Marks the order panel for NPB context and switches the help page. It sends the selected team
    /// number negated as a long, for example team 3 is sent as -3.
    /// </summary>
    private void OpenOrderList()
    {
        if (SeHandler.Instance != null)
        {
            SeHandler.Instance.Play((int)CommonSE.ButtonTap);
        }
        ExciteMatchOrderPanel.NPBTeamFlag = true;
        ExciteMatchOrderPanel.DreamMatchFlag = false;
        PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.ChangeHelpButton).With((int)Zentenix.Define.UnifiedUrl.Id.UHELP_MJ_EXMA_NPBRIVALORDER));
        PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.OpenNpbOrderList).With((long)(SelectedTeamNumber * -1)));
    }

    /// <summary>
    /// Drops the prefab reference when the object is destroyed.
    /// </summary>
    public override void OnDestroy()
    {
        base.OnDestroy();
        this.EventPlayerPrefab = null;
    }

    /// <summary>
    /// Indices of the three difficulty slots. Num (3) sizes TeamDifficultyItems and bounds the
    /// Set_Team_1..3 loop.
    /// </summary>
    private enum DreamMatchDifficult
    {
        Normal,
        Strong,
        Strongest,
        Num
    }

    /// <summary>
    /// Start handler for the Normal slot. It posts [useBp for strongType 3, eventId, 3] and reads
    /// the entry at the current page index, so that index must point at a dream page.
    /// </summary>
    private void StartDreamMatchNormal()
    {
        List<int> num = new List<int>();
        num.Add(DreamMatchDataList[MonoBehaviourSingleton<ApplicationModel>.Instance.selectDreamMatchPanel - 1].strongList.First(s => s.strongType == 3).useBp);
        num.Add(DreamMatchDataList[MonoBehaviourSingleton<ApplicationModel>.Instance.selectDreamMatchPanel - 1].eventId);
        num.Add(3);
        PostCue(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.DreamMatchSelectUseBp).With(num));
    }
    /// <summary>
    /// Start handler for the Strong slot, using strongType 2 in the same list layout.
    /// </summary>
    private void StartDreamMatchStrong()
    {
        List<int> num = new List<int>();
        num.Add(DreamMatchDataList[MonoBehaviourSingleton<ApplicationModel>.Instance.selectDreamMatchPanel - 1].strongList.First(s => s.strongType == 2).useBp);
        num.Add(DreamMatchDataList[MonoBehaviourSingleton<ApplicationModel>.Instance.selectDreamMatchPanel - 1].eventId);
        num.Add(2);
        PostCue(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.DreamMatchSelectUseBp).With(num));
    }
    /// <summary>
    /// Start handler for the Strongest slot, using strongType 1 in the same list layout.
    /// </summary>
    private void StartDreamMatchStrongest()
    {
        List<int> num = new List<int>();
        num.Add(DreamMatchDataList[MonoBehaviourSingleton<ApplicationModel>.Instance.selectDreamMatchPanel - 1].strongList.First(s => s.strongType == 1).useBp);
        num.Add(DreamMatchDataList[MonoBehaviourSingleton<ApplicationModel>.Instance.selectDreamMatchPanel - 1].eventId);
        num.Add(1);
        PostCue(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.DreamMatchSelectUseBp).With(num));
    }

    /// <summary>
    /// Order-check wrappers map each slot to its strongType (Normal 3, Strong 2, Strongest 1) and
    /// start the fetch coroutine.
    /// </summary>
    private void CheckDreamMatchOrderNormal()
    {
        StartCoroutine(OpenDreamMatchOrderList(3));
    }
    private void CheckDreamMatchOrderStrong()
    {
        StartCoroutine(OpenDreamMatchOrderList(2));
    }
    private void CheckDreamMatchOrderStrongest()
    {
        StartCoroutine(OpenDreamMatchOrderList(1));
    }

    /// <summary>
    /// Requests the player's own order and the opponent order for one strongType in a single batch,
    /// then opens the order screen through the scene worker.
    /// </summary>
    private IEnumerator OpenDreamMatchOrderList(int strongType)
    {
        if (SeHandler.Instance != null)
        {
            SeHandler.Instance.Play((int)CommonSE.ButtonTap);
        }


        ProtocolServiceList serviceList = new ProtocolServiceList();
        var ownOrder = new ProtocolService.GetExciteMatchOwnOrder();
        serviceList.Add(ownOrder);
        var enemyOrder = new ProtocolService.GetExciteMatchSeriesOpponentTeamOrder();
        // The event id comes from the current page index at request time.
        enemyOrder.request.eventId = DreamMatchDataList[MonoBehaviourSingleton<ApplicationModel>.Instance.selectDreamMatchPanel - 1].eventId;
        enemyOrder.request.strongType = strongType;
        serviceList.Add(enemyOrder);

        var multiApi = Zentenix.ProtocolManager.RequestMulti(serviceList, false);
        yield return MonoBehaviourSingleton<ApplicationCore>.Instance.WaitTask(multiApi);

        // A failed request ends the coroutine here without showing a dialog. Status errors below
        // show a dialog.
        if (!multiApi.isSuccess)
        {
            yield break;
        }

        var ownResponse = serviceList.GetServiceResponse<ProtocolService.GetExciteMatchOwnOrder>() as ProtocolService.GetExciteMatchOwnOrder.Response;
        if (ownResponse.status != (int)ErrorCode.StatusCode.SUCCESS)
        {
            MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((ErrorCode.StatusCode)ownResponse.status);
            yield break;
        }

        var enemyResponse = serviceList.GetServiceResponse<ProtocolService.GetExciteMatchSeriesOpponentTeamOrder>() as ProtocolService.GetExciteMatchSeriesOpponentTeamOrder.Response;
        if (enemyResponse.status != (int)ErrorCode.StatusCode.SUCCESS)
        {
            MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((ErrorCode.StatusCode)enemyResponse.status);
            yield break;
        }


        // Switches the order panel into dream-match context and records the opponent's NPB team
        // id.
        ExciteMatchOrderPanel.NPBTeamFlag = false;
        ExciteMatchOrderPanel.DreamMatchFlag = true;
        ExciteMatchOrderPanel.DreamMatchNpbNum = enemyResponse.npbTeamId;
        foreach (var opinfo in enemyResponse.originalPlayerList)
        {
            // Each opponent original player gets ten zero pitch entries before being stored in the
            // application model.
            opinfo.pitchesVarieties = Enumerable.Repeat(0, 10).ToList();
            MonoBehaviourSingleton<ApplicationModel>.Instance.SetOriginalPlayerInfo(opinfo);
        }
        var worker = SceneManager.FindWorker<ExciteMatchSceneWorker>();
        if (worker != null)
        {
            // Copies status, team and order into the response type that OrderOpenCommon takes, so
            // the dream-match data can reuse that path.
            var enemyTeamOrder = new ProtocolService.GetExciteMatchOpponentTeamOrder.Response(
            ) { status = enemyResponse.status, team = enemyResponse.team, order = enemyResponse.order };
            worker.OrderOpenCommon((int)NPBTeamMatchData.TeamPower, ownResponse, enemyTeamOrder, ExciteMatchOrderPanel.OrderListType.DreamMatch, false, true);
        }

    }



    /// <summary>
    /// Stores the data and prepares both pages. It must run after Start, because it uses the roots,
    /// default positions, tween arrays and BP labels resolved there.
    /// </summary>
    public void SetupData(NPBTeamMatchWorker.NPBMatchReceiver receiver, List<ProtocolService.Param.ExciteMatchSeriesInfo> infoList, NPBTeamMatchWorker.BPDataReceiver bpr)
    {
        NPBTeamMatchData = receiver;
        DreamMatchDataList = infoList;
        // List.Sort works in place, so the caller's infoList is reordered by orderNo ascending as
        // well.
        DreamMatchDataList.Sort((ProtocolService.Param.ExciteMatchSeriesInfo a, ProtocolService.Param.ExciteMatchSeriesInfo b) => { return a.orderNo - b.orderNo; });
        BPData = bpr;
        shopBannarPanel.Setup(CommonDefine.Transition.Gacha);
        // Restores the world positions captured at startup before any page is opened.
        NPBTeamsRoot.transform.position = defaultNPBPanelPosition;
        DreamMatchRoot.transform.position = defaultDreamMatchPanelPosition;

        foreach (var dreamMatchInfo in DreamMatchDataList)
        {
            // Conditions are ordered by strongType descending, then by clearCondition. Rewards are
            // ordered by clearCondition ascending, so the first reward row has the smallest
            // threshold.
            dreamMatchInfo.conditionList = dreamMatchInfo.conditionList
                .OrderByDescending(c => c.strongType)
                .ThenBy(c => c.clearCondition)
                .ToList();
            dreamMatchInfo.rewardList = dreamMatchInfo.rewardList
                .OrderBy(r => r.clearCondition)
                .ToList();
        }

        var selectPanelButtonTween = new System.Collections.Generic.List<UIPlayTween>();
        selectPanelButtonTween.AddRange(selectNPBForwardTweens);
        selectPanelButtonTween.AddRange(selectNPBBackTweens);
        selectPanelButtonTween.AddRange(selectDreamMatchForwardTweens);
        selectPanelButtonTween.AddRange(selectDreamMatchBackTweens);
        // Disables every select-button tween. A click enables only the group it needs.
        foreach (var tween in selectPanelButtonTween)
        {
            tween.enabled = false;
        }

        //基本情報
        bpItem.NumeratorLabel.text = BPData.bp.ToString();
        bpItem.DenominatorLabel.text = BPData.maxBp.ToString();
        // The denominator turns platinum when isPlatinum is set, and the numerator is highlighted
        // when bp exceeds the maximum, for example 12 of 10.
        bpItem.DenominatorLabel.color = (BPData.isPlatinum ? PlatinumColor : NormalColor);
        bpItem.NumeratorLabel.color = (BPData.bp <= BPData.maxBp ? NormalColor : EffectColor);
        // The label timer is cleared and the label blanked first, so no stale countdown remains
        // when no recovery time is given.
        var countDownTimer = bpItem.TimeLabel.GetComponent<CountDownTimer>();
        countDownTimer.Clear();
        bpItem.TimeLabel.text = string.Empty;
        if (!string.IsNullOrEmpty(BPData.recovaryRemainingTime))
        {
            // TimeSpan.Parse throws FormatException when the string is not a valid time span.
            var recoverTime = TimeSpan.Parse(BPData.recovaryRemainingTime);
            countDownTimer.SetCountDownWildCard(TextId.EXCITE_BP_RECOVER_CAPTION_WC, TextWildCard.ExciteMatchBpRecoverTime);
            countDownTimer.SetEndTime(recoverTime.ToString(), false, false, true);
            // When the label countdown ends it clears itself and blanks the label.
            countDownTimer.SetFinishCallback(() =>
            {
                countDownTimer.Clear();
                bpItem.TimeLabel.text = string.Empty;
            });

            // Keeps only the minutes and seconds, subtracting BpRecover's minutes when there are
            // enough. If BpRecover were 10 minutes, 00:25:30 would give 15:30, and exactly
            // 00:10:00 would give zero, which is replaced by BpRecover itself.
            var timer = new TimeSpan(0, recoverTime.Minutes, recoverTime.Seconds);
            if (recoverTime.Minutes >= ExciteMatchSceneWorker.BpRecover.Minutes)
            {
                timer = new TimeSpan(0, recoverTime.Minutes - ExciteMatchSceneWorker.BpRecover.Minutes, recoverTime.Seconds);
            }
            if (timer.TotalSeconds == 0)
            {
                timer = ExciteMatchSceneWorker.BpRecover;
            }
            // A second CountDownTimer on the panel itself, separate from the label's timer, is
            // reused or added here.
            var myCountDownTimer = gameObject.GetComponent<CountDownTimer>();
            if (myCountDownTimer == null)
            {
                myCountDownTimer = gameObject.AddComponent<CountDownTimer>();
            }

            // Only when more than one recovery period remains does the panel timer run; when it
            // finishes it posts OpenNPBMatch to refresh the page. Otherwise the timer is cleared.
            if (recoverTime.TotalSeconds > ExciteMatchSceneWorker.BpRecover.TotalSeconds)
            {
                myCountDownTimer.SetEndTime(timer.ToString(), false, false, true);
                myCountDownTimer.SetFinishCallback(() =>
                {
                    PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.OpenNPBMatch));
                });
            }
            else
            {
                myCountDownTimer.Clear();
            }
        }
        // Stores the stone count statically for the scene worker and passes it to the caption
        // together with the BP values.
        ExciteMatchSceneWorker.UserStoneCount = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm;
        bpCaption.SetItem(ExciteMatchSceneWorker.UserStoneCount, BPData.bp, BPData.maxBp);

        bpCaption.SetTicketCount(BPData.recoverItemList);
        bpItem.RecoverButton.isEnabled = (BPData.bp < BPData.maxBp);

    }

    /// <summary>
    /// NPB優勝イベント
    /// </summary>
    public IEnumerator NPBWinningEvent(int DefeatCount)
    {
        // At 12 or more defeats this runs the all-clear event instead. Otherwise it needs reward
        // specs for DefeatCount and DefeatCount + 1, and if either is missing it ends without
        // showing anything.
        if (12 <= DefeatCount)
        {
            yield return NPBClearEvent();
            yield break;
        }
        var spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetExciteMatchPracticeVictoryRewardSpecList(DefeatCount);
        var nextSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetExciteMatchPracticeVictoryRewardSpecList(DefeatCount+1);
        if (null == spec || null == nextSpec)
        {
            yield break;
        }
        NGUITools.SetActive(EventPlayerPanel, true);
        var go = NGUITools.AddChild(EventPlayerPanel, EventPlayerPrefab);
        var player = go.GetComponent<SimpleEventPlayer>();
        // Sets the wildcards for the event's messages. For example, DefeatCount 4 gives defeat
        // count "5" and the next reward taken from spec 5, while the title shows 4.
        SetWildCard(TextWildCard.PresentGetMessage, spec.Name);
        SetWildCard(TextWildCard.ExciteMatchNpbDefeatNum, (DefeatCount + 1).ToString());
        SetWildCard(TextWildCard.ExciteMatchNpbNextPresent, nextSpec.Name);
        player.SetEventTitle(GetText(TextId.EXCITE_NPB_DEFEAT_WC, new Dictionary<TextWildCard, string> {
                { TextWildCard.ExciteMatchNpbBeatNum, DefeatCount.ToString() }}));

        //演出用プレハブ読み込み
        var loader = AssetLoader.Create();
        // Loads the one-team animation prefab and passes it to the player before unloading the
        // loader.
        yield return loader.LoadAsync<GameObject>(AssetLoader.Type.EventPanel, "EV_GAME_EXSERIES_ONE_TEAM_CLEARED");
        var prefab = loader.GetAsset<GameObject>();
        player.SetEventPrefab(prefab);
        loader.UnLoadAll();

        // Plays the completion sound and the secretary line set with this fixed id, and waits for
        // playback to finish before the panel is hidden.
        var serifs = TextSecretaryTable.GetSerifSet(20015);
        SeHandler.Instance.Play((int)SE.CMN_CL_COMP);
        yield return player.Play(serifs);

        NGUITools.SetActive(EventPlayerPanel, false);
    }


    /// <summary>
    /// NPBクリア報酬イベント
    /// </summary>
    public IEnumerator NPBClearEvent()
    {
        // Uses only the 12-defeat reward spec and ends silently without it. It then runs the same
        // sequence with the all-team animation and its own line set.
        var spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetExciteMatchPracticeVictoryRewardSpecList(12);
        if (null == spec)
        {
            yield break;
        }
        NGUITools.SetActive(EventPlayerPanel, true);
        var go = NGUITools.AddChild(EventPlayerPanel, EventPlayerPrefab);
        var player = go.GetComponent<SimpleEventPlayer>();
        SetWildCard(TextWildCard.PresentGetMessage, spec.Name);
        player.SetEventTitle(GetText(TextId.EXCITE_NPB_DEFEAT_WC, new Dictionary<TextWildCard, string> {
                { TextWildCard.ExciteMatchNpbBeatNum, 12.ToString() }}));

        //演出用プレハブ読み込み
        var loader = AssetLoader.Create();
        yield return loader.LoadAsync<GameObject>(AssetLoader.Type.EventPanel, "EV_GAME_EXSERIES_ALL_TEAM_CLEARED");
        var prefab = loader.GetAsset<GameObject>();
        player.SetEventPrefab(prefab);
        loader.UnLoadAll();

        var serifs = TextSecretaryTable.GetSerifSet(20016);
        SeHandler.Instance.Play((int)SE.CMN_CL_COMP);
        yield return player.Play(serifs);

        NGUITools.SetActive(EventPlayerPanel, false);
    }

    /// <summary>
    /// Resolves widgets by child path and binds handlers. Most lookups are guarded by null checks,
    /// but the UIRoot parent, 12Teams_List and Set_DreamMatch are dereferenced directly, so they
    /// must exist.
    /// </summary>
    private void IninalizeObject()
    {
        // The UI root is used for the objects outside this panel: the BP caption and the bottom
        // banner.
        var UIRoot = this.GetComponentInParent<UIRoot>().gameObject;
        NPBTeamsRoot = UnityExtention.FindChildPath(this.gameObject, "12Teams_List");
        defaultNPBPanelPosition = NPBTeamsRoot.transform.position;

        var informationRoot = UnityExtention.FindChildPath(this.gameObject, "Information");
        if (informationRoot != null)
        {
            var informationTitle = UnityExtention.FindChildPath(informationRoot, "Label_Title");
            if (informationTitle != null)
            {
                var lab = informationTitle.GetComponent<UILabel>();
                if (lab != null)
                {
                    informationTitleLabel = lab;
                }
            }

            var informationCaption = UnityExtention.FindChildPath(informationRoot, "Label_Caption");
            if (informationCaption != null)
            {
                var lab = informationCaption.GetComponent<UILabel>();
                if (lab != null)
                {
                    informationCaptionLabel = lab;
                }
            }

            var bp = UnityExtention.FindChildPath(informationRoot, "BP");
            if (bp != null)
            {
                var numerator = UnityExtention.FindChildPath(bp, "Label_BP_Numerator");
                if (numerator != null)
                {
                    var lab = numerator.GetComponent<UILabel>();
                    if (lab != null)
                    {
                        bpItem.NumeratorLabel = lab;
                    }
                }
                var denominator = UnityExtention.FindChildPath(bp, "Label_BP_Denominator");
                if (denominator != null)
                {
                    var lab = denominator.GetComponent<UILabel>();
                    if (lab != null)
                    {
                        bpItem.DenominatorLabel = lab;
                    }
                }
                var time = UnityExtention.FindChildPath(bp, "Label_Time");
                if (time != null)
                {
                    var lab = time.GetComponent<UILabel>();
                    if (lab != null)
                    {
                        bpItem.TimeLabel = lab;
                    }
                }
                // The caption is searched under the UI root, and only when the BP group exists
                // under Information.
                var bpCap = UnityExtention.FindChildPath(UIRoot, "Panel_Common_Excite_Match_BP");
                if (bpCap != null)
                {
                    var capComp = bpCap.GetComponent<OrderMatchBpCaption>();
                    if (capComp != null)
                    {
                        bpCaption = capComp;
                    }
                }


                var recovery = UnityExtention.FindChildPath(bp, "Button_Plus");
                if (recovery != null)
                {
                    var but = recovery.GetComponent<UIButton>();
                    if (but != null)
                    {
                        bpItem.RecoverButton = but;
                        // The plus button plays a tap sound and opens the free-ticket recovery
                        // caption.
                        EventDelegate.Add(bpItem.RecoverButton.onClick, () =>
                        {
                            if (SeHandler.Instance != null)
                            {
                                SeHandler.Instance.Play((int)CommonSE.ButtonTap);
                            }
                            bpCaption.SetTicketFreeCaption();
                        });
                    }
                }
            }
        }

        //12球団ショートカットボタン
        var selectForward = UnityExtention.FindChildPath(this.gameObject, "Button_TeamSelect_Forward");
        if (selectForward != null)
        {
            var Btn = selectForward.GetComponent<UIButton>();
            if (Btn != null)
            {
                selectForwardButton = Btn;
                EventDelegate.Add(selectForwardButton.onClick, OnClickForward);
                Btn.isEnabled = true;
            }

            // GetComponents returns an empty array, not null, when there are no components, so
            // each filter then yields an empty array.
            var tween = selectForward.GetComponents<UIPlayTween>();
            if (tween != null)
            {
                // Forward tweens are split by group, so OnClickForward can choose between the NPB
                // and dream animations.
                selectNPBForwardTweens = tween.Where((UIPlayTween t) => { return t.tweenGroup == NPBPanelForwardTweenGroup; }).ToArray();
                selectDreamMatchForwardTweens = tween.Where((UIPlayTween t) => { return t.tweenGroup == DreamMatchPanelForwardTweenGroup; }).ToArray();
            }
        }

        var selectBack = UnityExtention.FindChildPath(this.gameObject, "Button_TeamSelect_Back");
        if (selectBack != null)
        {
            var Btn = selectBack.GetComponent<UIButton>();
            if (Btn != null)
            {
                selectBackButton = Btn;
                EventDelegate.Add(selectBackButton.onClick, OnClickBack);
                Btn.isEnabled = true;
            }

            var tween = selectBack.GetComponents<UIPlayTween>();
            if (tween != null)
            {
                // Back tweens are split the same way for OnClickBack.
                selectNPBBackTweens = tween.Where((UIPlayTween t) => { return t.tweenGroup == NPBPanelBackTweenGroup; }).ToArray();
                selectDreamMatchBackTweens = tween.Where((UIPlayTween t) => { return t.tweenGroup == DreamMatchPanelBackTweenGroup; }).ToArray();
            }
        }

        //下段バナー
        var bannarObject = UnityExtention.FindChildPath(UIRoot, "ExciteMatch/ExciteMatch/Panel_Excite_Match/Button_BG/Banner");
        if (bannarObject != null)
        {
            // Adds a BannerPanel when the object lacks one, so shopBannarPanel is set whenever the
            // banner object exists.
            var bp = bannarObject.GetComponent<BannerPanel>();
            if (bp != null)
            {
                shopBannarPanel = bp;
            }
            else
            {
                shopBannarPanel = bannarObject.AddComponent<BannerPanel>();
            }

            var tx = bannarObject.GetComponent<UITexture>();
            if (tx != null)
            {
                shopBannarTexture = tx;
            }
            var btn = bannarObject.GetComponent<UIButton>();
            if (btn != null)
            {
                shopBannarButton = btn;
                // The banner click closes the scene through OnClickBannerButton.
                EventDelegate.Add(btn.onClick, OnClickBannerButton);
                btn.isEnabled = true;
            }
        }

        // The dream root's world position is captured here for SetupData to restore.
        DreamMatchRoot = UnityExtention.FindChildPath(this.gameObject, "Set_DreamMatch");
        defaultDreamMatchPanelPosition = DreamMatchRoot.transform.position;

        // The static period title is set once here. The period values are written per entry in
        // OpenDreamMatch.
        var limitRoot = UnityExtention.FindChildPath(DreamMatchRoot, "Set_Limit/Label_LimitTitle");
        if (limitRoot != null)
        {
            var lab = limitRoot.GetComponent<UILabel>();
            if (lab != null)
            {
                lab.text = GetText(TextId.EXCITE_DREAM_MATCH_APPEAR_PERIOD);
                lab.NoLocalize();
            }
        }

        var limit = UnityExtention.FindChildPath(DreamMatchRoot, "Set_Limit/Label_Limit");
        if (limit != null)
        {
            var lab = limit.GetComponent<UILabel>();
            if (lab != null)
            {
                dreamMatchItems.LimitLabel = lab;
            }
        }
        // The pickup card and its tween come from the same object, so a rotation swaps the texture
        // and then replays that tween.
        var cardRoot = UnityExtention.FindChildPath(DreamMatchRoot, "Card");
        if (cardRoot != null)
        {
            var tx = cardRoot.GetComponent<UITexture>();
            if (tx != null)
            {
                dreamMatchItems.PickUpCard = tx;
            }

            var tw = cardRoot.GetComponent<UIPlayTween>();
            if (tw != null)
            {
                dreamMatchItems.PickUpTween = tw;
            }
        }

        var teamLogoRoot = UnityExtention.FindChildPath(DreamMatchRoot, "Team_Logo");
        if (teamLogoRoot != null)
        {
            var tx = teamLogoRoot.GetComponent<UISprite>();
            if (tx != null)
            {
                dreamMatchItems.TeamLogo = tx;
            }
        }

        var teamNameRoot = UnityExtention.FindChildPath(DreamMatchRoot, "Label_TeamName");
        if (teamNameRoot != null)
        {
            var lab = teamNameRoot.GetComponent<UILabel>();
            if (lab != null)
            {
                dreamMatchItems.TeamName = lab;
            }
        }

        var teamExplainRoot = UnityExtention.FindChildPath(DreamMatchRoot, "Label_TeamExplain");
        if (teamExplainRoot != null)
        {
            var lab = teamExplainRoot.GetComponent<UILabel>();
            if (lab != null)
            {
                dreamMatchItems.TeamExplain = lab;
            }
        }

        var cautionRoot = UnityExtention.FindChildPath(DreamMatchRoot, "Caution");
        if (cautionRoot != null)
        {
            dreamMatchItems.Caution = cautionRoot;
        }

        // Object names are 1-based (Goal_1, Goal_2), while the array is 0-based, hence i - 1.
        // Writing through the array element updates the stored struct in place.
        for (int i = 1; i <= ExtraGoalNum; i++)
        {
            var extraGoalRoot = UnityExtention.FindChildPath(DreamMatchRoot, "Set_ExtraGoal/Goal_" + i + "/Label_Goal");
            if (extraGoalRoot != null)
            {
                var lab = extraGoalRoot.GetComponent<UILabel>();
                if (lab != null)
                {
                    dreamMatchItems.ExtraGoalItems[i - 1].Label = lab;
                }
            }
            var extraStar = UnityExtention.FindChildPath(DreamMatchRoot, "Set_ExtraGoal/Goal_" + i + "/Star");
            if (extraStar != null)
            {
                dreamMatchItems.ExtraGoalItems[i - 1].Star = extraStar;
            }
        }

        // Set_Team_1..3 map to Normal, Strong and Strongest. Each title label gets its fixed text
        // here, and the value labels are filled per entry later.
        for (int i = 1; i <= (int)DreamMatchDifficult.Num; i++)
        {
            var strengthRootTitle = UnityExtention.FindChildPath(DreamMatchRoot, "Set_Team_" + i + "/Label_Strength_Title");
            if (strengthRootTitle != null)
            {
                var lab = strengthRootTitle.GetComponent<UILabel>();
                if (lab != null)
                {
                    lab.text = GetText(TextId.EXCITE_DREAM_MATCH_NPC_TEAM_POWER_TITLE);
                    lab.NoLocalize();
                }
            }
            var strengthRoot = UnityExtention.FindChildPath(DreamMatchRoot, "Set_Team_" + i + "/Label_Strength");
            if (strengthRoot != null)
            {
                var lab = strengthRoot.GetComponent<UILabel>();
                if (lab != null)
                {
                    dreamMatchItems.TeamDifficultyItems[i - 1].StrenghLabel = lab;
                }
            }

            var winRateRootTile = UnityExtention.FindChildPath(DreamMatchRoot, "Set_Team_" + i + "/Label_WinRate_Title");
            if (winRateRootTile != null)
            {
                var lab = winRateRootTile.GetComponent<UILabel>();
                if (lab != null)
                {
                    lab.text = GetText(TextId.EXCITE_DREAM_MATCH_NPC_WIN_RATE_TITLE);
                    lab.NoLocalize();
                }
            }
            var winRateRoot = UnityExtention.FindChildPath(DreamMatchRoot, "Set_Team_" + i + "/Label_WinRate");
            if (winRateRoot != null)
            {
                var lab = winRateRoot.GetComponent<UILabel>();
                if (lab != null)
                {
                    dreamMatchItems.TeamDifficultyItems[i - 1].WinRateLabel = lab;
                }
            }

            var star = UnityExtention.FindChildPath(DreamMatchRoot, "Set_Team_" + i + "/Star");
            if (star != null)
            {
                dreamMatchItems.TeamDifficultyItems[i - 1].Star = star;
            }

            var useBpLabel = UnityExtention.FindChildPath(DreamMatchRoot, "Set_Team_" + i + "/Button_Game_Start/Label");
            if (useBpLabel != null)
            {
                var lab = useBpLabel.GetComponent<UILabel>();
                if (lab != null)
                {
                    dreamMatchItems.TeamDifficultyItems[i - 1].UseBpLabel = lab;
                }
            }
            var lockLabel = UnityExtention.FindChildPath(DreamMatchRoot, "Set_Team_" + i + "/Button_Game_Start/Label_Locked");
            if (lockLabel != null)
            {
                var lab = lockLabel.GetComponent<UILabel>();
                if (lab != null)
                {
                    dreamMatchItems.TeamDifficultyItems[i - 1].LockLabel = lab;
                }
            }

            var lockObject = UnityExtention.FindChildPath(DreamMatchRoot, "Set_Team_" + i + "/Button_Game_Start/Icon_Locked");
            if (lockObject != null)
            {
                dreamMatchItems.TeamDifficultyItems[i - 1].LockObject = lockObject;
            }

            var startButton = UnityExtention.FindChildPath(DreamMatchRoot, "Set_Team_" + i + "/Button_Game_Start");
            if (startButton != null)
            {
                var but = startButton.GetComponent<UIButton>();
                if (but != null)
                {
                    dreamMatchItems.TeamDifficultyItems[i - 1].StartButton = but;
                    but.isEnabled = true;
                    // Each case is the enum value + 1, matching the 1-based set number, so set 1
                    // binds Normal, set 2 Strong and set 3 Strongest.
                    switch (i)
                    {
                        case (int)DreamMatchDifficult.Normal + 1:
                            EventDelegate.Add(but.onClick, StartDreamMatchNormal);
                            break;
                        case (int)DreamMatchDifficult.Strong + 1:
                            EventDelegate.Add(but.onClick, StartDreamMatchStrong);
                            break;
                        case (int)DreamMatchDifficult.Strongest + 1:
                            EventDelegate.Add(but.onClick, StartDreamMatchStrongest);
                            break;
                    }
                }
            }

            var checkOrder = UnityExtention.FindChildPath(DreamMatchRoot, "Set_Team_" + i + "/Button_Show_Team");
            if (checkOrder != null)
            {
                var but = checkOrder.GetComponent<UIButton>();
                if (but != null)
                {
                    dreamMatchItems.TeamDifficultyItems[i - 1].OrderCheckButton = but;
                    // Order-check buttons are bound with the same 1-based mapping.
                    switch (i)
                    {
                        case (int)DreamMatchDifficult.Normal + 1:
                            EventDelegate.Add(but.onClick, CheckDreamMatchOrderNormal);
                            break;
                        case (int)DreamMatchDifficult.Strong + 1:
                            EventDelegate.Add(but.onClick, CheckDreamMatchOrderStrong);
                            break;
                        case (int)DreamMatchDifficult.Strongest + 1:
                            EventDelegate.Add(but.onClick, CheckDreamMatchOrderStrongest);
                            break;
                    }
                }
            }
        }

        // Reward rows Reward_1..3. Each clear mark starts hidden until OpenDreamMatch compares
        // clearedNum with its threshold.
        for (int i = 1; i <= DreamMatchRewardNum; i++)
        {
            var starNumRoot = UnityExtention.FindChildPath(DreamMatchRoot, "Set_Reward/Reward_" + i + "/Label_Reward_1");
            if (starNumRoot != null)
            {
                var lab = starNumRoot.GetComponent<UILabel>();
                if (lab != null)
                {
                    dreamMatchItems.DreamMatchRewardItems[i - 1].StarNumLabel = lab;
                }
            }
            var rewardRoot = UnityExtention.FindChildPath(DreamMatchRoot, "Set_Reward/Reward_" + i + "/Label_Reward_2");
            if (rewardRoot != null)
            {
                var lab = rewardRoot.GetComponent<UILabel>();
                if (lab != null)
                {
                    dreamMatchItems.DreamMatchRewardItems[i - 1].RewardLabel = lab;
                }
            }

            var clearRoot = UnityExtention.FindChildPath(DreamMatchRoot, "Set_Reward/Reward_" + i + "/Clear");
            if (clearRoot != null)
            {
                dreamMatchItems.DreamMatchRewardItems[i - 1].Clear = clearRoot;
                NGUITools.SetActive(clearRoot, false);
            }
        }

    }

    /// <summary>
    /// Recolours the BP display for a new bp value, taking the maximum and the platinum flag from
    /// BPData. For example, 11 with maxBp 10 gets EffectColor.
    /// </summary>
    public void SetBpCaption(int userBp)
    {
        bpItem.NumeratorLabel.text = userBp.ToString();
        bpItem.DenominatorLabel.text = BPData.maxBp.ToString();
        bpItem.DenominatorLabel.color = (BPData.isPlatinum ? PlatinumColor : NormalColor);
        bpItem.NumeratorLabel.color = (userBp <= BPData.maxBp ? NormalColor : EffectColor);
    }

    /// <summary>
    /// Widgets of the BP block, filled in IninalizeObject.
    /// </summary>
    public class BpItems
    {
        public UILabel NumeratorLabel;
        public UILabel DenominatorLabel;
        public UILabel TimeLabel;
        public UIButton RecoverButton;
    }
    /// <summary>
    /// Widgets of the dream-match page. The arrays are sized by ExtraGoalNum,
    /// DreamMatchDifficult.Num and DreamMatchRewardNum and are filled by index in IninalizeObject.
    /// </summary>
    public class DreamMatchItems
    {
        public UILabel LimitLabel;
        public UITexture PickUpCard;
        public UIPlayTween PickUpTween;
        public UISprite TeamLogo;
        public UILabel TeamName;
        public UILabel TeamExplain;
        public GameObject Caution;

        public ExtraGoal[] ExtraGoalItems = new ExtraGoal[ExtraGoalNum];
        public TeamDifficulty[] TeamDifficultyItems = new TeamDifficulty[(int)DreamMatchDifficult.Num];
        public DreamMatchReward[] DreamMatchRewardItems = new DreamMatchReward[DreamMatchRewardNum];
        /// <summary>
        /// Slot structs grouping the widgets of one extra goal, one difficulty and one reward row.
        /// </summary>
        public struct ExtraGoal
        {
            public UILabel Label;
            public GameObject Star;
        }
        public struct TeamDifficulty
        {
            public UILabel StrenghLabel;
            public UILabel WinRateLabel;
            public GameObject Star;
            public UIButton OrderCheckButton;
            public UILabel UseBpLabel;
            public UILabel LockLabel;
            public GameObject LockObject;
            public UIButton StartButton;
        }
        public struct DreamMatchReward
        {
            public UILabel StarNumLabel;
            public UILabel RewardLabel;
            public GameObject Clear;
        }
    }
}
}
