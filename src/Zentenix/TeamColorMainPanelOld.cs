/*
 * Drives the main team-colour screen: a server response fills four slots (two free, one platinum,
 * one ticket) and a scrolling list of the colours that no slot holds. Cues on the TeamColor stream
 * re-enter the panel: GoToMain resets state and rebuilds everything through SetData, while the
 * selected and not-selected cues refresh the random list and replay the entry tween. Clicks become
 * cues that open the select panel for a slot, request effect data for the colours in use, open the
 * ticket dialog or leave the screen. settingColorListItemProperty is the shared record of slot
 * contents that the select panel, the effect button and the random-list filter all read.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
    public class TeamColorMainPanelOld : MonoBehaviourExtends, ICueReceiver<TeamColorCue>
    {
        /// <summary>
        /// Extra tween delay per list row: row i of the random list starts 0.4 + 0.1 * i seconds
        /// after setup, so row 3 waits 0.7 s.
        /// </summary>
        private const float randomListAnimationDelay = 0.1f;
        /// <summary>
        /// Only the first seven random-list rows slide in; later rows are placed at once without a
        /// tween.
        /// </summary>
        private const int randomListMaxCount = 7;
        /// <summary>
        /// Vertical spacing between random-list rows in local units: row i sits at y = -56 * i, so
        /// row 3 is at -168.
        /// </summary>
        private const int playerListHeight = 56;

        // Widgets
        public WidgetGroup widgets;

        // Prefabs
        public  GameObject  randomTeamColorListPrefab;
        // Buttons
        public ButtonGroup Buttons;

        // Parameters
        public List<TeamColorListItemProperty> settingColorListItemProperty;
        /// <summary>
        /// Set when a colour is picked for a slot and cleared on GoToMain; the back button uses it
        /// to choose between a loss-caution dialog and a plain close, and the ticket dialog
        /// receives it.
        /// </summary>
        public bool isChanged;

        // CueReceiver
        private Cue.CallBackTable<TeamColorCue> callBackTable;

        // Private Properties
        private TeamOrganizationCue.TicketDialogParam ticketDialogParam;
        private TeamColorCue.PlayersAndTeamColorInfo playerAndTeamColorInfo;
        /// <summary>
        /// Reused payload for OpenSelectPanel, holding the first players from GoToMain, the sorted
        /// colour copy from SetData, and the slot being edited.
        /// </summary>
        private TeamColorCue.SelectTeamColorInfo selectTeamColorInfo;
        private UIPlayTween playTween;

        /// <summary>
        /// Colours shown in the scrolling list: a copy of allTeamColorList minus each colour
        /// already held by a slot, rebuilt on every refresh.
        /// </summary>
        private List<TeamColorInfo> randomTeamColorList;
        /// <summary>
        /// Every colour from the response, sorted ascending by teamColorNo.
        /// </summary>
        private List<TeamColorInfo> allTeamColorList;
        private List<GameObject> randomTeamColorListObjects;

        /// <summary>
        /// Reusable buffer for the effect button; it is cleared before each fill so ids from an
        /// earlier click do not repeat.
        /// </summary>
        private List<int> teamColorIdList;

        /// <summary>
        /// Frame ids of the four slots as read from the response; a selected property is routed
        /// back to its slot by comparing its frameId against these.
        /// </summary>
        private long FreeId_1;
        private long FreeId_2;
        private long PlatinumId;
        private long TicketId;

        // Unity Functions
        public override void Awake()
        {
            // The tween is replayed forward over the whole hierarchy each time the panel is shown
            // or refreshed, through CoAnimationPlay.
            playTween = gameObject.AddComponent<UIPlayTween>();
            playTween.includeChildren = true;
            playTween.playDirection = AnimationOrTween.Direction.Forward;
        }

        void Start()
        {

            AddCueReceiver(Cue.Stream.TeamColor, this);

            randomTeamColorList = new List<TeamColorInfo>();
            allTeamColorList = new List<TeamColorInfo>();
            randomTeamColorListObjects = new List<GameObject>();
            selectTeamColorInfo = new TeamColorCue.SelectTeamColorInfo();
            teamColorIdList = new List<int>();
            ticketDialogParam = new TeamOrganizationCue.TicketDialogParam();


            // set callback to buttons
            UIButton[] uiButtons = new UIButton[]
            {
                Buttons.freeSettingButton_1,
                Buttons.freeChangeButton_1,
                Buttons.freeSettingButton_2,
                Buttons.freeChangeButton_2,
                Buttons.platinumSettingButton,
                Buttons.platinumChangeButton,
                Buttons.ticketSettingButton,
                Buttons.ticketChangeButton,
                Buttons.effectButton,
                Buttons.alertButton,
                Buttons.plusButton,
                Buttons.backButton,
             };
            // All twelve buttons share one handler, which tells them apart by comparing
            // UIButton.current.
            UIButtonDelegater.DelegateAddAll(this.OnClick, uiButtons);

        }

        void Update()
        {
        }

        void OnDestroy()
        {
            RemoveCueReceiver(this);
        }

        private void OnClick()
        {
            // Started before the branch so every button that reaches this handler is locked while
            // its sound plays, whichever branch runs.
            StartCoroutine(CoClickSePlay(UIButton.current));

            // Each setting/change pair targets one slot (indices 0 and 1 are the free slots, 2
            // platinum, 3 ticket), and the list of all slot properties goes along so the select
            // panel can see what the other slots hold.
            if (UIButton.current == Buttons.freeChangeButton_1 || UIButton.current == Buttons.freeSettingButton_1)
            {
                selectTeamColorInfo.selectedProperty = widgets.settingTeamColorList[0].teamColorObject.Property;
                selectTeamColorInfo.otherProperty = settingColorListItemProperty;
                PostCue(new TeamColorCue(Cue.Category.UI, TeamColorCue.Id.OpenSelectPanel).With(selectTeamColorInfo));

            }
            else if (UIButton.current == Buttons.freeChangeButton_2 || UIButton.current == Buttons.freeSettingButton_2)
            {
                selectTeamColorInfo.selectedProperty = widgets.settingTeamColorList[1].teamColorObject.Property;
                selectTeamColorInfo.otherProperty = settingColorListItemProperty;
                PostCue(new TeamColorCue(Cue.Category.UI, TeamColorCue.Id.OpenSelectPanel).With(selectTeamColorInfo));

            }
            else if (UIButton.current == Buttons.platinumChangeButton || UIButton.current == Buttons.platinumSettingButton)
            {
                selectTeamColorInfo.selectedProperty = widgets.settingTeamColorList[2].teamColorObject.Property;
                selectTeamColorInfo.otherProperty = settingColorListItemProperty;
                PostCue(new TeamColorCue(Cue.Category.UI, TeamColorCue.Id.OpenSelectPanel).With(selectTeamColorInfo));
            }
            else if (UIButton.current == Buttons.ticketChangeButton || UIButton.current == Buttons.ticketSettingButton)
            {
                selectTeamColorInfo.selectedProperty = widgets.settingTeamColorList[3].teamColorObject.Property;
                selectTeamColorInfo.otherProperty = settingColorListItemProperty;
                PostCue(new TeamColorCue(Cue.Category.UI, TeamColorCue.Id.OpenSelectPanel).With(selectTeamColorInfo));
            }
            else if (UIButton.current == Buttons.effectButton)
            {
                // Only slots that hold a colour contribute, so with two slots filled the cue
                // carries two teamColorNo values.
                teamColorIdList.Clear();
                foreach (var teamColor in settingColorListItemProperty)
                {
                    if (teamColor.Info != null)
                    {
                        teamColorIdList.Add(teamColor.Info.teamColorNo);
                    }
                }
                PostCue(new TeamColorCue(Cue.Category.Data, TeamColorCue.Id.ColorEffectedPlayerInfo).With(teamColorIdList));

            }
            else if (UIButton.current == Buttons.plusButton || UIButton.current == Buttons.alertButton)
            {
                // The plus and alert buttons open the same ticket dialog; which of the two is
                // visible is decided in SetData by the remaining days.
                ticketDialogParam.type = TeamOrganizationCue.TicketDialogType.TeamColorUp;
                ticketDialogParam.isChanged = isChanged;
                // UpDateパネルを出すコマンド
                PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.TicketDialog).With(ticketDialogParam));

            }
            else if (UIButton.current == Buttons.backButton)
            {
                // Unconfirmed slot changes raise a TeamColorLost caution instead of closing;
                // TeamColorPanel handles that dialog's answer and plays the back tweens on OK.
                if (isChanged == true)
                {
                    PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.CautionDialog).With(TeamOrganizationCue.CautionDialogType.TeamColorLost));
                }
                else
                {
                    PostCue(new TeamColorCue(Cue.Category.UI, TeamColorCue.Id.CloseTeamColor));
                }
            }
        }

        private IEnumerator CoClickSePlay(UIButton currentButton)
        {
            // Disabling the button until the decide sound ends stops repeated clicks from posting
            // the same cue again.
            currentButton.isEnabled = false;

            SeHandler.Instance.Play((int)SoundEffectEnum.DECIDE_NORMAL);

            // Polled once per frame; the button is enabled the frame after the sound stops.
            while (SeHandler.Instance.IsPlaying((int)SoundEffectEnum.DECIDE_NORMAL))
            {
                yield return null;
            }

            currentButton.isEnabled = true;
        }

        #region ReceivedCue
        public void OnReceivedCue(TeamColorCue cue)
        {
            // The table is built on the first cue and reused; the lambdas cast the parameter with
            // as, so a parameter of another type arrives as null.
            if (this.callBackTable == null)
            {
                this.callBackTable = new Cue.CallBackTable<TeamColorCue>
                {
                    {TeamColorCue.Id.GoToMain,  c => OnReceivedCue_GoToMain(c, c.parameter as TeamColorCue.PlayersAndTeamColorInfo) },
                    {TeamColorCue.Id.GotoMainSelectedColor, c => OnReceivedCue_GotoMainSelectedColor(c, c.parameter as TeamColorListItemProperty) },
                    {TeamColorCue.Id.GotoMainNotSelectedColor, OnReceivedCue_GotoMainNotSelectedColor},
                    {TeamColorCue.Id.CloseTicketConfirm, c => OnReceivedCue_CloseTicketConfirm(c, c.parameter as TeamOrganizationCue.TicketDialogParam)},

                };
            }
            this.callBackTable.Execute(cue);
        }
        #endregion

        #region CueControl

        private void OnReceivedCue_GoToMain(TeamColorCue cue, TeamColorCue.PlayersAndTeamColorInfo info)
        {
            // The players come only with this cue and are kept for the select panel.
            selectTeamColorInfo.firstPlayers = info.players;
            this.isChanged = false;

            // The slot list must be emptied before SetData, because every slot drawn during
            // SetData appends to it; otherwise a second GoToMain would double the entries.
            settingColorListItemProperty = new List<TeamColorListItemProperty>();

            SetData(info.response);
            StartCoroutine(NGUIExtensions.CoAnimationPlay(playTween, gameObject, 0));
        }

        private void OnReceivedCue_GotoMainSelectedColor(TeamColorCue cue, TeamColorListItemProperty property)
        {

            // The property's frameId decides which slot shows it; if it matches none of the four
            // ids no slot is redrawn, but the change flag, decide button and list refresh below
            // still run.
            if (property.FrameInfo.param.frameId == this.FreeId_1)
            {
                // isStart is false, so the property is not appended to
                // settingColorListItemProperty here.
                ShowSettingTeamColorData(widgets.settingTeamColorList[0], property, false);
            }
            else if (property.FrameInfo.param.frameId == this.FreeId_2)
            {
                ShowSettingTeamColorData(widgets.settingTeamColorList[1], property, false);
            }
            else if (property.FrameInfo.param.frameId == this.PlatinumId)
            {
                ShowSettingTeamColorData(widgets.settingTeamColorList[2], property, false);
            }
            else if (property.FrameInfo.param.frameId == this.TicketId)
            {
                ShowSettingTeamColorData(widgets.settingTeamColorList[3], property, false);
            }

            // Marks unsaved changes and enables the decide button, which TeamColorPanel disables
            // again on close.
            this.isChanged = true;
            widgets.decideButton.isEnabled = true;
            SetRandomTeamColorData();
            StartCoroutine(NGUIExtensions.CoAnimationPlay(playTween, gameObject, 0));

        }

        /// <summary>
        /// Leaves the slots and the change flag untouched; only the random list is rebuilt and the
        /// entry tween replayed.
        /// </summary>
        private void OnReceivedCue_GotoMainNotSelectedColor(TeamColorCue cue)
        {
            // 未所持状態のテームカラーを選択した時の処理
            SetRandomTeamColorData();
            StartCoroutine(NGUIExtensions.CoAnimationPlay(playTween, gameObject, 0));
        }

        private void OnReceivedCue_CloseTicketConfirm(TeamColorCue cue, TeamOrganizationCue.TicketDialogParam param)
        {
            // Keeps the new day and ticket counts for the next ticket dialog, then puts the ticket
            // slot into the same open, empty state SetData uses for status 0, without assigning a
            // colour.
            ticketDialogParam.day = param.day;
            ticketDialogParam.ticketNum = param.ticketNum;

            NGUITools.SetActive(widgets.settingTeamColorList[3].BGIcon, false);
            NGUITools.SetActive(widgets.settingTeamColorList[3].BGlabel, false);
            NGUITools.SetActive(widgets.settingTeamColorList[3].BGEmpty, true);
            NGUITools.SetActive(widgets.effectRemainder, true);
            NGUITools.SetActive(widgets.ticketRemainder, false);
            widgets.settingTeamColorList[3].settingButton.GetComponent<UIButton>().isEnabled = true;
            // The day count shown here comes from the dialog, not from the last server response.
            widgets.ticketRestDays.text = param.day.ToString() + "日";
            NGUITools.SetActive(widgets.plusButton, true);
            NGUITools.SetActive(widgets.alertButton, false);
        }
        #endregion
        //   ---------------------------------------------------------


        private void SetData(GetTeamColorInfo.Response res)
        {
            // Copied before sorting so the response's own list keeps its order; the slot
            // assignments below search this sorted copy.
            allTeamColorList = new List<TeamColorInfo>(res.colors);
            // teamColorNoの昇順でソートする.
            allTeamColorList.Sort(CompareByTeamColorId);

            // Expects at least two free frames and one platinum and one ticket frame; slot widgets
            // 0 to 3 follow the same order.
            FreeId_1 = res.free[0].param.frameId;

            FreeId_2 = res.free[1].param.frameId;

            PlatinumId = res.platinum[0].param.frameId;

            TicketId = res.ticket[0].param.frameId;

            // The select panel gets its own copy, so later replacement of allTeamColorList does
            // not reach it.
            selectTeamColorInfo.colors = new List<TeamColorInfo>(allTeamColorList);

            ticketDialogParam.day = res.ticket[0].restDays;
            ticketDialogParam.ticketNum = res.ticketCnt;

            // TeamColorの割り振り
            SetTeamColorData(res.free[0], widgets.settingTeamColorList[0]);
            SetTeamColorData(res.free[1], widgets.settingTeamColorList[1]);
            // Status 0 opens the slot: background icon and label hidden, button enabled, colour
            // assigned from the frame. Any other status shows the icon and label, disables the
            // button and uses a property without colour info.
            if (res.platinum[0].status == 0)
            {
                NGUITools.SetActive(widgets.settingTeamColorList[2].BGIcon, false);
                NGUITools.SetActive(widgets.settingTeamColorList[2].BGlabel, false);
                widgets.settingTeamColorList[2].settingButton.GetComponent<UIButton>().isEnabled = true;
                SetTeamColorData(res.platinum[0], widgets.settingTeamColorList[2]);
            }
            else
            {
                // A null info makes ShowSettingTeamColorData show the setting button and the empty
                // background; the lines below then hide the empty background again.
                TeamColorListItemProperty platinumProperty = new TeamColorListItemProperty(null, res.platinum[0]);
                ShowSettingTeamColorData(widgets.settingTeamColorList[2], platinumProperty, true);
                NGUITools.SetActive(widgets.settingTeamColorList[2].BGIcon, true);
                NGUITools.SetActive(widgets.settingTeamColorList[2].BGlabel, true);
                NGUITools.SetActive(widgets.settingTeamColorList[2].settingButton, true);
                NGUITools.SetActive(widgets.settingTeamColorList[2].BGEmpty, false);
                widgets.settingTeamColorList[2].settingButton.GetComponent<UIButton>().isEnabled = false;
            }
            if (res.ticket[0].status == 0)
            {
                NGUITools.SetActive(widgets.settingTeamColorList[3].BGIcon, false);
                NGUITools.SetActive(widgets.settingTeamColorList[3].BGlabel, false);
                NGUITools.SetActive(widgets.effectRemainder, true);
                NGUITools.SetActive(widgets.ticketRemainder, false);
                widgets.settingTeamColorList[3].settingButton.GetComponent<UIButton>().isEnabled = true;
                widgets.ticketRestDays.text = res.ticket[0].restDays.ToString() + "日";
                SetTeamColorData(res.ticket[0], widgets.settingTeamColorList[3]);
                // 消去可能日数が３日以下ならボタンをすりかえる処理

                if (res.ticket[0].restDays <= 3)
                {
                    // With restDays 3 the alert button replaces the plus button; with 4 the plus
                    // button shows.
                    NGUITools.SetActive(widgets.plusButton, false);
                    NGUITools.SetActive(widgets.alertButton, true);
                }
                else
                {
                    NGUITools.SetActive(widgets.plusButton, true);
                    NGUITools.SetActive(widgets.alertButton, false);
                }
            }
            else
            {
                TeamColorListItemProperty ticketProperty = new TeamColorListItemProperty(null, res.ticket[0]);
                ShowSettingTeamColorData(widgets.settingTeamColorList[3], ticketProperty, true);
                NGUITools.SetActive(widgets.settingTeamColorList[3].BGIcon, true);
                NGUITools.SetActive(widgets.settingTeamColorList[3].BGlabel, true);
                NGUITools.SetActive(widgets.settingTeamColorList[3].settingButton, true);
                NGUITools.SetActive(widgets.settingTeamColorList[3].BGEmpty, false);
                // A ticket slot with non-zero status shows the ticket count instead of the
                // remaining effect days.
                NGUITools.SetActive(widgets.effectRemainder, false);
                NGUITools.SetActive(widgets.ticketRemainder, true);
                NGUITools.SetActive(widgets.plusButton, true);
                NGUITools.SetActive(widgets.alertButton, false);
                widgets.settingTeamColorList[3].settingButton.GetComponent<UIButton>().isEnabled = false;
                widgets.ticketCount.text = "チケット残り" + res.ticketCnt.ToString();
            }

            // Runs last because it filters against the slot list filled by the calls above.
            SetRandomTeamColorData();

        }

        private void SetTeamColorData(TeamColorFrameInfo frameInfo, SettingTeamColor teamColor)
        {
            // A frame whose teamColorNo is missing from the colour list still becomes a slot
            // property, only with null info, so the slot is drawn empty.
            if (allTeamColorList.Exists(a => a.teamColorNo == frameInfo.param.teamColorNo))
            {
                var teamColorInfo = allTeamColorList.Find(a => a.teamColorNo == frameInfo.param.teamColorNo);
                TeamColorListItemProperty freeProperty = new TeamColorListItemProperty(teamColorInfo, frameInfo);
                ShowSettingTeamColorData(teamColor, freeProperty, true);
            }
            else
            {
                TeamColorListItemProperty freeProperty = new TeamColorListItemProperty(null, frameInfo);
                ShowSettingTeamColorData(teamColor, freeProperty, true);
            }

        }
        
        /// <summary>
        /// Draws one slot and, when isStart is true, records its property in
        /// settingColorListItemProperty. A property with info shows the colour and the change
        /// button; one without shows the setting button and the empty background.
        /// </summary>
        private void ShowSettingTeamColorData(SettingTeamColor obj, TeamColorListItemProperty property, bool isStart)
        {
            obj.teamColorObject.SetData(property);

            if (isStart)
            {
                settingColorListItemProperty.Add(property);
            }
            if (property.Info != null)
            {
                NGUITools.SetActive(obj.teamColorObject.gameObject, true);
                NGUITools.SetActive(obj.changeButton, true);
                NGUITools.SetActive(obj.settingButton, false);
            }
            else
            {
                NGUITools.SetActive(obj.teamColorObject.gameObject, false);
                NGUITools.SetActive(obj.changeButton, false);
                NGUITools.SetActive(obj.settingButton, true);
                NGUITools.SetActive(obj.BGEmpty, true);
                
            }

        }

        private void SetRandomTeamColorData()
        {
            // Existing rows are cleared before the rebuild so repeated refreshes do not stack
            // duplicates.
            widgets.randomTeamColorView.GetComponent<UIScrollContent>().ClearAll();
            randomTeamColorListObjects.Clear();
            randomTeamColorList = new List<TeamColorInfo>(allTeamColorList);

            foreach (TeamColorListItemProperty settingProperty in settingColorListItemProperty)
            {
                // Removes each colour a slot holds, so with ten colours and three filled slots
                // holding distinct list entries seven rows remain.
                if (randomTeamColorList.Exists(a => a == settingProperty.Info))
                {
                    randomTeamColorList.Remove(settingProperty.Info);
                }
            }

            foreach (var t in randomTeamColorList)
            {
                TeamColorListItemProperty property = new TeamColorListItemProperty(t);
                // Each row is a new child of the view built from the prefab, bound to a property
                // that carries only colour info.
                GameObject newObject = NGUITools.AddChild(widgets.randomTeamColorView, randomTeamColorListPrefab);
                MainTeamColorListItem itemParam = newObject.GetComponent<MainTeamColorListItem>();
                itemParam.SetData(property);
                randomTeamColorListObjects.Add(newObject);
            }

            // SortSimple runs before the animation setup, which then sets each row's position
            // itself.
            widgets.randomTeamColorView.GetComponent<UIScrollContent>().SortSimple();

            // Rows are 56 apart and the first seven tween in, starting 0.4 s after setup and 0.1 s
            // apart.
            SetupListAnimation(
                widgets.randomTeamColorView.GetComponent<UIScrollView>(),
                randomTeamColorListObjects,
                playerListHeight,
                randomListMaxCount,
                0.4f,
                randomListAnimationDelay
                );
        }
        // アニメーションをセットアップする.
        private void SetupListAnimation(UIScrollView scrollView, List<GameObject> itemList,
            int itemHeight,
            int itemCountInPage,
            float startDelay,
            float incrementalDelay
        )
        {
            // The first pass puts every row in its final place so the scroll view is reset against
            // the final layout before the first rows are moved away.
            for (int i = 0; i < itemList.Count; ++i)
            {
                GameObject item = itemList[i].gameObject;
                item.transform.localPosition = new Vector3(0.0f, -itemHeight * i, 0.0f);
            }

            scrollView.ResetPosition();

            // With twelve rows only seven are tweened; with four rows all four are.
            int tweenedItemCount = Math.Min(itemList.Count, itemCountInPage);
            // Tweened rows start one panel height below the top and slide up; row 2 moves from y =
            // -height to y = -112 after 0.4 + 0.2 = 0.6 s.
            float offset = -scrollView.panel.height;

            for (int i = 0; i < tweenedItemCount; ++i)
            {
                GameObject item = itemList[i].gameObject;
                TweenPosition tweenPosition = item.GetComponent<TweenPosition>();
                tweenPosition.from = new Vector3(0.0f, offset, 0.0f);
                tweenPosition.to = new Vector3(0.0f, -itemHeight * i, 0.0f);
                tweenPosition.delay = startDelay + incrementalDelay * i;
                // The row jumps to the start point at once so it does not show in its final place
                // before its delay ends.
                item.transform.localPosition = new Vector3(0.0f, offset, 0.0f);
            }

            // Rows past the page limit lose their TweenPosition and are placed directly, so no
            // tween moves them later.
            for (int i = tweenedItemCount; i < itemList.Count; ++i)
            {
                GameObject item = itemList[i];
                Destroy(item.GetComponent<TweenPosition>());
                item.transform.localPosition = new Vector3(0.0f, -itemHeight * i, 0.0f);
            }
        }

        /// <summary>
        /// Ascending order by teamColorNo for List.Sort: 3 against 7 gives -4, so 3 sorts first.
        /// </summary>
        private static int CompareByTeamColorId(TeamColorInfo a, TeamColorInfo b)
        {
            return a.teamColorNo - b.teamColorNo;
        }

        /// <summary>
        /// Inspector-wired widgets; settingTeamColorList needs four entries in the order free 1,
        /// free 2, platinum, ticket, since the code indexes 0 to 3.
        /// </summary>
        [Serializable]
        public class WidgetGroup 
        {
            public List<SettingTeamColor> settingTeamColorList;
            public GameObject randomTeamColorView;
            public UILabel ticketCount;
            public UILabel ticketRestDays;
            public GameObject alertButton;
            public GameObject plusButton;
            public GameObject ticketRemainder;
            public GameObject effectRemainder;
            public UIButton decideButton;
        }

        /// <summary>
        /// One slot's widgets; the setting and change buttons alternate with whether the slot holds
        /// a colour, and BGIcon and BGlabel are shown when the slot's status is non-zero.
        /// </summary>
        [Serializable]
        public class SettingTeamColor
        {
            public MainTeamColorListItem teamColorObject;
            public GameObject BGIcon;
            public GameObject BGlabel;
            public GameObject BGEmpty;
            public GameObject settingButton;
            public GameObject changeButton;
        }
        /// <summary>
        /// Buttons wired to OnClick, each matched by reference against UIButton.current.
        /// </summary>
        [Serializable]
        public class ButtonGroup
        {
            public UIButton freeSettingButton_1;
            public UIButton freeChangeButton_1;
            public UIButton freeSettingButton_2;
            public UIButton freeChangeButton_2;
            public UIButton platinumSettingButton;
            public UIButton platinumChangeButton;
            public UIButton ticketSettingButton;
            public UIButton ticketChangeButton;
            public UIButton effectButton;
            public UIButton plusButton;
            public UIButton alertButton;
            public UIButton backButton;
        }
    }

}
