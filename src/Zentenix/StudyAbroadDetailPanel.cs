/*
 * Fills and shows a detail panel for one training destination in response to StudyAbroad cues. On
 * DetailPanelOpen it asks the main panel to leave and fills the widgets from a list of place
 * specs. The last spec supplies the league name, explanation, logo and the star ratings for batter
 * and pitcher parameters, while each spec gives one price label. The panel then opens after a
 * 0.3-second delay. The StudyAbroadInfo captured from the first MainPanelOpen cue supplies the
 * parameter lists, and the close button sends the user back to the main panel.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zentenix.Define;
using Zentenix.ProtocolService.Param;

using Zentenix.StudyAbroad;

/// <summary>
/// 出稽古詳細説明パネル
/// </summary>
//-----------------------------------------
namespace Zentenix
{
    public class StudyAbroadDetailPanel : UIElement, ICueReceiver<StudyAbroadCue>
    {
        /// <summary>
        /// YPLabels needs one label per spec in the list; FielderParam and PitcherParam need one
        /// entry per value that GetBatterParamList and GetPicherParamList return.
        /// </summary>
        [System.Serializable]
        public class Widget
        {
            public UILabel[]    YPLabels;
            public UILabel      LeagueName;
            public UILabel      Explanation;
            public UISprite     Logo;
            public UIButton     CloseButton;
            public Parameter[]  FielderParam;
            public Parameter[]  PitcherParam;
        }
        /// <summary>
        /// One parameter slot: exactly one of OnIcon and OffIcon is shown, and Start takes the star
        /// sprite when the slot is on.
        /// </summary>
        [System.Serializable]
        public class Parameter
        {
            public GameObject   OnIcon;
            public GameObject   OffIcon;
            public UISprite     Start;
        }

        // 部品
        public Widget widget;
        /// <summary>
        /// Captured from the first MainPanelOpen cue only; PanelItemSet needs it for the parameter
        /// lists.
        /// </summary>
        private StudyAbroadInfo StudyAbroad = null;

        // コールバックテーブル
        //-----------------------------------------
        private Cue.CallBackTable<StudyAbroadCue> callBackTable = null;
        public void OnReceivedCue(StudyAbroadCue cue)
        {
            if (null == callBackTable)
            {
                // Only two cue ids are mapped, main-panel info and opening this panel.
                callBackTable = new Cue.CallBackTable<StudyAbroadCue>
				{
					{StudyAbroadCue.Id.MainPanelOpen, OnReceivedCue_InfoSet},
					{StudyAbroadCue.Id.DetailPanelOpen, OnReceivedCue_DetailPanelOpen},
				};
            }
            callBackTable.Execute(cue);
        }
        //-----------------------------------------

        // Use this for initialization
        //-----------------------------------------
        protected void Start()
        {
            AddCueReceiver(Cue.Stream.StudyAbroad, this);
            // The close button is wired through NGUI's onClick delegate list.
            EventDelegate.Add(widget.CloseButton.onClick, OnCloseButtonClick);
        }
        //-----------------------------------------

        // Update is called once per frame
        //-----------------------------------------
        protected void Update () {
	    }
        //-----------------------------------------
        public override void OnDestroy()
        {
            RemoveCueReceiver(this);
            base.OnDestroy();
        }

        private void OnReceivedCue_InfoSet(StudyAbroadCue cue)
        {
            if (StudyAbroad == null)
            {
                StudyAbroad = (StudyAbroadInfo)cue.parameter;
            }
        }

        private IEnumerator CoOpen()
        {
            yield return new WaitForSeconds(0.3f);
            SeHandler.Instance.Play((int)SeIndex.CATEGORY_ID.OP0000_BUTTON_START);  //出稽古開始SE
            Open();
        }

        private void OnReceivedCue_DetailPanelOpen(StudyAbroadCue cue)
        {
            // The main panel is told to leave before this panel is filled and opened.
            PostCue(new StudyAbroadCue(Cue.Category.UI, StudyAbroadCue.Id.MainPanelLeave));
            // The cue parameter must be a non-empty list of place specs, since the last element is
            // read.
            var abroadPlaceList = (List<AbroadPlaceSpec>)cue.parameter;
            PanelItemSet(abroadPlaceList);
            StartCoroutine(CoOpen());
        }

        private void PanelItemSet(List<AbroadPlaceSpec> specList)
        {
            // The last spec is used for everything except prices; an empty list throws here.
            var longSpec = specList[specList.Count() - 1];
            // 部品にデータ情報の組み込み
            widget.LeagueName.text = longSpec.LeagueName;
            // TextId names the league's explanation text, which is looked up for display.
            widget.Explanation.text = GetText(longSpec.TextId);
            widget.Logo.spriteName = "UIParts_league_" + longSpec.Logo;

            /// 予算表示
            foreach (var spLine in specList.Select( (x, i) => new { x, i }))
            {
                // Each spec's index selects its label, so three specs fill YPLabels 0 to 2.
                widget.YPLabels[spLine.i].text = spLine.x.Price + GetText(TextId.COMM_PARAMETER_YP);
            }

            /// 野手最大能力値
            int paramId = 0;
            // A positive value turns the slot on and picks a star sprite from its rank; zero or
            // below shows the off icon.
            foreach (var val in StudyAbroad.GetBatterParamList(longSpec))
            {
                if(val > 0)
                {
                    widget.FielderParam[paramId].OffIcon.SetActive(false);
                    widget.FielderParam[paramId].OnIcon.SetActive(true);
                    // The sprite name is the prefix plus the rank that paramRankSelector returns
                    // for the value.
                    widget.FielderParam[paramId].Start.spriteName = "UIParts_icon_star_" + StudyAbroadDefines.paramRankSelector.Rank(val);
                }
                else
                {
                    widget.FielderParam[paramId].OffIcon.SetActive(true);
                    widget.FielderParam[paramId].OnIcon.SetActive(false);
                }
                paramId++;
            }
            /// 投手最大能力値
            paramId = 0;
            // The counter restarts at 0 so pitcher values fill PitcherParam from its first slot,
            // by the same rule as the fielder slots.
            foreach (var val in StudyAbroad.GetPicherParamList(longSpec))
            {
                if(val > 0)
                {
                    widget.PitcherParam[paramId].OffIcon.SetActive(false);
                    widget.PitcherParam[paramId].OnIcon.SetActive(true);
                    widget.PitcherParam[paramId].Start.spriteName = "UIParts_icon_star_" + StudyAbroadDefines.paramRankSelector.Rank(val);
                }
                else
                {
                    widget.PitcherParam[paramId].OffIcon.SetActive(true);
                    widget.PitcherParam[paramId].OnIcon.SetActive(false);
                }
                paramId++;
            }
        }

        private void OnCloseButtonClick()
        {
            // とじるボタン
            SeHandler.Instance.Play((int)SeIndex.CATEGORY_ID.OP0000_BUTTON_BACK);
            // Closing sends the main panel back into view before this panel closes.
            PostCue(new StudyAbroadCue(Cue.Category.UI, StudyAbroadCue.Id.MainPanelReturn));
            Close();
        }
    }
}
