/*
 * Builds and drives the pennant MVP screen, which has three modes: a daily MVP pair (one fielder,
 * one pitcher), a horizontally scrolling list of stat-title leaders, and a single season MVP.
 * Server records come in through the receiver classes and are turned into ScoreData,
 * SeasonScoreData or TitleScoreData, with numbers formatted as display strings and text ids
 * resolved through the four lookup tables. They are then handed to the MvpScoreDaily,
 * MvpScoreSeason and MvpScoreTitle views. SetData must run before the SetXxxMvp methods, because
 * it stores the team logo overrides those methods read. Button clicks wired in Start do not change
 * the display directly; they set a public field and post a PennantCue.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix;
using Zentenix.Pennant;
using System;

namespace Zentenix
{
    public class MvpScore : MonoBehaviourExtends
    {
        /// <summary>
        /// Number of stats in a fielder's or pitcher's MVP result list: six each, as EventPanelMVP.mvpResultMax.
        /// </summary>
        public enum SlotCount
        {
            /// <summary>
            /// Both members share one underlying value, so casting that int back to SlotCount
            /// cannot tell fielder from pitcher.
            /// </summary>
            Fielder = EventPanelMVP.mvpResultMax,
            Pitcher = EventPanelMVP.mvpResultMax,
        }

        /// <summary>
        /// Maps each fielder stat to the text id of its title name. Callers look it up by casting a
        /// stat index to FielderScore, so every index they use must be a key here, or the indexer
        /// throws KeyNotFoundException.
        /// </summary>
        public static Dictionary<FielderScore, string> fielderTitle
                = new Dictionary<FielderScore, string>()
                {
                    {FielderScore.AVG,TextId.PENNANT_MVP_AVG},
                    {FielderScore.HR, TextId.PENNANT_MVP_HR },
                    {FielderScore.RBI, TextId.PENNANT_MVP_RBI },
                    {FielderScore.SB, TextId.PENNANT_MVP_SB },
                    {FielderScore.HIT, TextId.PENNANT_MVP_HIT },
                    {FielderScore.OBP, TextId.PENNANT_MVP_OBP },
                };

        public static Dictionary<PitcherScore, string> pitcherTitle
                = new Dictionary<PitcherScore, string>()
                {
                    {PitcherScore.ERA,TextId.PENNANT_MVP_ERA},
                    {PitcherScore.WIN, TextId.PENNANT_MVP_WIN },
                    {PitcherScore.DSO, TextId.PENNANT_MVP_DSO },
                    {PitcherScore.SAVE, TextId.PENNANT_MVP_SAVE },
                    {PitcherScore.HLD, TextId.PENNANT_MVP_HLD },
                    {PitcherScore.WPCT, TextId.PENNANT_MVP_WPCT },
                };

        /// <summary>
        /// Same keys as fielderTitle, but the values are the column or stat label shown next to a
        /// number, not the title name.
        /// </summary>
        public static Dictionary<FielderScore, string> fielderScore
                = new Dictionary<FielderScore, string>()
                {
                    {FielderScore.AVG,TextId.PENNANT_BATTING_RATE},
                    {FielderScore.HR, TextId.PENNANT_HOMERUN },
                    {FielderScore.RBI, TextId.PENNANT_RBI },
                    {FielderScore.SB, TextId.PENNANT_STEAL_BASE },
                    {FielderScore.HIT, TextId.PENNANT_HIT },
                    {FielderScore.OBP, TextId.PENNANT_RUNNING_RATE },
                };

        public static Dictionary<PitcherScore, string> pitcherScore
                = new Dictionary<PitcherScore, string>()
                {
                    {PitcherScore.ERA,TextId.PENNANT_DEFENSE_RATE},
                    {PitcherScore.WIN, TextId.PENNANT_WINNING_COUNT},
                    {PitcherScore.DSO, TextId.PENNANT_STROKE_OUT },
                    {PitcherScore.SAVE, TextId.PENNANT_SAVE },
                    {PitcherScore.HLD, TextId.PENNANT_HOLDPOINT_BEELINE },
                    {PitcherScore.WPCT, TextId.PENNANT_WIN_RATE },
                };

        /// <summary>
        /// Payload for the daily mode. dailyMvp holds one fielder and one pitcher record, and
        /// SetDailyMvp reads both.
        /// </summary>
        public class DailyReceiver
        {
            public Zentenix.ProtocolService.Param.DailyMvp dailyMvp;
            public int day;
        }

        /// <summary>
        /// Payload for the title mode. Both lists are created empty, so SetTitleMvp can iterate
        /// whichever one it picks without a null check.
        /// </summary>
        public class TitleReceiver
        {
            public int selectedPennant;
            public string leagueName;
            public Zentenix.Pennant.PlayerScoreType type;

            public List<Zentenix.ProtocolService.Param.ExcellentPlayerList> fielderList;
            public List<Zentenix.ProtocolService.Param.ExcellentPlayerList> pitcherList;

            public TitleReceiver()
            {
                fielderList = new List<Zentenix.ProtocolService.Param.ExcellentPlayerList>();
                pitcherList = new List<Zentenix.ProtocolService.Param.ExcellentPlayerList>();
            }
        }

        public class SeasonReceiver
        {
            public int selectedSeason;
            public string leagueName;
            public Zentenix.Pennant.PlayerScoreType type;

            public Zentenix.ProtocolService.Param.MvpPlayer player;
        }

        public MvpScoreDaily dailyMvpFielder;
        public MvpScoreDaily dailyMvpPitcher;

        public MvpScoreSeason seasonMvp;

        public UIToggle Dailytoggle;
        public UIToggle TitleToggle;
        public UIToggle MvpToggle;

        public GameObject TitlePlayerPrefab;//選手表示用プレハブ
        public GameObject TitlePlayerScroll;//選手リストUIパネル
        public GameObject TitlePlayerParent;//選手リストスクロール用オブジェクト
        public UIButton TitleFielderButton;//野手表示切り替えボタン
        public UIButton TitlePitcherButton;//投手表示切り替えボタン
        public UIButton RightButton;//右送りボタン
        public UIButton LeftButton;//左送りボタン
        public List<UIButton> TypeButtons;//SEASONタイトル切り替え
        public List<UIButton> DayButtons;//DAILYの日付選曲ボタン

        /// <summary>
        /// Current mode. ChangeMvp writes it, and SetData reads it to decide whether to force the
        /// daily mode.
        /// </summary>
        [System.NonSerialized]
        public Zentenix.Pennant.MvpInfoType MvpInfoType = new Zentenix.Pennant.MvpInfoType() ;
        [System.NonSerialized]
        public int SelectedDay = new int();
        /// <summary>
        /// Fielder or pitcher side of the title list, written by ChangeTitlePlayer just before it
        /// posts its cue.
        /// </summary>
        [System.NonSerialized]
        public Zentenix.Pennant.PlayerScoreType TitleType;

        private int SelectedSeason = new int();

        /// <summary>
        /// Private copy of the team-id-to-logo map passed to SetData. Every SetXxxMvp method calls
        /// ContainsKey on it, so SetData must have received a non-null map at least once.
        /// </summary>
        private Dictionary<long, int> TeamLogoList;

        [System.NonSerialized]
        public List<MvpScoreTitle> titleMvpObjects = new List<MvpScoreTitle>();//タイトル表示用オブジェクトリスト
        private List<Transform> CenterObjects = new List<Transform>();//センタリング時の移動先オブジェクトリスト

        public class ScoreData
        {
            public string playerName;
            public string teamName;
            public string ownerName;
            public List<string> results;
            public List<double> cardInfo;
            public int CardId = 0;
            public long OriginalPlayerId = 0;
            public long PlayerId = 0;
            public long TeamId = 0;
            public int teamLogo = 0;
            public bool Mine = false;

            /// <summary>
            /// Copies one MVP record into display fields. The name comes from the resolved player
            /// spec, and the raw result numbers become strings through ChangeValues. Mine starts
            /// false and is set only when the record's team id equals the local team's id.
            /// </summary>
            public virtual void SetScore(Zentenix.ProtocolService.Param.MvpPlayer player, Zentenix.Pennant.PlayerScoreType playerType, int logo)
            {
                // player.playerCardId で対象cardが存在しない場合、ベースとなるオリジナルのカードIDで代用する。
                var spec = PlayerInfoExtends.GetPlayerSpec(player.playerCardId, player.originalPlayerId );

                teamLogo = logo;
                playerName = spec.FullName;
                teamName = player.teamName;
                ownerName = player.ownerName;
                results = ChangeValues(player.results, playerType);
                cardInfo = player.cardInfo;
                PlayerId = player.playerId;
                CardId = player.playerCardId;
                OriginalPlayerId = player.originalPlayerId;
                TeamId = player.teamId;

                if(player.teamId == ApplicationModel.Instance.teamInfo.teamId)
                {
                    Mine = true;
                }
            }

            /// <summary>
            /// Formats each number by its position in the list: the element at index
            /// (int)FielderScore.AVG or (int)PitcherScore.ERA gets that stat's formatter, so the
            /// server's result order must match the enum order. Rate stats go through ToHalfAdjust
            /// with 4 before their formatter. Pitcher ERA is passed unrounded here, while
            /// TitleScoreData.ChangeValue rounds it with 3. Counts use plain ToString. Any other
            /// player type gets plain ToString for every element.
            /// </summary>
            public List<string> ChangeValues(List<double> resultList, PlayerScoreType playerType)
            {
                var values = new List<string>();

                // Position counter, advanced once per element at the bottom of the loop.
                var type = 0;

                foreach (var result in resultList)
                {
                    if (playerType == PlayerScoreType.Fielder)
                    {
                        if (type == (int)FielderScore.AVG)
                        {
                            values.Add(GameScoreUtility.FixBatting(GameScoreUtility.ToHalfAdjust(result,4)));
                        }
                        else if (type == (int)FielderScore.OBP)
                        {
                            values.Add(GameScoreUtility.FixPennantScore(GameScoreUtility.ToHalfAdjust(result,4), 4, false, false, true));
                        }
                        else
                        {
                            values.Add(result.ToString());
                        }
                    }
                    else if (playerType == PlayerScoreType.Pitcher)
                    {
                        if (type == (int)PitcherScore.ERA)
                        {
                            values.Add(GameScoreUtility.FixPitcherDefense(result));
                        }
                        else if (type == (int)PitcherScore.WPCT)
                        {
                            values.Add(GameScoreUtility.FixWinRate(GameScoreUtility.ToHalfAdjust(result,4)));
                        }
                        else
                        {
                            values.Add(result.ToString());
                        }
                    }
                    else
                    {
                        values.Add(result.ToString());
                    }
                    type++;
                }
                return values;
            }
            
        }

        /// <summary>
        /// Extends ScoreData with the localized stat labels that MvpScoreSeason shows beside each
        /// result.
        /// </summary>
        public class SeasonScoreData : ScoreData
        {
            public List<string> ScoreNameList = new List<string>();

            /// <summary>
            /// Overload rather than override: it runs the base copy, then rebuilds ScoreNameList
            /// from scratch.
            /// </summary>
            public void SetScore(Zentenix.ProtocolService.Param.MvpPlayer player, Zentenix.Pennant.PlayerScoreType playerType,
                                 int season, string league,int logo)
            {
                base.SetScore(player, playerType, logo);
                ScoreNameList.Clear();
                // Indices 0 to 5 are cast to the stat enum and looked up in fielderScore or
                // pitcherScore. For a type that is neither fielder nor pitcher, the list stays
                // empty.
                for (int i = 0; i < 6; i++)
                {
                    if (playerType == PlayerScoreType.Fielder)
                    {
                        ScoreNameList.Add(MonoBehaviourSingleton<TextManager>.Instance.GetText(MvpScore.fielderScore[(FielderScore)i]));
                    }
                    else if (playerType == PlayerScoreType.Pitcher)
                    {
                        ScoreNameList.Add(MonoBehaviourSingleton<TextManager>.Instance.GetText(MvpScore.pitcherScore[(PitcherScore)i]));
                    }
                    else
                    {
                        continue;
                    }
                }

            }


        }

        /// <summary>
        /// One leader entry in the title list. Unlike ScoreData it carries a single result, because
        /// each title covers one stat.
        /// </summary>
        public class TitleScoreData
        {
            public string leagueName;
            public string title;
            public string scoreName;
            public string teamName;
            public string ownerName;
            public string result;
            public long PlayerId = 0;
            public int CardId = 0;
            public long OriginalPlayerId = 0;
            public long TeamId = 0;
            public int TeamLogo = 0;
            public int ScoreType = 0;
            public bool Mine = false;

            public List<double> cardInfo;

            /// <summary>
            /// number selects the stat, and SetTitleMvp passes the slot index for it, so slot k
            /// shows the stat whose enum value is k. title and scoreName stay null when playerType
            /// is neither fielder nor pitcher.
            /// </summary>
            public void SetScore(Zentenix.ProtocolService.Param.ExcellentPlayerInfo player, Zentenix.Pennant.PlayerScoreType playerType, 
                                 int number, int season, string league, int logo)
            {
                teamName = player.teamName;
                result = ChangeValue(player.result, playerType, number);
                TeamLogo = logo;
                cardInfo = player.cardInfo;
                ownerName = player.ownerName;
                PlayerId = player.playerId;
                CardId = player.playerCardId;
                OriginalPlayerId = player.originalPlayerId;
                TeamId = player.teamId;
                leagueName = league;
                ScoreType = (int)playerType;

                if (player.teamId == ApplicationModel.Instance.teamInfo.teamId)
                {
                    Mine = true;
                }
                if (playerType == PlayerScoreType.Fielder)
                {
                    title = MonoBehaviourSingleton<TextManager>.Instance.GetText(MvpScore.fielderTitle[(FielderScore)number]);
                    scoreName = MonoBehaviourSingleton<TextManager>.Instance.GetText(MvpScore.fielderScore[(FielderScore)number]);
                }
                else if (playerType == PlayerScoreType.Pitcher)
                {
                    title = MonoBehaviourSingleton<TextManager>.Instance.GetText(MvpScore.pitcherTitle[(PitcherScore)number]);
                    scoreName = MonoBehaviourSingleton<TextManager>.Instance.GetText(MvpScore.pitcherScore[(PitcherScore)number]);
                }
            }

            /// <summary>
            /// Formats one number using the same rules as ScoreData.ChangeValues, except that ERA
            /// is rounded with ToHalfAdjust 3 before FixPitcherDefense.
            /// </summary>
            private string ChangeValue(double resultNumber, PlayerScoreType playerType, int number)
            {
                string result = string.Empty;
                if (playerType == PlayerScoreType.Fielder)
                {
                    if (number == (int)FielderScore.AVG)
                    {
                        result = GameScoreUtility.FixBatting(GameScoreUtility.ToHalfAdjust(resultNumber, 4));
                    }
                    else if (number == (int)FielderScore.OBP)
                    {
                        result = GameScoreUtility.FixPennantScore(GameScoreUtility.ToHalfAdjust(resultNumber, 4), 4, false, false, true);
                    }
                    else
                    {
                        result = resultNumber.ToString();
                    }
                }
                else if (playerType == PlayerScoreType.Pitcher)
                {
                    if (number == (int)PitcherScore.ERA)
                    {
                        result = GameScoreUtility.FixPitcherDefense(GameScoreUtility.ToHalfAdjust(resultNumber,3));
                    }
                    else if (number == (int)PitcherScore.WPCT)
                    {
                        result = GameScoreUtility.FixWinRate(GameScoreUtility.ToHalfAdjust(resultNumber,4));
                    }
                    else
                    {
                        result = resultNumber.ToString();
                    }
                }
                else
                {
                    result = resultNumber.ToString();
                }
                return result;
            }
        }

        /// <summary>
        /// Rewinds the daily panel tweens so their first PlayForward starts from the beginning,
        /// clears leftover title prefabs, and wires every button. NGUI EventDelegate finds the
        /// target method by its string name, so renaming ChangeMvp, PostCueNR, ChangeTitlePlayer or
        /// MoveTitlePlayer breaks these bindings without a compile error.
        /// </summary>
        void Start()
        {
            //初期化
            UITweener[] tl_day1 = dailyMvpFielder.GetComponents<UITweener>();
            UITweener[] tl_day2 = dailyMvpPitcher.GetComponents<UITweener>();

            foreach (var t in tl_day1)
            {
                t.ResetToBeginning();
            }
            foreach (var t in tl_day2)
            {
                t.ResetToBeginning();
            }

            UnityExtention.DestroyChildren(TitlePlayerParent);

            // Button order matters: the button at index k switches to (MvpInfoType)k.
            var modeNo = 0;
            foreach (UIButton type in TypeButtons)
            {
                EventDelegate eventDelegate = new EventDelegate(this, "ChangeMvp");
                eventDelegate.parameters[0].value = (Zentenix.Pennant.MvpInfoType)modeNo;
                type.onClick.Add(eventDelegate);
                modeNo++;
            }

            // Each day button posts a ChangeMvpDay cue carrying its 0-based index, for example 2
            // for the third button.
            int j = 0;
            foreach (UIButton day in DayButtons)
            {
                EventDelegate eventDelegate = new EventDelegate(this, "PostCueNR");
                var cue = new PennantCue(Cue.Category.UI, PennantCue.Id.ChangeMvpDay);
                eventDelegate.parameters[0].value = cue.With(j);
                day.onClick.Add(eventDelegate);
                j++;
            }

            EventDelegate eventFielder = new EventDelegate(this, "ChangeTitlePlayer");
            eventFielder.parameters[0].value = PlayerScoreType.Fielder;
            TitleFielderButton.onClick.Add(eventFielder);

            EventDelegate eventPitcher = new EventDelegate(this, "ChangeTitlePlayer");
            eventPitcher.parameters[0].value = PlayerScoreType.Pitcher;
            TitlePitcherButton.onClick.Add(eventPitcher);

            // +1 moves right and -1 moves left. MoveTitlePlayer adds this value to the centred
            // entry's Number.
            EventDelegate eventRight = new EventDelegate(this, "MoveTitlePlayer");
            eventRight.parameters[0].value = 1;
            RightButton.onClick.Add(eventRight);

            EventDelegate eventLeft = new EventDelegate(this, "MoveTitlePlayer");
            eventLeft.parameters[0].value = -1;
            LeftButton.onClick.Add(eventLeft);
        }

        // Update is called once per frame
        void Update()
        {

        }

        void OnDestroy()
        {
            // Releases the prefab reference when the screen is destroyed.
            TitlePlayerPrefab = null;
        }

        /// <summary>
        /// MVPデータを引数データをもとにセットする
        /// <param name="selectedSeason">選択したシーズン数</param>
        /// <param name="teamLogoList">セットするロゴをチーム毎に格納したDictionary</param>
        /// </summary>
        public void SetData(int selectedSeason, Dictionary<long, int> teamLogoList)
        {
            // When the map is null, the copy from an earlier call is kept. The copy means later
            // changes to the caller's map do not leak in.
            if (teamLogoList != null)
            {
                TeamLogoList = new Dictionary<long, int>(teamLogoList);
            }

            NGUITools.SetActive(dailyMvpFielder.gameObject, false);
            NGUITools.SetActive(dailyMvpPitcher.gameObject, false);

            SelectedSeason = selectedSeason;

            // Old title prefabs are removed here and also by SetTitleMvp, so a season switch never
            // shows another season's leaders.
            UnityExtention.DestroyChildren(TitlePlayerParent);

            // Every mode button is re-enabled, and the first day is selected, before the
            // current-season check below. A past season therefore keeps all three modes available.
            foreach (UIButton button in TypeButtons)
            {
                button.isEnabled = true;
            }

            DayButtons[0].GetComponent<UIToggle>().value = true;

            // The remaining rules apply only to the pennant currently in progress.
            if (SelectedSeason != ApplicationModel.Instance.teamInfo.pennantCnt)
            {
                return;
            }
            //ペナントシーズン途中の場合、Dailyが解禁されているかを確認し、表示を変える。押せないボタンを押していない状態にする
            if (MvpInfoType != Zentenix.Pennant.MvpInfoType.Daily)
            {
                // Forces the daily mode unless the mode is already Daily, or the mode is something
                // other than Season on day 7. For example: Title on day 7 stays, Season on day 7
                // switches, and Title on day 3 switches.
                if (MvpInfoType == Zentenix.Pennant.MvpInfoType.Season || ApplicationModel.Instance.teamInfo.pennantDay != 7)
                {
                    ChangeMvp(Zentenix.Pennant.MvpInfoType.Daily);
                }
            }
            // Before day 7, the button at index 1 is disabled. The button at index 2 is always
            // disabled for the season in progress.
            if (ApplicationModel.Instance.teamInfo.pennantDay < 7)
            {
                TypeButtons[1].isEnabled = false;
            }
            TypeButtons[2].isEnabled = false;

        }


        /// <summary>
        /// Dailyのデータをセットする
        /// <param name="receiver">表示するデータ</param>
        /// </summary>
        public void SetDailyMvp(DailyReceiver receiver)
        {
            NGUITools.SetActive(dailyMvpFielder.gameObject, false);
            NGUITools.SetActive(dailyMvpPitcher.gameObject, false);

            Dailytoggle.value = true;
            // i is the 1-based day number of each button.
            int i = 1;


            var SEtype = TypeButtons[(int)Zentenix.Pennant.MvpInfoType.Daily].gameObject.GetComponents<UIPlayTween>();
            foreach (var se in SEtype)
            {
                se.Play(true);
            }

            // In the season in progress, a button is enabled only for days already finished. With
            // pennantDay 4, buttons for days 1 to 3 stay enabled and day 4 onward is disabled.
            // Past seasons enable every day.
            foreach (UIButton day in DayButtons)
            {
                if (SelectedSeason == ApplicationModel.Instance.teamInfo.pennantCnt)
                {
                    if (i >= ApplicationModel.Instance.teamInfo.pennantDay)
                    {
                        day.isEnabled = false;
                        i++;
                        continue;
                    }
                }
                day.isEnabled = true;
                i++;
            }

            // Tweens are rewound before the data is filled and played forward afterwards, so the
            // entry animation restarts on every call.
            UITweener[] tl_day1 = dailyMvpFielder.GetComponents<UITweener>();
            UITweener[] tl_day2 = dailyMvpPitcher.GetComponents<UITweener>();

            foreach (var t in tl_day1)
            {
                t.ResetToBeginning();
            }
            foreach (var t in tl_day2)
            {
                t.ResetToBeginning();
            }

            var fielderPlayer = receiver.dailyMvp.fielder;
            var pitcherPlayer = receiver.dailyMvp.pitcher;

            var fielder = new ScoreData();
            // A logo override from TeamLogoList wins. Otherwise the record's own teamLogo is used.
            var fielderLogo = TeamLogoList.ContainsKey(fielderPlayer.teamId) ? TeamLogoList[fielderPlayer.teamId] : fielderPlayer.teamLogo;
            fielder.SetScore(fielderPlayer, PlayerScoreType.Fielder, fielderLogo);
            dailyMvpFielder.SetData(fielder);

            NGUITools.SetActive(dailyMvpFielder.gameObject, true);

            var pitcher = new ScoreData();
            var pitcherLogo = TeamLogoList.ContainsKey(pitcherPlayer.teamId) ? TeamLogoList[pitcherPlayer.teamId] : pitcherPlayer.teamLogo;
            pitcher.SetScore(pitcherPlayer, PlayerScoreType.Pitcher, pitcherLogo);

            NGUITools.SetActive(dailyMvpPitcher.gameObject, true);
            dailyMvpPitcher.SetData(pitcher);
           
            // MVP画面でSEが鳴らないバグ
            foreach (var t in tl_day1)
            {
                t.PlayForward();
            }
            foreach (var t in tl_day2)
            {
                t.PlayForward();
            }
        }

        /// <summary>
        /// Titleのデータをセットする
        /// <param name="receiver">表示するデータ</param>
        /// <param name="type">表示するデータのプレイヤーのタイプ</param>
        /// </summary>
        public void SetTitleMvp(TitleReceiver receiver, PlayerScoreType type)
        {

            TitleToggle.value = true;

            UnityExtention.DestroyChildren(TitlePlayerParent);
            CenterObjects.Clear();
            titleMvpObjects.Clear();

            List<Zentenix.ProtocolService.Param.ExcellentPlayerList> list;
            if (type == PlayerScoreType.Fielder)
            {
                list = receiver.fielderList;
            }
            else if (type == PlayerScoreType.Pitcher)
            {
                list = receiver.pitcherList;
            }
            else
            {
                return;
            }

            // Slot layout in pixels. Example: a panel width of 800 and a collider width of 200
            // give Distances 5, so slots 0 to 4 slide in from x = 200 × 6 = 1200 to x = 200 × k +
            // 100.
            int ScrollWidth = (int)TitlePlayerScroll.GetComponent<UIPanel>().width;//主役の除くリストの横幅を取得
            int SingleSize = (int)TitlePlayerPrefab.GetComponent<BoxCollider>().size.x;//主役の単位を取得
            // Integer division, so a partly visible slot counts as visible, and the +1 adds one
            // more slot beyond the panel edge.
            int Distances = ScrollWidth / SingleSize + 1;//主役を除いて最初に表示するプレハブの個数を取得

            List<TweenPosition> tweenPositions = new List<TweenPosition>();

            int slotIndex = 0;

            foreach (var player in list)
            {
                var PlayerPrefab = NGUITools.AddChild(TitlePlayerParent, TitlePlayerPrefab);
                PlayerPrefab.name = PlayerPrefab.name + slotIndex;

                var tweenPosition = PlayerPrefab.GetComponent<TweenPosition>();

                //プレイヤーのWidjetをスクロールバーから少し離れた位置に配置する
                tweenPosition.from = new Vector3(SingleSize * (Distances + 1), 0);
                tweenPosition.to = new Vector3(SingleSize * slotIndex + SingleSize / 2, 0);
                // Each slot waits an extra 0.1 seconds per index on top of its prefab delay, so
                // entries arrive one after another. The alpha fade shares the same delay.
                tweenPosition.delay = tweenPosition.delay + slotIndex / 10f;

                var tweenAlpha = PlayerPrefab.GetComponent<TweenAlpha>();

                tweenAlpha.delay = tweenPosition.delay;

                // Slots from Distances onward start off screen, so their slide tween is removed
                // and they are simply placed at their final position.
                if (slotIndex >= Distances)
                {
                    Destroy(tweenPosition);
                }
                else
                {
                    tweenPositions.Add(tweenPosition);
                }

                // The final position is set directly. The kept tweens are rewound to their from
                // point after the scroll view reset below.
                Vector3 objectPos = new Vector3(SingleSize * slotIndex + SingleSize / 2, 0);
                PlayerPrefab.transform.localPosition = objectPos;
                
                var scorePlayer = PlayerPrefab.GetComponent<MvpScoreTitle>();

                var playerList = player.playerList;

                var scoreDataList = new List<TitleScoreData>();

                foreach (var play in playerList)
                {
                    var scoreData = new TitleScoreData();
                    // Title entries fall back to logo 0 when the team has no override, not to a
                    // value from the record.
                    var logo = TeamLogoList.ContainsKey(play.teamId) ? TeamLogoList[play.teamId] : 0;
                    // slotIndex doubles as the stat number, so the list order must follow
                    // FielderScore or PitcherScore order, and its length must stay within their
                    // dictionary keys.
                    scoreData.SetScore(play, type, slotIndex, receiver.selectedPennant, receiver.leagueName, logo);
                    scoreDataList.Add(scoreData);
                }

                scorePlayer.SetValue(scoreDataList, slotIndex);
                titleMvpObjects.Add(scorePlayer);
                slotIndex++;
            }

            // Resets the scroll view before rewinding the tweens, so the scroll offset and the
            // slide-in start agree.
            TitlePlayerParent.GetComponent<UIScrollView>().ResetPosition();

            foreach (var tP in tweenPositions)
            {
                tP.ResetToBeginning();
            }
        }

        /// <summary>
        /// Seasonのデータをセットする
        /// <param name="receiver">表示するデータ</param>
        /// </summary>
        public void SetSeasonMvp(SeasonReceiver receiver)
        {

            MvpToggle.value = true;

            var data = new SeasonScoreData();

            // Same logo rule as the daily mode: the override wins, otherwise the record's teamLogo
            // is used.
            var logo = TeamLogoList.ContainsKey(receiver.player.teamId) ? TeamLogoList[receiver.player.teamId] : receiver.player.teamLogo;
            data.SetScore(receiver.player, receiver.type, receiver.selectedSeason, receiver.leagueName, logo);
            // DisplaySeasonMvp and SetValue both rewind and replay the group 1 tweens, so the
            // entry animation starts once more when SetValue fills the data.
            seasonMvp.DisplaySeasonMvp();
            seasonMvp.SetValue(data);
        }

        //Daily,Season,Titleモードを変更する
        public void ChangeMvp(Zentenix.Pennant.MvpInfoType type)
        {
            if (SeHandler.Instance != null) SeHandler.Instance.Play((int) Cue.SE.SYS_START);
            MvpInfoType = type;
            var cue = new PennantCue(Cue.Category.UI, PennantCue.Id.ChangeMvpInfoType);
            PostCue(cue);
        }

        //TitleモードのStuffとPitcherを切り替える
        public void ChangeTitlePlayer(Zentenix.Pennant.PlayerScoreType type)
        {
            TitleType = type;
            var cue = new PennantCue(Cue.Category.UI, PennantCue.Id.ChangeMvpTitleType);
            PostCue(cue);
        }

        //選手のスクロールを正しく行うために必要なオブジェクト取得などの前処理を行い、スクロールを行う
        private void MoveTitlePlayer(int t)
        {
            MvpScoreTitle titleMvpObject;

            GameObject currentObject = TitlePlayerParent.GetComponent<UICenterOnChild>().centeredObject;
            if (currentObject != null)
            {
                titleMvpObject = currentObject.GetComponent<MvpScoreTitle>();
            }
            else
            {
                titleMvpObject = titleMvpObjects[1];
            }

            // && binds tighter than ||. Moving right from Number 3, or left from Number 1,
            // re-centres the current entry instead of moving.
            if (titleMvpObject.Number == 3 && t == 1 || titleMvpObject.Number == 1 && t == -1)
            {
                TitlePlayerParent.GetComponent<UICenterOnChild>().CenterOn(titleMvpObject.gameObject.transform);
            }
            else
            {
                // Otherwise it centres on the entry whose Number is one step away, for example
                // from 2 with t = 1 to 3.
                var next = titleMvpObjects.Find(item => item.Number == (titleMvpObject.Number + t));
                TitlePlayerParent.GetComponent<UICenterOnChild>().CenterOn(next.gameObject.transform);
            }
        }
    }
}
