/*
 * Shows a team's past records in a panel with two pages: a per-season summary list, and a detail
 * list for one category (pennant, interleague, climax, final, training) under one stat tab (rank,
 * batting, pitching, fielding). Start must run before Setup, because Setup fills rows through the
 * scroll view controllers that Start creates. Setup writes the season rows at once and keeps each
 * category's detail rows in memory. Only seasons that appear in the summary list are kept, each
 * paired with that season's league rank. Later drumroll choices and tab changes go through
 * SetScrollView, which swaps pages and rebuilds the detail rows only when the category or tab
 * changes.
 */
using UnityEngine;
using CommonDefine = Zentenix.Define.CommonDefine;
using System.Collections.Generic;

namespace Zentenix
{
    public class OwnerInformationOwnerPanel_Record : UIElement
    {
        public WidgetCollection widgets;
        public GameObject pageSeason;
        public GameObject pageDetail;
        public UIScrollView  scrollViewSeason;
        public UIScrollView  scrollViewDetail;

        /// <summary>
        /// Row templates for the season list. Rows alternate between entry 0 and entry 1 via idx %
        /// 2, so this list needs at least two entries.
        /// </summary>
        public List<GameObject> listItemSeasons = null;
        /// <summary>
        /// Row templates for the detail list, alternated the same way as listItemSeasons, so it
        /// also needs at least two entries.
        /// </summary>
        public List<GameObject> listItemDetails = null;
        /// <summary>
        /// Column header labels, filled in order by SetDetailsCaption. Entry N takes the caption
        /// for the Label_(N+1) column of the detail rows.
        /// </summary>
        public List<UILabel> labelDetailCaptions = null;
        /// <summary>
        /// Detail rows per category, built by Setup and read by SetScrollView. They stay null until
        /// Setup runs, so Setup must come before any detail category is shown.
        /// </summary>
        private List<DetailParameter> listPennantParamter = null;
        private List<DetailParameter> listInterleagueParamter = null;
        private List<DetailParameter> listClimaxParamter = null;
        private List<DetailParameter> listFinalParamter = null;

        private List<DetailParameter> listTrainingParamter = null;

        /// <summary>
        /// The category and tab last rendered by SetScrollView. Both start at None, so the first
        /// real request always renders. Later requests that match both values return early.
        /// </summary>
        private Category selectCategory = Category.None;
        private SubCategory selectSubCategory = SubCategory.None;

        /// <summary>
        /// Controllers for the season list and the detail list. Start creates them and OnDestroy
        /// disposes them.
        /// </summary>
        private AppUIScrollViewController scrollViewController;
        private AppUIScrollViewController scrollViewControllerDetail;

        /// <summary>
        /// Serializable so these nested references can be assigned in the Unity inspector as a
        /// single field of the panel.
        /// </summary>
        [System.Serializable]
        public class WidgetCollection
        {
            public UILabel      labelCategory;
            public UIButton     buttonCategory;
            public UIButton     buttonDecideCategory;
            public UIButton     buttonCancelCategory;
            public UIDrumrollWindow     drumrollCategory;
            public UIToggle     toggleTabRank;
            public UIToggle     toggleTabBatting;
            public UIToggle     toggleTabPitching;
            public UIToggle     toggleTabFielding;
        }

        /// <summary>
        /// カテゴリ定義
        /// </summary>
        private enum Category
        {
            /// <summary>
            /// The values from Season to Training are 0 to 5 and serve as drumroll element ids.
            /// OnClick casts the selected id straight back to Category, so the numbering must stay
            /// aligned with the drumroll entries built in Enable.
            /// </summary>
            None        = -1,
            Season,
            Pennant,
            Interleague,
            Climax,
            Final,
            Training,
        }

        /// <summary>
        /// Chooses which eight stats fill Label_1 to Label_8 of each detail row and which caption
        /// list SetDetailsCaption uses. None leaves both untouched.
        /// </summary>
        private enum SubCategory
        {
            None        = -1,
            Rank,
            Batting,
            Pitching,
            Fielding,
        }

