/*
 * Shows a scrollable dictionary list of team colors and lets the player filter it by category. A
 * DictionaryPanelSet cue on the TeamColor stream rebuilds the full list, pairing each spec from
 * ApplicationModel with the matching TeamColorInfo. A later DictionaryPanelOpen cue resets the
 * filter to All, builds the rows and opens the panel, so Set must arrive before Open for entries
 * to appear. Sort buttons rebuild the rows for one category and replay. Row building also computes
 * delayTime, which CoOpen and CoPlay wait on before running the base animation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zentenix.ProtocolService.Param;
using Zentenix.TeamColor;

namespace Zentenix
{
    public class TeamColorDictionaryPanel : UIElement, ICueReceiverBase , ICueReceiver<TeamColorCue>
    {
        /// <summary>リストの遅延用</summary>
        const float ListAnimationDeley = 0.1f;
        /// <summary>リスト表示数</summary>
        const int ListMaxNum = 5;
        /// <summary>リストの縦幅</summary>
        const int ListItemHeight = 96;
        /// <summary>リスト開始遅延</summary>
        const float ListStartAnimationDeley = 0.2f;

        [Serializable]
        public class ButtonGroup
        {
            /// <summary>全ソートボタン</summary>
            public UIButton SortAll;

            /// <summary>バッターソートボタン</summary>
            public UIButton SortBatter;

            /// <summary>ピッチャーソートボタン</summary>
            public UIButton SortPitcher;

            /// <summary>監督ソートボタン</summary>
            public UIButton SortManager;

            /// <summary>共通ソートボタン</summary>
            public UIButton SortCommon;
        }

        //【ParameterSet】
        public ButtonGroup Buttons;

        public UIScrollView ScrollView;

        /// <summary>リストアイテムプレハブ</summary>
        public GameObject ListPrefab;

        /// <summary>全体ソートボタン</summary>
        public UIToggle AllToggle;

        /// <summary>アニメーション処理中フラグ</summary>
        public bool animation = false;

        /// <summary>
        /// Built lazily on the first cue received.
        /// </summary>
        Cue.CallBackTable<TeamColorCue> callBackTable = null;

        /// <summary>ソート種別</summary>
        TeamColorSortType sortType = TeamColorSortType.All;

        /// <summary>
        /// Full, unfiltered list; the Set cue rebuilds it and GetExtendTeamColorInfo filters it.
        /// </summary>
        List<ExtendTeamColorInfo> extList;

        /// <summary>
        /// Set by SetupListAnimation to ListAnimationDeley plus the last animated row's delay; e.g.
        /// five rows give 0.1 + (0.2 + 0.1 * 4) = 0.7 seconds.
        /// </summary>
        float delayTime = 0;

        void Start()
        {
            extList = new List<ExtendTeamColorInfo>();
            // Registered here and removed again in OnDestroy.
            AddCueReceiver(Cue.Stream.TeamColor, this);

            var buttonGroup =
                new UIButton[]
                {
                    Buttons.SortAll,
                    Buttons.SortBatter,
                    Buttons.SortPitcher,
                    Buttons.SortManager,
                    Buttons.SortCommon
                };

            // All five buttons share one handler, which tells them apart through UIButton.current.
            UIButtonDelegater.DelegateAddAll(OnClickSortButtons, buttonGroup);
        }

        public override void OnDestroy()
        {
            RemoveCueReceiver(this);
            ListPrefab = null;

            base.OnDestroy();
        }

        protected override System.Collections.IEnumerator CoPlay(object o)
        {
            AllowInput = false;

            ScrollView.ResetPosition();

            // Waits for the longer of delayTime and 0.3 seconds, e.g. 0.7 seconds for five
            // animated rows; with no rows delayTime stays 0.1, so the wait is 0.3.
            float dTime = Math.Max(delayTime, 0.3f);
            yield return new WaitForSeconds(dTime);

            yield return StartCoroutine(base.CoPlay(o));

            AllowInput = true;
        }

        protected override System.Collections.IEnumerator CoOpen(object o)
        {
            AllowInput = false;

            animation = true;

            float dTime = Math.Max(delayTime, 0.3f);
            yield return new WaitForSeconds(dTime);

            SeHandler.Instance.Play(SeId.REVERSE);

            yield return StartCoroutine(base.CoOpen(o));

            AllowInput = true;
        }

        /// <summary>開始アニメが終わった時に呼ばれる。</summary>
        void UIEOpenFinished()
        {
            animation = false;
        }

        /// <summary>キュー配信を受け取る。</summary>
        public void OnReceivedCue(TeamColorCue cue)
        {
            if (callBackTable == null)
            {
                callBackTable = new Cue.CallBackTable<TeamColorCue>()
                {
                    { TeamColorCue.Id.DictionaryPanelOpen , OnReceivedCue_DictionaryPanelOpen},
                    { TeamColorCue.Id.DictionaryPanelSet , OnReceivedCue_DictionaryPanelSet},
                };
            }

            // Dispatches to the handler registered for the cue's id.
            callBackTable.Execute(cue);
        }

        /// <summary>特色図鑑リストセット</summary>
        /// <param name="cue">TeamColorCue</param>
        void OnReceivedCue_DictionaryPanelSet(TeamColorCue cue)
        {
            // The cast throws if the parameter is not a DictionaryInfo.
            TeamColorCue.DictionaryInfo info = (TeamColorCue.DictionaryInfo)cue.parameter;

            // Cleared first so that a repeated Set cue replaces the list instead of appending to
            // it.
            extList.Clear();
            var spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetAllTeamColorSpec(info.dictionaryList);
            foreach (TeamColorSpec tc in spec)
            {
                // A per-iteration copy for the lambda to capture.
                TeamColorSpec c = tc;
                // Find returns null when no info has this number; the entry is still added, with a
                // null colorInfo.
                TeamColorInfo colorInfo = info.colorsInfo.Find(l => l.teamColorNo == c.No);

                extList.Add(new ExtendTeamColorInfo{colorInfo = colorInfo, colorSpec = tc});
            }
        }

        /// <summary>オープンキュー受信</summary>
        /// <param name="cue">TeamColorCue</param>
        void OnReceivedCue_DictionaryPanelOpen(TeamColorCue cue)
        {
            // Every open starts unfiltered, and the All toggle is set to match.
            sortType = TeamColorSortType.All;

            ViewListSet(GetExtendTeamColorInfo((int)sortType));
            AllToggle.value = true;

            Open();
        }

        /// <summary>表示ソートボタンクリックイベント</summary>
        void OnClickSortButtons()
        {
            SeHandler.Instance.Play(SeId.OK);

            // Defaults to All, so SortAll, or any button that matches none of the four below,
            // selects the full list.
            var type = TeamColorSortType.All;
            if (UIButton.current == Buttons.SortBatter)
            {
                type = TeamColorSortType.Batter;
            }
            else if (UIButton.current == Buttons.SortPitcher)
            {
                type = TeamColorSortType.Pitcher;
            }
            else if (UIButton.current == Buttons.SortManager)
            {
                type = TeamColorSortType.Manager;
            }
            else if (UIButton.current == Buttons.SortCommon)
            {
                type = TeamColorSortType.Common;
            }

            // Clicking the active sort only plays the sound and leaves the list unchanged.
            if (type == sortType)
                return;

            sortType = type;

            //切り替え
            ViewListSet(GetExtendTeamColorInfo((int)sortType));
            Play();
        }

        /// <summary>ディスプレイリスト描画</summary>
        /// <param name="extendTeamColorInfo">特色パラメーターリスト</param>
        void ViewListSet(List<ExtendTeamColorInfo> extendTeamColorInfo)
        {
            //前回のリストをクリア
            ScrollView.GetComponent<UIScrollContent>().ClearAll();

            List<GameObject> objList = new List<GameObject>();

            foreach (ExtendTeamColorInfo itr in extendTeamColorInfo)
            {
                GameObject go = AddChild(ScrollView.gameObject, ListPrefab);
                go.GetComponent<TeamColorSelectListValue>().SelectDictionaryListValueSet(itr);
                objList.Add(go);
            }

            // 表示データインデックスを再設定する
            UIScrollContent uiSc = ScrollView.GetComponent<UIScrollContent>();
            uiSc.minIndex = 0;
            // An empty result gives maxIndex -1.
            uiSc.maxIndex = objList.Count - 1;

            //リストアニメーションセット
            SetupListAnimation(ScrollView, objList,
                        ListItemHeight, ListMaxNum, ListStartAnimationDeley, ListAnimationDeley);
        }

        /// <summary>アニメーションセット</summary>
        void SetupListAnimation(UIScrollView scrollView, List<GameObject> itemList,
                int itemHeight, int itemCountInPage, float startDelay, float incrementalDelay)
        {
            for (int i = 0; i < itemList.Count; i++)
            {
                GameObject item = itemList[i].gameObject;
                // Every row is first put at its final slot, e.g. row 3 at y = -288, so that
                // SortSimple and ResetPosition see the whole list's extent.
                item.transform.localPosition = new Vector3(0, -itemHeight * i, 0);
            }

            ScrollView.GetComponent<UIScrollContent>().SortSimple();

            scrollView.ResetPosition();

            // e.g. 8 rows animate only the first 5, while 3 rows animate all 3.
            int loopnum = Math.Min(itemList.Count, itemCountInPage);
            TweenPosition tpLast = null;

            delayTime = ListAnimationDeley;
            // Animated rows start one panel height below the origin and slide up to their slots.
            float y = -scrollView.panel.height;
            for (int i = 0; i < loopnum; i++)
            {
                GameObject item = itemList[i].gameObject;
                TweenPosition tp = item.GetComponent<TweenPosition>();
                tp.from = new Vector3(0, y, 0);
                tp.to = new Vector3(0, -itemHeight * i, 0);
                // Staggered delays: row i waits 0.2 + 0.1 * i seconds, so row 4 waits 0.6.
                tp.delay = startDelay + incrementalDelay * i;

                // Moved to the start point now so that the row does not show at its slot while its
                // delay runs.
                item.transform.localPosition = new Vector3(0, y, 0);

                tpLast = tp;
            }


            // Rows beyond the animated ones lose their tween and stay at their final slots.
            for (int i = loopnum; i < itemList.Count; i++)
            {
                GameObject item = itemList[i];
                UnityEngine.Object.Destroy(item.GetComponent<TweenPosition>());

                item.transform.localPosition = new Vector3(0, -itemHeight * i, 0);
            }

            if (tpLast != null)
            {
                delayTime += tpLast.delay;
                // When the last tween ends, the scrollbars and position are recomputed for the
                // final row layout; the handler then clears itself so it runs only once.
                tpLast.SetOnFinished(delegate
                {
                    scrollView.UpdateScrollbars();
                    scrollView.ResetPosition();

                    tpLast.onFinished.Clear();
                });
            }
        }

        /// <summary>チームカラー情報拡張リスト取得</summary>
        /// <param name="categoryType">表示カテゴリ(-1の時はリストそのまま)</param>
        List<ExtendTeamColorInfo> GetExtendTeamColorInfo(int categoryType)
        {
            // A negative category returns extList itself rather than a copy; otherwise rows are
            // kept when their spec's Category equals the sort type's integer value.
            if (categoryType <= -1)
            {
                return extList;
            }

            return extList.Where(e => e.colorSpec.Category == categoryType).ToList();

        }
    }
}
