/*
 * Shows how many times a team's players won each of fifteen batting, pitching, daily and MVP
 * titles, and lists every award of a chosen title in a detail scroll view. Setup turns a
 * GetBaseBallTeamTitle response into a TitleDataList and writes the grand total. For each title
 * row it then sets the count, shows a medal for the highest league rank held, and enables the
 * row's buttons only when the count is above zero. Start must run first: it wires every row's Icon
 * button to OnClick and builds both scroll controllers that Enable and SetDetailDisp use. A click
 * finds the row by button name and has SetDetailDisp rebuild the detail list, one row per award,
 * highest league first and newest season first within a league.
 */
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define;
using Zentenix.Define.Player;
using ProtocolService = Zentenix.ProtocolService;
using League = Zentenix.Define.CommonDefine.League;
using PlayerTitle = Zentenix.Define.CommonDefine.PlayerTitle;

namespace Zentenix
{
    /// <summary>
    /// Setup must be called with response data before any title row can be clicked, because OnClick
    /// and SetDetailDisp read title_data_list, which only Setup assigns.
    /// </summary>
    public class OwnerInformationTitlePanel_Player : UIElement
    {
        /// <summary>
        /// Inspector-wired references: one GameObject per title row plus the total label and the
        /// close button. Each row object must carry UIButton components, one of them with a tween
        /// target named Icon. It also needs children named Label_Count, Medal and Label, which
        /// SetScrollItem and SetDetailDisp look up by name.
        /// </summary>
        [System.Serializable]
        public class WidgetCollection
        {
            /// <summary>
            /// Receives the sum of all fifteen title counts, formatted through the
            /// OWNER_TITLE_TOTAL_AWARD_NUM text.
            /// </summary>
            public UILabel labelTotal;
            public GameObject goLeadingHitter;
            public GameObject goHRKing;
            public GameObject goRBIKing;
            public GameObject goStolenKing;
            public GameObject goMostHit;
            public GameObject goBestHighbaseAverage;
            public GameObject goBestERA;
            public GameObject goMostWin;
            public GameObject goMostSave;
            public GameObject goBestReleive;
            public GameObject goStrikeOutKing;
            public GameObject goBestWinAverage;
            public GameObject goDailyBestFielder;
            public GameObject goDailyBestPitcher;
            public GameObject goMVP;
            public UIButton buttonDialogClose;
        }
        /// <summary>
        /// Holds one title's data: the server-reported win count, the list of individual awards
        /// sorted for display, and the highest league rank among them, which picks the medal on the
        /// summary row.
        /// </summary>
        private class TitleData
        {
            /// <summary>
            /// Taken as-is from the response's matching TitleNum field, not from details.Count, so
            /// the shown count and the number of detail rows come from separate fields.
            /// </summary>
            public int count;
            /// <summary>
            /// Largest leagueRank in details, or 0 when details is empty or holds no rank above 0;
            /// SetScrollItem casts it to League to pick the row's medal.
            /// </summary>
            public int beast_league_rank;
            public System.Collections.Generic.List<ProtocolService.Param.BaseBallTeamPlayerTitleDetail> details;
            /// <summary>
            /// Requires a non-null list, since the foreach and Sort below dereference it.
            /// </summary>
            public TitleData(System.Collections.Generic.List<ProtocolService.Param.BaseBallTeamPlayerTitleDetail> data, int num)
            {
                count = num;
                beast_league_rank = 0;
                details = new System.Collections.Generic.List<ProtocolService.Param.BaseBallTeamPlayerTitleDetail>();
                // The response's own list object is kept, so the Sort below reorders that list in
                // place and the response sees the new order too.
                details = data;
                // Scans for the maximum rank; for ranks 3, 1, 3 it ends at 3.
                foreach (var detail in details)
                {
                    if (beast_league_rank < detail.leagueRank)
                    {
                        beast_league_rank = detail.leagueRank;
                    }
                }
                // Orders by leagueRank descending, then by season descending within a rank.
                // Example: (rank 1, season 9), (rank 3, season 5), (rank 3, season 7) becomes
                // (3,7), (3,5), (1,9), so the highest league comes first and the latest season
                // leads within it.
                details.Sort((a, b)=>{
                    if(a.leagueRank > b.leagueRank)
                        return -1;
                    if(a.leagueRank < b.leagueRank)
                        return 1;
                    // leagueランクが同じ場合
                    if (a.season > b.season)
                        return -1;
                    if (a.season < b.season)
                        return 1;
                    // Equal rank and season compare as 0; List.Sort is not stable, so such entries
                    // keep no guaranteed relative order.
                    return 0;
                });
            }
        }