        /// <summary>
        /// A flat copy of one detail record from the response. It adds the league rank that Setup
        /// looks up from the season summary list, because the detail record itself does not supply
        /// it here.
        /// </summary>
        private class DetailParameter
        {
            public int      season = 0;                     /// シーズン
            public int      leagueRank = 0;
            public int      rank = 0;                       /// 順位
            public int      gameNum = 0;                    /// 試合数
            public int      winNum = 0;                     /// 勝利
            public int      loseNum = 0;                    /// 敗戦
            public int      drawNum = 0;                    /// 分
            public int      score = 0;                      /// 得点
            public int      lost = 0;                       /// 失点
            public double   winAverage = 0.0f;             /// 勝率
            public int      batNum = 0;                     /// 打席数
            public int      hitNum = 0;                     /// 安打数
            public int      hrNum = 0;                      /// 本塁打数
            public int      rbi = 0;                        /// 打点数
            public int      storenNum = 0;                  /// 盗塁数
            public double   highbaseAverage = 0.0f;        /// 長打率
            public double   hitAverage = 0.0f;             /// 打率
            public int      holdNum = 0;                    /// ホールド
            public int      saveNum = 0;                    /// セーブ
            public int      inningNum = 0;                  /// 投球回
            public int      strikeoutNum = 0;               /// 奪三振
            public double   earnedRunAverage = 0.0f;       /// 防御率
            public int      fieldingChanceNum = 0;          /// 刺殺数
            public int      stabbingNum = 0;                /// 捕殺数
            public int      assistNum = 0;                  /// 補助数
            public int      errorNum = 0;                   /// 失策数
            public int      doublePlayNum = 0;              /// 併殺数
            public int      caughtStealingNum = 0;          /// 盗塁刺数
            public double   fieldingAverage = 0.0f;        /// 守備率

            /// <summary>
            /// calss_rank comes from the season summary entry with the same season number, and it
            /// is stored as leagueRank for the class column of detail rows.
            /// </summary>
            public DetailParameter( ProtocolService.Param.BaseBallTeamSeasonRecordDetail record, int calss_rank )
            {
                season = record.season;
                leagueRank = calss_rank;
                rank = record.rank;
                gameNum = record.gameNum;
                winNum = record.winNum;
                loseNum = record.loseNum;
                drawNum = record.drawNum;
                score = record.score;
                lost = record.lost;
                winAverage = record.winAverage;
                batNum = record.batNum;
                hitNum = record.hitNum;
                hrNum = record.hrNum;
                rbi = record.rbi;
                storenNum = record.storenNum;
                highbaseAverage = record.highbaseAverage;
                hitAverage = record.hitAverage;
                holdNum = record.holdNum;
                saveNum = record.saveNum;
                inningNum = record.inningNum;
                strikeoutNum = record.strikeoutNum;
                earnedRunAverage = record.earnedRunAverage;
                fieldingChanceNum = record.fieldingChanceNum;
                stabbingNum = record.stabbingNum;
                assistNum = record.assistNum;
                errorNum = record.errorNum;
                doublePlayNum = record.doublePlayNum;
                caughtStealingNum = record.caughtStealingNum;
                fieldingAverage = record.fieldingAverage;
            }
        }

        public void Start()
        {
            // Both controllers wrap the scroll view and its vertical scroll bar. They must exist
            // before Setup or SetScrollView add rows.
            scrollViewController = new AppUIScrollViewController( scrollViewSeason.gameObject, scrollViewSeason.verticalScrollBar.gameObject, false);
            scrollViewControllerDetail = new AppUIScrollViewController( scrollViewDetail.gameObject, scrollViewDetail.verticalScrollBar.gameObject, false);

            // Resetting to None makes the first SetScrollView call from Setup differ from the
            // stored state, so it is not skipped.
            selectCategory = Category.None;
            selectSubCategory = SubCategory.None;

            Basic.AllowInput = true;
            // The category button's own handler only plays the click and dialog-open sounds.
            EventDelegate.Add(widgets.buttonCategory.onClick, () =>
            {
                SeHandler.Play( SystemSeID.Click );
                SeHandler.Play( SystemSeID.DialogOpen );
            } );

           
            // All four tabs share OnChange, which tells them apart through UIToggle.current.
            EventDelegate.Add(widgets.toggleTabRank.onChange,OnChange );
            EventDelegate.Add(widgets.toggleTabBatting.onChange,OnChange );
            EventDelegate.Add(widgets.toggleTabPitching.onChange,OnChange );
            EventDelegate.Add(widgets.toggleTabFielding.onChange,OnChange );

        }

