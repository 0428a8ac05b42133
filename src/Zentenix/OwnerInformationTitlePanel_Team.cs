/*
 * Shows a team's title counts as four lists of trophy cells (pennant, interleague, climax, final),
 * each holding one cell per rank SS, S, A and B, and opens a detail list for a clicked cell. Start
 * wires each cell's Icon button to one of four per-rank click handlers and builds the main and
 * detail scroll view controllers. Setup turns the server response into four TitleList objects,
 * writes the grand total, and dims and disables empty cells. A click handler matches
 * UIButton.current by name against the four lists, and SetupDetail then picks the trophy sprite
 * and heading and fills the detail scroll view with one row per record. Setup must run before any
 * click, because the handlers read the title lists it creates.
 */
namespace Zentenix
{
	using UnityEngine;
	using System;
	using System.Collections.Generic;
	using Zentenix.Define;
	using Zentenix.ProtocolService;
	using Zentenix.ProtocolService.Param;

	/// <summary>
	/// Every cell list in widgets is indexed by RankIndex, so each must hold at least four entries
	/// in SS, S, A, B order. Start, SetSctrollItemList and all four click handlers rely on this.
	/// </summary>
	public class OwnerInformationTitlePanel_Team : UIElement
	{
        /// <summary>
        /// Marked Serializable so that its public fields can be assigned as one group in the Unity
        /// inspector through the widgets field.
        /// </summary>
        [Serializable]
        public class WidgetCollection
        {
            public UILabel              labelTotal                  = null;
            /// <summary>
            /// SetSctrollItem looks up each cell's children named Label_Count and Trophy and its
            /// UIButton components. The click handlers compare the cell's object name.
            /// </summary>
            public List<GameObject>     itemPennant                 = null;
            public List<GameObject>     itemInterLaegu              = null;
            public List<GameObject>     itemClimax                  = null;
            public List<GameObject>     itemFinal                   = null;
            public UIButton             buttonDialogClose           = null;
        }

        /// <summary>
        /// Holds the parts of the detail view that SetupDetail rewrites on every click: trophy
        /// sprite, count label, heading label, and the scroll view that hosts the rows.
        /// </summary>
        [Serializable]
        public class DetailCollection
        {
            public UISprite             spriteTrophy                = null;
            public UILabel              labelCount                  = null;
            public UILabel              labelLeague                 = null;
            public UIScrollView         scrollViewDetails           = null;
        }

		public WidgetCollection         widgets                     = null;
        public DetailCollection         detailCollection            = null;

        /// <summary>
        /// SetupDetail instantiates this once per detail record through the detail controller. It
        /// must contain children named Label_Season and Label_Result for the row text to be set.
        /// </summary>
        public GameObject               prefabDetailItem            = null;

        /// <summary>
        /// These four lists stay null until Setup runs. The click handlers read their counts and
        /// per-rank data.
        /// </summary>
        private TitleList               pennant_title_list                          = null;
        private TitleList               interleague_title_list                      = null;
        private TitleList               climax_title_list                           = null;
        private TitleList               final_title_list                            = null;

        /// <summary>
        /// Both controllers are created in Start and disposed in OnDestroy. Enable uses the main
        /// one, and SetupDetail clears and refills the detail one.
        /// </summary>
        private AppUIScrollViewController       scrollViewController            = null;
        private AppUIScrollViewController       detailsScrollViewController     = null;

        public OwnerInformationTitlePanel_Team()
        {
        }

