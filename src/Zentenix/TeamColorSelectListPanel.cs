/*
 * Shows a scrollable list of team colors for one frame, lets the user pick one, and reports the
 * result back through cues. Cues on the TeamColor stream drive it: OpenTeamColor stores the shared
 * color data, OpenSelectPanel takes the frame being edited, rebuilds the list under the All sort
 * and opens the panel, and ReOpenTeamColor closes it if it is not idle. Each row gets a callback
 * into SelectColorInfoSet, the sort buttons rebuild the list, and Decide or Cancel posts a cue
 * back to the main panel. OpenTeamColor has to arrive before OpenSelectPanel, because building the
 * list reads teamColorData.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Zentenix {
    public class TeamColorSelectListPanel : UIElement, ICueReceiver<TeamColorCue> {
        /// <summary>
        /// Highest rank, used as the divisor that turns a color's rank into a slider value.
        /// </summary>
        const float MaxTeamColorRank = 8;

        [Serializable]
        public class WidgetsGroup
        {
            public UIScrollView ScrollView;
            public EffectedTeamColorObject FielderListObject;          
            public EffectedTeamColorObject PitcherListObject;
            public UISlider SelectColorBar;
            public UILabel SelectColorName;
            public UILabel SelectColorText;
        }

        [Serializable]
        public class ButtonGroup
        {
            public UIButton SortAll;
            public UIButton SortBatter;
            public UIButton SortPitcher;
            public UIButton SortManager;
            public UIButton SortCommon;
            public UIButton Decide;
            public UIButton Cancel;
        }

        public WidgetsGroup Widgets;
        public GameObject TeamColorListPrefab;
        public UIToggle AllToggle;
        public ButtonGroup Buttons;
        /// <summary>
        /// Built on the first received cue and maps each handled cue id to its handler method.
        /// </summary>
        private Cue.CallBackTable<TeamColorCue> callBackTable;

        private TeamColorData teamColorData;
        /// <summary>
        /// Frame received with OpenSelectPanel; Decide writes the chosen color number into it
        /// before posting its cue.
        /// </summary>
        private TeamColor.FrameData InitialSetColor;

        /// <summary>
        /// Current sort, compared in OnClickSortButtons so that tapping the active sort again does
        /// nothing.
        /// </summary>
        private TeamColor.TeamColorSortType sortType;
        private List<TeamColor.ExtendTeamColorInfo> extendTeamColorInfo;

        const float ListAnimationDeley = 0.1f;
        /// <summary>
        /// Only the first ListMaxNum rows get the slide-in tween, and rows past that are placed
        /// directly.
        /// </summary>
        const int ListMaxNum = 5;
        const int ListItemHeight = 80;
        const float ListStartAnimationDeley = 0.2f;

        // 該当列の選択したものを覚えておく
        private int selectTeamColorNo;
        /// <summary>
        /// Color numbers already set on other frames; their rows show the Selected marker, and
        /// choosing one keeps Decide disabled.
        /// </summary>
        private List<int> selectedList;

        void Start() 
        {
            selectedList = new List<int>();
            extendTeamColorInfo = new List<TeamColor.ExtendTeamColorInfo>();
            AddCueReceiver(Cue.Stream.TeamColor, this);
            // The five sort buttons share one handler that tells them apart by UIButton.current,
            // and Decide and Cancel share OnClickChangeButton in the same way.
            var sortButton = new UIButton[] { Buttons.SortAll, Buttons.SortBatter, Buttons.SortPitcher, Buttons.SortManager, Buttons.SortCommon };
            UIButtonDelegater.DelegateAddAll(OnClickSortButtons, sortButton);
            EventDelegate.Add(Buttons.Cancel.onClick, OnClickChangeButton);
            EventDelegate.Add(Buttons.Decide.onClick, OnClickChangeButton);
        }

        public override void OnDestroy() {
            RemoveCueReceiver(this);
            TeamColorListPrefab = null;
            base.OnDestroy();
        }

        /// <summary>
        /// Play follows a sort change, which has turned input off; input comes back only after the
        /// base play coroutine finishes.
        /// </summary>
        protected override IEnumerator CoPlay(object o) {
            yield return StartCoroutine(base.CoPlay(o));
            AllowInput = true;
        }

        protected override IEnumerator CoOpen(object o) {
            // Input stays blocked while the open animation runs and is turned back on after
            // base.CoOpen completes.
            AllowInput = false;
            SeHandler.Instance.Play(SoundResourcesSE.TabMenu);
            yield return StartCoroutine(base.CoOpen(o));
            AllowInput = true;
        }

        public void OnReceivedCue(TeamColorCue cue) {
            if (callBackTable == null) {
                callBackTable = new Cue.CallBackTable<TeamColorCue> {
                    {(int) TeamColorCue.Id.OpenTeamColor, OnReceivedCue_TeamColorDateSet},
                    {(int) TeamColorCue.Id.OpenSelectPanel, OnReceivedCue_OpenSelectPanel},
                    {(int) TeamColorCue.Id.ReOpenTeamColor, OnReceivedCue_ReOpenTeamColor}
                };
            }
            callBackTable.Execute(cue);
        }
        /// <summary>
        /// フレームパネルを押して、枠選択パネルにて呼ばれる
        /// </summary>
        /// <param name="cue"></param>
        void OnReceivedCue_OpenSelectPanel(TeamColorCue cue)
        {
            // 選択された枠のデータの受け取り
            InitialSetColor = (TeamColor.FrameData)cue.parameter;
            // Cleared so that an earlier pick is not carried into this frame; Decide stays
            // disabled until a row is tapped.
            selectTeamColorNo = 0;

            selectedList.Clear();
            // 取得済みカラーリストより、現在枠に設定されているカラーのものを除去し、selectedListへ格納
            selectedList = teamColorData.setColorIds.Where(s => (s != InitialSetColor.teamColorNo) && s > 0).ToList();
            // Every opening starts on the All sort with its toggle on, whatever sort was used last
            // time.
            sortType = TeamColor.TeamColorSortType.All;
            AllToggle.value = true;
            extendTeamColorInfo = teamColorData.GetExtendTeamColorInfo((int)sortType);
            SelectColorInfoDefaultSet();
            ViewListSet(); // リスト生成
            Buttons.Decide.isEnabled = false; 
            Open(null);
        }

        void OnReceivedCue_TeamColorDateSet(TeamColorCue cue) {
            // Only the first OpenTeamColor cue is kept, and later ones leave the stored data as it
            // was.
            if (teamColorData == null) {
                teamColorData = (TeamColorData)cue.parameter;
            }
        }

        void OnReceivedCue_ReOpenTeamColor(TeamColorCue cue) {
            // 閉じていなければ閉じる
            if (State != ElementState.Idle) {
                Close(null);
            }
        }

        void SelectColorInfoDefaultSet()
        {
            Widgets.SelectColorName.text = string.Empty;
            Widgets.SelectColorText.text = string.Empty;
            Widgets.SelectColorBar.value = 0.0f;
            Widgets.PitcherListObject.SetDataClear();
            Widgets.FielderListObject.SetDataClear();
        }

        void SelectColorInfoSet(int teamColorNo) {
            // An empty list or color number 0 is ignored, leaving the previous details and the
            // Decide state unchanged.
            if ((extendTeamColorInfo.Count == 0) || (teamColorNo == 0)) return;
            // Decide is enabled only for colors not used on another frame; picking a used color
            // still shows its details, but it cannot be decided.
            Buttons.Decide.isEnabled = true;
            if (selectedList.IndexOf(teamColorNo) >= 0)
            {
                Buttons.Decide.isEnabled = false;  
            }

            selectTeamColorNo = teamColorNo;
            var colorSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetTeamColorSpec(teamColorNo);
            Widgets.SelectColorName.text = colorSpec.Name;
            Widgets.SelectColorText.text = colorSpec.Text;
            // Rank scaled to the slider range: rank 4 gives 4 / 8 = 0.5.
            Widgets.SelectColorBar.value = ((float)colorSpec.Rank) / MaxTeamColorRank;
            // The tapped color's entry supplies the player ids passed to the pitcher and fielder
            // lists.
            var orgenizedTeamColorInfo = extendTeamColorInfo.Where(e => e.colorInfo.teamColorNo == teamColorNo).First();
            Widgets.PitcherListObject.SetData(teamColorData.pitcherPlayers, orgenizedTeamColorInfo.colorInfo.playerIds);
            Widgets.FielderListObject.SetData(teamColorData.fielderPlayers, orgenizedTeamColorInfo.colorInfo.playerIds);
        }

        void ViewListSet(){

            // Old rows are cleared first, so each rebuild holds only the rows of the current sort.
            Widgets.ScrollView.GetComponent<UIScrollContent>().ClearAll();
            var listObjects = new List<GameObject>();

            // リスト生成
            foreach (var info in extendTeamColorInfo)
            {
                var list = AddChild(Widgets.ScrollView.gameObject, TeamColorListPrefab);
                // Each row receives the selected list for its marker and SelectColorInfoSet as its
                // tap callback.
                list.GetComponent<TeamColorSelectListValue>().SelectListValueSet(info, selectedList, SelectColorInfoSet);
                listObjects.Add(list);
            }
            var content = Widgets.ScrollView.GetComponent<UIScrollContent>();
            content.SortSimple();

            transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);

            SetupListAnimation(Widgets.ScrollView, listObjects, ListItemHeight, ListMaxNum, ListStartAnimationDeley, ListAnimationDeley);
        }

        /// <summary>
        /// Lays the rows out top to bottom at itemHeight spacing. It then gives the first
        /// itemCountInPage rows a tween from one panel height below the origin up to their slots,
        /// with delays staggered by incrementalDelay. With 0.2 and 0.1, row 0 waits 0.2 s and row 4
        /// waits 0.6 s. Rows past the page lose their tween and stay in place.
        /// </summary>
        void SetupListAnimation(UIScrollView scrollView, List<GameObject> itemList, int itemHeight, int itemCountInPage, float startDelay, float incrementalDelay) {
            for (int i = 0; i < itemList.Count; ++i) {
                var item = itemList[i].gameObject;
                // Row i sits at y = -itemHeight * i; with a height of 80, row 2 is at -160.
                item.transform.localPosition = new Vector3(0, -itemHeight * i, 0);
            }
            // The scroll view is reset against the final layout before the animated rows are moved
            // to their start point.
            scrollView.ResetPosition();

            int maxCountInScreen = Math.Min(itemList.Count, itemCountInPage);

            TweenPosition tpLast = null;
            float scroll = -scrollView.panel.height;
            for(int i = 0; i < maxCountInScreen; ++i) {
                var item = itemList[i].gameObject;
                var anim = item.GetComponent<TweenPosition>();
                anim.from = new Vector3(0, scroll, 0);
                anim.to = new Vector3(0, -itemHeight * i, 0);
                anim.delay = startDelay + incrementalDelay * i;
                // Rows start at the from point so that none is seen in its slot before its delay
                // runs out.
                item.transform.localPosition = new Vector3(0, scroll, 0);
                tpLast = anim;
            }
            for (int i = maxCountInScreen; i < itemList.Count; ++i) {
                var item = itemList[i];
                // Rows below the first page keep no tween and hold their final position.
                Destroy(item.GetComponent<TweenPosition>());
                item.transform.localPosition = new Vector3(0, -itemHeight * i, 0);
            }
            if (tpLast != null) {
                // When the tween of the last animated row ends, the scrollbars and the position
                // are refreshed, and the handler clears itself so it runs once.
                tpLast.SetOnFinished(() => {
                    scrollView.UpdateScrollbars();
                    scrollView.ResetPosition();
                    tpLast.onFinished.Clear();
                });
            }
            scrollView.ResetPosition();
        }

        void OnClickSortButtons()
        {
            SeHandler.Instance.Play(SoundResourcesSE.Tap);
            // Any sender other than the four named buttons, SortAll included, falls through to
            // All.
            TeamColor.TeamColorSortType tmpSortType = TeamColor.TeamColorSortType.All;
            // どのボタンが押されたか
            if (UIButton.current == Buttons.SortBatter)
            {
                tmpSortType = TeamColor.TeamColorSortType.Batter;
            }
            else if (UIButton.current == Buttons.SortPitcher)
            {
                tmpSortType = TeamColor.TeamColorSortType.Pitcher;
            }
            else if (UIButton.current == Buttons.SortManager)
            {
                tmpSortType = TeamColor.TeamColorSortType.Manager;
            }
            else if (UIButton.current == Buttons.SortCommon)
            {
                tmpSortType = TeamColor.TeamColorSortType.Common;
            }
            // 同じボタンの場合は無視
            if (tmpSortType == sortType) return;

            // Input stays off until the play started below finishes and CoPlay turns it back on.
            AllowInput = false;
            sortType = tmpSortType;
            extendTeamColorInfo = teamColorData.GetExtendTeamColorInfo((int)sortType);
            ViewListSet();
            Play(null);
        }

        void OnClickChangeButton()
        {
            if (UIButton.current == Buttons.Cancel)
            {
                PostCue(new TeamColorCue(Cue.Category.UI, TeamColorCue.Id.ReturnMainPanel));
                SeHandler.Instance.Play(SoundResourcesSE.Back);
                Close(null);
            }
            else if (UIButton.current == Buttons.Decide)
            {
                SeHandler.Instance.Play(SoundResourcesSE.Tap);
                // A nonzero color that differs from the frame's current one is written into the
                // frame, and the panel is not closed here. Otherwise Decide acts like Cancel, but
                // with the Tap sound.
                if (selectTeamColorNo > 0 && (selectTeamColorNo != InitialSetColor.teamColorNo))
                {
                    InitialSetColor.teamColorNo = selectTeamColorNo;
                    PostCue(new TeamColorCue(Cue.Category.UI, TeamColorCue.Id.GotoMainSelectedColor));   // 確認パネルはMainとは異なるPanelのため、メインパネルまで戻ってから呼ぶ
                }
                else
                {
                    PostCue(new TeamColorCue(Cue.Category.UI, TeamColorCue.Id.ReturnMainPanel));
                    Close(null);                
                }
            }
        }
    }
}