        /// <summary>
        /// Empties and drops the lists and widget references, and disposes both scroll view
        /// controllers. base.OnDestroy runs last, after this panel's own cleanup.
        /// </summary>
        public override void OnDestroy()
        {
            if (listItemSeasons != null)
            {
                listItemSeasons.Clear();
                listItemSeasons = null;
            }

            if (listItemDetails != null)
            {
                listItemDetails.Clear();
                listItemDetails = null;
            }
            widgets = null;
            pageSeason = null;
            pageDetail = null;
            scrollViewSeason = null;
            scrollViewDetail = null;

            if (scrollViewController != null)
            {
                scrollViewController.Dispose();
                scrollViewController = null;
            }

            if (scrollViewControllerDetail != null)
            {
                scrollViewControllerDetail.Dispose();
                scrollViewControllerDetail = null;
            }

            if (labelDetailCaptions != null)
            {
                labelDetailCaptions.Clear();
                labelDetailCaptions = null;
            }

            base.OnDestroy();
        }

        /// <summary>
        /// enable
        /// </summary>
        public void Enable()
        {

            //  Drumroll設定
            Dictionary<int, string> dic = new Dictionary<int, string>() {
				{ (int)Category.Season,              TextId.OWNER_SEASON_RECORD },
				{ (int)Category.Pennant,             TextId.OWNER_PENNANT_RECORD },
				{ (int)Category.Interleague,      TextId.OWNER_ALTERNATING_RECORD },
				{ (int)Category.Climax,           TextId.OWNER_CLIMAX_RECORD },
				{ (int)Category.Final,            TextId.OWNER_CHAMPION_RECORD },
				{ (int)Category.Training,         TextId.OWNER_STRENGTH_RECORD },
			};

            // Each drumroll element pairs a Category value as its id with the localized label.
            // Column 0 is the only column OnClick reads back.
            List<DrumrollElementInfo> list = new List<DrumrollElementInfo>();
            foreach (int key in dic.Keys)
            {
                list.Add(new DrumrollElementInfo(key, GetText(dic[key])));
            }
            widgets.drumrollCategory.SetDrumrollList(list, 0, UIDrumrollWindow.Pos1st);
            widgets.drumrollCategory.SetTarget(0, 0);
            // The drumroll's title and caption labels are found by child name and given the
            // panel's own texts.
            UILabel label1 = UnityExtention.FindChild(widgets.drumrollCategory.gameObject, "Label_Title", true).GetComponent<UILabel>();
            label1.text = GetText(TextId.OWNER_RECORD_SELECT_CAPTION);
            UILabel label2 = UnityExtention.FindChild(widgets.drumrollCategory.gameObject, "Label_Caption_1", true).GetComponent<UILabel>();
            label2.text = GetText(TextId.OWNER_MENU_RECORD); 
                
            // 決定ボタン
            EventDelegate.Add(widgets.buttonDecideCategory.onClick, OnClick );
            // キャンセルボタン
            EventDelegate.Add(widgets.buttonCancelCategory.onClick, OnClick );

            SetScrollView(selectCategory, selectSubCategory);

            SeHandler.Play( SystemSeID.WindowSlideIn );
        }

        public void Disable()
        {
            EventDelegate.Remove(widgets.buttonDecideCategory.onClick, OnClick);
            EventDelegate.Remove(widgets.buttonCancelCategory.onClick, OnClick);
        }