        private void Start()
        {
            // Runs for i = 0 to (int)RankIndex.B, which is 3, so four times. Each pass gives the
            // cell at index i in all four category lists the same per-rank handler. That handler
            // later tells the four cells apart by object name.
            for (int i = 0; i <= (int)RankIndex.B; ++i)
            {
                // GetInformationButton returns null for a missing cell or for a cell with no
                // Icon-targeted button. Such a cell gets no handler and cannot open a detail view.
                UIButton button = GetInformationButton(widgets.itemPennant[i]);
                if (button != null)
                {
                    switch ((RankIndex)i)
                    {
                        case RankIndex.SS:
                            EventDelegate.Add(button.onClick, OnClickSS);
                            break;
                        case RankIndex.S:
                            EventDelegate.Add(button.onClick, OnClickS);
                            break;
                        case RankIndex.A:
                            EventDelegate.Add(button.onClick, OnClickA);
                            break;
                        case RankIndex.B:
                            EventDelegate.Add(button.onClick, OnClickB);
                            break;
                    }
                }

                button = GetInformationButton(widgets.itemInterLaegu[i]);
                if (button != null)
                {
                    switch ((RankIndex)i)
                    {
                        case RankIndex.SS:
                            EventDelegate.Add(button.onClick, OnClickSS);
                            break;
                        case RankIndex.S:
                            EventDelegate.Add(button.onClick, OnClickS);
                            break;
                        case RankIndex.A:
                            EventDelegate.Add(button.onClick, OnClickA);
                            break;
                        case RankIndex.B:
                            EventDelegate.Add(button.onClick, OnClickB);
                            break;
                    }
                }

                button = GetInformationButton(widgets.itemClimax[i]);
                if (button != null)
                {
                    switch ((RankIndex)i)
                    {
                        case RankIndex.SS:
                            EventDelegate.Add(button.onClick, OnClickSS);
                            break;
                        case RankIndex.S:
                            EventDelegate.Add(button.onClick, OnClickS);
                            break;
                        case RankIndex.A:
                            EventDelegate.Add(button.onClick, OnClickA);
                            break;
                        case RankIndex.B:
                            EventDelegate.Add(button.onClick, OnClickB);
                            break;
                    }
                }

                button = GetInformationButton(widgets.itemFinal[i]);
                if (button != null)
                {
                    switch ((RankIndex)i)
                    {
                        case RankIndex.SS:
                            EventDelegate.Add(button.onClick, OnClickSS);
                            break;
                        case RankIndex.S:
                            EventDelegate.Add(button.onClick, OnClickS);
                            break;
                        case RankIndex.A:
                            EventDelegate.Add(button.onClick, OnClickA);
                            break;
                        case RankIndex.B:
                            EventDelegate.Add(button.onClick, OnClickB);
                            break;
                    }
                }
            }

            // The delegate added here only plays the cancel sound when the close button is
            // clicked.
            EventDelegate.Add(this.widgets.buttonDialogClose.onClick, ()=>
                {
                    SeHandler.Play(SystemSeID.Cancel);
                });

            Basic.AllowInput = true;

            
             // スクロールビューコントローラ作成
            GameObject	objScrollView	= UnityExtention.FindChildPath(this.gameObject, ("Scroll View"));
            // Both objects are found by child path from this panel, so the prefab must contain
            // children named "Scroll View" and "Scroll Bar".
            GameObject	objScrollbar	= UnityExtention.FindChildPath(this.gameObject, ("Scroll Bar"));
            this.scrollViewController	= new AppUIScrollViewController(objScrollView,objScrollbar,true);
            // ReplaceAnimation is applied to the main controller only. The detail controller built
            // next uses the vertical scroll bar of detailCollection.scrollViewDetails, so that
            // scroll view must have one assigned.
            scrollViewController.ReplaceAnimation();

            //内訳用ScrollViewコントローラ作成
            this.detailsScrollViewController	= new AppUIScrollViewController( detailCollection.scrollViewDetails.gameObject,
                                                                    detailCollection.scrollViewDetails.verticalScrollBar.gameObject, false);
			
        }

        /// <summary>
        /// References are dropped and both controllers disposed. The null checks cover a panel
        /// destroyed before Start created them. base.OnDestroy runs last.
        /// </summary>
        public override void OnDestroy()
        {
            widgets = null;
            detailCollection = null;

            prefabDetailItem = null;

            if( this.scrollViewController != null )
            {
                this.scrollViewController.Dispose();
                this.scrollViewController = null;
            }
            if( this.detailsScrollViewController != null )
            {
                this.detailsScrollViewController.Dispose();
                this.detailsScrollViewController = null;
            }

            base.OnDestroy(); 
        }
			
