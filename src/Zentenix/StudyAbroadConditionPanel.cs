/*
 * Screen that lists study-abroad conditions, driven by cues on the StudyAbroad stream from Start
 * until OnDestroy. A MainPanelOpen cue stores the study-abroad info, and SetTicketInfo fills the
 * ticket count and caption. ConditionPanelOpen tells the main panel to leave, pushes a help page
 * and builds the list. ListSet makes one StudyAbroadConditionList row per entry, lays the rows out
 * at fixed spacing and opens the panel after a delay. The close button reverses the open steps,
 * while a ReturnAbroadPlayer cue closes the panel directly.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
    /// <summary>
    /// 「留学するの条件」画面
    /// </summary>
    public class StudyAbroadConditionPanel : UIElement, ICueReceiverBase, ICueReceiver<StudyAbroadCue>
    {
        //--------------------------------------------------
        // 定数
        const float ListAnimationDeley = 0.1f;

        /// <summary>
        /// Rows in the first page and the vertical spacing between rows; row 3 sits at y = -312.
        /// </summary>
        const int ListMaxNum = 4;
        const int ListItemHeight = 104;
        const float ListStartAnimationDeley = 0.2f;

        /// <summary>
        /// Built on the first received cue.
        /// </summary>
        private Cue.CallBackTable<StudyAbroadCue> callBackTable;
        //--------------------------------------------------
        /// <summary>
        /// Unity の Editor からコンポーネントを登録してください。
        /// </summary>
        [System.Serializable]
        public class WidgetCollection
        {
            /// <summary>
            /// ScrollView の UI コンポーネント。
            /// </summary>
            public UIScrollView ScrollView;

            /// <summary>
            /// TicketCountLabel の UI コンポーネント。
            /// </summary>
            public UILabel TicketCountLabel;

            /// <summary>
            /// CaptionLabel の UI コンポーネント。
            /// </summary>
            public UILabel CaptionLabel;

            /// <summary>
            /// CloseButton の UI コンポーネント。
            /// </summary>
            public UIButton CloseButton;

        }
        public WidgetCollection widget;
        public GameObject listPrefab;

        /// <summary>
        /// 留学情報
        /// </summary>
        private StudyAbroadInfo StudyAbroad;
        private StudyAbroadMainPanel mainPanel;
        public void OnReceivedCue(StudyAbroadCue cue)
        {
            if (callBackTable == null)
            {
                // Three ids are wrapped by Define.ButtonTable.Push; ReturnAbroadPlayer is used as
                // it stands.
                callBackTable = new Cue.CallBackTable<StudyAbroadCue>()
                {
                    {Define.ButtonTable.Push(StudyAbroadCue.Id.MainPanelOpen) , OnReceivedCue_InfoSet},
                    {Define.ButtonTable.Push(StudyAbroadCue.Id.ConditionPanelOpen) , OnReceivedCue_ConditionPanelOpen},
                    {Define.ButtonTable.Push(StudyAbroadCue.Id.SetTicketInfo) , OnReceivedCue_SetTicketInfo},
                    { StudyAbroadCue.Id.ReturnAbroadPlayer, c => {
                         // Closes directly, without the sound, the MainPanelReturn cue or the help
                         // pop that ConditionPanelClose performs.
                         Close();
                        } 
                    }
                    ,
                };
            }
            callBackTable.Execute(cue);
        }

        //--------------------------------------------------
        // override MonoBehaviour

        void Start()
        {
            // Finds Label_Count and Label by name, with the flag true, and overwrites the
            // inspector's ticket and caption labels with them.
            UnityEngine.GameObject ob = UnityExtention.FindChild(gameObject, "Label_Count", true);
            widget.TicketCountLabel = ob.GetComponent<UILabel>();

            ob = UnityExtention.FindChild(gameObject, "Label", true);
            widget.CaptionLabel = ob.GetComponent<UILabel>();

            AddCueReceiver(Cue.Stream.StudyAbroad, this);

            EventDelegate.Add(widget.CloseButton.onClick, () => {

                ConditionPanelClose();

            });
            // Found once here and used on open and close to push and pop the help page.
            mainPanel = FindElement<StudyAbroadMainPanel>();
            
        }

        public override void OnDestroy()
        {
            RemoveCueReceiver(this);

            listPrefab = null;

            base.OnDestroy();

        }
        /// <summary>
        /// 留学情報整形取得
        /// </summary>
        /// <param name="cue"></param>
        void OnReceivedCue_InfoSet(StudyAbroadCue cue)
        {
            // Only the first info is kept; later MainPanelOpen cues are ignored. The parameter
            // must be a StudyAbroadInfo, or the cast throws.
            if(StudyAbroad == null)
            {
                StudyAbroad = (StudyAbroadInfo)cue.parameter;
            }
        }

        /// <summary>
        /// 画面開くイベント
        /// </summary>
        /// <param name="cue"></param>
        void OnReceivedCue_ConditionPanelOpen(StudyAbroadCue cue)
        {
            SeHandler.Instance.Play(0);
            // Tells the main panel to leave before the list is built.
            PostCue(new StudyAbroadCue(Cue.Category.UI, StudyAbroadCue.Id.MainPanelLeave));

            if(mainPanel.topBarWorker != null)
            {
                // Paired with HelpButton.Pop in ConditionPanelClose.
                mainPanel.topBarWorker.HelpButton.Push(Define.UnifiedUrl.Id.ReinforcementStudyingabroadDetailed);
            }
            
            // Needs StudyAbroad to have been set by an earlier MainPanelOpen cue.
            ListSet();
        }
        /// <summary>
        /// チケット情報の初期設定
        /// </summary>
        /// <param name="cue"></param>
        void OnReceivedCue_SetTicketInfo(StudyAbroadCue cue)
        {
            // The as cast yields null for any other parameter type.
            var ticketInfo = cue.parameter as Zentenix.ProtocolService.Param.SimpleItemInfo;
            // The multiplication text is followed by the count, so 3 tickets appends 3.
            widget.TicketCountLabel.text = GetText(TextId.COMM_MULTIPLICATION) + ticketInfo.itemNum.ToString();
            var itemSpec = ApplicationModel.Instance.GetItemSpec(ticketInfo.itemId);
            // Uses a fixed fallback name when no item spec exists for the id.
            string itemName = (itemSpec != null) ? itemSpec.Name : "留学短縮チケット(仮)";

            widget.CaptionLabel.text = GetText(TextId.ABROAD_LA_PLAYER_INFO_MSG, new Dictionary<TextWildCard, string> { { TextWildCard.ItemName, itemName }});
        }

        private void ConditionPanelClose()
        {
            SeHandler.Instance.Play(1);
            // Tells the main panel to return before this panel closes.
            PostCue(new StudyAbroadCue(Cue.Category.UI, StudyAbroadCue.Id.MainPanelReturn));
            if (mainPanel.topBarWorker != null)
            {
                mainPanel.topBarWorker.HelpButton.Pop();
            }
            Close();
        }

        private IEnumerator CoOpen()
        {
            // Waits 0.3 s of scaled time, plays the sound, then opens.
            yield return new WaitForSeconds(0.3f);
            SeHandler.Instance.Play(3);
            Open();
        }

        public void ListSet()
        {
            // Calls ClearAll first, then adds one row per entry in list order.
            widget.ScrollView.GetComponent<UIScrollContent>().ClearAll();

            // 送られてきたパラメータの分、リストを作る。
            List<GameObject> ListItem = new List<GameObject>();

            foreach (Zentenix.StudyAbroad.StudyAbroadList item in StudyAbroad.studyAbroadList) {

                GameObject listObj = AddChild(widget.ScrollView.gameObject, listPrefab);

                // Passes the facility level on so each row can compute its potential.
                listObj.GetComponent<StudyAbroadConditionList>().DataSet(item, StudyAbroad.facilityLevel);

                ListItem.Add(listObj);
            }
            SetupListAnimation(widget.ScrollView, ListItem, ListItemHeight, ListMaxNum, 0f, ListAnimationDeley);
        }
        /// <summary>
        /// Places every row at -itemHeight × i, runs SortSimple and ResetPosition, then places the
        /// rows again. The first min(count, itemCountInPage) rows are simply positioned. Later rows
        /// also lose their TweenPosition. With 6 items, rows 0–3 sit at 0 to -312, and rows 4 and 5
        /// at -416 and -520 without tweens.
        /// </summary>
        private void SetupListAnimation(UIScrollView scrollView, List<GameObject> itemList, int itemHeight, int itemCountInPage, float startDelay, float incrementalDelay)
        {
            // UIGridコンポーネントの影響を受けなくするため
            for (int i = 0; i < itemList.Count; i++)
            {
                GameObject item = itemList[i].gameObject;
                item.transform.localPosition = new Vector3(0, -itemHeight * i);
            }

            // SortSimple uses the widget's scroll view; ListSet passes that same object as
            // scrollView.
            widget.ScrollView.GetComponent<UIScrollContent>().SortSimple();
            scrollView.ResetPosition();

            // For 6 items and a page of 4 this gives 4; for 2 items, 2.
            int animationTargetNum = Math.Min(itemList.Count, itemCountInPage);
            float beginYPosition = -scrollView.panel.height;

            for (int i = 0; i < animationTargetNum; i++)
            {
                GameObject item = itemList[i].gameObject;
                // Positions are set again after the sort and reset, so the final layout is the
                // fixed spacing.
                item.transform.localPosition = new Vector3(0, -itemHeight * i);
            }
            for (int i = animationTargetNum; i < itemList.Count; i++)
            {
                GameObject item = itemList[i];
                if (item.GetComponent<TweenPosition>() != null)
                    Destroy(item.GetComponent<TweenPosition>());
                item.transform.localPosition = new Vector3(0, -itemHeight * i, 0);
            }
             // Opening starts only after the rows are laid out.
             StartCoroutine(CoOpen());
        }

        void OnReceivedCue_Close(StudyAbroadCue c) {
            Close();
        }
    }
}
