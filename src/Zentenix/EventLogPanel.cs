/*
 * Shows event log rows in an NGUI scroll view and turns button presses into cues. Start wires all
 * five buttons to one OnClick handler, clears the scroll view and starts the opening coroutine.
 * Rows arrive through SetEventLogPanel, which rebuilds the whole list. Rows that fit on screen can
 * slide up from below with staggered tweens, and the rest are placed directly. Input is disabled
 * during the rebuild and turned back on in OnEventLogPanelFinished. That runs when the last
 * animated tween ends, or at once when nothing animates, and it also applies the scrollBar flag
 * that the rebuild computed.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

namespace Zentenix
{
    //============================================================
    // イベントプレイヤーで表示するパネル
    //============================================================
    public class EventLogPanel : UIElement
    {
        /// <summary>ボタンをまとめたクラス</summary>
        [Serializable]
        public class ButtonCollection
        {
            public UIButtonCustom AllButton;
            public UIButtonCustom SeasonButton;
            public UIButtonCustom TeamButton;
            public UIButtonCustom TownButton;
            public UIButtonCustom CloseButton;
        }

        /// <summary>
        /// Marked Serializable, so the five buttons are assigned as one group in the Unity
        /// inspector; Start puts all of them into the array it wires to OnClick.
        /// </summary>
        public ButtonCollection Buttons;
        public UIScrollViewCustom ScrollView;
        public GameObject EventLogPrefab;

        /// <summary>町の時のPrefabのアイコン</summary>
        private const string TownIconSprite = "UIparts_icon_hometown";
        /// <summary>チームの時のPrefabのアイコン</summary>
        private const string TeamIconSprite = "UIparts_icon_team";
        /// <summary>シーズンの時のPrefabのアイコン</summary>
        private const string SeasonIconSprite = "UIparts_icon_season";

        /// <summary>コードと画像リソースのパスを関係づけるテーブル</summary>
        private Dictionary<int, string> IconDictionary = new Dictionary<int, string>();

        /// <summary>表示データ</summary>
        private List<EventLogValue> valueList = new List<EventLogValue>();
        /// <summary>スクロールビューのデフォルトの位置</summary>
        private UnityEngine.Vector3 defaultScroll = new Vector3();
        /// <summary>スクロールバーがあるか</summary>
        private bool scrollBar = true;
        /// <summary>トゥイーンの管理用</summary>
        private List<UITweener> tweens = new List<UITweener>();

        public override void Awake()
        {
            AutoAllowInput = true;
            base.Awake();
        }

        private void Start()
        {
            //アイコンのリソースを関連付け
            IconDictionary.Add(0, SeasonIconSprite);
            // Keys 0, 1 and 2 map to the season, team and town sprites; these keys differ from the
            // 1, 2 and 3 that the category buttons send.
            IconDictionary.Add(1, TeamIconSprite);
            IconDictionary.Add(2, TownIconSprite);

            //OnClick関連付け
            UIButton[] buttons = {
                Buttons.AllButton,
                Buttons.SeasonButton,
                Buttons.TeamButton,
                Buttons.TownButton,
                Buttons.CloseButton,
            };

            // Only x and y are kept; z is set to 0.
            defaultScroll = new Vector3(ScrollView.transform.localPosition.x, ScrollView.transform.localPosition.y);

            // Every button shares the same handler, which tells them apart through
            // UIButton.current.
            UIButtonDelegater.DelegateAddAll(this.OnClick, buttons);

            //ScrollViewをリセットする
            UnityExtention.DestroyChildren(ScrollView.gameObject);
            ScrollView.ResetPosition();
            ScrollView.UpdateScrollbars();
            NGUITools.SetActive(ScrollView.verticalScrollBar.gameObject, false);

            StartCoroutine(CoOpen(this));
        }

        private void Update()
        {

        }

        public override void OnDestroy()
        {
            base.OnDestroy();
            EventLogPrefab = null;
        }

        private void UIEOpenFinished()
        {

        }

        private void UIEPlayFinished()
        {

        }

        private void OnEventLogPanelFinished()
        {
            ScrollView.ResetPosition();
            ScrollView.UpdateScrollbars();
            // The bar is shown only when the last rebuild produced more rows than
            // CalcurateVisibleCount said would fit.
            NGUITools.SetActive(ScrollView.verticalScrollBar.gameObject, scrollBar);

            //操作可能にする。
            Basic.AllowInput = true;
        }

        /// <summary>ボタン押したときとかのアクションを管理するところ</summary>
        private void OnClick()
        {
            // UIButton.current is the button that raised the click, so each branch matches one of
            // the fields in Buttons.
            if (UIButton.current == Buttons.AllButton)
            {
                // -1 asks for every category, and season, team and town send 1, 2 and 3.
                this.PostCue(new EventLogCue(Cue.Category.Data, EventLogCue.Id.ChangeCategory).With(-1));
                //SE再生部分。
                SeHandler.Instance.Play(Se.OK);
            }
            /*戻る*/
            else if (UIButton.current == Buttons.CloseButton)
            {
                // Close is called before the cue is posted.
                this.Close();
                //リストのclearはされない
                this.PostCue(new EventLogCue(Cue.Category.Data, EventLogCue.Id.CloseScene));
                //SE再生部分。
                SeHandler.Instance.Play(Se.Back);
            }
            else if (UIButton.current == Buttons.SeasonButton)
            {
                this.PostCue(new EventLogCue(Cue.Category.Data, EventLogCue.Id.ChangeCategory).With(1));
                //SE再生部分。
                SeHandler.Instance.Play(Se.OK);
            }
            else if (UIButton.current == Buttons.TeamButton)
            {
                this.PostCue(new EventLogCue(Cue.Category.Data, EventLogCue.Id.ChangeCategory).With(2));
                //SE再生部分。
                SeHandler.Instance.Play(Se.OK);
            }
            else if (UIButton.current == Buttons.TownButton)
            {
                this.PostCue(new EventLogCue(Cue.Category.Data, EventLogCue.Id.ChangeCategory).With(3));
                //SE再生部分。
                SeHandler.Instance.Play(Se.OK);
            }
        }

        /// <summary>
        /// EventLogを設定する。
        /// イベントログの情報を表示する関数。
        /// </summary>
        public void SetEventLogPanel(List<Zentenix.ProtocolService.Param.EventLog> DataList, bool Animation = false)
        {
            //上から、スクロールビューにどれくらい表示できるのかを計算。
            int calc = CalcurateVisibleCount(EventLogPrefab, ScrollView);
            //サイズを取得
            float size = EventLogPrefab.GetComponent<BoxCollider>().size.y;

            int count = 0;
            //最初に非表示
            NGUITools.SetActive(this.ScrollView.verticalScrollBar.gameObject, false);
            //DestroyImmediateする奴で、Clear実装ではないので、即座に破棄して、復帰させるために、DestroyImmediateが必要
            UnityExtention.DestroyChildren(this.ScrollView.gameObject);
            // A new list replaces the old one, because the old row objects were just destroyed
            // with the scroll view's children.
            valueList = new List<EventLogValue>();

            UITweener CheckTween = null;
            //ここでEventLogPanelが表示される段階で操作を不可能にしたい
            Basic.AllowInput = false;

            // Starting a fresh list means the loop at the end plays only this call's tweens.
            tweens = new List<UITweener>();
            foreach (var Data in DataList)
            {
                // The row is created under the scroll view before its data is checked, so a
                // rejected row has to be removed again.
                GameObject value = AddChild(this.ScrollView.gameObject, EventLogPrefab);
                EventLogValue prefab = value.GetComponent<EventLogValue>();
                // A prefab without EventLogValue ends the method at once, leaving the rows built
                // so far in place and input still off.
                if (prefab == null)
                    return;

                if (!EventLogValue.CheckDataError(Data))
                {
                    // Destroy is deferred, but the slot is not used because count is not
                    // increased.
                    GameObject.Destroy(value);
                    continue;
                }

                // Only the visible rows animate; later rows are placed directly at their final
                // position.
                if (count < calc && Animation)
                {
                    //下からトゥイーンさせて登場させるSetAnimation
                    CheckTween = SetAnimation(value, size, size * (calc + 1), count);
                    tweens.Add(CheckTween);
                }
                else
                {
                    // Removes any TweenPosition the prefab carries so that it cannot move a row
                    // that is placed directly.
                    GameObject.Destroy(value.GetComponent<TweenPosition>());
                    SetPosition(value, size, count);
                    //UIButtonの表示を上げておく
                    prefab.Basic.AllowInput = true;
                }

                //ボタンのラベル初期化
                prefab.ExplainLabel.text = " ";
                prefab.SetEventLogValue(Data);
                this.valueList.Add(prefab);
                // count is both the number of kept rows and the slot index, so rejected data
                // leaves no gap in the stack.
                count++;
            }

            //それを表示すべきオブジェクトの最後のトゥイーンが終わったら、OpenFinishedを呼んでねと設定させる。
            if(CheckTween != null)
                EventDelegate.Add(CheckTween.onFinished, this.OnEventLogPanelFinished);

            //スクロールビュー判定
            if (count <= calc)
                scrollBar = false;
            else
                scrollBar = true;

            NGUITools.SetActive(this.ScrollView.verticalScrollBar.gameObject, false);
            // With no rows or no animation the finish runs now, because no tween would call it.
            if (count == 0 || !Animation)
            {
                this.OnEventLogPanelFinished();
            }


            // All tweens start together; the stagger comes only from the delay and duration set in
            // SetAnimation.
            foreach (var spin in tweens)
            {
                spin.Play();
            }
        }

        /// <summary>どこだけみられるのか計算する関数</summary>
        /// <param name="Prefab">prefab</param>
        /// <param name="Parent"></param>
        /// <returns></returns>
        private int CalcurateVisibleCount(GameObject Prefab, UIScrollView Parent)
        {
            // Example: a panel height of 500 and a row height of 120 give 500 / 120 = 4.16, cut to
            // 4, plus 1 for the partly shown row, so 5.
            int count = 0;

            //一個分の大きさ
            float Prefabheight = EventLogPrefab.GetComponent<BoxCollider>().size.y;
            //見れる大きさ
            float Parentheight = Parent.GetComponent<UIPanel>().height;

            //切り捨てじゃだめだよね。
            count = (int)(Parentheight / Prefabheight) + 1;

            return count;
        }

        /// <summary>下位置に出てから出てくる用の位置</summary>
        /// <param name="go"></param>
        /// <param name="height"></param>
        private UITweener SetAnimation(GameObject go, float height, float startHeight, int Count)
        {
            //トゥイーンポジションのコンポーネントを追加してあげる。
            TweenPosition CheckTweenPosition = go.GetComponent<TweenPosition>();
            if (CheckTweenPosition == null)
                CheckTweenPosition = go.AddComponent<TweenPosition>();

            // Every animated row starts at the same point, one row below the visible area.
            // Example: a size of 120 and a calc of 5 give startHeight 720, so the row with count 2
            // moves from y = -720 to y = -240.
            CheckTweenPosition.from = new Vector3(0, startHeight * -1);
            CheckTweenPosition.to = new Vector3(0, height * Count * -1);
            // The delay is set to the prefab's base duration before that duration is lengthened.
            CheckTweenPosition.delay = CheckTweenPosition.duration;
            // Each later row takes 0.1s longer, so the rows arrive one after another.
            CheckTweenPosition.duration = CheckTweenPosition.duration + (0.1f * Count);
            CheckTweenPosition.enabled = false;
            // Disabled and reset so that nothing moves until Play is called at the end of
            // SetEventLogPanel.
            CheckTweenPosition.ResetToBeginning();

            return CheckTweenPosition;
        }

        /// <summary>prefabの位置を決める</summary>
        /// <param name="go"></param>
        private void SetPosition(GameObject go, float height, int Count)
        {
            // Rows stack downward from the parent's origin, one row height each. Example: a height
            // of 120 and a count of 3 give y = -360.
            go.transform.localPosition = new Vector3(0, height * Count * -1);
        }

        /// <summary>スクロールビューの元の位置</summary>
        private void SetDefaultScroll()
        {
            // Puts the view back where Start found it: a zero clip offset and the x and y captured
            // in defaultScroll.
            ScrollView.panel.clipOffset = new Vector2(0, 0);
            ScrollView.transform.localPosition = new Vector3(defaultScroll.x, defaultScroll.y);
        }
    }
}