        /// <summary>
        /// Needs Start to have run first, since the main scroll view controller used here is
        /// created there. The tween is reset to its end state and then to its beginning, so each
        /// call replays the opening from the same start.
        /// </summary>
        public void Enable()
        {
            SeHandler.Play(SystemSeID.WindowSlideIn);

			// 先にスクロールを初期値位置に戻しておく。
           this.scrollViewController.Open( false );

            // Tweenコンポーネントを一旦閉じた状態にしておく。
            NGUIExtensions.ResetToEnding(GetComponent<UIPlayTween>(), false);
            // Tweenコンポーネントを一旦開いた状態にしておく。
            NGUIExtensions.ResetToBeginning(GetComponent<UIPlayTween>()); 
            // Plays the tween forward from the beginning state set just above.
            GetComponent<UIPlayTween>().Play(true);
        }

        /// <summary>
        /// Each category in the response comes as a detail list plus a count list. The counts drive
        /// the numbers shown, and the details feed the per-rank drill-down lists.
        /// </summary>
        public void Setup(ProtocolService.GetBaseBallTeamTitle.Response response)
        {
            // A TitleList takes its counts from the count list, not from the number of detail
            // records, so the two can differ.
            this.pennant_title_list = new TitleList(response.pennantTitleList, response.pennantTitleNum);
            this.interleague_title_list = new TitleList(response.interleagueTitleList, response.interleagueTitleNum);
            this.climax_title_list = new TitleList(response.climaxTitleList, response.climaxTitleNum);
            this.final_title_list = new TitleList(response.finalTitleList, response.finalTitleNum);

            // Example: pennant counts 2,1,0,0 give countAll 3. With interleague 1, climax 0 and
            // final 2, the label receives 6.
            int	total		=0;

            total += ( this.pennant_title_list.countAll + this.interleague_title_list.countAll 
                        + this.climax_title_list.countAll + this.final_title_list.countAll);

            // The total is passed as the Value225 wildcard of the OWNER_TITLE_TOTAL_AWARD_NUM
            // text.
            widgets.labelTotal.text	= GetText(TextId.OWNER_TITLE_TOTAL_AWARD_NUM, 
                                                new Dictionary<TextWildCard, string>(){
                                                    { TextWildCard.Value225,  total.ToString()}
                                                });

            // Each call refreshes the four rank cells of one category.
            SetSctrollItemList(widgets.itemPennant, this.pennant_title_list);
            SetSctrollItemList(widgets.itemInterLaegu, this.interleague_title_list);
            SetSctrollItemList(widgets.itemClimax, this.climax_title_list);
            SetSctrollItemList(widgets.itemFinal, this.final_title_list);


        }

        /// <summary>
        /// Indices 0 to 3 match RankIndex SS, S, A, B and the order of the server count list.
        /// item_list therefore needs at least four entries.
        /// </summary>
        private void SetSctrollItemList(List<GameObject> item_list, TitleList title_list)
        {
            SetSctrollItem(item_list[0], title_list.countSS);
            SetSctrollItem(item_list[1], title_list.countS);
            SetSctrollItem(item_list[2], title_list.countA);
            SetSctrollItem(item_list[3], title_list.countB);
        }

        /// <summary>
        /// Writes the count into Label_Count, then chooses the look and clickability of the cell.
        /// Any count of zero or less is treated as empty.
        /// </summary>
        private void SetSctrollItem(GameObject item, int count)
        {
            UILabel label = UnityExtention.FindChild(item, "Label_Count", true).GetComponent<UILabel>();
            if (label != null)
            {
                label.text = count.ToString();
            }

            // Example: a count of 3 lights the trophy and enables the buttons, while 0 dims it and
            // disables them.
            if (count > 0)
            {
                UISprite sprite = UnityExtention.FindChild(item, "Trophy", true).GetComponent<UISprite>();
                if (sprite != null)
                {
                    // White at full alpha leaves the trophy sprite untinted.
                    sprite.color = new Color(1, 1, 1, 1);
                }

                Basic.AllowInput = false;
                // GetComponents searches the same component set as GetInformationButton, so the
                // Icon button wired in Start is enabled together with any other buttons on the
                // cell.
                UIButton[] buttons = item.GetComponents<UIButton>();
                foreach( UIButton button in buttons )
                {
                    button.isEnabled = true;
                }
                Basic.AllowInput = true;
            }
            else
            {
                // Empty-cell branch. The trophy is tinted black at half alpha, and every button on
                // the cell is disabled so its click handler is not reached.
                UISprite sprite = UnityExtention.FindChild(item, "Trophy", true).GetComponent<UISprite>();
                if (sprite != null)
                {
                    sprite.color = new Color(0,0,0,0.5f);
                }

                UIButton[] buttons = item.GetComponents<UIButton>();
                foreach( UIButton button in buttons )
                {
                    button.isEnabled = false;
                }
            }
        }