        /// <summary>
        /// Turns the whole response into fifteen TitleData objects, one per list and count pair,
        /// and precomputes their summed count for the total label.
        /// </summary>
        private class TitleDataList
        {
            /// <summary>
            /// Sum of the fifteen count values, filled at the end of the constructor.
            /// </summary>
            public int total;
            public TitleData leadingHitter;
            public TitleData hr;
            public TitleData rbi;
            public TitleData stolen;
            public TitleData hit;
            public TitleData highbaseAverage;
            public TitleData earnedRunAverage;
            public TitleData win;
            public TitleData save;
            public TitleData middleReliever;
            public TitleData strikeout;
            public TitleData winAverage;
            public TitleData dailyFielder;
            public TitleData dailyPitcher;
            public TitleData mvp;
            public TitleDataList(ProtocolService.GetBaseBallTeamTitle.Response data)
            {  
                // Each list is bundled with its count, and every TitleData constructor sorts its
                // list, so after this block all fifteen response lists are reordered.
                leadingHitter  =new OwnerInformationTitlePanel_Player.TitleData(data.leadingHitterTitleList, data.leadingHitterTitleNum);   // 首位打者
                hr =new  OwnerInformationTitlePanel_Player.TitleData(data.hrTitleList, data.hrTitleNum);   // 本塁打王
                rbi =new  OwnerInformationTitlePanel_Player.TitleData(data.rbiTitleList, data.rbiTitleNum);   // 打点王
                stolen =new  OwnerInformationTitlePanel_Player.TitleData(data.stolenTitleList, data.stolenTitleNum); // 盗塁王
                hit  =new OwnerInformationTitlePanel_Player.TitleData(data.hitTitleList, data.hitTitleNum);   //  最多安打
                highbaseAverage =new  OwnerInformationTitlePanel_Player.TitleData(data.highbaseAverageTitleList, data.highbaseAverageTitleNum);   //  最高長打率
                earnedRunAverage = new OwnerInformationTitlePanel_Player.TitleData(data.earnedRunAverageTitleList, data.earnedRunAverageTitleNum);   //最優秀防御率
                win = new OwnerInformationTitlePanel_Player.TitleData(data.winTitleList, data.winTitleNum);   // 最多勝利
                save =new  OwnerInformationTitlePanel_Player.TitleData(data.saveTitleList, data.saveTitleNum);   // セーブ王
                middleReliever =new  OwnerInformationTitlePanel_Player.TitleData(data.middleRelieverTitleList, data.middleRelieverTitleNum);   //  最優秀中継ぎ
                strikeout =new  OwnerInformationTitlePanel_Player.TitleData(data.strikeoutTitleList, data.strikeoutTitleNum);   // 最多奪三振
                winAverage =new  OwnerInformationTitlePanel_Player.TitleData(data.winAverageTitleList, data.winAverageTitleNum);   //  最高勝率
                dailyFielder =new  OwnerInformationTitlePanel_Player.TitleData(data.dailyFielderTitleList, data.dailyFielderTitleNum);   // 日間ベスト野手
                dailyPitcher =new  OwnerInformationTitlePanel_Player.TitleData(data.dailyPitcherTitleList, data.dailyPitcherTitleNum);   //  日間ベスト投手
                mvp =new  OwnerInformationTitlePanel_Player.TitleData(data.mvpTitleList, data.mvpTitleNum);   //  シーズンMVP

                // Example: leadingHitter 2, hr 1, mvp 1 and every other count 0 give total 4. The
                // sum adds the server counts only, never the list sizes.
                total = 0;
                total += leadingHitter.count;
                total += hr.count;
                total += rbi.count;
                total += stolen.count;
                total += hit.count;
                total += highbaseAverage.count;
                total += earnedRunAverage.count;
                total += win.count;
                total += save.count;
                total += middleReliever.count;
                total += strikeout.count;
                total += winAverage.count;
                total += dailyFielder.count;
                total += dailyPitcher.count;
                total += mvp.count;

            }
        }

        #region --- 変数宣言
        /// <summary>
        /// Set in the inspector; OnDestroy clears it, so nothing may touch widgets after
        /// destruction.
        /// </summary>
        public WidgetCollection widgets;
        /// <summary>
        /// Detail list view; Start builds detailsScrollViewController from it and its vertical
        /// scroll bar, so the scroll bar must be assigned.
        /// </summary>
        public UIScrollView scrollViewDetails;
        /// <summary>
        /// Caption above the detail list, rewritten on each click by SetDetailDisp.
        /// </summary>
        public UILabel labelCaptionDetails;
        /// <summary>
        /// Row template cloned once per award; it must contain children named Class_Logo, Medal,
        /// Label_Season, Label_Class, Label_Player_Name and Label_Record.
        /// </summary>
        public GameObject prefabDetailItem;
        /// <summary>
        /// Built by Setup and read by OnClick; null until Setup runs.
        /// </summary>
        TitleDataList title_data_list;

        /// <summary>
        /// Maps a league to its class-logo sprite for the detail rows. Only four leagues have
        /// entries, so a leagueRank that casts to any other League makes the lookup in
        /// SetDetailDisp throw KeyNotFoundException.
        /// </summary>
        System.Collections.Generic.Dictionary<League, string> leageLogoName = new System.Collections.Generic.Dictionary<League, string>
        {
            {League.S, "UIparts_icon_class_B"},    // S
            {League.G_A, "UIparts_icon_class_A"},    // A
            {League.G_S, "UIparts_icon_class_S"},    // S
            {League.G_SS, "UIparts_icon_class_SS"},    // SS
        };

