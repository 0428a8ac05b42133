/*
 * Shows a panel where the player picks how much BP to spend on a match, fed by an
 * ExciteTopReceiver passed to Open. Open checks the argument, fills the labels, banner and timers
 * through SettingUI, and then plays the open tween. Every button goes through Close, which plays
 * the close tween and posts a cancel cue. The handlers then post their own cue through CueManager
 * rather than acting directly. Two CountDownTimer components run side by side: one on the
 * recovery-time label, and one on the BP header object whose finish callback,
 * UpdateOrderMatchInfo, raises the shown BP locally and rearms itself until the maximum is
 * reached.
 */
namespace Zentenix
{
    using ProtocolService.Param;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using UnityEngine;

    public class OrderMatchNormalBpSelectPanel : AppUIWindow
    {
        /// <summary>
        /// BP amounts sent as the argument of the SelectUseBp cue: the first select button posts 1
        /// and the second posts 3.
        /// </summary>
        private const int useBp1 = 1;
        private const int useBp2 = 3;
        private AppUIButton m_cancelButton;

        private AppUIButton m_selectWindowOpenTweenController;

        private AppUIButton m_selectWindowCloseTweenController;
        private AppUIButton m_bp1Button;
        private AppUIButton m_bp2Button;
        private AppUILabel m_orderLabel;
        /// <summary>
        /// The maximum-BP label uses PlatinumColor when the receiver's Platinum flag is set and
        /// NormalColor otherwise.
        /// </summary>
        private Color32 NormalColor = new Color32(255, 255, 255, 255);
        private Color32 PlatinumColor = new Color32(245, 133, 0, 255);
        private GameObject m_bannerObject;
        private AppUILabel m_currentBpLabel;
        private AppUILabel m_maxBpLabel;
        private AppUILabel m_recoverTimeLabel;
        private AppUIButton m_plusButton;

        /// <summary>
        /// Local copies of the receiver's ticket counts, so that UpdateOrderMatchInfo can count BP
        /// up while the panel stays open without new receiver data.
        /// </summary>
        private int userBp;
        private int maxBp;

        public OrderMatchNormalBpSelectPanel(AppUIControl parant, GameObject go) : base(parant, go, AppUIWindow.Type.None, true, true)
        {
            InitializeUI();
        }

        public void InitializeUI()
        {
            // GetButton may return null; each click handler is attached only when its button is
            // found, so a missing button simply has no action.
            m_cancelButton = GetButton("Panel_Event_Exite_Match_BP_Use/Button_Cancel");
            if (m_cancelButton != null)
            {
                m_cancelButton.onClick += this.OnClickCancel;
            }

            m_bp1Button = GetButton("Panel_Event_Exite_Match_BP_Use/Button_Select_1");
            if (m_bp1Button != null)
            {
                m_bp1Button.onClick += this.OnClickBP1;
            }

            m_bp2Button = GetButton("Panel_Event_Exite_Match_BP_Use/Button_Select_2");
            if (m_bp2Button != null)
            {
                m_bp2Button.onClick += this.OnClickBP2;
            }

            m_plusButton = GetButton("Panel_Event_Exite_Match_BP_Use/Header/BP/Button_Plus");
            if (m_plusButton != null)
            {
                m_plusButton.onClick += this.OnClickPlus;
            }

            m_orderLabel = GetLabel("Panel_Event_Exite_Match_BP_Use/Header/Label_Qualification");

            m_bannerObject = GetGameObjectFromPath("Panel_Event_Exite_Match_BP_Use/Header/Banner_Campaign");
            m_currentBpLabel = GetLabel("Panel_Event_Exite_Match_BP_Use/Header/BP/Label_BP_Numerator");
            m_maxBpLabel = GetLabel("Panel_Event_Exite_Match_BP_Use/Header/BP/Label_BP_Denominator");
            m_recoverTimeLabel = GetLabel("Panel_Event_Exite_Match_BP_Use/Header/BP/Label_Time");
            //アニメーション再生用ボタン
            m_selectWindowOpenTweenController = GetAnimationControlButton("Button_Open");
            m_selectWindowCloseTweenController = GetAnimationControlButton("Button_Close");

        }

