/*
 * Shows the team colors earned in a record as one list row per entry, with wrapped detail text and
 * pitcher and fielder lists highlighted by player ids. TeamColorPanelSet rebuilds everything and
 * shows the first entry at once. Each row's click handler later swaps in that row's text and
 * highlights, and records its number in selectId.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
    public class ResultTeamColorPanel : MonoBehaviourExtends
    {
        public GameObject[] setAreas;
        public GameObject listPrefab;
        public UILabel teamColorDetail;
        public EffectedTeamColorObject FielderListObject;
        public EffectedTeamColorObject PitcherListObject;
        RecordInfo recordInfo;
        /// <summary>
        /// Only a row click sets this, so it keeps its old value after TeamColorPanelSet until a
        /// row is picked.
        /// </summary>
        public int selectId = 0;

        // Use this for initialization
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
        }

        //実績チームカラー表示
        public void TeamColorPanelSet(RecordInfo record)
        {
            recordInfo = record;
            teamColorDetail.text = string.Empty;
            
            foreach (var setArea in setAreas)
            {
                //子がいれば削除
                for (int i = setArea.transform.childCount, index = 0; index < i; index++)
                {
                        Transform child = setArea.transform.GetChild(index);
                        Destroy(child.gameObject);
                    
                }
            }

            // Lists are first shown with no highlighted ids, which covers a record without team
            // colors.
            if (recordInfo.firstTeamBatterList != null && recordInfo.firstTeamPitcherList != null)
            {
                PitcherListObject.SetData(recordInfo.firstTeamPitcherList, new List<long>());
                FielderListObject.SetData(recordInfo.firstTeamBatterList, new List<long>());
            }

            int index2 = 0;

            HyphenationLabel hyphenation = new HyphenationLabel();

            if (recordInfo.teamColorInfo != null)
            {
                foreach (var teamColor in recordInfo.teamColorInfo)
                {
                    var detailTxt = ApplicationModel.Instance.GetTeamColorSpec(teamColor.teamColorNo).Text;

                    if (index2 == 0)
                    {
                        PitcherListObject.SetData(recordInfo.firstTeamPitcherList, teamColor.playerIds);
                        FielderListObject.SetData(recordInfo.firstTeamBatterList, teamColor.playerIds);
                        teamColorDetail.text = hyphenation.TextGetTest(detailTxt, 24, 3, teamColorDetail);
                       
                    }

                    // Entry n goes into setAreas[n], so setAreas needs at least as many slots as
                    // teamColorInfo has entries; numbering starts at 1, so the first row uses
                    // UIParts_text_teamcolor_1.
                    var item = NGUITools.AddChild(setAreas[index2], listPrefab);
                    item.GetComponent<ResultTeamColorList>().ListItemValueSet(teamColor, index2 + 1);
                    index2++;

                    // Each closure captures this iteration's own detailTxt, so clicking a row
                    // shows that row's text and not the last one's.
                    item.GetComponent<ResultTeamColorList>().clickAction = (goInfo) =>
                    {
                        selectId = goInfo.teamColorNo;
                        teamColorDetail.text = hyphenation.TextGetTest(detailTxt, 24, 3, teamColorDetail);

                        PitcherListObject.SetData(recordInfo.firstTeamPitcherList, goInfo.playerIds);
                        FielderListObject.SetData(recordInfo.firstTeamBatterList, goInfo.playerIds);

                    };
                }
            }
        }
    }
}