        /// <summary>
        /// Medal sprite per title and league: the outer key is the title, the inner key the league.
        /// All fifteen titles used by this panel have an entry, each with the same four leagues as
        /// leageLogoName, so the same rank rule applies to the lookups in SetScrollItem and
        /// SetDetailDisp.
        /// </summary>
        System.Collections.Generic.Dictionary<PlayerTitle, System.Collections.Generic.Dictionary<League, string>> medalName = new System.Collections.Generic.Dictionary<PlayerTitle, System.Collections.Generic.Dictionary<League, string>>
        {
            // 打撃
            {PlayerTitle.LEADING_HITTER,new System.Collections.Generic.Dictionary<League, string>
                {
                    {League.S, "MEDAL_BATTING_LEADER_B"},    // S
                    {League.G_A, "MEDAL_BATTING_LEADER_A"},    // A
                    {League.G_S, "MEDAL_BATTING_LEADER_S"},    // S
                    {League.G_SS, "MEDAL_BATTING_LEADER_SS"},    // SS
                }      
            },
            {PlayerTitle.DAILY_BEST_FILELDER,new System.Collections.Generic.Dictionary<League, string>
                {
                    {League.S, "MEDAL_DAILY_BEST_FIELDER_B"},    // S
                    {League.G_A, "MEDAL_DAILY_BEST_FIELDER_A"},    // A
                    {League.G_S, "MEDAL_DAILY_BEST_FIELDER_S"},    // S
                    {League.G_SS, "MEDAL_DAILY_BEST_FIELDER_SS"},    // SS
                } 
            },
            {PlayerTitle.DAILY_BEST_PITCHER,new System.Collections.Generic.Dictionary<League, string>
                {
                    {League.S, "MEDAL_DAILY_BEST_PITCHER_B"},    // S
                    {League.G_A, "MEDAL_DAILY_BEST_PITCHER_A"},    // A
                    {League.G_S, "MEDAL_DAILY_BEST_PITCHER_S"},    // S
                    {League.G_SS, "MEDAL_DAILY_BEST_PITCHER_SS"},    // SS
                } 
            },
            {PlayerTitle.EARNED_RUN_AVERAGE,new System.Collections.Generic.Dictionary<League, string>
                {
                    {League.S, "MEDAL_ERA_LEADER_B"},    // S
                    {League.G_A, "MEDAL_ERA_LEADER_A"},    // A
                    {League.G_S, "MEDAL_ERA_LEADER_S"},    // S
                    {League.G_SS, "MEDAL_ERA_LEADER_SS"},    // SS
                } 
            },
            {PlayerTitle.HIT,new System.Collections.Generic.Dictionary<League, string>
                {
                    {League.S, "MEDAL_HITS_LEADER_B"},    // S
                    {League.G_A, "MEDAL_HITS_LEADER_A"},    // A
                    {League.G_S, "MEDAL_HITS_LEADER_S"},    // S
                    {League.G_SS, "MEDAL_HITS_LEADER_SS"},    // SS
                } 
            },
            {PlayerTitle.HOLD,new System.Collections.Generic.Dictionary<League, string>
                {
                    {League.S, "MEDAL_HOLD_LEADER_B"},    // S
                    {League.G_A, "MEDAL_HOLD_LEADER_A"},    // A
                    {League.G_S, "MEDAL_HOLD_LEADER_S"},    // S
                    {League.G_SS, "MEDAL_HOLD_LEADER_SS"},    // SS
                } 
            },
            {PlayerTitle.HR,new System.Collections.Generic.Dictionary<League, string>
                {
                    {League.S, "MEDAL_HOMERUN_LEADER_B"},    // S
                    {League.G_A, "MEDAL_HOMERUN_LEADER_A"},    // A
                    {League.G_S, "MEDAL_HOMERUN_LEADER_S"},    // S
                    {League.G_SS, "MEDAL_HOMERUN_LEADER_SS"},    // SS
                } 
            },
            {PlayerTitle.HIGHBASE_AVERAGE,new System.Collections.Generic.Dictionary<League, string>
                {
                    {League.S, "MEDAL_OBP_LEADER_B"},    // S
                    {League.G_A, "MEDAL_OBP_LEADER_A"},    // A
                    {League.G_S, "MEDAL_OBP_LEADER_S"},    // S
                    {League.G_SS, "MEDAL_OBP_LEADER_SS"},    // SS
                } 
            },
            {PlayerTitle.RBI,new System.Collections.Generic.Dictionary<League, string>
                {
                    {League.S, "MEDAL_RBI_LEADER_B"},    // S
                    {League.G_A, "MEDAL_RBI_LEADER_A"},    // A
                    {League.G_S, "MEDAL_RBI_LEADER_S"},    // S
                    {League.G_SS, "MEDAL_RBI_LEADER_SS"},    // SS
                } 
            },
            {PlayerTitle.SAVE,new System.Collections.Generic.Dictionary<League, string>
                {
                    {League.S, "MEDAL_SAVES_LEADER_B"},    // S
                    {League.G_A, "MEDAL_SAVES_LEADER_A"},    // A
                    {League.G_S, "MEDAL_SAVES_LEADER_S"},    // S
                    {League.G_SS, "MEDAL_SAVES_LEADER_SS"},    // SS
                } 
            },
            {PlayerTitle.MVP,new System.Collections.Generic.Dictionary<League, string>
                {
                    {League.S, "MEDAL_SEASON_MVP_B"},    // S
                    {League.G_A, "MEDAL_SEASON_MVP_A"},    // A
                    {League.G_S, "MEDAL_SEASON_MVP_S"},    // S
                    {League.G_SS, "MEDAL_SEASON_MVP_SS"},    // SS
                } 
            },
            {PlayerTitle.STOLEN,new System.Collections.Generic.Dictionary<League, string>
                {
                    {League.S, "MEDAL_STOLEN_BASE_LEADER_B"},    // S
                    {League.G_A, "MEDAL_STOLEN_BASE_LEADER_A"},    // A
                    {League.G_S, "MEDAL_STOLEN_BASE_LEADER_S"},    // S
                    {League.G_SS, "MEDAL_STOLEN_BASE_LEADER_SS"},    // SS
                } 
            },
            {PlayerTitle.STRIKEOUT,new System.Collections.Generic.Dictionary<League, string>
                {
                    {League.S, "MEDAL_STRIKE_OUTS_LEADER_B"},    // S
                    {League.G_A, "MEDAL_STRIKE_OUTS_LEADER_A"},    // A
                    {League.G_S, "MEDAL_STRIKE_OUTS_LEADER_S"},    // S
                    {League.G_SS, "MEDAL_STRIKE_OUTS_LEADER_SS"},    // SS
                } 
            },
            {PlayerTitle.WIN,new System.Collections.Generic.Dictionary<League, string>
                {
                    {League.S, "MEDAL_WINNING_LEADER_B"},    // S
                    {League.G_A, "MEDAL_WINNING_LEADER_A"},    // A
                    {League.G_S, "MEDAL_WINNING_LEADER_S"},    // S
                    {League.G_SS, "MEDAL_WINNING_LEADER_SS"},    // SS
                } 
            },
            {PlayerTitle.WIN_AVERAGE,new System.Collections.Generic.Dictionary<League, string>
                {
                    {League.S, "MEDAL_WINNING_ONE_PITCHERB"},    // S
                    {League.G_A, "MEDAL_WINNING_ONE_PITCHERA"},    // A
                    {League.G_S, "MEDAL_WINNING_ONE_PITCHERS"},    // S
                    {League.G_SS, "MEDAL_WINNING_ONE_PITCHERSS"},    // SS
                } 
            },
        };
        #endregion

