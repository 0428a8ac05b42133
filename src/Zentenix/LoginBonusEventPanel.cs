/*
 * Shows a login-bonus event panel with the event title, the total login count, the end time and a
 * grid of reward items. Start wires the panel button to OnClick and turns input off. SetParameter
 * fills the labels, rebuilds the reward items and turns input back on. Clicking the panel or any
 * reward item sets isSkip, which lets CoActionTweenUsableSkip stop waiting on its tweens early.
 * ClosePanel and PanelClose both play a close animation through CoActionTween, and only PanelClose
 * then deactivates the panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;
using System;
using Zentenix.ProtocolService;
using Zentenix.Define.LoginBonus;

namespace Zentenix
{
    /// <summary>
    /// イベントのちゅぷ
    /// </summary>
    public class LoginBonusEventPanel : UIElement
    {
        public UILabel EventName;
        public UILabel LoginDays;
        public UILabel EventEndTime;
        public UIScrollViewCustom ScrollView;
        public UIButtonCustom panelButton;
        public GameObject RewardItem;
        public GameObject RewardGetEffectRoot;                  // 報酬取得時のエフェクトを表示する場所
        public GameObject RewardPanelRoot;                      // 報酬獲得ポップアップのルート
        public GameObject OpenPanelAnime;
        public GameObject ClosePanelAnime;

        [BigHeader("アニメーションウェイトタイム")]
        public float BasePanelOpenAfterWait = 2.0f;

        /// <summary>
        /// Holds the info from the last SetParameter call; each reward item receives it together
        /// with its own reward entry.
        /// </summary>
        private Zentenix.ProtocolService.Param.LoginBonusinfo bonusInfo;
        List<LoginItemInfo> todayRewardList;
        List<LoginItemInfo> nextdayRewardList;

        /// <summary>
        /// Stays null until SetParameter runs, so OnDestroy checks it with IsNullOrEmpty before
        /// clearing it.
        /// </summary>
        List<GameObject> itemObjList;

        /// <summary>
        /// Set by OnClick. Once it is true, the wait loop in CoActionTweenUsableSkip exits right
        /// away.
        /// </summary>
        bool isSkip = false;

        void Start()
        {
            // Input stays off from here until SetParameter has built the items and set it back to
            // true.
            EventDelegate.Add(panelButton.onClick, OnClick);
            Basic.AllowInput = false;
        }

        void OnClick()
        {
            // Tweenをスキップする
            isSkip = true;

            SeHandler.Instance.Play(SystemSeID.Click);
        }

        public override void OnDestroy()
        {
            if (!itemObjList.IsNullOrEmpty())
            {
                itemObjList.Clear();
            }

            base.OnDestroy();
        }

        IEnumerator PanelClose(GameObject obj)
        {
            // The panel is hidden only after the tween coroutine finishes, so the close animation
            // stays visible while it plays.
            yield return StartCoroutine(CoActionTween(obj));
            NGUITools.SetActive(this.gameObject, false);

            yield return new WaitForEndOfFrame();
        }

        IEnumerator CoActionTweenUsableSkip(GameObject animations)
        {
            List<UIPlayTween> tweens = new List<UIPlayTween>();
            animations.GetComponents<UIPlayTween>(tweens);
            if (tweens.Count > 0)
            {
                var uipt = new TweenListHelper(tweens);
                // The tweens run in their own coroutine so the loop below can stop waiting when a
                // skip is requested. A skip ends the wait but does not stop the tweens.
                StartCoroutine(uipt.Play(true));

                while (uipt.isPlaying && !isSkip)
                {
                    yield return null;
                }
            }
        }

        /// <summary>
        /// Resets every UIPlayTween on the object to its start state. Unlike the skip path, this
        /// also affects tweens that are not playing.
        /// </summary>
        void StopActionTween(GameObject animations)
        {
            List<UIPlayTween> tweens = new List<UIPlayTween>();
            animations.GetComponents<UIPlayTween>(tweens);

            foreach (UIPlayTween t in tweens)
            {
                t.ResetToBeginning();
            }
        }

        void ClearItems(UIScrollView scrollView)
        {
            List<Transform> childList = scrollView.GetComponent<UIGrid>().GetChildList();

            foreach (Transform child in childList)
            {
                // Destroy takes effect only at the end of the frame. Detaching the child first
                // takes it out of the grid immediately, so the new items added in the same frame
                // do not mix with old ones.
                child.parent = null;
                Destroy(child.gameObject);
            }
        }

        public void SetParameter(Zentenix.ProtocolService.Param.LoginBonusinfo info)
        {
            bonusInfo = info;

            // Each wildcard is set before GetText fetches the template that shows it.
            SetWildCard(TextWildCard.EVENT_NAME, GetText(info.titleId));

            EventName.text = GetText(TextId.LOGINBONUS_EVENT_TITLE);
            
            SetWildCard(TextWildCard.REWARD_COUNT, bonusInfo.totalCount.ToString());
            LoginDays.text = GetText(TextId.LOGINBONUS_EVENT_LOGINDATE);

            // DateTime.Parse throws if endAt is not a date string it can read. The value is shown
            // as year/month/day with a 24-hour time.
            System.DateTime endTime = System.DateTime.Parse(info.endAt);
            SetWildCard(TextWildCard.TIME, endTime.ToString("yyyy/MM/dd HH:mm:ss"));

            EventEndTime.text = GetText(TextId.LOGINBONUS_EVENT_PERIOD);

            // 報酬のアイテムを入れるScrollViewのオブジェクトを全部消す
            ClearItems(ScrollView);
            itemObjList = new List<GameObject>();

            // Adds one RewardItem instance per reward. Each item's button also goes to OnClick, so
            // tapping an item skips the animation just as tapping the panel does.
            foreach (var reward in bonusInfo.items)
            {
                // 報酬アイテムを生成
                var item = NGUITools.AddChild(ScrollView.gameObject, RewardItem);
                item.GetComponent<LoginBonusRewardItem>().SetData(bonusInfo, reward, Color.white, true);
                
                // ボタンを押した時のイベント登録
                EventDelegate.Add(item.GetComponent<LoginBonusRewardItem>().Button.onClick, OnClick);

                itemObjList.Add(item);
            }

            // 報酬のアニメーションをスキップした時用に座標を配置しておく
            for (int i = 0; i < itemObjList.Count; i++)
            {
                // The items are laid out in rows of five, 128 apart horizontally and 150 apart
                // vertically. Fewer than five items are centred; for 3 items the start is
                // -(3*128/2 - 64) = -128, giving x = -128, 0, 128. Five or more items start at
                // -256; the seventh item (i = 6) lands at x = -256 + 128*1 = -128, y = -150.
                var item = itemObjList[i];
                // Removing the TweenPosition stops it from moving the item away from the position
                // set below.
                Destroy(item.GetComponent<TweenPosition>());

                // 生成位置を計算
                var itemCenterPosX = ((itemObjList.Count >= 5) ? -256f : -((itemObjList.Count * 128) / 2f - 64f));

                // ソートとポジションを指示
                var posX = itemCenterPosX + 128f * (i % 5);
                var posY = -150 * (i / 5);

                item.transform.localPosition = new Vector3(posX, posY);
            }

            // Resetting after placement makes the scroll view measure the new item bounds.
            ScrollView.ResetPosition();

            Basic.AllowInput = true;
        }

        /// <summary>
        /// 閉じるときのアニメーション
        /// </summary>
        /// <returns></returns>
        public IEnumerator ClosePanel()
        {
            yield return StartCoroutine(CoActionTween(ClosePanelAnime));
        }
    }
}