        // Use this for initialization
        private void Start()
        {
            
        }

        // Update is called once per frame
        private void Update()
        {
            
        }

        public override void Open(object args)
        {
            // Any argument that is not an ExciteTopReceiver, including null, returns at once:
            // base.Open, SettingUI, the tween and Enabled are all skipped.
            if(args is ExciteMatchScenePanel.ExciteTopReceiver == false)
            {
                return;
            }

            base.Open(args);

            var param = (ExciteMatchScenePanel.ExciteTopReceiver)args;

            SettingUI(param);

            //表示アニメーション
            m_selectWindowOpenTweenController.PlayAnimation(AnimationOrTween.Trigger.OnClick);

            this.Enabled = true;
        }

        public override void Close(object args)
        {
            base.Close(args);

            //閉じるアニメーション
            m_selectWindowCloseTweenController.PlayAnimation(AnimationOrTween.Trigger.OnClick);

            // Every button handler calls Close first, so CancelBpSelect is posted before their own
            // cue.
            CueManager.Instance.Post(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.CancelBpSelect));
            this.Enabled = false;
        }

        private void OnClickCancel(System.Object sender, System.Object args)
        {
            Close(null);
        }
        
        private void OnClickBP1(System.Object sender, System.Object args)
        {
            Close(null);
            CueManager.Instance.Post(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.SelectUseBp).With(useBp1));
        }

        private void OnClickBP2(System.Object sender, System.Object args)
        {
            Close(null);
            CueManager.Instance.Post(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.SelectUseBp).With(useBp2));
        }

        /// <summary>
        /// The plus button is enabled only while BP is below the maximum; it closes the panel and
        /// posts OpenTicketFreeCaption.
        /// </summary>
        private void OnClickPlus(System.Object sender, System.Object args)
        {
            Close(null);
            CueManager.Instance.Post(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.OpenTicketFreeCaption));
        }

        private void SettingUI(ExciteMatchScenePanel.ExciteTopReceiver receiver)
        {
            m_currentBpLabel.Text = receiver.userTicket.ToString();
            m_maxBpLabel.Text = receiver.maxTicket.ToString();

            userBp = receiver.userTicket;
            maxBp = receiver.maxTicket;

            // With userTicket 5 and maxTicket 5 the plus button is disabled; with 4 of 5 it is
            // enabled.
            m_plusButton.Enabled = userBp < maxBp;

            m_maxBpLabel.SetColor(receiver.Platinum ? PlatinumColor : NormalColor);
            // The current BP turns yellow when it is above the maximum, e.g. 7 of 5, and stays
            // white at or below it.
            m_currentBpLabel.SetColor((receiver.userTicket <= receiver.maxTicket) ? new Color32(255, 255, 255, 255) : new Color32(254, 240, 84, 255));
            NGUITools.SetActive(m_bannerObject, receiver.Campaign);

            // The banner is set only when a campaign is running, CampaignInfo has entries and its
            // first entry's URL is non-empty.
            if (receiver.Campaign && !receiver.CampaignInfo.IsNullOrEmpty() && receiver.CampaignInfo[0].bannerUrl.Length > 0)
            {
                var bannerUrls = new List<string>(receiver.CampaignInfo.Select(x => x.bannerUrl).ToList());
                // Banners kept for the ExciteMatch scene whose URL is not in this list are deleted
                // before the first URL is applied to the banner texture.
                MonoBehaviourSingleton<BannerManager>.Instance.DeleteBannerNotInList(BannerManager.Scene.ExciteMatch, bannerUrls);
                var banner = m_bannerObject.GetComponent<UITexture>();
                if (banner != null && !bannerUrls.IsNullOrEmpty())
                {
                    MonoBehaviourSingleton<BannerManager>.Instance.SetBanner(banner, BannerManager.Scene.ExciteMatch
                        , bannerUrls[0]
                    );
                }
            }

            // Both timers are cleared on each open, so a timer from an earlier open cannot fire
            // its callback. The header timer component is added on first use.
            var ct = m_recoverTimeLabel.gameObject.GetComponent<CountDownTimer>();
            ct.Clear();
            var tktObject = GetGameObjectFromPath("Panel_Event_Exite_Match_BP_Use/Header/BP");
            var count = tktObject.GetComponent<CountDownTimer>();
            if (count == null)
            {
                count = tktObject.AddComponent<CountDownTimer>();
            }
            count.Clear();
            m_recoverTimeLabel.Text = string.Empty;
            NGUITools.SetActive(m_orderLabel.gameObject, true);
            // Qualification and time limit are joined into one string for the single wildcard.
            m_orderLabel.Text = GetText(TextId.EXCITE_TIME_LIMIT_WC, new Dictionary<TextWildCard, string>() { { TextWildCard.ExciteMatchScoreBox, receiver.qualification + receiver.timeLimit } });
            // With no bpTime, or a duration of zero or less, both timers stay cleared and the
            // recovery label stays empty.
            if (receiver.bpTime != null && receiver.bpTime.Length > 0)
            {
                // TimeSpan.Parse throws FormatException when bpTime is not in a TimeSpan format.
                var time = TimeSpan.Parse(receiver.bpTime);
                if (time.TotalSeconds > 0)
                {
                    // The label timer counts down the whole bpTime without seconds and empties the
                    // label when it ends.
                    ct.SetCountDownWildCard(TextId.EXCITE_BP_RECOVER_COUNT_TOP_WC, TextWildCard.ScoreVSNumber);
                    ct.noUseSeconds = true;
                    ct.SetEndTime(time.ToString());
                    ct.SetFinishCallback(() =>
                    {
                        ct.Clear();
                        m_recoverTimeLabel.Text = string.Empty;
                    });

                    // The header timer's first run drops the hours of bpTime and subtracts
                    // BpRecover's minutes once if they fit. For example, if BpRecover were 10
                    // minutes, 01:23:15 becomes 00:23:15 and then 00:13:15, while 00:04:20 stays
                    // 00:04:20.
                    var planTime = new TimeSpan(0, time.Minutes, time.Seconds);

                    if (planTime.Minutes >= ExciteMatchSceneWorker.BpRecover.Minutes)
                    {
                        planTime = new TimeSpan(0, time.Minutes - ExciteMatchSceneWorker.BpRecover.Minutes, time.Seconds);
                    }
                    // A zero result, such as bpTime 00:10:00 with a 10-minute BpRecover, runs a
                    // full BpRecover period instead.
                    if(planTime.TotalSeconds <= 0)
                    {
                        planTime = ExciteMatchSceneWorker.BpRecover;
                    }
                    count.SetEndTime(planTime.ToString());
                    count.SetFinishCallback(() =>
                    {
                        UpdateOrderMatchInfo();
                    });
                }
            }
        }

        /// <summary>
        /// Runs each time the header timer ends. It adds one BP to the local count and the label,
        /// then rearms the timer for a full BpRecover while the count is below the maximum. The
        /// chain therefore stops once userBp reaches maxBp.
        /// </summary>
        private void UpdateOrderMatchInfo()
        {
            userBp += 1;
            m_currentBpLabel.Text = userBp.ToString();
            // Same colour rule as SettingUI, applied to the locally counted value.
            m_currentBpLabel.SetColor((userBp <= maxBp) ? new Color32(255, 255, 255, 255) : new Color32(254, 240, 84, 255));

            var tktObject = GetGameObjectFromPath("Panel_Event_Exite_Match_BP_Use/Header/BP");
            var count = tktObject.GetComponent<CountDownTimer>();
            if (userBp < maxBp)
            {
                count.Clear();
                count.SetEndTime(ExciteMatchSceneWorker.BpRecover.ToString());
                count.SetFinishCallback(() =>
                {
                    UpdateOrderMatchInfo();
                });
            }
            else
            {
                count.Clear();
                m_recoverTimeLabel.Text = string.Empty;
            }
        }
    }
}