        #region --- ゲームオブジェクト

        /// <summary>
        /// Controller for the panel's main list, found by the child paths Scroll View and Scroll
        /// Bar; Enable opens it.
        /// </summary>
        AppUIScrollViewController scrollViewController;
        /// <summary>
        /// Controller for the per-title detail list; SetDetailDisp empties, refills and opens it.
        /// </summary>
        AppUIScrollViewController detailsScrollViewController;
        #endregion

        #region --- MonoBehaviour

        // アクティブになったときに呼ばれる.
        void Start()
        {
            // Each title row's Icon button routes to the shared OnClick, which tells the rows
            // apart by name. GetInformationButton returns null when a row has no such button, and
            // reading onClick from it would then throw, so every row needs one.
            EventDelegate.Add(GetInformationButton(widgets.goLeadingHitter).onClick, OnClick);
            EventDelegate.Add(GetInformationButton(widgets.goHRKing).onClick, OnClick);
            EventDelegate.Add(GetInformationButton(widgets.goRBIKing).onClick, OnClick);
            EventDelegate.Add(GetInformationButton(widgets.goStolenKing).onClick, OnClick);
            EventDelegate.Add(GetInformationButton(widgets.goMostHit).onClick, OnClick);
            EventDelegate.Add(GetInformationButton(widgets.goBestHighbaseAverage).onClick, OnClick);
            EventDelegate.Add(GetInformationButton(widgets.goBestERA).onClick, OnClick);
            EventDelegate.Add(GetInformationButton(widgets.goMostWin).onClick, OnClick);
            EventDelegate.Add(GetInformationButton(widgets.goMostSave).onClick, OnClick);
            EventDelegate.Add(GetInformationButton(widgets.goBestReleive).onClick, OnClick);
            EventDelegate.Add(GetInformationButton(widgets.goStrikeOutKing).onClick, OnClick);
            EventDelegate.Add(GetInformationButton(widgets.goBestWinAverage).onClick, OnClick);
            EventDelegate.Add(GetInformationButton(widgets.goDailyBestFielder).onClick, OnClick);
            EventDelegate.Add(GetInformationButton(widgets.goDailyBestPitcher).onClick, OnClick);
            EventDelegate.Add(GetInformationButton(widgets.goMVP).onClick, OnClick);

            // The close button only plays the cancel sound from this handler.
            EventDelegate.Add(widgets.buttonDialogClose.onClick, () =>
                {
                    SeHandler.Play(SystemSeID.Cancel);
                });
            // Both controllers must exist before Enable or SetDetailDisp runs, since those call
            // Open and RemoveAll on them.
            scrollViewController = new AppUIScrollViewController(UnityExtention.FindChildPath(gameObject, "Scroll View"), UnityExtention.FindChildPath(gameObject, "Scroll Bar"), true);
            detailsScrollViewController = new AppUIScrollViewController(scrollViewDetails.gameObject, scrollViewDetails.verticalScrollBar.gameObject, false);

            // Leaves input enabled once the buttons are wired.
            Basic.AllowInput = true;

        }

