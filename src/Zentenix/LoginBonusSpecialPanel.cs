/*
 * Shows a beginner or come-back bonus in one of two panels chosen by the bonus condition.
 * SetParameter picks the panel, fills its title, its login-day count and a grid of
 * LoginBonusRewardItem children, and turns input back on. StartAnimation and ClosePanel aim the
 * open or close tween at the chosen panel root before playing it. Clicks on a panel or on any
 * reward item go to OnClick, which sets isSkip.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define;
using Zentenix.Define.LoginBonus;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
    public class LoginBonusSpecialPanel : UIElement
    {
        [Serializable]
        public class SpecialPanel
        {
            public GameObject panelRoot;
            public UILabel bonusTitle;
            public UILabel loginDays;
            public UIScrollViewCustom scrollView;
            public UIButtonCustom panelButton;
        }
        /// <summary>
        /// Indexed by SpecialBonusType: index 0 is Beginner and index 1 is ComeBack. The list
        /// therefore needs at least two entries.
        /// </summary>
        public List<SpecialPanel> BonusPanels;
        public GameObject RewardItem;
        public GameObject RewardGetEffectRoot;
        public GameObject RewardPanelRoot;
        public GameObject OpenPanelAnime;
        public GameObject ClosePanelAnime;

        [BigHeader("アニメーションウェイトタイム")]
        public float BasePanelOpenAfterWait = 2f;

        private LoginBonusinfo bonusInfo;
        private List<LoginItemInfo> todayRewardList;
        private List<LoginItemInfo> nextdayRewardList;
        private SpecialBonusType specialType;
        /// <summary>
        /// Holds the reward items created by the most recent SetSpecialBonusPanelInfo call, in
        /// creation order. The layout loop uses this order.
        /// </summary>
        private List<GameObject> itemObjList;
        /// <summary>
        /// Set by any click on a panel button or reward item. The skippable tween wait stops as
        /// soon as it is true.
        /// </summary>
        private bool isSkip;


        void Start()
        {
            // Every panel button is wired to OnClick. Only the panel that SetParameter chose stays
            // active, and if SetParameter has not run yet, every panel is hidden.
            foreach (var panel in BonusPanels)
            {
                EventDelegate.Add(panel.panelButton.onClick, OnClick);
                panel.panelRoot.SetActive(bonusInfo != null && panel == BonusPanels[(int)specialType]);
            }

            // Input is blocked from Start until SetParameter re-enables it, unless SetParameter already ran.
            if (bonusInfo == null) Basic.AllowInput = false;
        }
        void OnClick()
        {
            isSkip = true;
            SeHandler.Instance.Play(SystemSeID.Click);
        }

        public override void OnDestroy()
        {
            if (!itemObjList.IsNullOrEmpty()) itemObjList.Clear();
            base.OnDestroy();
        }

        private IEnumerator PanelClose(GameObject obj)
        {
            yield return StartCoroutine(CoActionTween(obj));
            NGUITools.SetActive(this.gameObject, false);
            yield return new WaitForEndOfFrame();
        }

        private IEnumerator CoActionTweenUsableSkip(GameObject animations)
        {
            List<UIPlayTween> tweens = new List<UIPlayTween>();
            animations.GetComponents(tweens);

            if (tweens.Count > 0)
            {
                TweenListHelper tHelper = new TweenListHelper(tweens);
                StartCoroutine(tHelper.Play());
                while (tHelper.isPlaying && !isSkip)
                {
                    yield return null;
                }
            }
        }

        private void StopActionTween(GameObject animations)
        {
            List<UIPlayTween> tweensclose = new List<UIPlayTween>();
            animations.GetComponents(tweensclose);

            foreach (UIPlayTween tc in tweensclose)
            {
                tc.ResetToBeginning();
            }
        }

        public void SetParameter(LoginBonusinfo info)
        {
            bonusInfo = info;

            // Other condition types leave specialType at its earlier value, which is Beginner at
            // first.
            switch ((LoginBonusCommon.CondType)info.condType)
            {
                case LoginBonusCommon.CondType.Beginner:
                    specialType = SpecialBonusType.Beginner;
                    break;
                case LoginBonusCommon.CondType.ComeBack:
                    specialType = SpecialBonusType.ComeBack;
                    break;

            }
            SetSpecialBonusPanelInfo(BonusPanels[(int)specialType], bonusInfo);

            Basic.AllowInput = true;
        }

        /// <summary>
        /// The open tween is retargeted to the chosen panel root each time, so a single tween
        /// object serves both panels.
        /// </summary>
        public IEnumerator StartAnimation(Action onAction = null)
        {
            var tween = OpenPanelAnime.GetComponent<UIPlayTween>();
            tween.tweenTarget = BonusPanels[(int)specialType].panelRoot;
            yield return StartCoroutine(CoActionTween(OpenPanelAnime));
        }

        /// <summary>
        /// Retargets the close tween the same way StartAnimation does, then waits for it to finish.
        /// </summary>
        public IEnumerator ClosePanel()
        {
            var tween = ClosePanelAnime.GetComponent<UIPlayTween>();
            tween.tweenTarget = BonusPanels[(int)specialType].panelRoot;
            yield return StartCoroutine(CoActionTween(ClosePanelAnime));
        }

        /// <summary>
        /// Replaces any reward items already in the scroll view's grid with one item per bonus
        /// item. The items are created with white day text, and their clicks are routed to OnClick.
        /// </summary>
        private void SetSpecialBonusPanelInfo(SpecialPanel panel, LoginBonusinfo bonus)
        {
            panel.panelRoot.SetActive(true);
            panel.bonusTitle.text = GetText(bonus.titleId);

            SetWildCard(TextWildCard.LOGINBONUS_STARTDASH_TOTALDATE, bonus.totalCount.ToString());
            panel.loginDays.text = GetText(TextId.LOGINBONUS_STARTDASH_LOGINDATE);

            ClearItems(panel.scrollView);
            itemObjList = new List<GameObject>();
            foreach (var item in bonus.items)
            {
                GameObject itemObj = NGUITools.AddChild(panel.scrollView.gameObject, RewardItem);
                itemObj.GetComponent<LoginBonusRewardItem>().SetData(bonus,item,Color.white);
                EventDelegate.Add(itemObj.GetComponent<LoginBonusRewardItem>().Button.onClick,OnClick);
                itemObjList.Add(itemObj);
            }
            for (int i = 0; i < itemObjList.Count; i++)
            {
                var itemObj = itemObjList[i];
                // The TweenPosition is removed so it cannot drive localPosition away from the
                // position set below.
                Destroy(itemObj.GetComponent<TweenPosition>());
                // Rows hold 5 items spaced 128 apart, centred on 0, and each new row sits 150
                // lower. For 3 items, left is -(3*128/2 - 64) = -128, giving x = -128, 0 and 128.
                // With 5 or more items, left is -256, and item 7 lands at x = 0, y = -150.
                float left = itemObjList.Count >= 5 ? -256 : -(itemObjList.Count * 128 / 2 - 64);
                float x = (left + (128 * (i % 5)));
                float y = -150 * (i / 5);
                itemObj.transform.localPosition = new Vector3(x, y);
            }

            panel.scrollView.ResetPosition();
        }

        /// <summary>
        /// Each child is detached before Destroy, which takes effect only at the end of the frame.
        /// Detaching keeps the child out of the grid's child list in the meantime.
        /// </summary>
        private void ClearItems(UIScrollView scrollView)
        {
            var items = scrollView.GetComponent<UIGrid>().GetChildList();

            foreach (var item in items)
            {
                item.parent = null;
                Destroy(item.gameObject);
            }
        }

        enum SpecialBonusType
        {
            Beginner,
            ComeBack
        }
    }
}