        public void Setup(ProtocolService.GetBaseBallTeamProfile.Response response)
        {
            // Maps season number to that season's leagueRank. If a season appears twice in the
            // summary list, the later entry wins. The detail loops below use this map both as a
            // filter and as the source of the class rank.
            Dictionary<int,int>     dicClassRanks=new Dictionary<int , int >();

            // Clears rows from any earlier Setup call so the season list does not stack
            // duplicates.
            scrollViewController.RemoveAll();

            int idx = 0;
            foreach (ProtocolService.Param.BaseBallTeamSeasonRecord record in response.seasonRecordList )
            {
                {
                    // Alternates row templates. For example, rows 0, 1 and 2 use templates 0, 1
                    // and 0.
                    GameObject item = scrollViewController.AddItem(listItemSeasons[idx % 2], false);
                    dicClassRanks[record.season] = record.leagueRank;
                    UILabel label_season = UnityExtention.FindChild(item, "Label_Season", true).GetComponent<UILabel>();
                    // Each label is set only if the template has it, so a template may leave out
                    // columns. FindChild must still find a child, or GetComponent is called on
                    // nothing.
                    if (label_season != null) label_season.text = record.season.ToString();
                    UILabel label_class = UnityExtention.FindChild(item, "Label_Class", true).GetComponent<UILabel>();
                    if (label_class != null)
                    {
                        // leagueRank is cast to CommonDefine.League to get the short class name.
                        // The same cast is repeated for detail rows from
                        // DetailParameter.leagueRank.
                        label_class.text = MonoBehaviourSingleton<TextManager>.Instance.GetPennantClassShortName((CommonDefine.League)record.leagueRank);
                    }
                    UILabel label_league = UnityExtention.FindChild(item, "Label_League", true).GetComponent<UILabel>();
                    if (label_league != null) label_league.text = MonoBehaviourSingleton<TextManager>.Instance.GetLeagueShortName(record.leagueId);

                    UILabel label_result_1 = UnityExtention.FindChild(item, "Label_Result_Pennant", true).GetComponent<UILabel>();
                    if (label_result_1 != null) label_result_1.text = record.pennentRank.ToString();
                    UILabel label_result_2 = UnityExtention.FindChild(item, "Label_Result_Interleague", true).GetComponent<UILabel>();
                    if (label_result_2 != null) label_result_2.text = record.interleagueRank.ToString();
                    UILabel label_result_3 = UnityExtention.FindChild(item, "Label_Result_Climax_Tournament", true).GetComponent<UILabel>();
                    // The climax and final columns store a tournament state, not a number.
                    // TournamentState2Tetxt maps it to text, and unknown states become an empty
                    // string.
                    if (label_result_3 != null) label_result_3.text = TournamentState2Tetxt((CommonDefine.TournamentRank)record.climaxRankState);
                    UILabel label_result_4 = UnityExtention.FindChild(item, "Label_Result_Champions_Tournament", true).GetComponent<UILabel>();
                    if (label_result_4 != null) label_result_4.text = TournamentState2Tetxt((CommonDefine.TournamentRank)record.finalRankState);
                    UILabel label_result_5 = UnityExtention.FindChild(item, "Label_Result_Warmup_Match", true).GetComponent<UILabel>();
                    if (label_result_5 != null)
                    {
                        // Fills the training result text template with the win and lose counts.
                        // The draw count is passed under the OTHER_TEAM wildcard key.
                        Dictionary<TextWildCard, string> dic = new Dictionary<TextWildCard, string>() {
					        { TextWildCard.EXTERNAL_WIN, record.trainingWinNum.ToString() },
                            { TextWildCard.EXTERNAL_LOSE, record.trainingLoseNum.ToString() },
                            { TextWildCard.OTHER_TEAM,  record.trainingDrawNum.ToString() },
				        };

                        label_result_5.text = GetText(TextId.OWNER_RECORD_STRENGTH_RESULT, dic);
                    }

                    idx++;
                }
            }
            scrollViewController.Open(false);

            // Each category list is rebuilt from scratch. A detail record whose season is missing
            // from the summary list is dropped. For example, with summary seasons 3 and 4, a
            // pennant record for season 2 is skipped.
            listPennantParamter = new List<DetailParameter>();
            foreach (ProtocolService.Param.BaseBallTeamSeasonRecordDetail record in response.pennantRecordDetailList )
            {
                if (! dicClassRanks.ContainsKey(record.season) ) continue;
                int class_rank = dicClassRanks[record.season];
                DetailParameter param = new DetailParameter(record,class_rank); 
                listPennantParamter.Add(param);
            }
                       
            listInterleagueParamter = new List<DetailParameter>();
            foreach (ProtocolService.Param.BaseBallTeamSeasonRecordDetail record in response.interleagueRecordDetailList )
            {
                if (! dicClassRanks.ContainsKey(record.season) ) continue;
                int class_rank = dicClassRanks[record.season];
                DetailParameter param = new DetailParameter(record,class_rank); 
                listInterleagueParamter.Add(param);
            }

            listClimaxParamter = new List<DetailParameter>();
            foreach (ProtocolService.Param.BaseBallTeamSeasonRecordDetail record in response.climaxRecordDetailList)
            {
                if (!dicClassRanks.ContainsKey(record.season)) continue;
                int class_rank = dicClassRanks[record.season];
                DetailParameter param = new DetailParameter(record, class_rank);
                listClimaxParamter.Add(param);
            }

            listFinalParamter = new List<DetailParameter>();
            foreach (ProtocolService.Param.BaseBallTeamSeasonRecordDetail record in response.finalRecordDetailList)
            {
                if (!dicClassRanks.ContainsKey(record.season)) continue;
                int class_rank = dicClassRanks[record.season];
                DetailParameter param = new DetailParameter(record, class_rank);
                listFinalParamter.Add(param);
            }

            listTrainingParamter = new List<DetailParameter>();
            foreach (ProtocolService.Param.BaseBallTeamSeasonRecordDetail record in response.trainingRecordDetailList)
            {
                if (!dicClassRanks.ContainsKey(record.season)) continue;
                int class_rank = dicClassRanks[record.season];
                DetailParameter param = new DetailParameter(record, class_rank);
                listTrainingParamter.Add(param);
            }
            // Setup always ends on the Season page. On a repeat call while Season is already
            // shown, the guard in SetScrollView returns early, but the season rows were already
            // rebuilt above. Detail rows are rebuilt the next time the category or tab changes.
            SetScrollView(Category.Season, SubCategory.None);
        }

