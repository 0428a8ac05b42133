/*
 * Shows a confirmation panel for finishing a player's study abroad right away. SetCompletionData
 * takes a SendCompletionData and works out the ticket and ball costs. It then fills the labels,
 * gauges and mini card, shows either the decide or the buy button, and opens the panel. OnClick
 * handles all three buttons: the decide button posts one of two completion cues and the cancel
 * button closes the panel. The buy button opens the shop, and a successful purchase runs
 * SetCompletionData again on the same stored data with the new ball count. Start must run before
 * SetCompletionData, because it looks up every widget by child name and wires the buttons.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix {
    public class StudyAbroadImmediateCompletionPanel : UIElement {

        /// <summary>
        /// Start replaces any inspector values in these references with components found by child
        /// name.
        /// </summary>
        public UILabel TitleLabel;
        public UILabel CaptionLabel;
        public GameObject Bonus1Object;
        public UILabel Bonus1Label;
        public GameObject Bonus2Object;
        public UILabel Bonus2Label;
        public UILabel TicketCountLabel;
        public UILabel BallCountLabel;
        public GameObject MinicardParent;
        public UILabel LeagueNameLabel;
        public UILabel AbroadSpanLabel;
        public UISprite LeagueLogoSprite;

        public UISlider PotentialGaugeBar;
        public UISlider PotentialBonusGaugeBar;
        public UILabel PotentialPercentLabel;
        public UIButton DecideButton;
        public UIButton CancelButton;
        public UIButton BuyButton;

        /// <summary>
        /// Colour of the ball count label: the first when the owned balls cover the cost, the
        /// second (red) when they fall short.
        /// </summary>
        private UnityEngine.Color32 NormalColor = new UnityEngine.Color32(255, 255, 255, 255);
        private UnityEngine.Color32 LackColor = new UnityEngine.Color32(255, 0, 0, 255);

        /// <summary>
        /// The input to SetCompletionData. The panel keeps the object and changes NeedTicketCount,
        /// NeedBallCount and BallCount in place, so the caller's copy sees those changes.
        /// </summary>
        public class SendCompletionData
        {
            public int NeedTicketCount = 0;
            public int BallCount = 0;
            public int NeedBallCount = 0;
            public int NeedSecondAbroadBallCount = 0;
            public int FacilityLevel = 0;
            public float CurrentPercentage = 0f;

            public StudyAbroadPlayerInfo Info = null;
            public PlayerInfo playerInfo;
            public SimpleItemInfo TicketInfo = null;
            public UnityEngine.GameObject Minicard = null;
        }
       

        /// <summary>
        /// Set by SetCompletionData and read by OnClick and the purchase callback, so a button
        /// press only works after the panel has been filled once.
        /// </summary>
        private SendCompletionData currentData;

        // 先発扱い留学かどうか
        bool isStartingMemberAbroad = false;
        /// <summary>
        /// Recomputed on each SetCompletionData call. It is sent as isSecond in the starting-member
        /// cue and chooses the caption text.
        /// </summary>
        bool isSecondAbroad = false;

        /// <summary>
        /// Tweens in group 3 are collected as open tweens and tweens in group 4 as close tweens.
        /// Tweens in other groups are ignored.
        /// </summary>
        private readonly int appearTweenGroup = 3;
        private readonly int disappearTweenGroup = 4;
        public override void Awake()
        {
            // Basic is created here so that Start can fill its tween lists.
            Basic = new BasicField();
            base.Awake();
        }

        private void Start()
        {
            // Tweenの設定
            Basic.OpenTweens = new List<Tween>();
            Basic.CloseTweens = new List<Tween>();
            // Only the UITweener components on this panel's own GameObject are read, not those on
            // its children.
            UITweener[] tweens = GetComponents<UITweener>();
            foreach (UITweener tween in tweens)
            {
                Tween tweenData = new Tween();
                tweenData.Group = tween.tweenGroup;
                tweenData.TargetIfExternal = tween.gameObject;

                if (tween.tweenGroup == appearTweenGroup) Basic.OpenTweens.Add(tweenData);
                else if (tween.tweenGroup == disappearTweenGroup) Basic.CloseTweens.Add(tweenData);
            }
            // Each lookup searches the whole child tree by name, so renaming a child in the prefab
            // breaks the matching assignment.
            GameObject obj = null;
            obj = UnityExtention.FindChild(this.gameObject, "Label_Caption", true);
            this.TitleLabel = obj.GetComponent<UILabel>();
            obj = UnityExtention.FindChild(this.gameObject, "Label_Caption_1", true);
            this.CaptionLabel = obj.GetComponent<UILabel>();
            obj = UnityExtention.FindChild(this.gameObject, "Privilege_1", true);
            this.Bonus1Object = obj;
            this.Bonus1Label = obj.GetComponentInChildren<UILabel>();
            obj = UnityExtention.FindChild(this.gameObject, "Privilege_2", true);
            this.Bonus2Object = obj;
            this.Bonus2Label = obj.GetComponentInChildren<UILabel>();

            obj = UnityExtention.FindChild(this.gameObject, "Label_Count_Ticket", true);
            this.TicketCountLabel = obj.GetComponent<UILabel>();
            obj = UnityExtention.FindChild(this.gameObject, "Label_Count_Tsukutama", true);
            this.BallCountLabel = obj.GetComponent<UILabel>();
            obj = UnityExtention.FindChild(this.gameObject, "Mini_Card_Area", true);
            this.MinicardParent = obj;

            // Center_Root/Content/League_Data/Label_League_Name
            obj = UnityExtention.FindChild(this.gameObject, "Label_League_Name", true);
            this.LeagueNameLabel = obj.GetComponent<UILabel>();
            // Center_Root/Content/Abroad_Day/Label_Day
            obj = UnityExtention.FindChild(this.gameObject, "Label_Day", true);
            this.AbroadSpanLabel = obj.GetComponent<UILabel>();
            obj = UnityExtention.FindChild(this.gameObject, "League_Logo", true);
            this.LeagueLogoSprite = obj.GetComponent<UISprite>();

            obj = UnityExtention.FindChild(this.gameObject, "Progress Bar", true);
            this.PotentialGaugeBar = obj.GetComponent<UISlider>();
            obj = UnityExtention.FindChild(this.gameObject, "Ability_Explosion", true);
            this.PotentialBonusGaugeBar = obj.GetComponent<UISlider>();
            // When "Ability_Explosion" has no UISlider, one is added at run time. Its "Up" sprite
            // becomes the foreground, with the same size and local position as the main gauge's
            // foreground, and the new slider starts at 0.
            if (this.PotentialBonusGaugeBar == null)
            {
                this.PotentialBonusGaugeBar = obj.AddComponent<UISlider>();
                obj = UnityExtention.FindChild(obj, "Up", true);
                UISprite up = obj.GetComponent<UISprite>();
                // Uses PotentialGaugeBar, so the "Progress Bar" lookup above must run first.
                up.SetRect(up.transform.localPosition.x, up.transform.localPosition.y, this.PotentialGaugeBar.foregroundWidget.localSize.x, this.PotentialGaugeBar.foregroundWidget.localSize.y);
                up.transform.localPosition = new UnityEngine.Vector3 (this.PotentialGaugeBar.foregroundWidget.transform.localPosition.x,this.PotentialGaugeBar.foregroundWidget.transform.localPosition.y);
                this.PotentialBonusGaugeBar.foregroundWidget = up;
                this.PotentialBonusGaugeBar.alpha = 1.0f;
                this.PotentialBonusGaugeBar.value = 0.0f;
            }
            obj = UnityExtention.FindChild(this.gameObject, "Label_Percent", true);
            this.PotentialPercentLabel = obj.GetComponent<UILabel>();

            obj = UnityExtention.FindChild(this.gameObject, "Button_OK", true);
            this.DecideButton = obj.GetComponent<UIButton>();
            // All three buttons call the same OnClick, which tells them apart through
            // UIButton.current.
            EventDelegate.Add(this.DecideButton.onClick, OnClick);
            obj = UnityExtention.FindChild(this.gameObject, "Button_Cancel", true);
            this.CancelButton = obj.GetComponent<UIButton>();
            EventDelegate.Add(this.CancelButton.onClick, OnClick);
            obj = UnityExtention.FindChild(this.gameObject, "Button_Buy", true);
            this.BuyButton = obj.GetComponent<UIButton>();
            EventDelegate.Add(this.BuyButton.onClick, OnClick);
        }

        private void Update()
        {
        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            if (this.currentData != null)
            {
                // Clears the stored mini card reference on the kept data when the panel is
                // destroyed.
                this.currentData.Minicard = null;
            }
        }

        private void OnClick()
        {
            // Each branch plays a sound effect, posts its action and closes the panel.
            if (UIButton.current == this.DecideButton)
            {
                SeHandler.Play(0);
                // 先発扱い留学は別アクション
                if (isStartingMemberAbroad)
                {
                    // A starting-member completion sends the place, the player, the remaining days
                    // and the second-abroad flag. The normal completion below sends only the
                    // player id.
                    Zentenix.StudyAbroad.SendExecuteStartingMemberImmediateCompleteData cueData = new Zentenix.StudyAbroad.SendExecuteStartingMemberImmediateCompleteData();
                    cueData.placeId = currentData.Info.placeId;
                    cueData.playerId = currentData.Info.playerId;
                    cueData.days = currentData.Info.restDays;
                    cueData.isSecond = isSecondAbroad;
                    this.PostCueNR(new StudyAbroadCue(Cue.Category.Data, StudyAbroadCue.Id.ExecuteStartingMemberImmediateComplete).With(cueData));
                }
                else
                {
                    this.PostCueNR(new StudyAbroadCue(Cue.Category.Data, StudyAbroadCue.Id.ExecuteImmediateComplete).With(this.currentData.Info.playerId));
                }
                this.Close();
            } else if (UIButton.current == this.CancelButton)
            {
                SeHandler.Play(1);
                this.Close();
            } else if (UIButton.current == this.BuyButton)
            {
                SeHandler.Play(0);
                // On a successful purchase, the callback reads the new owned ball count and runs
                // SetCompletionData again, which opens the panel once more with a recomputed
                // button state.
                MonoBehaviourSingleton<ShopTsukutamaHelper>.Instance.Open((bool resultOk) =>
                {
                    if (resultOk)
                    {
                        // つくたま購入後に所持数表示を更新する
                        this.currentData.BallCount = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm;
                        this.SetCompletionData(this.currentData);
                    }
                });
                // The panel closes as soon as the shop is opened. The purchase callback reopens
                // it.
                Close();
            }
        }

        public void SetCompletionData(SendCompletionData data,bool isStaritngMember = false)
        {
            // Chooses the starting-member texts and, together with isSecondAbroad, the caption and
            // the cue sent on decide.
            this.isStartingMemberAbroad = isStaritngMember;

            // When there are not enough tickets, the shortfall is added to the ball cost and the
            // ticket count is capped at what is owned. Example: NeedBallCount 10, 3 tickets
            // needed and 1 ticket owned gives 10 + (3 - 1) = 12.
            if (data.NeedTicketCount > data.TicketInfo.itemNum)
            {
                data.NeedBallCount += data.NeedTicketCount - data.TicketInfo.itemNum;
                // The data is kept and changed in place. Calling again with the same object, as
                // the purchase callback does, therefore adds no second shortfall while the owned
                // ticket count stays the same.
                data.NeedTicketCount = data.TicketInfo.itemNum;
            }
            // The "StudyAbroadCondition" sprite is found again on every call, set to depth 1 and
            // made active.
            var outline = UnityExtention.FindChild(this.gameObject, "StudyAbroadCondition", true).GetComponent<UISprite>();
            outline.depth = 1;
            NGUITools.SetActive(outline.gameObject, true);
            this.currentData = data;

            // 再留学回数を超過しているか
            if (currentData.playerInfo.studyEnableCount == 1 && currentData.Info.times == 1)
            {
                // 再留学可能回数がもう1度ある＆留学時間が1回しかない
                isSecondAbroad = true;
            }
            else
            {
                isSecondAbroad = false;
            }

            AbroadPlaceSpec place = MonoBehaviourSingleton<ApplicationModel>.Instance.GetAbroadPlaceSpec(data.Info.placeId);

            PlayerSpec player = data.playerInfo.GetPlayerSpec();
            // The current potential and the bonus rate are treated as percentages. Example:
            // potential 40 plus rate 15 gives a maximum of 55.
            float currentPotencial = StudyAbroadSceneWorker.GetPotential(player, place, data.FacilityLevel);

            float Potential_max = currentPotencial + data.Info.uppingExplosionRate;

            // The gauges take 0 to 1. Example: 40 and 55 become 0.40 and 0.55. The bonus gauge
            // shows the part gained on top of the main gauge.
            PotentialGaugeBar.value = currentPotencial / 100;
            PotentialBonusGaugeBar.value = Potential_max / 100;

            LeagueNameLabel.text = place.LeagueName;
            LeagueLogoSprite.spriteName = "UIParts_league_" + place.Logo;

            // Bonus 1 is shown only when isHighestSuccess equals the On flag value. Its text
            // depends on whether this is a starting-member completion.
            NGUITools.SetActive(Bonus1Object, data.Info.isHighestSuccess == (int)Zentenix.Define.CommonDefine.FlagType.On);
            if (isStartingMemberAbroad)
            {
                Bonus1Label.text = GetText(TextId.ABROAD_STARTER_DEPARTURE_POP);
            }
            else
            {
                Bonus1Label.text = GetText(TextId.ABROAD_FINISH_CONFIRM_DIALOG_GREAT_SUCCESS);
            }            
            // Bonus 2 is shown only for a positive bonus rate, and its text carries that rate.
            NGUITools.SetActive(Bonus2Object, data.Info.uppingExplosionRate > 0);
            Bonus2Label.text = GetText(TextId.ABROAD_FINISH_BONUS_SUCCESS_EXP, new Dictionary<TextWildCard, string> 
            { { TextWildCard.UppingExplosionRate, data.Info.uppingExplosionRate.ToString() } });

            BallCountLabel.text = GetText(TextId.ABROAD_FINISH_CONFIRM_DIALOG_YC_NUM, new Dictionary<TextWildCard, string> 
            { { TextWildCard.TUKUBALL_NUM, data.BallCount.ToString() } });
            // The owned count turns red when it is below the needed count. Example: 8 owned and 12
            // needed shows red.
            BallCountLabel.color = (data.BallCount >= data.NeedBallCount) ? NormalColor : LackColor;

            TicketCountLabel.text = GetText(TextId.ABROAD_FINISH_CONFIRM_DIALOG_TICKET_NUM, new Dictionary<TextWildCard, string> 
            { { TextWildCard.VALUE, data.TicketInfo.itemNum.ToString() } });

            // Earlier mini cards are removed first, so repeated calls do not stack copies.
            UnityExtention.DestroyChildren(this.MinicardParent);

            // The return date is now plus the remaining days, minus one day when the hour is
            // before 22. It is shown at 22:00. Example: 3 days left at 10:00 gives the day two
            // days ahead. At 23:00 it gives the day three days ahead.
            DateTime stTime = RealServerTime.GetCurrentRealTime();
            DateTime end = stTime.AddDays(data.Info.restDays);
            if (stTime.Hour < 22) end = end.AddDays(-1);
            // Both wildcard values are set before the return-day text is fetched.
            SetWildCard(TextWildCard.AbroadDay, place.AbroadPeriod.ToString());
            SetWildCard(TextWildCard.LimitedtimesJP, end.ToString("MM/dd 22:00").ToString());
            AbroadSpanLabel.text = GetText(TextId.ABROAD_RETURN_DAY_WC);
            // Shows the bonus-inclusive maximum followed by the percent text. Example: 55 is shown
            // as "55" with the percent suffix.
            PotentialPercentLabel.text = Potential_max + GetText(TextId.COMM_PERCENT);
            if (data.Minicard != null)
            {
                // Adds a copy of the given mini card object under the parent. Dragging is turned
                // off so the card does not scroll.
                GameObject miniCards = NGUITools.AddChild(MinicardParent, data.Minicard);
                if (miniCards.GetComponent<UIDragScrollView>() != null)
                {
                    miniCards.GetComponent<UIDragScrollView>().enabled = false;
                }
                MiniCardDrawer drawer = miniCards.GetComponent<MiniCardDrawer>();
                if (data.playerInfo != null)
                {
                    drawer.SetPlayerInfo(data.playerInfo);
                }
                // Double-clicking the card posts a cue asking for the large card of the same
                // player.
                drawer.OnDoubleClickAction = (GameObject target) =>
                {
                    this.PostCue(new StudyAbroadCue(Cue.Category.Data, StudyAbroadCue.Id.PlayerBigCardInfo).With(data.Info.playerId));
                };
            }
            // The fallback text is used as the ticket name only when no item spec exists for the
            // ticket id.
            string titleName = "留学短縮チケット(仮)";
            ItemSpec ticketSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemSpec(data.TicketInfo.itemId);
            string itemName = ticketSpec != null ? ticketSpec.Name : titleName;
            string ticket = data.NeedTicketCount > 0 ? itemName + data.NeedTicketCount + GetText(TextId.COMM_PIECE) : string.Empty;
            string ball = data.NeedBallCount > 0 ? GetText(TextId.COMM_TUKUBALL_COUNT, new Dictionary<TextWildCard, string> {{ TextWildCard.TUKUBALL_NUM , data.NeedBallCount.ToString() }}) : string.Empty;
            // The ticket part is the item name, the count and the piece suffix. The ball part
            // comes from a text template. When both are needed, they are joined by the progress
            // text. Example: 2 tickets and 0 balls gives only the ticket part. Zero of both gives
            // an empty string.
            string text = ticket;
            text += (data.NeedBallCount > 0 && data.NeedTicketCount > 0) ? GetText(TextId.ABROAD_FINISH_CONFIRM_DIALOG_MSG_PROGRESS) + ball : ball;

            // 留学生先発扱い用の文章変更
            if (isStartingMemberAbroad && isSecondAbroad)
            {
                CaptionLabel.text = GetText(TextId.ABROAD_STARTER_SECOND_DEPARTURE, new Dictionary<TextWildCard, string>
            {
                { TextWildCard.VALUE, text },
            });
            }
            else
            {
                CaptionLabel.text = GetText(TextId.ABROAD_FINISH_CONFIRM_DIALOG_MSG, new Dictionary<TextWildCard, string>
                {
                    { TextWildCard.VALUE, text },
                });
            }

            // The decide button reads "use balls" whenever any ball is needed and "OK" otherwise.
            if (data.NeedBallCount > 0)
            {
                // 確定ボタンのラベルをつくたま使用に変更
                var buttonLabel = UnityExtention.FindChild(this.DecideButton.gameObject, "Label", true).GetComponent<UILabel>();
                buttonLabel.text = GetText(TextId.ABROAD_USE_TUKUBALL);
            }
            else
            {
                // つくたまを使わない場合は確定ボタンのラベルをOKに
                var buttonLabel = UnityExtention.FindChild(this.DecideButton.gameObject, "Label", true).GetComponent<UILabel>();
                buttonLabel.text = GetText(TextId.COMM_OK);
            }
            // The two conditions are complementary. Exactly one of the decide and buy buttons is
            // shown, so the player buys balls before completing.
            NGUITools.SetActive(DecideButton.gameObject, data.BallCount >= data.NeedBallCount);
            NGUITools.SetActive(BuyButton.gameObject, data.BallCount < data.NeedBallCount);

            // Input is enabled and the panel opened only after every widget is filled.
            AllowInput = true;
            this.Open();
        }
    }
}
