/*
 * Shows the rewards of one login bonus in a panel whose layout depends on the bonus kind. The
 * scene worker instantiates the panel, calls SetParameter, and then runs StartAnimation as a
 * coroutine. SetParameter stores the reward lists and shows only the caption for the chosen kind.
 * It then fills either a one-reward layout or a several-reward layout. StartAnimation plays the
 * open tween and runs the secretary lines of the first reward for today. It then plays the close
 * tween.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Zentenix.Define;
using Zentenix.Define.LoginBonus;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
    public class LoginBonusRewardInfoPanel : UIElement
    {
        public GameObject NormalRewardCaption;
        public UILabel NormalTitle;
        /// <summary>
        /// Index 0 is the one-reward layout and index 1 is the several-reward layout. Each layout's
        /// rewards list needs a slot for every item it shows. NormalNextdayRewards and the other
        /// reward lists follow the same two-entry pattern.
        /// </summary>
        public List<RewardInfo> NormalTodayRewards;
        public List<RewardInfo> NormalNextdayRewards;
        
        public GameObject PlatinumRewardCaption;
        public UILabel PlatinumTitle;
        public List<RewardInfo> PlatinumRewards;

        public GameObject BeginnerRewardCaption;
        public UILabel BeginnerTitle;
        public List<RewardInfo> BeginnerRewards;

        public GameObject ComeBackRewardCaption;
        public UILabel ComeBackTitle;
        public List<RewardInfo> ComeBackRewards;

        public UILabel EventTitle;
        public GameObject EventRewardCaption;
        public List<RewardInfo> EventRewards;

        // シンプルなイベントアクション用プレイヤー
        public GameObject EventPlayer;

        public GameObject OpenPanelAnime;
        public GameObject ClosePanelAnime;

        private RewardType rewardType;
        private List<LoginItemInfo> todayRewardList;
        private List<LoginItemInfo> nextdayRewardList;
        /// <summary>
        /// Keeps its earlier value, which starts as DateTime.MinValue, when SetParameter gets no
        /// endAt. A MinValue end is always earlier than tomorrow, so SetOtherBonusRewardInfo then
        /// picks the one-reward layout.
        /// </summary>
        private DateTime dateTimeEndAt;

        void Start()
        {
        }

        private IEnumerator PanelClose(GameObject obj)
        {
            yield return StartCoroutine(CoActionTween(obj));

            NGUITools.SetActive(gameObject, false);

            yield return new WaitForEndOfFrame();
        }

        /// <summary>
        /// Must run before StartAnimation, which reads todayRewardList[0]. Only the title label of
        /// the chosen kind is set. A type outside the five cases only stores the lists and the end
        /// time.
        /// </summary>
        public void SetParameter(RewardType type, List<LoginItemInfo> today,List<LoginItemInfo> nextday,string bonusTitle,string endAt = null)
        {
            rewardType = type;
            todayRewardList = today;
            nextdayRewardList = nextday;
            if (endAt != null )
            {
                // The invariant culture keeps the slash separator independent of the device culture.
                dateTimeEndAt = DateTime.ParseExact(endAt, "yyyy/MM/dd HH:mm:s", CultureInfo.InvariantCulture);
            }
            switch (rewardType)
            {
                case RewardType.Normal:
                    NormalTitle.text = bonusTitle;
                    SetNormalReward();
                    break;
                case RewardType.Platinum:
                    PlatinumTitle.text = bonusTitle;
                    SetPlatinumReward();
                    break;
                case RewardType.Beginner:
                    BeginnerTitle.text = bonusTitle;
                    SetBeginnerReward();
                    break;
                case RewardType.ComeBack:
                    ComeBackTitle.text = bonusTitle;
                    SetComeBackReward();
                    break;
                case RewardType.Event:
                    EventTitle.text = bonusTitle;
                    SetEventReward();
                    break;
            }
        }

        /// <summary>
        /// The open tween is started but not awaited, so the secretary lines play while the panel
        /// is still opening. The close tween is awaited, so the caller resumes only after the panel
        /// has closed.
        /// </summary>
        public IEnumerator StartAnimation()
        {
            StartCoroutine(CoActionTween(OpenPanelAnime));
            if( SeHandler.Instance != null ) SeHandler.Instance.Play(7);

            // シンプルなアクション
            GameObject obj = NGUITools.AddChild(gameObject, EventPlayer);
            var eventPlayer = obj.GetComponent<SimpleEventPlayer>();
            // Only the first reward for today decides which lines are spoken. An empty today list
            // makes this index throw ArgumentOutOfRangeException.
            SecretarySerifSet[] serifs = TextSecretaryTable.GetSerifSet(todayRewardList[0].messageId);
            yield return eventPlayer.Play(serifs, null);

            if (SeHandler.Instance != null) SeHandler.Instance.Play(8);
            yield return StartCoroutine(CoActionTween(ClosePanelAnime));
        }

        /// <summary>
        /// Each call shows the normal caption and hides the other four. Today and next day each
        /// choose a layout by count. For example, three items for today go into layout 1, slots 0,
        /// 1 and 2. A single item goes into layout 0, slot 0.
        /// </summary>
        private void SetNormalReward()
        {
            NormalRewardCaption.SetActive(true);
            PlatinumRewardCaption.SetActive(false);
            BeginnerRewardCaption.SetActive(false);
            ComeBackRewardCaption.SetActive(false);
            EventRewardCaption.SetActive(false);

            if (todayRewardList.Count > 1)
            {
                NormalTodayRewards[0].caption.SetActive(false);
                NormalTodayRewards[1].caption.SetActive(true);
                var cnt = 0;
                foreach (var reward in todayRewardList)
                {
                    SetRewardItemInfo(NormalTodayRewards[1], cnt, reward.itemType, reward.itemId, reward.itemCount);
                    cnt += 1;
                }
            }
            else
            {
                NormalTodayRewards[0].caption.SetActive(true);
                NormalTodayRewards[1].caption.SetActive(false);
                var reward = todayRewardList[0];
                // A null single entry leaves slot 0 unfilled, but layout 0 is still shown.
                if (reward != null)
                {
                    SetRewardItemInfo(NormalTodayRewards[0], 0, reward.itemType, reward.itemId, reward.itemCount);
                }
            }

            // Next-day items follow the same rule. An empty next-day list reaches
            // nextdayRewardList[0] and throws.
            if (nextdayRewardList.Count > 1)
            {
                NormalNextdayRewards[0].caption.SetActive(false);
                NormalNextdayRewards[1].caption.SetActive(true);
                var cnt = 0;
                foreach (var reward in nextdayRewardList)
                {
                    SetRewardItemInfo(NormalNextdayRewards[1], cnt, reward.itemType, reward.itemId, reward.itemCount);
                    cnt += 1;
                }
            }
            else
            {
                NormalNextdayRewards[0].caption.SetActive(true);
                NormalNextdayRewards[1].caption.SetActive(false);
                var reward = nextdayRewardList[0];
                if (reward != null)
                {
                    SetRewardItemInfo(NormalNextdayRewards[0], 0, reward.itemType, reward.itemId, reward.itemCount);
                }
            }
        }

        private void SetPlatinumReward()
        {
            NormalRewardCaption.SetActive(false);
            PlatinumRewardCaption.SetActive(true);
            BeginnerRewardCaption.SetActive(false);
            ComeBackRewardCaption.SetActive(false);
            EventRewardCaption.SetActive(false);

            SetOtherBonusRewardInfo(PlatinumRewards);
        }
        
        private void SetBeginnerReward()
        {
            NormalRewardCaption.SetActive(false);
            PlatinumRewardCaption.SetActive(false);
            BeginnerRewardCaption.SetActive(true);
            ComeBackRewardCaption.SetActive(false);
            EventRewardCaption.SetActive(false);

            SetOtherBonusRewardInfo(BeginnerRewards);
        }

        private void SetComeBackReward()
        {
            NormalRewardCaption.SetActive(false);
            PlatinumRewardCaption.SetActive(false);
            BeginnerRewardCaption.SetActive(false);
            ComeBackRewardCaption.SetActive(true);
            EventRewardCaption.SetActive(false);

            SetOtherBonusRewardInfo(ComeBackRewards);
        }

        private void SetEventReward()
        {
            NormalRewardCaption.SetActive(false);
            PlatinumRewardCaption.SetActive(false);
            BeginnerRewardCaption.SetActive(false);
            ComeBackRewardCaption.SetActive(false);
            EventRewardCaption.SetActive(true);

            SetOtherBonusRewardInfo(EventRewards);
        }

        /// <summary>
        /// Shared by the platinum, beginner, come-back and event kinds. These kinds show at most
        /// two rewards: the first item for today and the first item for the next day.
        /// </summary>
        private void SetOtherBonusRewardInfo(List<RewardInfo> rewardInfos)
        {
            var Today = RealServerTime.GetCurrentRealTime();
            var NextDay = Today.AddDays(1);

            // The next-day reward appears only if the bonus lasts at least one day past the
            // current server time. For example, a bonus ending in 12 hours gives an end before now
            // plus one day, so only today's reward is shown in layout 0.
            if (nextdayRewardList.IsNullOrEmpty() || dateTimeEndAt < NextDay ) 
            {
                rewardInfos[0].caption.SetActive(true);
                rewardInfos[1].caption.SetActive(false);
                var reward = todayRewardList[0];
                SetRewardItemInfo(rewardInfos[0], 0, reward.itemType, reward.itemId, reward.itemCount);
            }
            else
            {
                rewardInfos[0].caption.SetActive(false);
                rewardInfos[1].caption.SetActive(true);
                var rewardtoday = todayRewardList[0];
                var rewardnext = nextdayRewardList[0];
                SetRewardItemInfo(rewardInfos[1], 0, rewardtoday.itemType, rewardtoday.itemId, rewardtoday.itemCount);
                SetRewardItemInfo(rewardInfos[1], 1, rewardnext.itemType, rewardnext.itemId, rewardnext.itemCount);
            }
        }

        /// <summary>
        /// Fills slot idx of the given layout. The slot index must be within rewardInfo.rewards.
        /// </summary>
        private void SetRewardItemInfo(RewardInfo rewardInfo, int idx, int itemType, int itemId, int itemCount)
        {
            ItemImageUtility.SetSprite(rewardInfo.rewards[idx].icon, LoginBonusDefines.GetRewardIconSpriteName(itemType,itemId));
            // The count is registered as the ITEM_NUM wildcard before the GetText call below, so
            // the looked-up item-number text can include it.
            SetWildCard(TextWildCard.ITEM_NUM, itemCount.ToString());
            rewardInfo.rewards[idx].num.text = GetText(TextId.LOGINBONUS_MAIN_ITEMNUM);
            rewardInfo.rewards[idx].itemName.text = GetRewardItemName(itemType, itemId, itemCount);
            rewardInfo.rewards[idx].itemNum.text = string.Empty;

            // Set after the name has been looked up, so the ITEM_NAME wildcard holds the name of
            // the item just filled.
            SetWildCard(TextWildCard.ITEM_NAME, rewardInfo.rewards[idx].itemName.text);
        }
        private string GetRewardItemName(int ItemType,int ItemId,int Count)
        {
            return MonoBehaviourSingleton<TextManager>.Instance.GetRewardItemName((CommonDefine.PresentType)ItemType, ItemId, Count);
        }

        
        /// <summary>
        /// Selects which title label, caption and reward layouts SetParameter uses.
        /// </summary>
        public enum RewardType
        {
            Normal,
            Platinum,
            Beginner,
            ComeBack,
            Event
        }

        [Serializable]
        public class RewardItem
        {
            public UISprite icon;
            public UILabel num;
            public UILabel itemName;
            public UILabel itemNum;
        }

        /// <summary>
        /// Marked Serializable so Unity can show and store the caption and reward slots of each
        /// layout in the Inspector.
        /// </summary>
        [Serializable]
        public class RewardInfo
        {
            public GameObject caption;
            public List<RewardItem> rewards;
        }
    }
}