        // 破棄時に呼ばれる.
        public override void OnDestroy()
        {
            // References are dropped first, then each controller is disposed only if Start created
            // it, so a panel destroyed before Start runs skips the Dispose calls.
            widgets = null;
            scrollViewDetails = null;
            prefabDetailItem = null;

            if( scrollViewController != null )
            {
                scrollViewController.Dispose();
                scrollViewController = null;
            }
            
            if( detailsScrollViewController != null )
            {
                detailsScrollViewController.Dispose();
                detailsScrollViewController = null;
            }

            // The base class teardown runs last, after this panel's own controllers are released.
            base.OnDestroy();
        }

        #endregion

        #region --- 外部公開

        /// <summary>
        /// Plays the slide-in sound and replays the panel's UIPlayTween forward. Requires Start to
        /// have run, because scrollViewController is created there.
        /// </summary>
        public void Enable()
        {
            // SE.
            SeHandler.Play(SystemSeID.WindowSlideIn);

            // アクティブ化
            var tween = GetComponent<UIPlayTween>();
            // The tween is first jumped to its end state and the main list opened in that state;
            // only then is the tween rewound and played forward, so the list is opened before the
            // slide-in animation starts.
            tween.ResetToEnding(false);
            scrollViewController.Open(false);
            // GetComponent returns the first UIPlayTween on the object, the same one fetched
            // above.
            tween = GetComponent<UIPlayTween>();
            tween.ResetToBeginning();
            tween.Play(true);
        }