        /// <summary>
        /// The single place where the page switch and the detail rows are rendered. It stores the
        /// requested selection first, so later calls can detect that nothing changed.
        /// </summary>
        private void SetScrollView(Category category, SubCategory sub_category)
        {
            // Skips all work when both values match the last render. Re-pressing the current tab
            // or choosing the current category therefore does nothing.
            if ( selectCategory == category  && selectSubCategory == sub_category )
            {
                return;
            }

            selectCategory = category;
            selectSubCategory = sub_category;

            // The Season page only needs a page swap, because Setup already filled its rows. The
            // tab value is kept but has no effect on this page.
            if ( selectCategory == Category.Season )
            {
                pageSeason.SetActive(true);
                pageDetail.SetActive(false);
            }
            else
            {
                // If the category matches no case, such as None when a tab is pressed before any
                // category was chosen, this empty list stays and the detail page opens with no
                // rows.
                List<DetailParameter>   list = new List<DetailParameter>();
                pageSeason.SetActive(false);
                pageDetail.SetActive(true);
                switch (selectCategory)
                {
                case Category.Pennant: list = listPennantParamter; break;
                case Category.Interleague: list = listInterleagueParamter; break;
                case Category.Climax: list = listClimaxParamter; break;
                case Category.Final: list = listFinalParamter; break;
                case Category.Training: list = listTrainingParamter; break;

                }
			
                // Removes the previous category or tab's rows before adding the new set.
                scrollViewControllerDetail.RemoveAll();
                int idx = 0;
                foreach ( DetailParameter param in list )
                {
                    GameObject item = scrollViewControllerDetail.AddItem(listItemDetails[idx % 2],false);
                    UILabel label_season = UnityExtention.FindChild(item, "Label_Season", true).GetComponent<UILabel>();
                    if (label_season != null) label_season.text = param.season.ToString();
                    UILabel label_class = UnityExtention.FindChild(item, "Label_Class", true).GetComponent<UILabel>();
                    if (label_class != null)
                    {
                        label_class.text = MonoBehaviourSingleton<TextManager>.Instance.GetPennantClassShortName((CommonDefine.League)param.leagueRank);
                    }

                    // The same eight labels serve every tab, and their meaning depends only on
                    // selectSubCategory. The matching headers come from the caption lists in the
                    // same order.
                    UILabel label1 = UnityExtention.FindChild(item, "Label_1", true).GetComponent<UILabel>();
                    UILabel label2 = UnityExtention.FindChild(item, "Label_2", true).GetComponent<UILabel>();
                    UILabel label3 = UnityExtention.FindChild(item, "Label_3", true).GetComponent<UILabel>();
                    UILabel label4 = UnityExtention.FindChild(item, "Label_4", true).GetComponent<UILabel>();
                    UILabel label5 = UnityExtention.FindChild(item, "Label_5", true).GetComponent<UILabel>();
                    UILabel label6 = UnityExtention.FindChild(item, "Label_6", true).GetComponent<UILabel>();
                    UILabel label7 = UnityExtention.FindChild(item, "Label_7", true).GetComponent<UILabel>();
                    UILabel label8 = UnityExtention.FindChild(item, "Label_8", true).GetComponent<UILabel>();

                    // With SubCategory.None no case matches, and the labels keep their template
                    // text. OnClick avoids this for detail categories by switching None to Rank.
                    switch (selectSubCategory)
                    {
                    case SubCategory.Rank:
                        if (label1 != null)
                        {
                            // Training rows always show the not-played text in the rank column,
                            // whatever param.rank holds.
                            if (selectCategory == Category.Training)
                            {
                                label1.text = GetText(TextId.OWNER_RECORD_CHAMPION_RESULT_NOT_PLAY);

                            }
                            else if (selectCategory == Category.Climax || selectCategory == Category.Final)
                            {
                                label1.text = TournamentState2Tetxt((CommonDefine.TournamentRank)param.rank);
                            }
                            else
                            {
                                label1.text = param.rank.ToString();
                            }
                        }
                        if (label2 != null) label2.text = param.gameNum.ToString();
                        if (label3 != null) label3.text = param.winNum.ToString();
                        if (label4 != null) label4.text = param.loseNum.ToString();
                        if (label5 != null) label5.text = param.drawNum.ToString();
                        if (label6 != null) label6.text = param.score.ToString();
                        if (label7 != null) label7.text = param.lost.ToString();
                        // Rate and average columns go through GameScoreUtility formatters, not
                        // ToString, so their display format is set there.
                        if (label8 != null) label8.text = GameScoreUtility.FixWinRate( param.winAverage );
                        break;
                    case SubCategory.Batting:
                        if (label1 != null) label1.text = param.gameNum.ToString();
                        if (label2 != null) label2.text = param.batNum.ToString();
                        if (label3 != null) label3.text = param.hitNum.ToString();
                        if (label4 != null) label4.text = param.hrNum.ToString();
                        if (label5 != null) label5.text = param.rbi.ToString();
                        if (label6 != null) label6.text = param.storenNum.ToString();
                        if (label7 != null) label7.text = GameScoreUtility.FixPennantScore( param.highbaseAverage,4, false, true, true);
                        if (label8 != null) label8.text = GameScoreUtility.FixBatting(param.hitAverage);
                        break;
                    case SubCategory.Pitching:
                        if (label1 != null) label1.text = param.gameNum.ToString();
                        if (label2 != null) label2.text = param.winNum.ToString();
                        if (label3 != null) label3.text = param.loseNum.ToString();
                        if (label4 != null) label4.text = param.holdNum.ToString();
                        if (label5 != null) label5.text = param.saveNum.ToString();
                        if (label6 != null) label6.text = param.inningNum.ToString();
                        if (label7 != null) label7.text = param.strikeoutNum.ToString();
                        if (label8 != null) label8.text = GameScoreUtility.FixPitcherDefense(param.earnedRunAverage, true);
                        break;
                    case SubCategory.Fielding:
                        if (label1 != null) label1.text = param.gameNum.ToString();
                        if (label2 != null) label2.text = param.fieldingChanceNum.ToString();
                        if (label3 != null) label3.text = param.stabbingNum.ToString();
                        if (label4 != null) label4.text = param.assistNum.ToString();
                        if (label5 != null) label5.text = param.errorNum.ToString();
                        if (label6 != null) label6.text = param.doublePlayNum.ToString();
                        if (label7 != null) label7.text = param.caughtStealingNum.ToString();
                        if (label8 != null) label8.text = GameScoreUtility.FixGuardRate( param.fieldingAverage);
                        break;
                    }
                    idx++;
                }
                scrollViewControllerDetail.Open(false);
                // Headers are refreshed after the rows so they match the tab just rendered.
                SetDetailsCaption(selectSubCategory);
            }
        }
        private void SetDetailsCaption(SubCategory sub_category)
        {
            // For None, no case matches and this empty list leaves the current header texts
            // unchanged.
            List<string> list_detail_caption = new List<string>();
            switch( sub_category )
            {
            case SubCategory.Rank:
                {
                    list_detail_caption = dicCaptionDetailRank;
                    break;
                }
            case SubCategory.Batting:
                {
                    list_detail_caption = dicCaptionDetailBatting;
                    break;
                }
            case SubCategory.Pitching:
                {
                    list_detail_caption = dicCaptionDetailPitching;
                    break;
                }
            case SubCategory.Fielding:
                {
                    list_detail_caption = dicCaptionDetailFielding;
                    break;
                }
            }
            int text_index = 0;
            foreach( string caption_id in list_detail_caption )
            {
                // Once the labels run out, the remaining captions are skipped, because text_index
                // stops advancing. For example, with eight captions and six labels, only the first
                // six are set.
                if( labelDetailCaptions.Count <= text_index )
                    continue;
                labelDetailCaptions[text_index].text = GetText(caption_id);
                text_index++;
            }
        }