        /// <summary>
        /// Looks only at UIButton components on the object itself and returns the first whose
        /// tweenTarget is named "Icon". It returns null when the object is null or when no button
        /// matches.
        /// </summary>
        private UIButton GetInformationButton(GameObject go)
        {
            if (go == null)
            {
                return null;
            }

            UIButton[] buttons = go.GetComponents<UIButton>();
            foreach (UIButton button in buttons)
            {
                if (button.tweenTarget.name == "Icon")
                {
                    return button;
                }
            }
            return null;
        }

        /// <summary>
        /// The values 0 to 3 serve as list indices throughout the panel, and B is the inclusive
        /// loop bound in Start. Adding or reordering members changes which cells and counts line
        /// up.
        /// </summary>
        private enum RankIndex : int
        {
            SS = 0,
            S,
            A,
            B,
        }


        /// <summary>
        /// Groups one category's title counts by rank, together with its detail records split into
        /// one list per rank.
        /// </summary>
        private class TitleList
        {
            public int      countAll = 0;
            public int      countSS = 0;
            public int      countS = 0;
            public int      countA = 0;
            public int      countB = 0;
            public List<BaseBallTeamTeamTitleDetail>     dataSS = null;
            public List<BaseBallTeamTeamTitleDetail>     dataS = null;
            public List<BaseBallTeamTeamTitleDetail>     dataA = null;
            public List<BaseBallTeamTeamTitleDetail>     dataB = null;