        /// <summary>
        /// Returns the first UIButton on go whose tweenTarget is named Icon, or null when none
        /// matches. A button with no tween target would throw on the name check, so every UIButton
        /// on a row needs one.
        /// </summary>
        UIButton GetInformationButton(GameObject go)
        {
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

        #endregion

        #region --- Public

        /// <summary>
        /// Takes in the data: rebuilds title_data_list from the response, which also sorts every
        /// award list, then writes the total and refreshes all fifteen rows. Calling it again
        /// replaces the previous data.
        /// </summary>
        public void Setup(ProtocolService.GetBaseBallTeamTitle.Response data)
        {
            title_data_list = new OwnerInformationTitlePanel_Player.TitleDataList(data);
            // The total fills the TOP_PLAYER_RESULT_NUM wildcard as a plain number; a total of 4
            // passes the string 4.
            widgets.labelTotal.text = GetText(TextId.OWNER_TITLE_TOTAL_AWARD_NUM,new Dictionary<TextWildCard, string>
                {{TextWildCard.TOP_PLAYER_RESULT_NUM, title_data_list.total.ToString()}}
                );

            SetScrollItem(widgets.goLeadingHitter, title_data_list.leadingHitter, PlayerTitle.LEADING_HITTER);
            SetScrollItem(widgets.goHRKing, title_data_list.hr, PlayerTitle.HR);
            SetScrollItem(widgets.goRBIKing, title_data_list.rbi, PlayerTitle.RBI);
            SetScrollItem(widgets.goStolenKing, title_data_list.stolen, PlayerTitle.STOLEN);
            SetScrollItem(widgets.goMostHit, title_data_list.hit, PlayerTitle.HIT);
            SetScrollItem(widgets.goBestHighbaseAverage, title_data_list.highbaseAverage, PlayerTitle.HIGHBASE_AVERAGE);
            SetScrollItem(widgets.goBestERA, title_data_list.earnedRunAverage, PlayerTitle.EARNED_RUN_AVERAGE);
            SetScrollItem(widgets.goMostWin, title_data_list.win, PlayerTitle.WIN);
            SetScrollItem(widgets.goMostSave, title_data_list.save, PlayerTitle.SAVE);
            // The reliever row uses the HOLD title, so its medal and record format come from the
            // HOLD entries.
            SetScrollItem(widgets.goBestReleive, title_data_list.middleReliever, PlayerTitle.HOLD);
            SetScrollItem(widgets.goStrikeOutKing, title_data_list.strikeout, PlayerTitle.STRIKEOUT);
            SetScrollItem(widgets.goBestWinAverage, title_data_list.winAverage, PlayerTitle.WIN_AVERAGE);
            SetScrollItem(widgets.goDailyBestFielder, title_data_list.dailyFielder, PlayerTitle.DAILY_BEST_FILELDER);
            SetScrollItem(widgets.goDailyBestPitcher, title_data_list.dailyPitcher, PlayerTitle.DAILY_BEST_PITCHER);
            SetScrollItem(widgets.goMVP, title_data_list.mvp, PlayerTitle.MVP);
        }

        /// <summary>
        /// Refreshes one summary row from its TitleData. A count above zero shows the medal for the
        /// highest league rank and enables every UIButton on the row. A count of zero or below
        /// hides the medal and disables those buttons, so OnClick can only fire for titles the team
        /// has won.
        /// </summary>
        private void SetScrollItem(GameObject item, TitleData data, PlayerTitle title)
        {
            // The count label is filled before the branch, so a zero count still shows 0.
            var count = UnityExtention.FindChild(item, "Label_Count", true).GetComponent<UILabel>(); // 獲得回数
            if (count != null)
            {
                count.text = data.count.ToString();
            }
            if (data.count > 0)
            {
                // 獲得データあり
                var medal = UnityExtention.FindChild(item, "Medal", true).GetComponent<UISprite>(); // メダル
                if (medal != null)
                {
                    medal.enabled = true;
                    // beast_league_rank, not any one award's rank, picks the sprite; awards in
                    // ranks 1 and 3 show the rank-3 medal. A count above zero with an empty
                    // details list leaves the rank at 0, which must then be a key of the inner
                    // map.
                    var medalStr = medalName[title][(League)data.beast_league_rank];
                    if (medalStr != null)
                    {
                        medal.spriteName = medalStr;
                    }
                }
                // Input is switched off while the row's buttons are enabled and back on
                // afterwards, so the flag ends true.
                Basic.AllowInput = false;
                // GetComponents returns every UIButton on the row, including the Icon button wired
                // in Start.
                var buttons = item.GetComponents<UIButton>();
                foreach (var button in buttons)
                {
                    button.isEnabled = true;
                }
                Basic.AllowInput = true;
            }
            else
            {
                // 獲得データなし
                var medal = UnityExtention.FindChild(item, "Medal", true).GetComponent<UISprite>(); // メダル
                if (medal != null)
                {
                    medal.enabled = false;
                }
                // Every UIButton on the row is disabled here, the Icon button included.
                var buttons = item.GetComponents<UIButton>();
                foreach (var button in buttons)
                {
                    button.isEnabled = false;
                }
            }

        }
        #endregion

        #region --- 内部
        /// <summary>
        /// Shared click handler for all fifteen Icon buttons. It compares the clicked button's
        /// name, which in Unity is its GameObject's name, with each row object's name, so rows must
        /// have distinct names. Any row whose name matches plays the click and dialog sounds and
        /// fills the detail list.
        /// </summary>
        void OnClick()
        {
            if (UIButton.current.name == widgets.goLeadingHitter.name)
            {
                // SE.
                SeHandler.Play(SystemSeID.Click);
                SeHandler.Play(SystemSeID.DialogOpen);

                SetDetailDisp(title_data_list.leadingHitter, PlayerTitle.LEADING_HITTER, widgets.goLeadingHitter);
            }
            if (UIButton.current.name == widgets.goHRKing.name)
            {
                SeHandler.Play(SystemSeID.Click);
                SeHandler.Play(SystemSeID.DialogOpen);

                SetDetailDisp(title_data_list.hr, PlayerTitle.HR, widgets.goHRKing);
            }
            if (UIButton.current.name == widgets.goRBIKing.name)
            {
                SeHandler.Play(SystemSeID.Click);
                SeHandler.Play(SystemSeID.DialogOpen);

                SetDetailDisp(title_data_list.rbi, PlayerTitle.RBI, widgets.goRBIKing);
            }
            if (UIButton.current.name == widgets.goStolenKing.name)
            {
                SeHandler.Play(SystemSeID.Click);
                SeHandler.Play(SystemSeID.DialogOpen);

                SetDetailDisp(title_data_list.stolen, PlayerTitle.STOLEN, widgets.goStolenKing);
            }
            if (UIButton.current.name == widgets.goMostHit.name)
            {
                SeHandler.Play(SystemSeID.Click);
                SeHandler.Play(SystemSeID.DialogOpen);

                SetDetailDisp(title_data_list.hit, PlayerTitle.HIT, widgets.goMostHit);
            }
            if (UIButton.current.name == widgets.goBestHighbaseAverage.name)
            {
                SeHandler.Play(SystemSeID.Click);
                SeHandler.Play(SystemSeID.DialogOpen);

                SetDetailDisp(title_data_list.highbaseAverage, PlayerTitle.HIGHBASE_AVERAGE, widgets.goBestHighbaseAverage);
            }
            if (UIButton.current.name == widgets.goBestERA.name)
            {
                SeHandler.Play(SystemSeID.Click);
                SeHandler.Play(SystemSeID.DialogOpen);

                SetDetailDisp(title_data_list.earnedRunAverage, PlayerTitle.EARNED_RUN_AVERAGE, widgets.goBestERA);
            }
            if (UIButton.current.name == widgets.goMostWin.name)
            {
                SeHandler.Play(SystemSeID.Click);
                SeHandler.Play(SystemSeID.DialogOpen);

                SetDetailDisp(title_data_list.win, PlayerTitle.WIN, widgets.goMostWin);
            }
            if (UIButton.current.name == widgets.goMostSave.name)
            {
                SeHandler.Play(SystemSeID.Click);
                SeHandler.Play(SystemSeID.DialogOpen);

                SetDetailDisp(title_data_list.save, PlayerTitle.SAVE, widgets.goMostSave);
            }
            if (UIButton.current.name == widgets.goBestReleive.name)
            {
                SeHandler.Play(SystemSeID.Click);
                SeHandler.Play(SystemSeID.DialogOpen);

                SetDetailDisp(title_data_list.middleReliever, PlayerTitle.HOLD, widgets.goBestReleive);
            }
            if (UIButton.current.name == widgets.goStrikeOutKing.name)
            {
                SeHandler.Play(SystemSeID.Click);
                SeHandler.Play(SystemSeID.DialogOpen);

                SetDetailDisp(title_data_list.strikeout, PlayerTitle.STRIKEOUT, widgets.goStrikeOutKing);
            }
            if (UIButton.current.name == widgets.goBestWinAverage.name)
            {
                SeHandler.Play(SystemSeID.Click);
                SeHandler.Play(SystemSeID.DialogOpen);

                SetDetailDisp(title_data_list.winAverage, PlayerTitle.WIN_AVERAGE, widgets.goBestWinAverage);
            }
            if (UIButton.current.name == widgets.goDailyBestFielder.name)
            {
                SeHandler.Play(SystemSeID.Click);
                SeHandler.Play(SystemSeID.DialogOpen);

                SetDetailDisp(title_data_list.dailyFielder, PlayerTitle.DAILY_BEST_FILELDER, widgets.goDailyBestFielder);
            }
            if (UIButton.current.name == widgets.goDailyBestPitcher.name)
            {
                SeHandler.Play(SystemSeID.Click);
                SeHandler.Play(SystemSeID.DialogOpen);

                SetDetailDisp(title_data_list.dailyPitcher, PlayerTitle.DAILY_BEST_PITCHER, widgets.goDailyBestPitcher);
            }
            if (UIButton.current.name == widgets.goMVP.name)
            {
                SeHandler.Play(SystemSeID.Click);
                SeHandler.Play(SystemSeID.DialogOpen);

                SetDetailDisp(title_data_list.mvp, PlayerTitle.MVP, widgets.goMVP);
            }
        }

        /// <summary>
        /// Rebuilds the detail list for one title: sets the caption, clears old rows, adds one row
        /// per entry of data.details in its sorted order, then opens the list.
        /// </summary>
        private void SetDetailDisp(TitleData data, PlayerTitle title, GameObject go)
        {
            // The two daily titles take their condition text from fixed text ids; every other
            // title reuses the text of the tapped row's Label child.
            if(title == PlayerTitle.DAILY_BEST_FILELDER)
            {
                labelCaptionDetails.text = GetText(TextId.OWNER_TITLE_DETAIL_PERSONAL_LIST, new Dictionary<TextWildCard, string>
                {{TextWildCard.OWNER_TITLE_CONDITION, GetText(TextId.OWNER_TITLE_DAY_EXCELLENT_FIELDER)}}
                );
            }
            else if(title == PlayerTitle.DAILY_BEST_PITCHER)
            {
                labelCaptionDetails.text = GetText(TextId.OWNER_TITLE_DETAIL_PERSONAL_LIST, new Dictionary<TextWildCard, string>
                {{TextWildCard.OWNER_TITLE_CONDITION, GetText(TextId.OWNER_TITLE_DAY_EXCELLENT_PITCHER)}}
                );
            }
            else
            {
                var con = UnityExtention.FindChild(go, "Label", true);
                var label = con.GetComponent<UILabel>();
                // If the Label child has no UILabel, the caption keeps the text from the previous
                // click.
                if (label != null)
                {
                    labelCaptionDetails.text = GetText(TextId.OWNER_TITLE_DETAIL_PERSONAL_LIST,
                        new Dictionary<TextWildCard, string>
                        {
                            {TextWildCard.OWNER_TITLE_CONDITION, label.text},
                        }
                    );
                }
            }
            // Clears rows from any previously shown title before this title's rows are added.
            detailsScrollViewController.RemoveAll();
            // An empty details list leaves the view empty, but it is still opened below.
            foreach (var information in data.details)
            {
                var item = detailsScrollViewController.AddItem(prefabDetailItem, false);
                var classLogo = UnityExtention.FindChild(item, "Class_Logo", true).GetComponent<UISprite>();
                if (classLogo != null)
                {
                    // The cast requires leagueRank to be one of the four keys of leageLogoName;
                    // the medal lookup below has the same requirement.
                    classLogo.spriteName = leageLogoName[(League)information.leagueRank];
                }
                var medal = UnityExtention.FindChild(item, "Medal", true).GetComponent<UISprite>();
                if (medal != null)
                {
                    medal.spriteName = medalName[title][(League)information.leagueRank];
                }
                var season = UnityExtention.FindChild(item, "Label_Season", true).GetComponent<UILabel>();
                if (season != null)
                {
                    // The season number fills SEASON_SUMMARY_YEAR unchanged; season 7 passes the
                    // string 7.
                    season.text = GetText(TextId.OWNER_TITLE_SEASON, new Dictionary<TextWildCard, string>
                        {{TextWildCard.SEASON_SUMMARY_YEAR, information.season.ToString()}});
                }
                var classLabel = UnityExtention.FindChild(item, "Label_Class", true).GetComponent<UILabel>();
                if (classLabel != null)
                {
                    // The class label is always blanked; the league appears only through the logo
                    // and medal sprites.
                    classLabel.text = string.Empty;
                }

                // A positive cardId takes the full name from the player spec and the rarity from
                // the award's rarity field. Otherwise a positive originalPlayerId takes the name
                // from the award itself with the ORIGINAL rarity. With neither, Label_Player_Name
                // keeps whatever text the row already had.
                if (information.cardId > 0)
                {
                    var playerSpec = ApplicationModel.Instance.GetPlayerSpec(information.cardId);
                    var raritystring = PlayerDefines.GetRarityString((CommonDefine.Rarity) information.rarity);
                    // If the spec or the rarity string is null, the name label is left unset for
                    // this row.
                    if (  playerSpec != null && raritystring != null)
                    {

                        var detail = UnityExtention.FindChild(item, "Label_Player_Name", true).GetComponent<UILabel>();
                        if (detail != null)
                        {
                            detail.text = GetText(TextId.OWNER_RECORF_PLAYER_NAME_RARITY,
                                new System.Collections.Generic.Dictionary<TextWildCard, string>
                                {
                                    {TextWildCard.OWNER_PLAYER_NAME, playerSpec.FullName},
                                    {TextWildCard.ADVANCED_SCOUT_TEMPLATE, raritystring},
                                }
                            );
                        }
                    }

                }
                else if (information.originalPlayerId > 0)
                {
                    var raritystring = PlayerDefines.GetRarityString((CommonDefine.Rarity)Rarity.ORIGINAL);
                    if ( information.originalPlayerName != null && raritystring != null)
                    {
                        var detail = UnityExtention.FindChild(item, "Label_Player_Name", true).GetComponent<UILabel>();
                        if (detail != null)
                        {
                            detail.text = GetText(TextId.OWNER_RECORF_PLAYER_NAME_RARITY,
                                new System.Collections.Generic.Dictionary<TextWildCard, string>
                                {
                                    { TextWildCard.OWNER_PLAYER_NAME, information.originalPlayerName},
                                    { TextWildCard.ADVANCED_SCOUT_TEMPLATE, raritystring},
                                }
                            );
                        }
                    }
                }
                // Count-style titles cast value to int, which truncates toward zero, so 12.9 shows
                // as 12. Rate-style titles go through GameScoreUtility formatting instead, and the
                // daily and MVP titles show no record.
                var record = UnityExtention.FindChild(item, "Label_Record", true).GetComponent<UILabel>();
                if (record != null)
                {
                    switch (title)
                    {
                        case PlayerTitle.LEADING_HITTER:
                            record.text = GameScoreUtility.FixBatting(information.value);
                            break;
                        case PlayerTitle.HR:
                            record.text = GetText(TextId.OWNER_RECORD_HOMERUN, new Dictionary<TextWildCard, string>
                                {{TextWildCard.OWNER_HOMERUN_NUM, ((int)information.value).ToString()}}
                            );
                            break;
                        case PlayerTitle.RBI:
                            record.text = GetText(TextId.OWNER_RECORD_SCORE, new Dictionary<TextWildCard, string>
                                {{TextWildCard.OWNER_SCORE_NUM, ((int)information.value).ToString()}}
                            );
                            break;
                        case PlayerTitle.STOLEN:
                            record.text = GetText(TextId.OWNER_RECORD_STEAL, new Dictionary<TextWildCard, string>
                                {{TextWildCard.OWNER_STEAL_NUM, ((int)information.value).ToString()}}
                            );
                            break;
                        case PlayerTitle.HIT:
                            record.text = GetText(TextId.OWNER_RECORD_HOMERUN, new Dictionary<TextWildCard, string>
                                {{TextWildCard.OWNER_HOMERUN_NUM, ((int)information.value).ToString()}}
                            );
                            break;
                        case PlayerTitle.HIGHBASE_AVERAGE:
                            record.text = GameScoreUtility.FixPennantScore(information.value, 4, false, true, true);
                            break;
                        case PlayerTitle.EARNED_RUN_AVERAGE:
                            record.text = GameScoreUtility.FixPitcherDefense(information.value, true);
                            break;
                        case PlayerTitle.WIN:
                            record.text = GetText(TextId.OWNER_RECORD_WIN, new Dictionary<TextWildCard, string>
                                {{TextWildCard.OWNER_WIN_NUM, ((int)information.value).ToString()}}
                            );
                            break;
                        case PlayerTitle.SAVE:
                            record.text = GetText(TextId.OWNER_RECORD_SAVE, new Dictionary<TextWildCard, string>
                                {{TextWildCard.OWNER_SAVE_NUM, ((int)information.value).ToString()}}
                            );
                            break;
                        case PlayerTitle.HOLD:
                            record.text = GetText(TextId.OWNER_RECORD_HOLD, new Dictionary<TextWildCard, string>
                                {{TextWildCard.OWNER_HOLD_NUM, ((int)information.value).ToString()}}
                            );
                            break;
                        case PlayerTitle.STRIKEOUT:
                            record.text = GetText(TextId.OWNER_RECORD_STRIKEOUT, new Dictionary<TextWildCard, string>
                                {{TextWildCard.OWNER_STRIKEOUT_NUM, ((int)information.value).ToString()}}
                            );
                            break;
                        case PlayerTitle.WIN_AVERAGE:
                            record.text = GameScoreUtility.FixWinRate(information.value);
                            break;
                        case PlayerTitle.DAILY_BEST_FILELDER:
                            record.text = string.Empty;
                            break;
                        case PlayerTitle.DAILY_BEST_PITCHER:
                            record.text = string.Empty;
                            break;
                        case PlayerTitle.MVP:
                            record.text = string.Empty;
                            break;
                    }
                }
            }
            // Opened only after every row has been added, including when none were.
            detailsScrollViewController.Open(false);
        }
        #endregion
    }
}