        /// <summary>
        /// Each caption list has eight entries, aligned by index with the Label_1 to Label_8
        /// assignments in SetScrollView. Reordering one requires reordering the other.
        /// </summary>
        private List<string> dicCaptionDetailRank = new List<string>()
        {
          TextId.OWNER_RECORD_RANK
        , TextId.OWNER_RECORD_RANKING_GAMENUM
        , TextId.OWNER_RECORD_RANKING_WINNUM
        , TextId.OWNER_RECORD_RANKING_LOSENUM
        , TextId.OWNER_RECORD_RANKING_DRAWNUM
        , TextId.OWNER_RECORD_RANKING_GET_POINT
        , TextId.OWNER_RECORD_RANKING_LOST_POINT
        , TextId.OWNER_RECORD_RANKING_WIN_PERCENTAGE
        };
        private List<string> dicCaptionDetailBatting = new List<string>()
        {
          TextId.OWNER_RECORD_ATTACK_GAMENUM
        , TextId.OWNER_RECORD_ATTACK_BATSNUM
        , TextId.OWNER_RECORD_ATTACK_HITNUM
        , TextId.OWNER_RECORD_ATTACK_HOMERUN
        , TextId.OWNER_RECORD_ATTACK_RBI
        , TextId.OWNER_RECORD_ATTACK_STEALNUM
        , TextId.OWNER_RECORD_ATTACK_ONE_BASE_PERCENTAGE
        , TextId.OWNER_RECORD_ATTACK_BATTING_AVERAGE
        };
        private List<string> dicCaptionDetailPitching = new List<string>()
        {
          TextId.OWNER_RECORD_PITCHING_GAMENUM
        , TextId.OWNER_RECORD_PITCHING_WINNUM
        , TextId.OWNER_RECORD_PITCHING_LOSENUM
        , TextId.OWNER_RECORD_PITCHING_HOLDNUM
        , TextId.OWNER_RECORD_PITCHING_SAVENUM
        , TextId.OWNER_RECORD_PITCHING_INNINGNUM
        , TextId.OWNER_RECORD_PITCHING_STRIKEOUTSNUM
        , TextId.OWNER_RECORD_PITCHING_EARNED_RUN_AVERAGE
        };
        private List<string> dicCaptionDetailFielding = new List<string>()
        {
          TextId.OWNER_RECORD_DEFENCE_GAMENUM
        , TextId.OWNER_RECORD_DEFENCE_OPPORTUNITYNUM
        , TextId.OWNER_RECORD_DEFENCE_STINGOUT
        , TextId.OWNER_RECORD_DEFENCE_CATCHOUT
        , TextId.OWNER_RECORD_DEFENCE_ERROR
        , TextId.OWNER_RECORD_DEFENCE_DOUBLEPLAY
        , TextId.OWNER_RECORD_DEFENCE_STEALOUT
        , TextId.OWNER_RECORD_DEFENCE_FIELDING_PERCENTAGE
        };