            /// <summary>
            /// countList must have at least four entries, or indexing throws
            /// ArgumentOutOfRangeException. A record whose leagueRank is not one of the four League
            /// values is dropped from every list.
            /// </summary>
            public TitleList(List<BaseBallTeamTeamTitleDetail>  details, List<int> countList)
            {
                this.countSS = countList[0];
                this.countS = countList[1];
                this.countA = countList[2];
                this.countB = countList[3];
                // Example: counts 2,0,1,4 give countAll 7, whatever the number of detail records.
                this.countAll = countSS + countS + countA + countB;

                this.dataSS = new List<BaseBallTeamTeamTitleDetail>();
                this.dataS  = new List<BaseBallTeamTeamTitleDetail>();
                this.dataA  = new List<BaseBallTeamTeamTitleDetail>();
                this.dataB  = new List<BaseBallTeamTeamTitleDetail>();

                // Example: records whose leagueRank casts to S, S and B leave dataS with two
                // records, dataB with one, and dataSS and dataA empty.
                foreach( BaseBallTeamTeamTitleDetail data in details )
                {
                    switch((CommonDefine.League)data.leagueRank)
                    {
                        case CommonDefine.League.SS:
                            this.dataSS.Add(data);
                            break;
                        case CommonDefine.League.S:
                            this.dataS.Add(data);
                            break;
                        case CommonDefine.League.A:
                            this.dataA.Add(data);
                            break;
                        case CommonDefine.League.B:
                            this.dataB.Add(data);
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Each of the four dictionaries maps a league rank to the trophy sprite name for one
        /// category. SetupDetail indexes them with the clicked rank, so a rank missing from a
        /// dictionary throws KeyNotFoundException.
        /// </summary>
        private Dictionary<Define.CommonDefine.League, string> pennantTrophyName = new Dictionary<Define.CommonDefine.League, string>(){
            {CommonDefine.League.SS, "TROPHY_SEASON_REGULAR_SS"},
            {CommonDefine.League.S,  "TROPHY_SEASON_REGULAR_S"},
            {CommonDefine.League.A,  "TROPHY_SEASON_REGULAR_A"},
            {CommonDefine.League.B,  "TROPHY_SEASON_REGULAR_B"},
        };

        private Dictionary<Define.CommonDefine.League, string> interleagueTrophyName = new Dictionary<Define.CommonDefine.League, string>(){
            {CommonDefine.League.SS, "TROPHY_SEASON_INTERL_SS"},
            {CommonDefine.League.S,  "TROPHY_SEASON_INTERL_S"},
            {CommonDefine.League.A,  "TROPHY_SEASON_INTERL_A"},
            {CommonDefine.League.B,  "TROPHY_SEASON_INTERL_B"},
        };

        private Dictionary<Define.CommonDefine.League, string> climaxTrophyName = new Dictionary<Define.CommonDefine.League, string>(){
            {CommonDefine.League.SS, "TROPHY_CLIMAX_T_SS"},
            {CommonDefine.League.S,  "TROPHY_CLIMAX_T_S"},
            {CommonDefine.League.A,  "TROPHY_CLIMAX_T_A"},
            {CommonDefine.League.B,  "TROPHY_CLIMAX_T_B"},
        };

        private Dictionary<Define.CommonDefine.League, string> finalTrophyName = new Dictionary<Define.CommonDefine.League, string>(){
            {CommonDefine.League.SS, "TROPHY_CHAMPION_T_SS"},
            {CommonDefine.League.S,  "TROPHY_CHAMPION_T_S"},
            {CommonDefine.League.A,  "TROPHY_CHAMPION_T_A"},
            {CommonDefine.League.B,  "TROPHY_CHAMPION_T_B"},
        };

        /// <summary>
        /// UIButton.current is the button whose click is being handled. Its object name is compared
        /// with the SS cell of every category, and on a match the click and dialog sounds play and
        /// that category's SS records open. All four checks run, so cell names must be unique
        /// across categories or one click opens several views in turn.
        /// </summary>
        private void    OnClickSS()
        {
            var obj = UIButton.current;

            if (obj.name == widgets.itemPennant[(int)RankIndex.SS].name)
            {
                SeHandler.Play(SystemSeID.Click);
                SeHandler.Play(SystemSeID.DialogOpen);
                SetupDetail(CommonDefine.GameType.REGULAR, CommonDefine.League.SS, 
                            this.pennant_title_list.dataSS, this.pennant_title_list.countSS);
            }
            if (obj.name == widgets.itemInterLaegu[(int)RankIndex.SS].name)
            {
                SeHandler.Play(SystemSeID.Click);
                SeHandler.Play(SystemSeID.DialogOpen);
                SetupDetail(CommonDefine.GameType.INTERLEAGUE, CommonDefine.League.SS, 
                            this.interleague_title_list.dataSS, this.interleague_title_list.countSS);
            }
            if (obj.name == widgets.itemClimax[(int)RankIndex.SS].name)
            {
                SeHandler.Play(SystemSeID.Click);
                SeHandler.Play(SystemSeID.DialogOpen);
                SetupDetail(CommonDefine.GameType.CLIMAX, CommonDefine.League.SS, 
                            this.climax_title_list.dataSS, this.climax_title_list.countSS);
            }
            if (obj.name == widgets.itemFinal[(int)RankIndex.SS].name)
            {
                SeHandler.Play(SystemSeID.Click);
                SeHandler.Play(SystemSeID.DialogOpen);
                SetupDetail(CommonDefine.GameType.FINAL, CommonDefine.League.SS, 
                            this.final_title_list.dataSS, this.final_title_list.countSS);
            }
        }

        /// <summary>
        /// Same matching as OnClickSS, using the S cell of each category and the S counts and
        /// records.
        /// </summary>
        private void    OnClickS()
        {
            var obj = UIButton.current;

            if (obj.name == widgets.itemPennant[(int)RankIndex.S].name)
            {
                SeHandler.Play(SystemSeID.Click);
                SeHandler.Play(SystemSeID.DialogOpen);
                SetupDetail(CommonDefine.GameType.REGULAR, CommonDefine.League.S, 
                            this.pennant_title_list.dataS, this.pennant_title_list.countS);
            }
            if (obj.name == widgets.itemInterLaegu[(int)RankIndex.S].name)
            {
                SeHandler.Play(SystemSeID.Click);
                SeHandler.Play(SystemSeID.DialogOpen);
                SetupDetail(CommonDefine.GameType.INTERLEAGUE, CommonDefine.League.S, 
                            this.interleague_title_list.dataS, this.interleague_title_list.countS);
            }
            if (obj.name == widgets.itemClimax[(int)RankIndex.S].name)
            {
                SeHandler.Play(SystemSeID.Click);
                SeHandler.Play(SystemSeID.DialogOpen);
                SetupDetail(CommonDefine.GameType.CLIMAX, CommonDefine.League.S, 
                            this.climax_title_list.dataS, this.climax_title_list.countS);
            }
            if (obj.name == widgets.itemFinal[(int)RankIndex.S].name)
            {
                SeHandler.Play(SystemSeID.Click);
                SeHandler.Play(SystemSeID.DialogOpen);
                SetupDetail(CommonDefine.GameType.FINAL, CommonDefine.League.S, 
                            this.final_title_list.dataS, this.final_title_list.countS);
            }
        }

        /// <summary>
        /// Same matching as OnClickSS, using the A cell of each category and the A counts and
        /// records.
        /// </summary>
        private void    OnClickA()
        {
            var obj = UIButton.current;

            if (obj.name == widgets.itemPennant[(int)RankIndex.A].name)
            {
                SeHandler.Play(SystemSeID.Click);
                SeHandler.Play(SystemSeID.DialogOpen);
                SetupDetail(CommonDefine.GameType.REGULAR, CommonDefine.League.A, 
                            this.pennant_title_list.dataA, this.pennant_title_list.countA);
            }
            if (obj.name == widgets.itemInterLaegu[(int)RankIndex.A].name)
            {
                SeHandler.Play(SystemSeID.Click);
                SeHandler.Play(SystemSeID.DialogOpen);
                SetupDetail(CommonDefine.GameType.INTERLEAGUE, CommonDefine.League.A, 
                            this.interleague_title_list.dataA, this.interleague_title_list.countA);
            }
            if (obj.name == widgets.itemClimax[(int)RankIndex.A].name)
            {
                SeHandler.Play(SystemSeID.Click);
                SeHandler.Play(SystemSeID.DialogOpen);
                SetupDetail(CommonDefine.GameType.CLIMAX, CommonDefine.League.A, 
                            this.climax_title_list.dataA, this.climax_title_list.countA);
            }
            if (obj.name == widgets.itemFinal[(int)RankIndex.A].name)
            {
                SeHandler.Play(SystemSeID.Click);
                SeHandler.Play(SystemSeID.DialogOpen);
                SetupDetail(CommonDefine.GameType.FINAL, CommonDefine.League.A, 
                            this.final_title_list.dataA, this.final_title_list.countA);
            }
        }

        /// <summary>
        /// Same matching as OnClickSS, using the B cell of each category and the B counts and
        /// records.
        /// </summary>
        private void    OnClickB()
        {
            var obj = UIButton.current;

            if (obj.name == widgets.itemPennant[(int)RankIndex.B].name)
            {
                SeHandler.Play(SystemSeID.Click);
                SeHandler.Play(SystemSeID.DialogOpen);
                SetupDetail(CommonDefine.GameType.REGULAR, CommonDefine.League.B, 
                            this.pennant_title_list.dataB, this.pennant_title_list.countB);
            }
            if (obj.name == widgets.itemInterLaegu[(int)RankIndex.B].name)
            {
                SeHandler.Play(SystemSeID.Click);
                SeHandler.Play(SystemSeID.DialogOpen);
                SetupDetail(CommonDefine.GameType.INTERLEAGUE, CommonDefine.League.B, 
                            this.interleague_title_list.dataB, this.interleague_title_list.countB);
            }
            if (obj.name == widgets.itemClimax[(int)RankIndex.B].name)
            {
                SeHandler.Play(SystemSeID.Click);
                SeHandler.Play(SystemSeID.DialogOpen);
                SetupDetail(CommonDefine.GameType.CLIMAX, CommonDefine.League.B, 
                            this.climax_title_list.dataB, this.climax_title_list.countB);
            }
            if (obj.name == widgets.itemFinal[(int)RankIndex.B].name)
            {
                SeHandler.Play(SystemSeID.Click);
                SeHandler.Play(SystemSeID.DialogOpen);
                SetupDetail(CommonDefine.GameType.FINAL, CommonDefine.League.B, 
                            this.final_title_list.dataB, this.final_title_list.countB);
            }
        }

        /// <summary>
        /// Sets the trophy sprite from the category dictionary, shows data_num, sets the category
        /// heading, then rebuilds the rows. A game_type outside the four handled cases leaves the
        /// sprite and heading from the previous call.
        /// </summary>
        private void SetupDetail(Define.CommonDefine.GameType game_type,
                                 Define.CommonDefine.League league_rank,
								List<BaseBallTeamTeamTitleDetail> data_list, int data_num)
		{
            switch(game_type)
            {
                case CommonDefine.GameType.REGULAR:
                    detailCollection.spriteTrophy.spriteName    = pennantTrophyName[league_rank];
                    break;
                case CommonDefine.GameType.INTERLEAGUE:
                    detailCollection.spriteTrophy.spriteName    = interleagueTrophyName[league_rank];
                    break;
                case CommonDefine.GameType.CLIMAX:
                    detailCollection.spriteTrophy.spriteName    = climaxTrophyName[league_rank];
                    break;
                case CommonDefine.GameType.FINAL:
                    detailCollection.spriteTrophy.spriteName    = finalTrophyName[league_rank];
                    break;
            }

            // Clears the rows of the previous opening. Without this, rows would pile up across
            // clicks.
            this.detailsScrollViewController.RemoveAll();
            // Shows the server count passed in rather than data_list.Count, so the number and the
            // row count can differ.
            detailCollection.labelCount.text	= (data_num).ToString();


            switch(game_type)
            {
                case CommonDefine.GameType.REGULAR:
                    detailCollection.labelLeague.text	            = GetText(TextId.OWNER_TITLE_PENNANT);
                    break;
                case CommonDefine.GameType.INTERLEAGUE:
                    detailCollection.labelLeague.text	            = GetText(TextId.OWNER_TITLE_ALTERNATING);
                    break;
                case CommonDefine.GameType.CLIMAX:
                    detailCollection.labelLeague.text	            = GetText(TextId.OWNER_TITLE_CLIMAX);
                    break;
                case CommonDefine.GameType.FINAL:
                    detailCollection.labelLeague.text               = GetText(TextId.OWNER_TITLE_CHAMPION);
                    break;
            }
            
            // Adds one row per record in list order. An empty list leaves the view empty, but the
            // count label is still set.
            foreach(BaseBallTeamTeamTitleDetail detail in data_list)
            {
                GameObject item = this.detailsScrollViewController.AddItem(prefabDetailItem, false);

                //シーズン
                UILabel label = UnityExtention.FindChild(item, "Label_Season", true).GetComponent<UILabel>();
                if (label != null)
                {
					// The season number fills the Value5 wildcard of OWNER_TITLE_SEASON.
					label.text	            = GetText(TextId.OWNER_TITLE_SEASON, new Dictionary<TextWildCard, string>(){
                                                    {TextWildCard.Value5, detail.season.ToString()},
                                                });
                }

                //勝敗
                label = UnityExtention.FindChild(item, "Label_Result", true).GetComponent<UILabel>();
                if (label != null)
                {
                    // Wins, losses and draws fill Value1, Value2 and Value28 of the
                    // OWNER_TITLE_WINLOSE text.
                    Dictionary<TextWildCard, string> wordMap = new Dictionary<TextWildCard, string>(){
                        {TextWildCard.Value1, detail.win.ToString()},
                        {TextWildCard.Value2, detail.lose.ToString()},
                        {TextWildCard.Value28, detail.draw.ToString()},
                        };

                    label.text	            = GetText(TextId.OWNER_TITLE_WINLOSE, wordMap);
                }
            }

            
		}



    }
}
