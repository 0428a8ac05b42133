/*
 * Drives the training-camp event's top screen. It resolves fixed hierarchy paths into lookup
 * tables of buttons, labels and scene objects, then fills them from a server info response on
 * every refresh. A refresh runs RequestGetTrainingCampInfo, then SetupSequence, which caches
 * counts and camp times (partly into the shared ApplicationModel), then Setup, which redraws
 * labels, the coach area, the bonus header and the ticket icon, then the banners, and finally the
 * caller's action. Clicks open child windows through the parent TrainingCampSceneManager, and
 * their close handlers chain TrainingEnd, BonusTime and RewardEvent before refreshing again.
 * Inviting a trainer chooses a free, ticket or Tsukutama payment, sends the request (except when
 * free) and then opens the coach-appear or training window; the useAllTrainer flag scales every
 * cost shown and passed on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
    /// <summary>
    /// Window for the camp top screen; the base constructor receives the parent control and root
    /// GameObject, and every path used below is looked up from that root.
    /// </summary>
    public class TrainingCampTopWindow : AppUIWindow
    {
        // ボタンの種別。
        private enum ButtonType
        {
            /// <summary>
            /// Keys of the Buttons dictionary. InitializeButtons maps each member to one hierarchy
            /// path, and a member whose button is not found is left out of the dictionary.
            /// </summary>
            Main,
            Hometown,
            Stamp,
            Reward,
            Quest,
            Invitation,
            SearchTicket,
            UseTicket,
            StartTraining,
            PowerUp,
            GachaBanner,
            EventDetail,
            StartFielderTraining,
            StartPitcherTraining,
            InvitationFielder,
            InvitationPitcher,
            UseAllTrainerOn,
            UseAllTrainerOff,
        }
        // ラベルの種別
        private enum LabelType
        {
            /// <summary>
            /// Keys of the Labels dictionary, each bound to one label path in InitializeLabels;
            /// SetLabel ignores a member whose label was not found.
            /// </summary>
            Term,
            NiceHit,
            LongHit,
            Run,
            Bunt,
            Defence,
            BallSpeed,
            BallPower,
            BrakingBall,
            BallControll,
            Physical,
            Spilit,
            TicketNum,
            TotalExp,
            NextReward,
            AppearanceTrainerAt,
            EventEnd,
            NextLabel,
            StampNum,
            NeedTicketFielder,
            NeedTicketPitcher,
            NeedSCFielder,
            NeedSCPitcher,
        }
        // 表示物の種別
        private enum ObjectType
        {
            /// <summary>
            /// Keys of the Objects dictionary, each bound to one GameObject path in
            /// InitializeGameObjects; GetObject returns null for any member that did not resolve.
            /// </summary>
            GachaBanner,
            QuestBanner,
            GachaBannerLoading,
            QuestBannerLoading,
            GachaBannerParent,
            QuestBannerParent,
            RewardBanner,
            CoachOn,
            CoachOff,
            CoachEnd,
            BonusBar,
            BonusMarquee,
            TrainerIcon,
            TicketSearch,
            TicketIcon,
            NeedTicketFielder,
            NeedTicketPitcher,
            TrainerFielder,
            TrainerPitcher,
            TsukutamaFielder,
            TsukutamaPitcher,
        }
        /// <summary>
        /// The value is cast to int and sent as payType by RequestInvitationTrainingCampTrainer,
        /// except Free, which that method answers locally with status 0 and does not send.
        /// </summary>
        public enum RequestPayType
        {
            Free = 0, // 無料での要請
            Ticket = 1, // staffチケットでの要請
            Tsukutama = 2 // つくたま使って今すぐ要請
        }
        /// <summary>
        /// Owned and required staff-ticket counts, copied from each info response in SetupSequence
        /// and read when enabling the use-ticket button, labelling it and opening child windows.
        /// </summary>
        public class TrainingCampTicket
        {
            public int haveTicketNum;
            public int needTicketNum;

            public TrainingCampTicket()
            {
            }

            /// <summary>
            /// True when the owned count covers the requirement, equality included: owning 3 with 3
            /// needed gives true, owning 2 gives false, and a requirement of 0 is met by any
            /// non-negative count.
            /// </summary>
            public bool IsUseTiket()
            {
                return (haveTicketNum >= needTicketNum);
            }
        }

        /// <summary>
        /// 0 or 1, flipped by OnClickUseAllTrainer. At 1, costs are floored and capped to whole
        /// multiples of maxTrainerNum invitations, the request's inviteAllTrainer is set, and child
        /// windows receive the multiplied amounts.
        /// </summary>
        private int useAllTrainer = 0;
        /// <summary>
        /// Handed to the Training window as the seventh argument by OnCloseCoachAppear; this class
        /// writes no value of its own to it.
        /// </summary>
        private TrainingCampSceneManager.TrainingType useAllTrainingType;
        /// <summary>
        /// Derived from useAllTrainer and the pay type in InvitationTrainingCampTrainer,
        /// OnClickUseAllTrainer and GotoTraining, and passed on to the TrainingEnd and Training
        /// windows.
        /// </summary>
        private TrainingCampSceneManager.UseTrainerType useTrainerType;
        private CountDownTimer bonusTimer = null;  // ログイン表示ブースト用
        private CountDownTimer CoachAppearanceTimer = null; //コーチ表示用
        /// <summary>
        /// When this timer exists, Update computes the trainer stock from its remaining seconds
        /// instead of reading the server's trainerNum.
        /// </summary>
        private CountDownTimer CoachAppearanceTotalTimer = null;//コーチ表示用 全員呼んだ時の時間
        private int stampNum;
        private int totalExp;
        private int nextExp;
        /// <summary>
        /// Copied from each info response; OnOpen opens the TrainingEnd window only when it equals
        /// 1.
        /// </summary>
        private int unconfirmedResult;
        /// <summary>
        /// Trainer stock last written to the stock label. Setup sets it from the response and
        /// Update overwrites it every frame; TrainingEnd and Training windows receive whatever
        /// value it holds when they open.
        /// </summary>
        private int trainerNum;
        /// <summary>
        /// Bonus multiplier saved by SetupBonusTimeHeader; formatted with one decimal in the
        /// marquee (1.5 shows as "1.5") and passed to the Training window.
        /// </summary>
        private double bonusRate;
        /// <summary>
        /// Copy of the followed-town list from SetFollowTownTicketIcon. While it is null or empty,
        /// Setup decides the ticket icon from the hometown's own invitationCard count.
        /// </summary>
        private List<Zentenix.ProtocolService.Param.FollowInfo> currentfollowInfo;
        /// <summary>
        /// Label found in SetupBonusTimeHeader; Update writes the mm:ss bonus countdown into it
        /// only while it and bonusTimer both exist.
        /// </summary>
        private UILabel bonusTimeLabel;

        /// <summary>
        /// Training result taken from the TrainingEnd window's close arguments; OnCloseBonusTime
        /// and OpenRewardEvent read it after that window has closed.
        /// </summary>
        private Zentenix.ProtocolService.GetTrainingCampResult.Response m_getTrainingCampResult = null;
        /// <summary>
        /// Latest info response, stored at the start of Setup; null until the first successful
        /// request, so handlers that read it need a completed refresh first.
        /// </summary>
        private Zentenix.ProtocolService.GetTrainingCampInfo.Response m_getTrainingCampInfo = null;

        /// <summary>
        /// Rebuilt on every refresh. The button lambdas read these fields at click time, so the
        /// PlayerSelect and CoachAppear windows always get the most recent lists, not the ones
        /// present when the buttons were wired.
        /// </summary>
        private TrainingCampPlayerSelectWindow.ExpList expList;
        private TrainingCampCoachAppearWindow.ExpReach expReach;
        private TrainingCampTicket ticket;
        /// <summary>
        /// The three lookup tables hold only entries whose hierarchy path resolved.
        /// </summary>
        private Dictionary<LabelType, AppUILabel> Labels;
        private Dictionary<ObjectType, GameObject> Objects;
        private Dictionary<ButtonType, AppUIButton> Buttons;
        /// <summary>
        /// Marquee component added at start-up by InitializeMarquee to scroll the bonus text.
        /// </summary>
        private UIMarquee bonusMerquee;

        /// <summary>
        /// Snapshot of pointInfo.vm taken just before the Tsukutama confirmation dialog is built.
        /// </summary>
        private int m_tsukutamaNum;
        /// <summary>
        /// Tsukutama cost currently offered. SetupSequence copies it from the response; Setup,
        /// OnClickUseAllTrainer and BuyTsukutamaSequence may then replace it with the all-trainer
        /// amount.
        /// </summary>
        private int m_needTsukutama;


        /// <summary>
        /// InitializeUI runs right after the base constructor, so all lookup tables exist before
        /// any Open or Update call reaches them.
        /// </summary>
        public TrainingCampTopWindow(AppUIControl parent, GameObject go) : base(parent, go, Type.None, true, true)
        {
            InitializeUI();
        }

        /// <summary>
        /// Raised from OnCloseQuestWindow with the QuestLink the quest window chose, for every link
        /// except HomeTown.
        /// </summary>
        public event AppUIEventHandler onGotoAnotherScene;

        /// <summary>
        /// Exposes m_needTsukutama, either the single-invite cost or the all-trainer amount
        /// depending on the last recalculation.
        /// </summary>
        public int RequiredCurrency
        {
            get
            {
                return m_needTsukutama;
            }
        }

        /// <summary>
        /// Builds the lookup tables and wires handlers. InitializeMarquee reads the BonusMarquee
        /// entry from Objects, so it has to run after InitializeGameObjects.
        /// </summary>
        public void InitializeUI()
        {
            ticket = new TrainingCampTicket();
            // Created here rather than in InitializeLabels, which only adds entries to it.
            Labels = new Dictionary<LabelType, AppUILabel>();
            // Raises the top bar's depth while this window is up; the main, hometown and gacha
            // handlers call UndoTopBarDepth before leaving.
            WindowManager.ChangeTopBarDepth(1000);

            InitializeButtons();
            InitializeLabels();
            InitializeGameObjects();
            InitializeMarquee();

            // OnOpen fires on each opening and reads unconfirmedResult from the most recent
            // refresh.
            onOpen += OnOpen;
        }

        /// <summary>
        /// Wires each button path to its click handler. The lambdas capture fields rather than
        /// values, so stampNum, ticket, expReach and expList are read when the click happens.
        /// </summary>
        private void InitializeButtons()
        {
            Buttons = new Dictionary<ButtonType, AppUIButton>();
            // Main and Hometown run as coroutines on the ApplicationCore singleton, because their
            // handlers yield while changing scene.
            var buttonParamList = new Dictionary<ButtonType, KeyValuePair<string, AppUIEventHandler>>
        {
            { ButtonType.Main, new KeyValuePair<string, AppUIEventHandler>("Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Footer/Button_Main", (sender, args) => MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(OnClickMainButton(sender, args))) },
            { ButtonType.Hometown, new KeyValuePair<string, AppUIEventHandler>("Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Footer/Button_Close", (sender, args) => MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(OnClickHometownButton(sender, args))) },
            { ButtonType.Stamp, new KeyValuePair<string, AppUIEventHandler>("Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Header/Button_Stamp", (sender, args) => OnClickStampButton(sender, stampNum)) },
            { ButtonType.Reward, new KeyValuePair<string, AppUIEventHandler>("Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Reward/Button_Reward", OnClickRewardButton) },
            { ButtonType.Quest, new KeyValuePair<string, AppUIEventHandler>("Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Button_Quest", OnClickQuestButton) },
            { ButtonType.Invitation, new KeyValuePair<string, AppUIEventHandler>("Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Coach_Area/Coach_Off/Button_Invitation", OnClickInvitationButton) },
            { ButtonType.SearchTicket, new KeyValuePair<string, AppUIEventHandler>("Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Footer/Invitation/Button_Invitation", OnClickSearchTicketButton) },
            { ButtonType.UseTicket, new KeyValuePair<string, AppUIEventHandler>("Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Coach_Area/Coach_Off/Button_Search", (sender, args) => OnClickUseTicketButton(sender, ticket)) },
            { ButtonType.StartTraining, new KeyValuePair<string, AppUIEventHandler>("Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Coach_Area/Coach_On/Button_Start", (sender, args) => OnClickStartTrainingtButton(sender, expReach)) },
            { ButtonType.PowerUp, new KeyValuePair<string, AppUIEventHandler>("Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Strengthening_Point/Button_Strengthening", (sender, args) => OnClickPowerUpButton(sender, expList)) },
            { ButtonType.GachaBanner, new KeyValuePair<string, AppUIEventHandler>("Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Button_Gacha",OnClickGachaBannerButton)},
            { ButtonType.EventDetail, new KeyValuePair<string, AppUIEventHandler>("Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Header/Button_EventDetail", OnClickEventDetail) },
            { ButtonType.StartFielderTraining, new KeyValuePair<string, AppUIEventHandler>("Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Coach_Area/Coach_On/Button_Start_Fielder", (sender, args) => OnClickStartFielderTraining(sender, expReach)) },
            { ButtonType.StartPitcherTraining, new KeyValuePair<string, AppUIEventHandler>("Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Coach_Area/Coach_On/Button_Start_Pitcher", (sender, args) => OnClickStartPitcherTraining(sender, expReach)) },
            { ButtonType.InvitationFielder, new KeyValuePair<string, AppUIEventHandler>("Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Coach_Area/Coach_Off/Button_Start_Fielder", OnClickInviteFielerTrainer) },
            { ButtonType.InvitationPitcher, new KeyValuePair<string, AppUIEventHandler>("Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Coach_Area/Coach_Off/Button_Start_Pitcher", OnClickInvitePitcherTrainer) },
            { ButtonType.UseAllTrainerOn, new KeyValuePair<string, AppUIEventHandler>("Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Coach_Area/Coach_On/Set_Check_Bundle/Button_Check", OnClickUseAllTrainer) },
            { ButtonType.UseAllTrainerOff, new KeyValuePair<string, AppUIEventHandler>("Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Coach_Area/Coach_Off/Set_Check_Bundle/Button_Check", OnClickUseAllTrainer) }
        };

            // A button missing from the hierarchy is skipped, so it gets no handler and no
            // dictionary entry.
            foreach (var buttonParam in buttonParamList)
            {
                var button = GetButton(buttonParam.Value.Key);
                if (button == null)
                {
                    continue;
                }

                button.onClick += buttonParam.Value.Value;
                Buttons.Add(buttonParam.Key, button);
            }

            // These lines index the dictionary directly, so each of these buttons has to exist in
            // the hierarchy or a KeyNotFoundException is thrown. The single start, invitation and
            // use-ticket buttons are hidden; the fielder and pitcher variants and both
            // together-checkboxes are shown.
            Buttons[ButtonType.StartTraining].Visible = false;
            Buttons[ButtonType.StartFielderTraining].Visible = true;
            Buttons[ButtonType.StartPitcherTraining].Visible = true;

            Buttons[ButtonType.Invitation].Visible = false;
            Buttons[ButtonType.UseTicket].Visible = false;
            Buttons[ButtonType.InvitationFielder].Visible = true;
            Buttons[ButtonType.InvitationPitcher].Visible = true;
            Buttons[ButtonType.UseAllTrainerOn].Visible = true;
            Buttons[ButtonType.UseAllTrainerOff].Visible = true;
        }

        /// <summary>
        /// Resolves each display object path and keeps only the objects that exist.
        /// </summary>
        private void InitializeGameObjects()
        {
            Objects = new Dictionary<ObjectType, GameObject>();
            var objectPathList = new Dictionary<ObjectType, string>
        {
            { ObjectType.GachaBanner, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Button_Gacha/Banner_Gacha" },
            { ObjectType.QuestBanner, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Button_Quest/Banner_Quest" },
            { ObjectType.CoachOn, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Coach_Area/Coach_On" },
            { ObjectType.CoachOff, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Coach_Area/Coach_Off" },
            { ObjectType.CoachEnd, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Coach_Area/Event_End" },
            { ObjectType.BonusBar, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Panel_Bonus_Count" },
            { ObjectType.BonusMarquee, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Panel_Bonus_Count/ScrollView" },
            { ObjectType.TrainerIcon, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Coach_Area/Coach_Off/Icon_Coach" },
            { ObjectType.TicketSearch, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Footer/Invitation" },
            { ObjectType.TicketIcon, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Footer/Invitation/Icon_Invitation_Card" },
            { ObjectType.RewardBanner, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Reward/Banner" },

            { ObjectType.GachaBannerLoading, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Banner_Loading_1" },
            { ObjectType.QuestBannerLoading, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Banner_Loading_2" },

            { ObjectType.GachaBannerParent, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Button_Gacha" },
            { ObjectType.QuestBannerParent, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Button_Quest" },

            { ObjectType.NeedTicketFielder, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Coach_Area/Coach_Off/Button_Start_Fielder/Invitation" },
            { ObjectType.TsukutamaFielder, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Coach_Area/Coach_Off/Button_Start_Fielder/TsukuTama" },
            { ObjectType.TrainerFielder, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Coach_Area/Coach_Off/Button_Start_Fielder/Icon_Coach" },

            { ObjectType.NeedTicketPitcher, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Coach_Area/Coach_Off/Button_Start_Pitcher/Invitation" },
            { ObjectType.TsukutamaPitcher, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Coach_Area/Coach_Off/Button_Start_Pitcher/TsukuTama" },
            { ObjectType.TrainerPitcher, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Coach_Area/Coach_Off/Button_Start_Pitcher/Icon_Coach" },
        };

            foreach (var objectPath in objectPathList)
            {
                // A path that does not resolve is skipped, so later GetObject calls for that key
                // return null.
                GameObject targetObject = GetGameObjectFromPath(objectPath.Value);
                if (targetObject == null)
                {
                    continue;
                }

                Objects.Add(objectPath.Key, targetObject);
            }
        }

        /// <summary>
        /// Resolves each label path, clears the found label to an empty string until Setup fills
        /// it, and records it.
        /// </summary>
        private void InitializeLabels()
        {
            var labelPathList = new Dictionary<LabelType, string>
        {
            { LabelType.Term, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Header/BG/Label_Term" },
            { LabelType.NiceHit, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Strengthening_Point/Parameter_1/Label_Exp" },
            { LabelType.LongHit, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Strengthening_Point/Parameter_2/Label_Exp" },
            { LabelType.Run, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Strengthening_Point/Parameter_3/Label_Exp" },
            { LabelType.Bunt, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Strengthening_Point/Parameter_4/Label_Exp" },
            { LabelType.Defence, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Strengthening_Point/Parameter_5/Label_Exp" },
            { LabelType.BallSpeed, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Strengthening_Point/Parameter_6/Label_Exp" },
            { LabelType.BallPower, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Strengthening_Point/Parameter_7/Label_Exp" },
            { LabelType.BrakingBall, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Strengthening_Point/Parameter_8/Label_Exp" },
            { LabelType.BallControll, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Strengthening_Point/Parameter_9/Label_Exp" },
            { LabelType.Physical, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Strengthening_Point/Parameter_10/Label_Exp" },
            { LabelType.Spilit, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Strengthening_Point/Parameter_11/Label_Exp" },
            { LabelType.TicketNum, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Footer/Invitation/Label_Count" },
            { LabelType.TotalExp, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Reward/Exp/Label_Exp" },
            { LabelType.NextReward, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Reward/Exp/Label_Next_Level" },
            { LabelType.AppearanceTrainerAt, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Coach_Area/Coach_Off/Time/Label_Time" },
            { LabelType.EventEnd, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Coach_Area/Event_End/Label_Caption" },
            { LabelType.NextLabel, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_BG/Header_Strengthening/BG/Label_Term" },
            { LabelType.StampNum, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Header/Button_Stamp/Stamp_Count/Label_Count" },
            { LabelType.NeedTicketFielder, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Coach_Area/Coach_Off/Button_Start_Fielder/Invitation/Label_Num" },
            { LabelType.NeedTicketPitcher, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Coach_Area/Coach_Off/Button_Start_Pitcher/Invitation/Label_Num" },
            { LabelType.NeedSCFielder, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Coach_Area/Coach_Off/Button_Start_Fielder/TsukuTama/Label_Num" },
            { LabelType.NeedSCPitcher, "Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Coach_Area/Coach_Off/Button_Start_Pitcher/TsukuTama/Label_Num" },
        };

            foreach (var labelPath in labelPathList)
            {
                var label = GetLabel(labelPath.Value);
                if (label == null)
                {
                    continue;
                }

                label.Text = string.Empty;
                Labels.Add(labelPath.Key, label);
            }
        }

        /// <summary>
        /// Sets up the scrolling bonus text. It exits early when the scroll view is missing, which
        /// leaves bonusMerquee null.
        /// </summary>
        private void InitializeMarquee()
        {
            var merqueeObject = GetObject(ObjectType.BonusMarquee);
            if (merqueeObject == null)
            {
                return;
            }

            GameObject targetObject = null;

            // The assignment inside the condition reuses targetObject for both child lookups.
            if ((targetObject = merqueeObject.FindChild("Label_Explanation2", true)) != null)
            {
                // Unity's Destroy removes the second explanation label at the end of the frame,
                // leaving one label for the marquee to scroll.
                UnityEngine.Object.Destroy(targetObject);
            }

            // The marquee is added at runtime and bound to the scroll view's UIPanel.
            bonusMerquee = merqueeObject.AddComponent<UIMarquee>();
            bonusMerquee.Widgets = new UIMarquee.WidgetsGroup();
            bonusMerquee.Widgets.Panel = merqueeObject.GetComponent<UIPanel>();

            // The remaining explanation label becomes the marquee's text, pivoted left and emptied
            // until SetupBonusTimeHeader supplies the bonus text.
            if ((targetObject = merqueeObject.FindChild("Label_Explanation", true)) != null)
            {
                UILabel label = targetObject.GetComponent<UILabel>();
                bonusMerquee.Widgets.Label = label;
                bonusMerquee.Widgets.Label.text = string.Empty;
                bonusMerquee.Widgets.Label.rawPivot = UIWidget.Pivot.Left;
                bonusMerquee.SetText(string.Empty, false, true);
            }
        }

        /// <summary>
        /// Does nothing when the lookup table is missing or this label was not found, so optional
        /// labels can be set without checks.
        /// </summary>
        private void SetLabel(LabelType type, string mess)
        {
            if (Labels == null || !Labels.ContainsKey(type))
            {
                return;
            }

            Labels[type].Text = mess;
        }

        /// <summary>
        /// Converts with int.ToString; for example 1200 becomes "1200".
        /// </summary>
        private void SetLabel(LabelType type, int mess)
        {
            SetLabel(type, mess.ToString());
        }

        /// <summary>
        /// Returns null both before InitializeGameObjects and for any type whose path did not
        /// resolve.
        /// </summary>
        private GameObject GetObject(ObjectType type)
        {
            if (Objects == null || !Objects.ContainsKey(type))
            {
                return null;
            }

            return Objects[type];
        }

        /// <summary>
        /// Toggles only objects that were found; missing ones are ignored.
        /// </summary>
        private void SetObjectActive(ObjectType type, bool active)
        {
            GameObject target = GetObject(type);
            if (target != null)
            {
                target.SetActive(active);
            }
        }

        /// <summary>
        /// Defers the window's appearance until the first info response has been applied. If the
        /// request returns a non-zero status, the callback never runs and the window does not open.
        /// </summary>
        public override void Open(object args)
        {
            SetupSequence(() =>
            {
                Open();
            });
        }

        /// <summary>
        /// Runs every frame: refreshes the bonus countdown and marquee, then recomputes the trainer
        /// stock shown in the coach-on area.
        /// </summary>
        public override void Update(float elapsedTime)
        {
            // Uses UnityEngine.Object's bool conversion, so a destroyed label counts as absent.
            if (bonusTimeLabel && bonusTimer != null)
            {
                // Hours are folded into minutes, but days are not: a span of 1h05m09s gives m =
                // 65, s = 9 and the text "65:09".
                int m = bonusTimer.span.Minutes + bonusTimer.span.Hours * 60;
                int s = bonusTimer.span.Seconds;
                string time = m.ToString("D2") + ":" + s.ToString("D2");
                bonusTimeLabel.text = time;

                if (bonusMerquee != null)
                {
                    // Returning here also skips the trainer stock refresh below for this frame.
                    var merqueeObject = GetObject(ObjectType.BonusMarquee);
                    if (merqueeObject == null)
                    {
                        return;
                    }

                    string appendText;

                    // The marquee text is rebuilt every frame as the bonus-rate text plus the
                    // countdown text, both filled in through wildcards.
                    appendText = GetText(TextId.EVENT_TRAINING_TOP_BONUS_TEXT, new Dictionary<TextWildCard, string>
                {
                    { TextWildCard.EventTrainingBonusNum, bonusRate.ToString("F1") }
                });

                    appendText += GetText(TextId.EVENT_TRAINING_TOP_BONUS_COUNT, new Dictionary<TextWildCard, string>()
                {
                    {TextWildCard.EventTrainingBonusTime, time }
                });

                    bonusMerquee.SetText(appendText, false, false);
                }
            }

            // Coach_Stock is forced active every frame, even while the coach-on area itself is
            // hidden.
            var trainerOn = GetObject(ObjectType.CoachOn);

            GameObject targetObject;

            GameObject stockUi = trainerOn.FindChild("Coach_Stock", true);
            if (stockUi != null)
            {
                stockUi.SetActive(true);
            }

            UILabel label;
            // Stock is computed only after the first response has been stored.
            if (m_getTrainingCampInfo != null)
            {
                if ((targetObject = stockUi.FindChildPath("Num_Stock_01")) != null)
                {

                    label = targetObject.GetComponent<UILabel>();
                    if (label != null)
                    {
                        int trainerStock;
                        // With a total appearance timer, the stock is derived from the remaining
                        // seconds; without one, the server's trainerNum is used as-is.
                        if (CoachAppearanceTotalTimer != null)
                        {
                            // The (int) cast truncates, so anything under one second left counts
                            // as finished and the stock shows the maximum.
                            if ((int)CoachAppearanceTotalTimer.span.TotalSeconds <= 0)
                            {
                                trainerStock = m_getTrainingCampInfo.campEventInfo.maxTrainerNum;
                            }
                            else
                            {
                                // Integer division, and trainerInterval must be non-zero. With max
                                // 5, interval 600 and 1500 s left: 1500/600 = 2, giving 5 - 2 - 1
                                // = 2. With 1800 s left: 3, giving 1.
                                trainerStock = m_getTrainingCampInfo.campEventInfo.maxTrainerNum - (int)CoachAppearanceTotalTimer.span.TotalSeconds / m_getTrainingCampInfo.campEventInfo.trainerInterval - 1;
                            }
                        }
                        else
                        {
                            trainerStock = m_getTrainingCampInfo.campEventInfo.trainerNum;
                        }

                        // Overwrites trainerNum every frame, so the value handed to other windows
                        // is the most recently drawn stock.
                        trainerNum = trainerStock;
                        label.text = trainerStock.ToString();
                        label.NoLocalize();
                    }
                }
            }
        }

        /// <summary>
        /// Fetches camp info and, only on status 0, caches it, redraws the screen, optionally
        /// reloads banners, and then runs the action. Callers that need something after a refresh
        /// pass it as the action.
        /// </summary>
        public void SetupSequence(Action action, bool isBannerUpdate = true)
        {
            RequestGetTrainingCampInfo((res) =>
            {
                // Re-registers the Trainer local notification on every refresh, using the total
                // appearance time and the event end from this response.
                MonoBehaviourSingleton<ApplicationCore>.Instance.Notifications.Set(
                    LocalNotificationHelper.NotifyKey.Trainer, res.campEventInfo.trainerTotalAppearanceTime, res.endAt,
                    GetText(TextId.OPTION_NOTICE_TRAINER_RECOVERY));

                // These copies must happen before Setup, which reads ticket.needTicketNum for the
                // use-ticket label; Setup may then replace m_needTsukutama.
                stampNum = res.stamupNum;
                totalExp = res.totalExp;
                nextExp = res.nextExp;
                ticket.haveTicketNum = res.invitationTicketNum;
                ticket.needTicketNum = res.needInvitationTicketNum;
                m_needTsukutama = res.needInvitationTsukutama;
                // The shared ApplicationModel is updated only when the response carries
                // campEventInfo, so other scenes read the same end, delay, bonus and appearance
                // times.
                if (res.campEventInfo != null)
                {
                    MonoBehaviourSingleton<ApplicationModel>.Instance.hometownInfo.campEventInfo = res.campEventInfo;
                    MonoBehaviourSingleton<ApplicationModel>.Instance.trainingCampEndTime = res.campEventInfo.trainingCampEndTime;
                    MonoBehaviourSingleton<ApplicationModel>.Instance.trainingCampDefermentTime = res.campEventInfo.trainingCampDelayEndTime;
                    MonoBehaviourSingleton<ApplicationModel>.Instance.trainingCampBonusTime = res.campEventInfo.bonusEndTime;
                    MonoBehaviourSingleton<ApplicationModel>.Instance.trainerAppearanceTime = res.campEventInfo.trainerAppearanceTime;
                }

                // The use-ticket button is clickable only while the owned tickets cover the
                // requirement; for example 2 owned against 3 needed disables it.
                if (ticket.IsUseTiket())
                {
                    Buttons[ButtonType.UseTicket].Enabled = true;
                }
                else
                {
                    Buttons[ButtonType.UseTicket].Enabled = false;
                }

                // topAct lets the PlayerSelect window ask this window to run another refresh with
                // no follow-up action.
                expList = new TrainingCampPlayerSelectWindow.ExpList { fielderExpList = res.fielderExpList, pitcherExpList = res.pitcherExpList, topAct = () => { SetupSequence(() => { }); } };
                // Max-reach state for fielder and pitcher, used later to decide whether to warn
                // before training.
                expReach = new TrainingCampCoachAppearWindow.ExpReach(res.fielderExpReachMax, res.pitcherExpReachMax);
                Setup(res);

                if (isBannerUpdate)
                {
                    // An eventStatus of 3 (the ended state, per Setup) hides the quest and gacha
                    // banners and skips loading them.
                    SetupBanner(res.questBannerImageURL, res.shopBannerImageURL, res.rewardBannerImageURL, (res.eventStatus == 3));
                }

                // Stored just before the action runs, so anything the action triggers, such as
                // OnOpen after Open, sees this response's value.
                unconfirmedResult = res.unconfirmedResult;
                action();
            });
        }

        /// <summary>
        /// Applies one info response to the screen: period and stamp labels, per-parameter exp,
        /// ticket texts, together checkboxes, reward progress, the coach area for the event's
        /// state, the bonus header and the staff-ticket icon.
        /// </summary>
        private void Setup(Zentenix.ProtocolService.GetTrainingCampInfo.Response info)
        {
            m_getTrainingCampInfo = info;

            // 開催日時
            SetLabel(LabelType.Term, GetText(TextId.EVENT_TRAINING_TOP_PERIOD, new Dictionary<TextWildCard, string>
        {
            { TextWildCard.EventTrainingStartDate, GekitoJapanSceneManager.GetMonthDayHourMinitesStringFromDateTimeString(info.startAt) },
            { TextWildCard.EventTrainingEndDate, GekitoJapanSceneManager.GetMonthDayHourMinitesStringFromDateTimeString(info.endAt) },
        }));
            // The same period text also fills the header in the background panel.
            SetLabel(LabelType.NextLabel, GetText(TextId.EVENT_TRAINING_TOP_PERIOD, new Dictionary<TextWildCard, string>
        {
            { TextWildCard.EventTrainingStartDate, GekitoJapanSceneManager.GetMonthDayHourMinitesStringFromDateTimeString(info.startAt) },
            { TextWildCard.EventTrainingEndDate, GekitoJapanSceneManager.GetMonthDayHourMinitesStringFromDateTimeString(info.endAt) },
        }));
            // スタンプ数
            SetLabel(LabelType.StampNum, GetText(TextId.EVENT_TRAINING_TOP_STUMP_COUNT, new Dictionary<TextWildCard, string>
        {
            { TextWildCard.EventTrainingStampCount, info.stamupNum.ToString() }
        }));

            // 現在のコゴロウ育成力パラメータ
            if (info.fielderExpList != null && info.fielderExpList.Count > 0)
            {
                // Fielder entries 0 to 4 go to NiceHit, LongHit, Run, Bunt and Defence, each only
                // if the list is long enough. A list of 3 fills the first three and leaves Bunt
                // and Defence with their previous text.
                SetLabel(LabelType.NiceHit, info.fielderExpList[0]);
            }
            if (info.fielderExpList != null && info.fielderExpList.Count > 1)
            {
                SetLabel(LabelType.LongHit, info.fielderExpList[1]);
            }
            if (info.fielderExpList != null && info.fielderExpList.Count > 2)
            {
                SetLabel(LabelType.Run, info.fielderExpList[2]);
            }
            if (info.fielderExpList != null && info.fielderExpList.Count > 3)
            {
                SetLabel(LabelType.Bunt, info.fielderExpList[3]);
            }
            if (info.fielderExpList != null && info.fielderExpList.Count > 4)
            {
                SetLabel(LabelType.Defence, info.fielderExpList[4]);
            }
            if (info.pitcherExpList != null && info.pitcherExpList.Count > 0)
            {
                // Pitcher entries 0 to 5 go to BallSpeed, BallPower, BallControll, BrakingBall,
                // Physical and Spilit. Index 2 goes to BallControll and index 3 to BrakingBall,
                // which is not the order the LabelType members are declared in.
                SetLabel(LabelType.BallSpeed, info.pitcherExpList[0]);
            }
            if (info.pitcherExpList != null && info.pitcherExpList.Count > 1)
            {
                SetLabel(LabelType.BallPower, info.pitcherExpList[1]);
            }
            if (info.pitcherExpList != null && info.pitcherExpList.Count > 2)
            {
                SetLabel(LabelType.BallControll, info.pitcherExpList[2]);
            }
            if (info.pitcherExpList != null && info.pitcherExpList.Count > 3)
            {
                SetLabel(LabelType.BrakingBall, info.pitcherExpList[3]);
            }
            if (info.pitcherExpList != null && info.pitcherExpList.Count > 4)
            {
                SetLabel(LabelType.Physical, info.pitcherExpList[4]);
            }
            if (info.pitcherExpList != null && info.pitcherExpList.Count > 5)
            {
                SetLabel(LabelType.Spilit, info.pitcherExpList[5]);
            }

            // スタッフチケット枚数
            SetLabel(LabelType.TicketNum, GetText(TextId.EVENT_TRAINING_FOLLOW_TICKET_COUNT, new Dictionary<TextWildCard, string>
        {
            { TextWildCard.HomeTownInfoInvitationCard, info.invitationTicketNum.ToString() }
        }));
            // The use-ticket caption sets a global TextManager wildcard and then reads the text,
            // so it depends on ticket.needTicketNum having been copied in SetupSequence first.
            var button = Buttons[ButtonType.UseTicket];
            if (button != null)
            {
                UILabel label = button.gameObject.FindChild<UILabel>("Label", true);
                MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.StaffTicketCount, ticket.needTicketNum.ToString());
                label.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.EVENT_TRAINING_TOP_USE_ITEM_INVITE);
            }

            // Both together-checkboxes get the same caption. Their parent bundles are shown only
            // for trainerStatus 0 or 1, so no checkbox appears in any other state, including the
            // ended state.
            GameObject usebuttonparent1 = Buttons[ButtonType.UseAllTrainerOn].gameObject;
            GameObject usebuttonparent2 = Buttons[ButtonType.UseAllTrainerOff].gameObject;
            if (usebuttonparent1 != null && usebuttonparent2 != null)
            {
                UILabel label = usebuttonparent1.gameObject.FindChild<UILabel>("Label", true);
                label.text = GetText(TextId.EVENT_TRAINING_TOGETHER);
                label = usebuttonparent2.gameObject.FindChild<UILabel>("Label", true);
                label.text = GetText(TextId.EVENT_TRAINING_TOGETHER);
                if (info.trainerStatus == 0 || info.trainerStatus == 1)
                {
                    usebuttonparent1.transform.parent.gameObject.SetActive(true);
                    usebuttonparent2.transform.parent.gameObject.SetActive(true);
                }
                else
                {
                    usebuttonparent1.transform.parent.gameObject.SetActive(false);
                    usebuttonparent2.transform.parent.gameObject.SetActive(false);
                }
            }


            SetLabel(LabelType.TotalExp, info.totalExp);
            SetLabel(LabelType.NextReward, GetText(TextId.EVENT_TRAINING_TOP_ACHIEVEMENT_NEXT, new Dictionary<TextWildCard, string>
        {
            { TextWildCard.EventTrainingNextExp, info.nextExp.ToString() }
        }));

            // The coach area is updated only when all three state panels exist; otherwise it keeps
            // what it showed before.
            var coachOnObject = GetObject(ObjectType.CoachOn);
            var coachOffObject = GetObject(ObjectType.CoachOff);
            var coachEndObject = GetObject(ObjectType.CoachEnd);

            if (coachOnObject != null && coachOffObject != null && coachEndObject != null)
            {
                var ticketSearchObject = GetObject(ObjectType.TicketSearch);
                var stampButton = GetButton("Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Header/Button_Stamp");

                // The ticket search panel and stamp button are switched back on for every response
                // so that a non-ended state shows them again; the ended branch below hides them.
                if (ticketSearchObject != null)
                {
                    ticketSearchObject.SetActive(true);
                }

                if (stampButton != null)
                {
                    stampButton.gameObject.SetActive(true);
                }

                // Ended state: only the end panel is visible, with the end text followed by the
                // strengthening-end text carrying defermentAt as given.
                if (info.eventStatus == 3) // イベント終了
                {
                    coachOnObject.SetActive(false);
                    coachOffObject.SetActive(false);
                    coachEndObject.SetActive(true);

                    if (ticketSearchObject != null)
                    {
                        ticketSearchObject.SetActive(false);
                    }

                    if (stampButton != null)
                    {
                        stampButton.gameObject.SetActive(false);
                    }

                    string message =
                        GetText(TextId.EVENT_TRAINING_EVENT_END) +
                        "\n" +
                        GetText(TextId.EVENT_TRAINING_STRENGTHENING_END, new Dictionary<TextWildCard, string>
                    {
                        {TextWildCard.EventTrainingNextDate, info.defermentAt }
                    });

                    SetLabel(LabelType.EventEnd, message);
                }
                else if (info.trainerStatus == 0)
                {
                    coachOnObject.SetActive(true);      //コーチ　表示
                    coachOffObject.SetActive(false);    //コーチ　表示
                    coachEndObject.SetActive(false);    //イベント　表示

                    GameObject go = null;
                    UILabel label = null;
                    GameObject item = coachOnObject.FindChild("Coach_Stock", true);
                    if (item != null)
                    {
                        item.SetActive(true);
                    }

                    // The current count comes from the server here; from the next frame on, Update
                    // recomputes it from CoachAppearanceTotalTimer.
                    if ((go = item.FindChildPath("Num_Stock_01")) != null)
                    {
                        label = go.GetComponent<UILabel>();
                        if (label != null)
                        {
                            trainerNum = info.campEventInfo.trainerNum;
                            label.text = info.campEventInfo.trainerNum.ToString();
                            label.NoLocalize();
                        }
                    }

                    if ((go = item.FindChildPath("Num_Stock_02")) != null)
                    {
                        label = go.GetComponent<UILabel>();
                        if (label != null)
                        {
                            label.text = info.campEventInfo.maxTrainerNum.ToString();
                            label.NoLocalize();
                        }
                    }

                    if ((go = item.FindChildPath("Num_Stock_slash")) != null)
                    {
                        label = go.GetComponent<UILabel>();
                        if (label != null)
                        {
                            label.text = "/";
                            label.NoLocalize();
                        }
                    }

                    // An existing CountDownTimer on the label is reused, so repeated refreshes do
                    // not add components; it is rebound and restarted with this response's time.
                    if ((go = item.FindChildPath("Label_Time")) != null)
                    {
                        label = go.GetComponent<UILabel>();
                        if (label != null)
                        {
                            label.text = info.campEventInfo.trainerTotalAppearanceTime.ToString();
                            CoachAppearanceTotalTimer = label.gameObject.GetComponent<CountDownTimer>();
                            if (CoachAppearanceTotalTimer == null)
                            {
                                CoachAppearanceTotalTimer = label.gameObject.AddComponent<CountDownTimer>();
                            }

                            CoachAppearanceTotalTimer.labelCountDown = label;
                            CoachAppearanceTotalTimer.SetCountDownWildCard(TextId.EVENT_TRAINING_RECOVER_TIME, TextWildCard.Time);
                            // The seconds are truncated to int; for example 3600 seconds starts a
                            // one-hour countdown.
                            CoachAppearanceTotalTimer.SetEndTime(new System.TimeSpan(0, 0, (int)info.campEventInfo.trainerTotalAppearanceTime));
                            // go and label are captured variables, not copies: when the callback
                            // runs, go still points at the Label_Time object and is re-enabled,
                            // and then both are reassigned to Num_Stock_01, which is set to the
                            // maximum stock.
                            CoachAppearanceTotalTimer.SetFinishCallback(() =>
                            {
                                label.text = string.Empty;
                                if (go != null)
                                {
                                    NGUITools.SetActive(go, true);
                                }

                                if ((go = item.FindChildPath("Num_Stock_01")) != null)
                                {
                                    label = go.GetComponent<UILabel>();
                                    if (label != null)
                                    {
                                        label.text = info.campEventInfo.maxTrainerNum.ToString();
                                        label.NoLocalize();
                                    }
                                }
                            });
                            label.NoLocalize();
                        }
                    }
                }
                else if (info.trainerStatus == 1)
                {
                    coachOnObject.SetActive(false);     //コーチ　表示
                    coachOffObject.SetActive(true);     //コーチ　表示
                    coachEndObject.SetActive(false);    //イベント　表示

                    SetObjectActive(ObjectType.TrainerFielder, false);
                    SetObjectActive(ObjectType.TrainerPitcher, false);

                    SetObjectActive(ObjectType.NeedTicketFielder, (info.invitationTicketNum >= info.needInvitationTicketNum));
                    SetObjectActive(ObjectType.NeedTicketPitcher, (info.invitationTicketNum >= info.needInvitationTicketNum));
                    SetObjectActive(ObjectType.TsukutamaFielder, (info.invitationTicketNum < info.needInvitationTicketNum));
                    SetObjectActive(ObjectType.TsukutamaPitcher, (info.invitationTicketNum < info.needInvitationTicketNum));

                    int needTicket, needSc;

                    // In all-trainer mode both costs are rounded down to whole invitations and
                    // capped at maxTrainerNum of them. Tickets: 7 owned, 2 each, max 5 gives 7/2 =
                    // 3, so 6, under the cap of 10; 25 owned gives 24, capped to 10; 1 owned shows
                    // 0. A per-invite cost of 0 would throw DivideByZeroException.
                    if (useAllTrainer == 1)
                    {
                        needTicket = ((m_getTrainingCampInfo.invitationTicketNum / m_getTrainingCampInfo.needInvitationTicketNum) * m_getTrainingCampInfo.needInvitationTicketNum);
                        if (needTicket > m_getTrainingCampInfo.needInvitationTicketNum * m_getTrainingCampInfo.campEventInfo.maxTrainerNum)
                        {
                            needTicket = m_getTrainingCampInfo.needInvitationTicketNum * m_getTrainingCampInfo.campEventInfo.maxTrainerNum;
                        }
                        // Same rule for Tsukutama, but a result of 0 falls back to one
                        // invitation's cost. With 250 held, 100 each and max 5 the cost is 200;
                        // with 50 held it falls back to 100.
                        int tsukutama = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm;
                        needSc = ((tsukutama / m_getTrainingCampInfo.needInvitationTsukutama) * m_getTrainingCampInfo.needInvitationTsukutama);
                        if (needSc > m_getTrainingCampInfo.needInvitationTsukutama * m_getTrainingCampInfo.campEventInfo.maxTrainerNum)
                        {
                            needSc = m_getTrainingCampInfo.needInvitationTsukutama * m_getTrainingCampInfo.campEventInfo.maxTrainerNum;
                        }
                        if (needSc <= 0)
                        {
                            needSc = m_getTrainingCampInfo.needInvitationTsukutama;
                        }
                    }
                    else
                    {
                        needTicket = m_getTrainingCampInfo.needInvitationTicketNum;
                        needSc = m_getTrainingCampInfo.needInvitationTsukutama;
                    }


                    // The same text id and wildcard format both the ticket and Tsukutama amounts,
                    // on the fielder and pitcher buttons alike.
                    string required = GetText(TextId.EVENT_TRAINING_TOP_ITEM_COUNT, new Dictionary<TextWildCard, string>()
            {
                {TextWildCard.HomeTownInfoInvitationCard, needTicket.ToString() }
            });
                    SetLabel(LabelType.NeedTicketFielder, required);
                    SetLabel(LabelType.NeedTicketPitcher, required);

                    required = GetText(TextId.EVENT_TRAINING_TOP_ITEM_COUNT, new Dictionary<TextWildCard, string>()
            {
                {TextWildCard.HomeTownInfoInvitationCard, needSc.ToString() }
            });
                    SetLabel(LabelType.NeedSCFielder, required);
                    SetLabel(LabelType.NeedSCPitcher, required);

                    // From here on, RequiredCurrency and the confirmation dialog use this possibly
                    // multiplied amount.
                    m_needTsukutama = needSc;

                    if (MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm == 0)
                    {
                        //ﾂｸﾀﾏ0のときは以下の文字列が表示されるので削除
                        //必要なつくたま：99999

                        var needf = GetObject(ObjectType.TsukutamaFielder).gameObject;
                        var needp = GetObject(ObjectType.TsukutamaPitcher).gameObject;

                        if (needf != null)
                        {
                            GameObject deleteobject = needf.FindChild("Label_Num", true);
                            if (deleteobject != null)
                            {
                                deleteobject.SetActive(false);
                            }

                            deleteobject = needf.FindChild("Num_BG", true);
                            if (deleteobject != null)
                            {
                                deleteobject.SetActive(false);
                            }
                        }
                        if (needp != null)
                        {
                            GameObject deleteobject = needp.FindChild("Label_Num", true);
                            if (deleteobject != null)
                            {
                                deleteobject.SetActive(false);
                            }

                            deleteobject = needp.FindChild("Num_BG", true);
                            if (deleteobject != null)
                            {
                                deleteobject.SetActive(false);
                            }
                        }
                    }

                    // Starts or keeps the countdown until the next free trainer appears.
                    SetupTrainerAppearanceTime((int)info.campEventInfo.trainerAppearanceTime);
                }
            }

            var bonusHeaderStatus = GetObject(ObjectType.BonusBar);
            // A positive bonusEndTime, treated as remaining seconds, turns the bonus header on;
            // zero or less hides it.
            var isBonusTime = info.campEventInfo.bonusEndTime > 0;

            if (bonusHeaderStatus != null)
            {
                NGUITools.SetActive(bonusHeaderStatus, isBonusTime);
            }

            if (isBonusTime)
            {
                SetupBonusTimeHeader(bonusHeaderStatus, (int)info.campEventInfo.bonusEndTime, info.bonusTimeRate);
            }

            var staffTicketIconStatus = GetObject(ObjectType.TicketIcon);

            if (staffTicketIconStatus != null)
            {
                // Without follow info, the icon follows the hometown's own invitationCard count;
                // otherwise it shows when any followed town holds at least one card.
                if (currentfollowInfo.IsNullOrEmpty())
                {
                    NGUITools.SetActive(staffTicketIconStatus, MonoBehaviourSingleton<ApplicationModel>.Instance.hometownInfo.invitationCard > 0);
                }
                else
                {
                    //フォロー都市のいずれかに持っている場合表示
                    NGUITools.SetActive(staffTicketIconStatus, !(currentfollowInfo.Find(x => x.invitationCard > 0) == null));
                }
            }
        }

        /// <summary>
        /// Shows or hides the quest and gacha banners and starts their image loads. Quest and gacha
        /// are skipped when isDefermentTime is true; the reward banner is always shown.
        /// </summary>
        private void SetupBanner(string questBanner, string gachaBanner, string rewardBanner, bool isDefermentTime)
        {
            var questBannerObject = GetObject(ObjectType.QuestBanner);
            var questBannerLoading = GetObject(ObjectType.QuestBannerLoading);
            var questBannerParent = GetObject(ObjectType.QuestBannerParent);

            if (questBannerLoading != null)
            {
                NGUITools.SetActive(questBannerLoading, !isDefermentTime);
            }

            if (questBannerParent != null)
            {
                NGUITools.SetActive(questBannerParent, !isDefermentTime);
            }

            if (questBannerObject != null && !isDefermentTime)
            {
                // Only an exact empty string skips loading; a null URL is not equal to
                // string.Empty and is handed to BannerManager.
                if (questBanner != string.Empty)
                {
                    var texture = questBannerObject.GetComponent<UITexture>();
                    // The texture is cleared before BannerManager.SetBanner assigns the banner for
                    // the URL.
                    texture.mainTexture = null;
                    MonoBehaviourSingleton<BannerManager>.Instance.SetBanner(texture, BannerManager.Scene.TrainingCamp, questBanner);
                }
            }

            var gachaBannerObject = GetObject(ObjectType.GachaBanner);
            var gachaBannerLoading = GetObject(ObjectType.GachaBannerLoading);
            var gachaBannerParent = GetObject(ObjectType.GachaBannerParent);

            if (gachaBannerLoading != null)
            {
                NGUITools.SetActive(gachaBannerLoading, !isDefermentTime);
            }

            if (gachaBannerParent != null)
            {
                NGUITools.SetActive(gachaBannerParent, !isDefermentTime);
            }

            if (gachaBannerObject != null && !isDefermentTime)
            {
                if (gachaBanner != string.Empty)
                {
                    var texture = gachaBannerObject.GetComponent<UITexture>();
                    texture.mainTexture = null;
                    MonoBehaviourSingleton<BannerManager>.Instance.SetBanner(texture, BannerManager.Scene.TrainingCamp, gachaBanner);
                }
            }

            var rewardBannerObject = GetObject(ObjectType.RewardBanner);

            if (rewardBannerObject != null)
            {
                NGUITools.SetActive(rewardBannerObject, true);
                if (rewardBanner != string.Empty)
                {
                    var texture = rewardBannerObject.GetComponent<UITexture>();
                    texture.mainTexture = null;
                    MonoBehaviourSingleton<BannerManager>.Instance.SetBanner(texture, BannerManager.Scene.TrainingCamp, rewardBanner);
                }
            }
        }

        /// <summary>
        /// Hides the coach-off trainer icon and runs the countdown to the next free trainer. When
        /// the label already carries a CountDownTimer, that timer is kept running and remaingSec is
        /// ignored. InvitationTrainingCampTrainer destroys the component after each invitation so
        /// the next refresh starts a fresh one.
        /// </summary>
        private void SetupTrainerAppearanceTime(int remaingSec)
        {
            var trainerIconStatus = GetObject(ObjectType.TrainerIcon);

            if (trainerIconStatus != null)
            {
                NGUITools.SetActive(trainerIconStatus, false);
            }

            var label = GetNGUILabel("Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Coach_Area/Coach_Off/Time/Label_Time");
            if (label == null)
            {
                return;
            }

            // CoachAppearanceTimer refers to the existing component even on the early return, so
            // InviteTrainer can still check whether its span has reached zero.
            CoachAppearanceTimer = label.gameObject.GetComponent<CountDownTimer>();
            if (CoachAppearanceTimer != null)
            {
                return;
            }

            CoachAppearanceTimer = label.gameObject.AddComponent<CountDownTimer>();

            CoachAppearanceTimer.labelCountDown = label;
            CoachAppearanceTimer.SetCountDownWildCard(TextId.EVENT_TRAINING_TOP_NO_TRAINER_COUNT, TextWildCard.EventTrainingAppearanceTime);
            CoachAppearanceTimer.SetEndTime(new System.TimeSpan(0, 0, remaingSec));
            // When the countdown ends, the label shows a zero time and the trainer icons on the
            // fielder and pitcher buttons appear.
            CoachAppearanceTimer.SetFinishCallback(() =>
            {
                label.text = GetText(TextId.EVENT_TRAINING_TOP_NO_TRAINER_COUNT, new Dictionary<TextWildCard, string>
                {
                    { TextWildCard.EventTrainingAppearanceTime, TimeUtility.TimeSpanToStr(System.TimeSpan.Zero, false) }
                });

                SetObjectActive(ObjectType.TrainerFielder, true);
                SetObjectActive(ObjectType.TrainerPitcher, true);
            });
        }

        /// <summary>
        /// Saves the bonus rate, restarts the bonus countdown on the header object and starts the
        /// marquee with the rate text. Update then adds the countdown text every frame.
        /// </summary>
        private void SetupBonusTimeHeader(GameObject bonusHeader, int remaingSec, double bonusRate)
        {
            this.bonusRate = bonusRate;

            bonusTimeLabel = GetNGUILabel("Panel_EventTrainingCamp/Panel_EventTrainingCamp_Top/Panel_Bonus_Count/Panel/Time/Label_Time");
            if (bonusTimeLabel == null)
            {
                // Without the time label, neither the timer nor the marquee is set up.
                return;
            }

            bonusTimer = bonusHeader.GetComponent<CountDownTimer>();

            if (bonusTimer == null)
            {
                bonusTimer = bonusHeader.AddComponent<CountDownTimer>();
            }

            if (bonusTimer != null)
            {
                // Clearing the reused timer first keeps an earlier end time or callback from
                // carrying over into this countdown.
                bonusTimer.Clear();

                bonusTimer.SetEndTime(new System.TimeSpan(0, 0, remaingSec));

                // When the bonus time runs out, the whole bonus header is hidden.
                bonusTimer.SetFinishCallback(() =>
                {
                    if (bonusHeader != null)
                    {
                        NGUITools.SetActive(bonusHeader, false);
                    }
                });
            }

            var appendText = GetText(TextId.EVENT_TRAINING_TOP_BONUS_TEXT, new Dictionary<TextWildCard, string>
        {
            { TextWildCard.EventTrainingBonusNum, bonusRate.ToString("F1") }
        });

            // The first SetText shows only the rate text; the countdown part comes from Update's
            // rebuild on later frames.
            bonusMerquee.SpaceCharacters = 5;
            bonusMerquee.Speed = 0.2f;
            bonusMerquee.SetText(appendText, true);
            bonusMerquee.StartMarquee();

        }

        // イベントが終了しているときに表示する
        public void FinishedEventWindow(bool isTopWindowClose = true)
        {
            string str_title = GetText(TextId.EVENT_TRAINING_EVENT_END);

            // 確認への誘導
            MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(string.Empty, str_title, GetText(TextId.COMM_GO_MAIN), (button) =>
            {
                MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(
                    OnClickMainButton(null, isTopWindowClose));
            });
        }


        //セリフが呼べないやつ用
        public void FinishedEventWindow(string str_message)
        {
            // 確認への誘導
            MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(string.Empty, str_message, GetText(TextId.COMM_GO_MAIN), (button) =>
            {
                MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(
                    OnClickMainButton(null, true));
            });
        }

        /// <summary>
        /// When the last refresh reported an unconfirmed result, opens the TrainingEnd window in
        /// missing-training mode with ticket and trainer details.
        /// </summary>
        private void OnOpen(object sender, object args)
        {
            if (unconfirmedResult == 1)
            {
                var runner = (ParentScene as TrainingCampSceneManager);
                if (runner != null)
                {
                    var window = runner.GetWindow(TrainingCampSceneManager.WindowType.TrainingEnd);
                    if (window != null)
                    {
                        // Removing before adding keeps exactly one subscription even when this
                        // path runs several times.
                        window.onClose -= OnCloseTrainingEnd;
                        window.onClose += OnCloseTrainingEnd;
                        var param = new TrainingCampTrainingEndWindow.OpenParameter();
                        param.missingTraining = true;
                        param.onemoreEnable = false;
                        param.useTicket = false;
                        param.ticketNum = ticket.needTicketNum;
                        param.trainerNum = trainerNum;
                        param.useTrainerType = (int)useTrainerType;
                        // In all-trainer mode the cost is multiplied by maxTrainerNum:
                        // m_needTsukutama 100 with max 5 passes 500.
                        param.needSC = useAllTrainer == 1 ? m_needTsukutama * m_getTrainingCampInfo.campEventInfo.maxTrainerNum : m_needTsukutama;
                        window.Open(param);
                    }
                }
            }
        }

        /// <summary>
        /// Unsubscribes, then continues the result chain: a bonus-time result opens BonusTime,
        /// otherwise achievements open RewardEvent, otherwise the screen refreshes.
        /// </summary>
        private void OnCloseTrainingEnd(object sender, object args)
        {
            var runner = (ParentScene as TrainingCampSceneManager);
            if (runner != null)
            {
                var window = runner.GetWindow(TrainingCampSceneManager.WindowType.TrainingEnd);
                if (window != null)
                {
                    window.onClose -= OnCloseTrainingEnd;
                }
            }

            // args has to be an object[] whose first entry is the training result; a null array
            // throws here.
            var subArgs = args as object[];
            m_getTrainingCampResult = subArgs[0] as Zentenix.ProtocolService.GetTrainingCampResult.Response;
            if (m_getTrainingCampResult != null && m_getTrainingCampResult.isBonusTime > 0)
            {
                if (runner != null)
                {
                    var window = runner.GetWindow(TrainingCampSceneManager.WindowType.BonusTime);
                    if (window != null)
                    {
                        window.onClose -= OnCloseBonusTime;
                        window.onClose += OnCloseBonusTime;
                        window.Open(m_getTrainingCampResult);
                    }
                }
            }
            else if (m_getTrainingCampResult != null && m_getTrainingCampResult.achieveInfoList.Count > 0)
            {
                // This branch opens the reward window without refreshing.
                OpenRewardEvent();
            }
            else
            {
                SetupSequence(() => { });
            }
        }

        /// <summary>
        /// Unsubscribes, opens the reward window when achievements exist, and refreshes in every
        /// case.
        /// </summary>
        private void OnCloseBonusTime(object sender, object args)
        {
            var runner = (ParentScene as TrainingCampSceneManager);
            if (runner != null)
            {
                var window = runner.GetWindow(TrainingCampSceneManager.WindowType.BonusTime);
                if (window != null)
                {
                    window.onClose -= OnCloseBonusTime;
                }
            }

            // Relies on m_getTrainingCampResult having been stored by OnCloseTrainingEnd before
            // BonusTime opened.
            if (m_getTrainingCampResult.achieveInfoList.Count > 0)
            {
                OpenRewardEvent();
            }
            SetupSequence(() => { });
        }

        /// <summary>
        /// Opens the reward window with the stored training result; does nothing without a
        /// TrainingCampSceneManager parent or a RewardEvent window.
        /// </summary>
        private void OpenRewardEvent()
        {
            var runner = (ParentScene as TrainingCampSceneManager);
            if (runner != null)
            {
                var window = runner.GetWindow(TrainingCampSceneManager.WindowType.RewardEvent);
                if (window != null)
                {
                    window.Open(m_getTrainingCampResult);
                }
            }
        }

        /// <summary>
        /// Leaves for the top scene: undoes the bar depth, resets the town camera, requests
        /// hometown info, removes the hometown UI worker, optionally closes this window, waits for
        /// the scene change and then runs action.
        /// </summary>
        private IEnumerator OnClickMainButton(object sender, object args, Action action = null)
        {
            WindowManager.UndoTopBarDepth();

            var townDraw = SceneManager.FindWorker<TownDrawSceneWorker>();
            if (townDraw != null)
            {
                townDraw.InitializeCameraZoomImmediate();
            }

            MonoBehaviourSingleton<CueManager>.Instance.Post(new HomeTownCue(Cue.Category.UI, HomeTownCue.Id.RequestGetHomeTownInfo)
           .With(true));

            var htWorker = SceneManager.FindWorker<HomeTownUISceneWorker>();
            if (htWorker != null)
            {
                // The worker's root object is destroyed first and then the worker's own object,
                // both through Unity's Destroy.
                UnityEngine.GameObject.Destroy(htWorker.Root.gameObject);   //テスト用の項目は削除しとく
                UnityEngine.GameObject.Destroy(htWorker.gameObject);   //テスト用の項目は削除しとく
            }

            var isTopWindowClose = true;

            // A non-null args is unboxed as bool; null means close.
            if (args != null)
            {
                isTopWindowClose = (bool)args;
            }

            if (isTopWindowClose)
            {
                Close();
            }

            // The coroutine suspends on what SceneManager.ChangeScene returns before running the
            // optional action.
            yield return SceneManager.ChangeScene(ScenePattern.Top);

            if (action != null)
            {
                action();
            }
        }

        /// <summary>
        /// Undoes the bar depth, posts a training-camp update cue and closes with
        /// QuestLink.Training. yield break makes it a coroutine that finishes on its first step.
        /// </summary>
        private IEnumerator OnClickHometownButton(object sender, object args)
        {

            WindowManager.UndoTopBarDepth();

            MonoBehaviourSingleton<CueManager>.Instance.Post(new HomeTownUICue(Cue.Category.UI, HomeTownUICue.Id.UpdateTrainingCamp));

            Close(Define.CommonDefine.QuestLink.Training);
            yield break;
        }

        /// <summary>
        /// args is the current stampNum, passed by the wiring lambda, and is handed to the Stamp
        /// window unchanged.
        /// </summary>
        private void OnClickStampButton(object sender, object args)
        {
            var runner = (ParentScene as TrainingCampSceneManager);
            if (runner != null)
            {
                var window = runner.GetWindow(TrainingCampSceneManager.WindowType.Stamp);
                if (window != null)
                {
                    window.Open(args);
                }
            }
        }

        /// <summary>
        /// Opens the event info on the Achieved tab.
        /// </summary>
        private void OnClickRewardButton(object sender, object args)
        {
            OpenInfoDialog(InfoEventTrainingCampTopWindow.ActiveInfoTab.Achieved);
        }

        /// <summary>
        /// Opens the event quest window for this scene with the Event quest type.
        /// OnCloseQuestWindow removes its own subscription.
        /// </summary>
        private void OnClickQuestButton(object sender, object args)
        {
            var runner = (ParentScene as TrainingCampSceneManager);
            if (runner != null)
            {
                var window = runner.GetWindow(TrainingCampSceneManager.WindowType.Quest);
                if (window != null)
                {
                    var param = new object[]{
                    ScenePattern.TrainingCamp,
                    Define.CommonDefine.QuestType.Event
                };
                    window.onClose += OnCloseQuestWindow;
                    window.Open(param);
                }
            }
        }

        /// <summary>
        /// Expects the EventQuestWindow as sender and object[] args: index 0 an event type as int,
        /// index 1 a QuestLink as int. Any other sender or args is ignored after unsubscribing
        /// where possible.
        /// </summary>
        private void OnCloseQuestWindow(object sender, object args)
        {
            var sender_window = sender as EventQuestWindow;
            if (sender_window == null)
                return;

            sender_window.onClose -= OnCloseQuestWindow;

            var result_args = args as object[];
            if (result_args == null)
                return;

            var eventType = (EventQuestWindow.EventType)(int)result_args[0];
            switch (eventType)
            {
                case EventQuestWindow.EventType.GotoAnotherScene:
                    {
                        var linkType = (Define.CommonDefine.QuestLink)(int)result_args[1];
                        switch (linkType)
                        {
                            case Define.CommonDefine.QuestLink.HomeTown: // イベントクエストからホームタウンに来る場合それが「遠征」でばなくなるので遷移を無視する
                                break;
                            // Every link other than HomeTown is forwarded to listeners of
                            // onGotoAnotherScene.
                            default:
                                if (onGotoAnotherScene != null)
                                    onGotoAnotherScene(this, linkType);
                                break;
                        }
                        break;
                    }
            }
        }

        /// <summary>
        /// Without an appearance timer nothing happens. At zero the invitation is free and
        /// Selectable; otherwise the Tsukutama confirmation opens with the current cost.
        /// </summary>
        private void OnClickInvitationButton(object sender, object args)
        {

            if (CoachAppearanceTimer == null)
            {
                return;
            }

            // タイマーが // ボタン押したはずなのにタイマー0
            if (CoachAppearanceTimer.span == System.TimeSpan.Zero)
            {
                InvitationTrainingCampTrainer(RequestPayType.Free, TrainingCampSceneManager.TrainingType.Selectable);
                return;
            }

            // Snapshot of pointInfo.vm at the moment of the click, used for the dialog text.
            m_tsukutamaNum = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm;

            // ついに来た「つくたま」。

            OpenUseTsukutamaDialogWithTime(m_needTsukutama, m_tsukutamaNum);

        }


        // つくたま使ってコーチを召喚できるかの確認
        private void OpenUseTsukutamaDialogWithTime(int useballNum, int ballNum, TrainingCampSceneManager.TrainingType trainingType = TrainingCampSceneManager.TrainingType.Selectable)
        {
            string title = GetText(TextId.EVENT_TRAINING_IMMEDEIATELY_INVITE_HEAD);
            string message;

            if (useAllTrainer == 1)
            {
                if (ballNum == 0) //持ってるつくたまが0の場合は一緒に召喚するを使わず通常文字致
                {
                    Dictionary<TextWildCard, string> toTextParams = new Dictionary<TextWildCard, string>()
                {
                    {TextWildCard.HomeTownInfoInvitationCard, ballNum.ToString()}
                };
                    message = GetText(TextId.EVENT_TRAINING_INSTANTLY_INVITE_TEXT, toTextParams);
                }
                else
                {
                    Dictionary<TextWildCard, string> toTextParams = new Dictionary<TextWildCard, string>()
                {
                    { TextWildCard.EventTrainingNeedSC, useballNum.ToString() },
                    { TextWildCard.HomeTownInfoInvitationCard, ballNum.ToString() }
                };
                    message = GetText(TextId.EVENT_TRAINING_IMMEDEIATELY_INVITE_TOGETHER_TEXT, toTextParams);
                }
            }
            else
            {
                Dictionary<TextWildCard, string> toTextParams = new Dictionary<TextWildCard, string>()
            {
                { TextWildCard.EventTrainingNeedSC, useballNum.ToString() },
                { TextWildCard.HomeTownInfoInvitationCard, ballNum.ToString() }
            };
                message = GetText(TextId.EVENT_TRAINING_IMMEDEIATELY_INVITE_TEXT, toTextParams);
            }

            // A shortage turns the left button into a buy button: cost 300 with 250 held means
            // shortage, so the left button opens the shop instead of inviting.
            bool shortageTsukutama = useballNum > ballNum;
            string yes = shortageTsukutama ?
                GetText(TextId.EVENT_TRAINING_IMMEDEIATELY_INVITE_BUY_TSUKUBALL) :
                    GetText(TextId.COMM_OK);
            string no = GetText(TextId.COMM_CANCEL);

            MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_TwoButton(title, message, yes, no, (btn) =>
            {
                // Only the left button acts; the right button or any other result closes the
                // dialog without effect.
                if (btn == SystemDialogManager.Button.Left)
                {
                    if (shortageTsukutama)
                    {
                        BuyTsukutamaSequence(trainingType);
                    }
                    else
                    {
                        InvitationTrainingCampTrainer(RequestPayType.Tsukutama, trainingType);
                    }
                }
            });

        }

        /// <summary>
        /// Warns first if fielder exp is at its maximum, then invites a fielder trainer only when
        /// the player goes ahead.
        /// </summary>
        private void OnClickInviteFielerTrainer(object sender, object args)
        {
            ExecuteActionWithConfirmDialog(expReach, TrainingCampSceneManager.TrainingType.Fielder, (execute) =>
            {
                if (execute)
                    InviteTrainer(TrainingCampSceneManager.TrainingType.Fielder);
            });


        }

        /// <summary>
        /// Same flow as the fielder invite, for the pitcher side.
        /// </summary>
        private void OnClickInvitePitcherTrainer(object sender, object args)
        {
            ExecuteActionWithConfirmDialog(expReach, TrainingCampSceneManager.TrainingType.Pitcher, (execute) =>
            {
                if (execute)
                    InviteTrainer(TrainingCampSceneManager.TrainingType.Pitcher);
            });
        }

        //全員呼ぶか呼ばないかチェック状態
        private void OnClickUseAllTrainer(object sender, object args)
        {

            if (useAllTrainer == 0)
            {
                useAllTrainer = 1;
                useTrainerType = TrainingCampSceneManager.UseTrainerType.UseAll;
            }
            else
            {
                useAllTrainer = 0;
                useTrainerType = TrainingCampSceneManager.UseTrainerType.UseNormal;
            }

            var usebuttonparent1 = Buttons[ButtonType.UseAllTrainerOn].gameObject;
            var usebuttonparent2 = Buttons[ButtonType.UseAllTrainerOff].gameObject;

            if (usebuttonparent1 != null && usebuttonparent2 != null)
            {
                // Both toggles are set to the same state, so the coach-on and coach-off checkboxes
                // stay in step.
                usebuttonparent1.GetComponent<UIToggle>().value = (useAllTrainer == 0) ? false : true;
                usebuttonparent2.GetComponent<UIToggle>().value = (useAllTrainer == 0) ? false : true;
            }

            int needTicket, needSc;

            //全員呼び出しのチェック明けた場合はオームが必要に
            if (useAllTrainer == 1)
            {
                // Same floor-and-cap rule as in Setup; for example 9 tickets owned, 3 each, max 2
                // gives 9, capped to 6.
                needTicket = ((m_getTrainingCampInfo.invitationTicketNum / m_getTrainingCampInfo.needInvitationTicketNum) * m_getTrainingCampInfo.needInvitationTicketNum);
                if (needTicket > m_getTrainingCampInfo.needInvitationTicketNum * m_getTrainingCampInfo.campEventInfo.maxTrainerNum)
                {
                    needTicket = m_getTrainingCampInfo.needInvitationTicketNum * m_getTrainingCampInfo.campEventInfo.maxTrainerNum;
                }
                int tsukutama = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm;
                needSc = ((tsukutama / m_getTrainingCampInfo.needInvitationTsukutama) * m_getTrainingCampInfo.needInvitationTsukutama);
                if (needSc > m_getTrainingCampInfo.needInvitationTsukutama * m_getTrainingCampInfo.campEventInfo.maxTrainerNum)
                {
                    needSc = m_getTrainingCampInfo.needInvitationTsukutama * m_getTrainingCampInfo.campEventInfo.maxTrainerNum;
                }
                if (needSc <= 0)
                {
                    needSc = m_getTrainingCampInfo.needInvitationTsukutama;
                }
            }
            else
            {
                needTicket = m_getTrainingCampInfo.needInvitationTicketNum;
                needSc = m_getTrainingCampInfo.needInvitationTsukutama;
            }


            string required = GetText(TextId.EVENT_TRAINING_TOP_ITEM_COUNT, new Dictionary<TextWildCard, string>()
        {
            {TextWildCard.HomeTownInfoInvitationCard, needTicket.ToString() }
        });
            SetLabel(LabelType.NeedTicketFielder, required);
            SetLabel(LabelType.NeedTicketPitcher, required);

            required = GetText(TextId.EVENT_TRAINING_TOP_ITEM_COUNT, new Dictionary<TextWildCard, string>()
        {
            {TextWildCard.HomeTownInfoInvitationCard, needSc.ToString() }
        });
            SetLabel(LabelType.NeedSCFielder, required);
            SetLabel(LabelType.NeedSCPitcher, required);

            // The recomputed amount becomes the cost used by the confirmation dialog and
            // RequiredCurrency.
            m_needTsukutama = needSc;

            if (MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm == 0)
            {
                //ﾂｸﾀﾏ0のときは以下の文字列が表示されるので削除
                //必要なつくたま：99999

                var needf = GetObject(ObjectType.TsukutamaFielder).gameObject;
                var needp = GetObject(ObjectType.TsukutamaPitcher).gameObject;

                if (needf != null)
                {
                    GameObject deleteobject = needf.FindChild("Label_Num", true);
                    if (deleteobject != null)
                    {
                        deleteobject.SetActive(false);
                    }

                    deleteobject = needf.FindChild("Num_BG", true);
                    if (deleteobject != null)
                    {
                        deleteobject.SetActive(false);
                    }
                }
                if (needp != null)
                {
                    GameObject deleteobject = needp.FindChild("Label_Num", true);
                    if (deleteobject != null)
                    {
                        deleteobject.SetActive(false);
                    }

                    deleteobject = needp.FindChild("Num_BG", true);
                    if (deleteobject != null)
                    {
                        deleteobject.SetActive(false);
                    }
                }
            }

            MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowDialog_OneButton(GetText(TextId.COMM_CONFIRM), GetText(TextId.EVENT_TRAINING_TOGETHER_TEXT), GetText(TextId.COMM_OK));
        }

        /// <summary>
        /// Chooses the payment in order: free when the appearance countdown is at zero, tickets
        /// when enough are owned, otherwise Tsukutama through a confirmation dialog.
        /// </summary>
        private void InviteTrainer(TrainingCampSceneManager.TrainingType trainingType)
        {
            if (CoachAppearanceTimer == null)
            {
                return;
            }

            // タイマーが //0:00であるので無料でコーチ召喚。
            if (CoachAppearanceTimer.span == System.TimeSpan.Zero)
            {
                InvitationTrainingCampTrainer(RequestPayType.Free, trainingType);
                return;
            }

            // チケットを使う分岐。
            if (m_getTrainingCampInfo.invitationTicketNum >= m_getTrainingCampInfo.needInvitationTicketNum)
            {
                InvitationTrainingCampTrainer(RequestPayType.Ticket, trainingType);
                return;
            }

            // ついに来た「つくたま」。

            m_tsukutamaNum = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm;

            // The trainingType is passed on so that a Tsukutama invite leads straight to that
            // training.
            OpenUseTsukutamaDialogWithTime(m_needTsukutama, m_tsukutamaNum, trainingType);

        }


        /// <summary>
        /// The request runs as a coroutine on the ApplicationCore singleton.
        /// </summary>
        private void OnClickSearchTicketButton(object sender, object args)
        {
            MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(CoOnClickSearchTicketButton());
        }
        private IEnumerator CoOnClickSearchTicketButton()
        {
            // Posts the follow-town list request only while an EventTrainingCampSceneWorker
            // exists.
            var worker = SceneManager.FindWorker<EventTrainingCampSceneWorker>();

            if (worker == null)
                yield break;

            MonoBehaviourSingleton<CueManager>.Instance.Post(new HomeTownCue(Cue.Category.UI, HomeTownCue.Id.RequestGetFollowTownList)
           .With(true));
        }

        /// <summary>
        /// A null or empty list is ignored and the previous copy is kept. The list is copied, and
        /// the ticket icon changes only on the next Setup.
        /// </summary>
        public void SetFollowTownTicketIcon(List<Zentenix.ProtocolService.Param.FollowInfo> infoList)
        {
            if (infoList.IsNullOrEmpty())
            {
                return;
            }
            currentfollowInfo = new List<Zentenix.ProtocolService.Param.FollowInfo>(infoList);
        }

        /// <summary>
        /// Finds the Top window through the scene manager and invites with tickets, using the
        /// default Selectable training type.
        /// </summary>
        private void OnClickUseTicketButton(object sender, object args)
        {
            var runner = (ParentScene as TrainingCampSceneManager);
            if (runner != null)
            {
                var window = (runner.GetWindow(TrainingCampSceneManager.WindowType.Top) as TrainingCampTopWindow);
                if (window != null)
                {
                    window.InvitationTrainingCampTrainer(RequestPayType.Ticket);
                }
            }
        }

        /// <summary>
        /// Opens the coach-appear window with the current expReach; its close result leads to
        /// training through OnCloseCoachAppear.
        /// </summary>
        private void OnClickStartTrainingtButton(object sender, object args)
        {
            var runner = (ParentScene as TrainingCampSceneManager);
            if (runner != null)
            {
                var window = runner.GetWindow(TrainingCampSceneManager.WindowType.CoachAppear);
                if (window != null)
                {
                    window.onClose -= OnCloseCoachAppear;
                    window.onClose += OnCloseCoachAppear;
                    window.Open(expReach);
                }
            }
        }

        /// <summary>
        /// args is the expReach supplied by the wiring lambda; when it is null, nothing happens.
        /// </summary>
        private void OnClickStartFielderTraining(object sender, object args)
        {
            var exp = args as TrainingCampCoachAppearWindow.ExpReach;
            if (exp != null)
                ExecuteActionWithConfirmDialog(exp, TrainingCampSceneManager.TrainingType.Fielder, _ =>
                {
                    if (_)
                        GotoTraining(TrainingCampSceneManager.TrainingType.Fielder);
                });
        }

        private void OnClickStartPitcherTraining(object sender, object args)
        {
            var exp = args as TrainingCampCoachAppearWindow.ExpReach;
            if (exp != null)
                ExecuteActionWithConfirmDialog(exp, TrainingCampSceneManager.TrainingType.Pitcher, _ =>
                {
                    if (_)
                        GotoTraining(TrainingCampSceneManager.TrainingType.Pitcher);
                });
        }

        /// <summary>
        /// Opens the Training window with a nine-entry array: type, bonusRate, m_needTsukutama,
        /// owned tickets, ticket cost, trainerNum, useAllTrainer, useTrainerType and Tsukutama
        /// cost.
        /// </summary>
        private void GotoTraining(TrainingCampSceneManager.TrainingType trainingType)
        {
            var runner = (ParentScene as TrainingCampSceneManager);
            if (runner != null)
            {
                var window = runner.GetWindow(TrainingCampSceneManager.WindowType.Training);
                if (window != null)
                {
                    if (useAllTrainer == 1)
                    {
                        // In all-trainer mode both costs are per-invite cost times maxTrainerNum:
                        // 2 tickets with max 5 passes 10. needSc2 holds the ticket amount.
                        int needSc2 = m_getTrainingCampInfo.needInvitationTicketNum * m_getTrainingCampInfo.campEventInfo.maxTrainerNum;
                        int needSc3 = m_getTrainingCampInfo.needInvitationTsukutama * m_getTrainingCampInfo.campEventInfo.maxTrainerNum;
                        var args = new object[] { trainingType, bonusRate, m_needTsukutama, ticket.haveTicketNum, needSc2, trainerNum, useAllTrainer, useTrainerType, needSc3 };
                        window.onClose -= OnCloseTraining;
                        window.onClose += OnCloseTraining;
                        window.Open(args);
                    }
                    else
                    {
                        int needSc3 = m_getTrainingCampInfo.needInvitationTsukutama;
                        var args = new object[] { trainingType, bonusRate, m_needTsukutama, ticket.haveTicketNum, ticket.needTicketNum, trainerNum, useAllTrainer, useTrainerType, needSc3 };
                        window.onClose -= OnCloseTraining;
                        window.onClose += OnCloseTraining;
                        window.Open(args);
                    }
                }
            }

            //念のためトレーニングに行く際にボタンの状態でuseTrainerTypeを調整しとく
            if (useAllTrainer == 1)
            {
                useTrainerType = TrainingCampSceneManager.UseTrainerType.UseAll;
            }
            else
            {
                useTrainerType = TrainingCampSceneManager.UseTrainerType.UseNormal;
            }

        }

        /// <summary>
        /// Calls action(true) at once when the chosen side's exp is not at its maximum. At the
        /// maximum it shows a warning dialog that gives true only for the left button and false
        /// otherwise. Training types other than Fielder and Pitcher give false; a null action is
        /// ignored.
        /// </summary>
        public void ExecuteActionWithConfirmDialog(TrainingCampCoachAppearWindow.ExpReach exp, TrainingCampSceneManager.TrainingType trainingType, Action<bool> action)
        {
            switch (trainingType)
            {
                case TrainingCampSceneManager.TrainingType.Fielder:
                    if (exp.isFielderMax)
                    {
                        string title = GetText(TextId.EVENT_TRAINING_CAUTION_EXP_HEAD);
                        string message = GetText(TextId.EVENT_TRAINING_CAUTION_EXP_TEXT);
                        string yes = GetText(TextId.EVENT_TRAINING_CAUTION_EXP_START_TRAINING);
                        string no = GetText(TextId.EVENT_TRAINING_CAUTION_EXP_START_BACK);
                        MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowErrorDialog_TwoButton(title, message, yes, no, (btn) =>
                        {
                            if (btn == SystemDialogManager.Button.Left)
                            {
                                if (action != null)
                                {
                                    action(true);
                                }
                            }
                            else if (btn == SystemDialogManager.Button.Right)
                            {
                                if (action != null)
                                {
                                    action(false);
                                }
                            }
                            else
                            {
                                if (action != null)
                                {
                                    action(false);
                                }
                            }

                        });
                    }
                    else
                    {
                        if (action != null)
                        {
                            action(true);
                        }
                    }
                    break;
                case TrainingCampSceneManager.TrainingType.Pitcher:
                    if (exp.isPitcherMax)
                    {
                        string title = GetText(TextId.EVENT_TRAINING_CAUTION_EXP_HEAD);
                        string message = GetText(TextId.EVENT_TRAINING_CAUTION_EXP_TEXT);
                        string yes = GetText(TextId.EVENT_TRAINING_CAUTION_EXP_START_TRAINING);
                        string no = GetText(TextId.EVENT_TRAINING_CAUTION_EXP_START_BACK);
                        MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowErrorDialog_TwoButton(title, message, yes, no, (btn) =>
                        {
                            if (btn == SystemDialogManager.Button.Left)
                            {
                                if (action != null)
                                {
                                    action(true);
                                }
                            }
                            else if (btn == SystemDialogManager.Button.Right)
                            {
                                if (action != null)
                                {
                                    action(false);
                                }
                            }
                            else
                            {
                                if (action != null)
                                {
                                    action(false);
                                }
                            }


                        });
                    }
                    else
                    {
                        if (action != null)
                        {
                            action(true);
                        }
                    }
                    break;
                default:
                    if (action != null)
                    {
                        action(false);
                    }
                    break;
            }
        }

        /// <summary>
        /// A non-null result from the coach-appear window opens the Training window. The result
        /// becomes the first entry of an eight-entry array that carries the server's trainerNum and
        /// a Tsukutama cost multiplied by maxTrainerNum in all-trainer mode.
        /// </summary>
        private void OnCloseCoachAppear(object sender, object args)
        {
            if (args != null)
            {
                var runner = (ParentScene as TrainingCampSceneManager);
                if (runner != null)
                {
                    var window = runner.GetWindow(TrainingCampSceneManager.WindowType.Training);
                    if (window != null)
                    {
                        var arg = new object[] { args, bonusRate, m_needTsukutama, ticket.haveTicketNum, ticket.needTicketNum, m_getTrainingCampInfo.campEventInfo.trainerNum, useAllTrainingType, useAllTrainer == 1 ? m_needTsukutama * m_getTrainingCampInfo.campEventInfo.maxTrainerNum : m_needTsukutama };
                        window.onClose -= OnCloseTraining;
                        window.onClose += OnCloseTraining;
                        window.Open(arg);
                    }
                }
            }
        }

        /// <summary>
        /// A non-null args must be a bool; true triggers a refresh, while false or null leave the
        /// screen as it is.
        /// </summary>
        private void OnCloseTraining(object sender, object args)
        {
            if (args != null)
            {
                bool isUpdateTopWindow = (bool)args;
                if (isUpdateTopWindow)
                {
                    SetupSequence(() => { });
                }
            }
        }

        /// <summary>
        /// args is the current expList from the wiring lambda, and it carries topAct for refreshing
        /// this window.
        /// </summary>
        private void OnClickPowerUpButton(object sender, object args)
        {
            var runner = (ParentScene as TrainingCampSceneManager);
            if (runner != null)
            {
                var window = runner.GetWindow(TrainingCampSceneManager.WindowType.PlayerSelect);
                if (window != null)
                {
                    window.Open(args);
                }
            }
        }

        /// <summary>
        /// Undoes the bar depth and changes to the shop scene on its gacha transition; the value
        /// returned by ChangeScene is not used.
        /// </summary>
        private void OnClickGachaBannerButton(object sender, object args)
        {
            //ガシャ画面へ
            WindowManager.UndoTopBarDepth();
            SceneManager.ChangeScene(ScenePattern.Shop,
                new object[] { Define.CommonDefine.Transition.Gacha });
        }

        /// <summary>
        /// Opens the Tsukutama shop. After a successful purchase that changed the balance,
        /// recomputes the cost and tries InviteTrainer again, which may open the confirmation
        /// dialog once more.
        /// </summary>
        private void BuyTsukutamaSequence(TrainingCampSceneManager.TrainingType trainingType)
        {
            int current = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm;
            MonoBehaviourSingleton<ShopTsukutamaHelper>.Instance.Open(resultOk =>
            {
                if (resultOk && current != MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm)
                {
                    // The floor-and-cap rule from all-trainer mode is applied whatever
                    // useAllTrainer holds: 350 held, 100 each, max 5 gives 300; under 100 held
                    // falls back to 100.
                    m_needTsukutama = (MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm / m_getTrainingCampInfo.needInvitationTsukutama) * m_getTrainingCampInfo.needInvitationTsukutama;
                    if (m_needTsukutama > m_getTrainingCampInfo.needInvitationTsukutama * m_getTrainingCampInfo.campEventInfo.maxTrainerNum)
                    {
                        m_needTsukutama = m_getTrainingCampInfo.needInvitationTsukutama * m_getTrainingCampInfo.campEventInfo.maxTrainerNum;
                    }
                    if (m_needTsukutama <= 0)
                    {
                        m_needTsukutama = m_getTrainingCampInfo.needInvitationTsukutama;
                    }

                    InviteTrainer(trainingType);
                }
            });
        }

        /// <summary>
        /// Records useTrainerType from the pay type and mode, sends the invitation, and after the
        /// reply refreshes and continues to the coach-appear window (Selectable) or straight into
        /// training.
        /// </summary>
        public void InvitationTrainingCampTrainer(RequestPayType type, TrainingCampSceneManager.TrainingType trainingType = TrainingCampSceneManager.TrainingType.Selectable)
        {
            switch (type)
            {
                case RequestPayType.Free:
                    if (useAllTrainer == 1)
                    {
                        useTrainerType = TrainingCampSceneManager.UseTrainerType.UseAll;
                    }
                    else
                    {
                        useTrainerType = TrainingCampSceneManager.UseTrainerType.UseNormal;
                    }
                    break;
                case RequestPayType.Ticket:
                    if (useAllTrainer == 1)
                    {
                        useTrainerType = TrainingCampSceneManager.UseTrainerType.UseAllTicket;
                    }
                    else
                    {
                        useTrainerType = TrainingCampSceneManager.UseTrainerType.UseTicket;
                    }
                    break;
                case RequestPayType.Tsukutama:
                    if (useAllTrainer == 1)
                    {
                        useTrainerType = TrainingCampSceneManager.UseTrainerType.UseAllSC;
                    }
                    else
                    {
                        useTrainerType = TrainingCampSceneManager.UseTrainerType.UseSC;
                    }
                    break;

                default:
                    break;
            }

            RequestInvitationTrainingCampTrainer(type, (responseStatus) =>
            {
                // The appearance timer component is destroyed so the next
                // SetupTrainerAppearanceTime creates a fresh one instead of keeping the old
                // countdown.
                if (CoachAppearanceTimer != null)
                {
                    UnityEngine.Object.Destroy(CoachAppearanceTimer);
                }
                bool isOpenCoachAppear = (responseStatus == 0);


                // Status 3302 stops here; the request handler has already opened the
                // event-finished dialog, so no refresh follows.
                if (responseStatus == 3302)
                {
                    return;
                }

                // Every other status refreshes with banners. Only status 0 continues past the
                // refresh, so a failed invite just redraws the screen.
                SetupSequence(() =>
                {
                    if (!isOpenCoachAppear)
                    {
                        return;
                    }

                    if (trainingType == TrainingCampSceneManager.TrainingType.Selectable)
                    {
                        var runner = (ParentScene as TrainingCampSceneManager);
                        if (runner != null)
                        {
                            var window = runner.GetWindow(TrainingCampSceneManager.WindowType.CoachAppear);
                            if (window != null)
                            {
                                window.onClose -= OnCloseCoachAppear;
                                window.onClose += OnCloseCoachAppear;
                                window.Open(expReach);
                            }
                        }
                    }
                    else
                    {
                        GotoTraining(trainingType);
                    }

                }, true);
            });

        }



        private void OnClickEventDetail(object sender, object args)
        {
            OpenInfoDialog(InfoEventTrainingCampTopWindow.ActiveInfoTab.Overview);
        }

        /// <summary>
        /// Releases the input guard set in OpenInfoDialog and starts the info scene with the
        /// current camp info.
        /// </summary>
        private void OnInitializedInfoEventTrainingCamp(object sender, object args)
        {
            WindowManager.InputGuard(false);
            var runner = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem().GetUIScene<InfoEventTrainingCampSceneManager>();
            runner.Start(m_getTrainingCampInfo);
        }

        /// <summary>
        /// detailOpenStatus 0 opens the in-client info scene on the given tab; 1 opens detailURL in
        /// the web view; any other value does nothing.
        /// </summary>
        public void OpenInfoDialog(InfoEventTrainingCampTopWindow.ActiveInfoTab activeTab)
        {
            // 0：クライアント内リンクする。1：外部リンク。
            if (m_getTrainingCampInfo.detailOpenStatus == 0)
            {
                var appUISystem = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
                if (appUISystem != null)
                {
                    // Input stays blocked until the info scene reports that it is initialized.
                    WindowManager.InputGuard(true);
                    var runner = InfoEventTrainingCampSceneManager.CreateSceneManager(null, activeTab);
                    appUISystem.AddUIScene(runner);
                    runner.onInitialized += OnInitializedInfoEventTrainingCamp;
                }
            }
            else if (m_getTrainingCampInfo.detailOpenStatus == 1)
            {
                WebViewHelper.Open(m_getTrainingCampInfo.detailURL);
            }

        }

        /// <summary>
        /// Sends the info request. The action runs only on status 0; 3301 is dropped with no dialog
        /// and no callback; 3302 opens the event-finished dialog; any other status shows the status
        /// error dialog.
        /// </summary>
        private void RequestGetTrainingCampInfo(Action<Zentenix.ProtocolService.GetTrainingCampInfo.Response> action)
        {
            var protocol = new Zentenix.ProtocolService.GetTrainingCampInfo();
            ProtocolManager.Request(protocol, -1f);
            protocol.onReceiveResponse += _ =>
            {
                var response = _.responseObject as Zentenix.ProtocolService.GetTrainingCampInfo.Response;

                if (response.status == 0)
                {
                    action(response);
                }
                else if (response.status == 3301)
                {

                }
                else if (response.status == 3302)
                {
                    FinishedEventWindow();
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)response.status, (button) => { });
                }
            };
        }

        /// <summary>
        /// Free is answered synchronously with status 0 and no request. For paid types it sends the
        /// pay type and the all-trainer flag; status 0 pushes the returned pointInfo to the top
        /// bar, other statuses show dialogs, and action receives the status in every case.
        /// </summary>
        private void RequestInvitationTrainingCampTrainer(RequestPayType payType, Action<int> action)
        {

            switch (payType)
            {
                case RequestPayType.Free:
                    action(0);
                    return;
                default:
                    break;
            }

            var protocol = new Zentenix.ProtocolService.InvitationTrainingCampTrainer();
            protocol.request.payType = (int)payType;
            protocol.request.inviteAllTrainer = useAllTrainer;
            ProtocolManager.Request(protocol, -1f);
            protocol.onReceiveResponse += _ =>
            {
                var response = _.responseObject as Zentenix.ProtocolService.InvitationTrainingCampTrainer.Response;

                if (response.status == 0)
                {
                    MonoBehaviourSingleton<CueManager>.Instance.Post(new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdatePoint)
                    .With(response.pointInfo));
                }
                else if (response.status == 3301)
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)response.status, (button) => { });
                }
                else if (response.status == 3302)
                {
                    FinishedEventWindow();
                }
                else
                {
                    MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)response.status, (button) => { });
                }

                action(response.status);
            };
        }
    }
}