        /// <summary>
        /// Maps the five known tournament states to localized text. Any other value returns an
        /// empty string. It is used for season-page tournament columns and for detail rank columns
        /// of climax and final.
        /// </summary>
        private string TournamentState2Tetxt(CommonDefine.TournamentRank rank_state )
        {
            string  text = string.Empty;

            switch (rank_state)
            {
                case CommonDefine.TournamentRank.NOT_PARTY: text = GetText(TextId.OWNER_RECORD_CHAMPION_RESULT_NOT_PLAY); break;
                case CommonDefine.TournamentRank.ENTRY: text = GetText(TextId.OWNER_TITLE_DETAIL_TOURNAMENT_RANKING_PLAYING); break;
                case CommonDefine.TournamentRank.FIRST: text = GetText(TextId.OWNER_RECORD_CHAMPION_RESULT_1st); break;
                case CommonDefine.TournamentRank.SECOND: text = GetText(TextId.OWNER_RECORD_CHAMPION_RESULT_2nd); break;
                case CommonDefine.TournamentRank.OUT: text = GetText( TextId.OWNER_RECORD_CHAMPION_RESULT_LOSE); break;
            }
            return text;
        }
        private void OnClick()
        {

            // Shared by the decide and cancel buttons, which are told apart through
            // UIButton.current.
            if (UIButton.current == widgets.buttonDecideCategory)
            {
                SeHandler.Play(SystemSeID.Click);
                // The category label shows the drumroll's current text even when the selected
                // category equals the one shown and SetScrollView returns early.
                widgets.labelCategory.text = widgets.drumrollCategory.GetSelectedElement(0).label;
                // Choosing Season keeps the current tab value, because the Season page ignores it.
                if ((int)widgets.drumrollCategory.GetSelectedElement(0).id == (int)Category.Season )
                {
                    SetScrollView((Category)((int)widgets.drumrollCategory.GetSelectedElement(0).id), selectSubCategory);
                }
                else
                {
                    // A detail category needs a tab. None becomes Rank, so the first detail view
                    // opens on the rank columns.
                    SubCategory sub_category = selectSubCategory;
                    if ( sub_category == SubCategory.None )
                    { 
                        sub_category = SubCategory.Rank;
                    }
                    SetScrollView((Category)((int)widgets.drumrollCategory.GetSelectedElement(0).id), sub_category );
                }
            }
            else if (UIButton.current == widgets.buttonCancelCategory)
            {
                // Cancel only plays a sound. The stored selection and the category label stay as
                // they were.
                SeHandler.Play(SystemSeID.Cancel);

            }

        }

        /// <summary>
        /// Re-renders the current category under the tab that raised the event. Each tab passes its
        /// own SubCategory, and SetScrollView skips the work if that tab is already shown.
        /// </summary>
        private void OnChange()
        {
            if (UIToggle.current == widgets.toggleTabRank)
            {
                SeHandler.Instance.Play( 0 );
                SetScrollView(selectCategory, SubCategory.Rank);
            }
            if (UIToggle.current == widgets.toggleTabBatting)
            {
                SeHandler.Instance.Play( 0 );
                SetScrollView(selectCategory, SubCategory.Batting);
            }
            if (UIToggle.current == widgets.toggleTabPitching)
            {
                SeHandler.Instance.Play( 0 );
                SetScrollView(selectCategory, SubCategory.Pitching);
            }
            if (UIToggle.current == widgets.toggleTabFielding)
            {
                SeHandler.Instance.Play( 0 );
                SetScrollView(selectCategory, SubCategory.Fielding);
            }
        }
    }
}
