/*
 * Turns server ranking records into display rows. TeamRankDataList copies a TeamRankData and
 * computes the win rate, batting average and defence rate from the raw counts.
 * TeamRankDataListValue writes one such record into a ranking row. It sets the trophy and
 * background for ranks 1 to 3, the rank or a hyphen, the up/down arrows, the logo and the name.
 * Each requested category is then written through UpdateData into the score label of the same
 * index. Score labels can be replaced later through AbsorbLabels, and UpdateData does nothing
 * until a non-empty list whose first label exists is present.
 */
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
    /// <summary>
    /// ランキング取得用クラス。
    /// </summary>
    public class TeamRankDataList
    {
        /// <summary>
        /// (週・前半・後半)
        /// </summary>
        public int week;

        /// <summary>
        /// チームID
        /// </summary>
        public long teamId;

        /// <summary>
        /// チームロゴID
        /// </summary>
        public int teamLogo;

        /// <summary>
        /// オーナーID
        /// </summary>
        public long ownerId;

        /// <summary>
        /// 順位
        /// </summary>
        public int teamRank;

        /// <summary>
        /// 球団順位
        /// </summary>
        public int leagueRank;

        /// <summary>
        /// チーム名
        /// </summary>
        public string teamName;

        /// <summary>
        /// 勝ち数
        /// </summary>
        public int winCount;

        /// <summary>
        /// 負け数
        /// </summary>
        public int loseCount;

        /// <summary>
        /// 引き分け数
        /// </summary>
        public int drawCount;

        /// <summary>
        /// 勝率
        /// </summary>
        public double winRate;

        /// <summary>
        /// トップとの差
        /// </summary>
        public double remaindTop;

        /// <summary>
        /// Mナンバー
        /// </summary>
        public int magicNumber;

        /// <summary>
        /// 得点
        /// </summary>
        public int score;

        /// <summary>
        /// 失点
        /// </summary>
        public int lost;

        /// <summary>
        /// 本塁打
        /// </summary>
        public int homerun;

        /// <summary>
        /// 盗塁
        /// </summary>
        public int stealhome;

        /// <summary>
        /// 打率
        /// </summary>
        public double batting;

        /// <summary>
        /// 防御
        /// </summary>
        public double defence;

        //勝敗記録
        public GameRecord lastRecord = new GameRecord();

        public GameRecord continutyRecord = new GameRecord();

        public GameRecord homeRecord = new GameRecord();

        public GameRecord visitorRecord = new GameRecord();

        public GameRecord extensionRecord = new GameRecord();

        public GameRecord oneBehindRecord = new GameRecord();

        //-----------------------------------------------------------------------------

        public TeamRankDataList(TeamRankData trd)
        {
            // Most fields are copied as they are. The rates below are worked out here from the raw
            // counts rather than taken from the server record.
            week            = trd.week;
            teamId          = trd.teamId;
            teamLogo        = trd.teamLogo;
            ownerId         = trd.ownerId;
            teamRank        = trd.teamRank;
            leagueRank      = trd.leagueRank;
            teamName        = trd.teamName;
            winCount        = trd.winCount;
            loseCount       = trd.loseCount;
            drawCount       = trd.drawCount;
            // Only wins and losses are passed, so draws take no part in the stored win rate.
            winRate         = GameScoreUtility.GetWinRate(trd.winCount, trd.loseCount);
            remaindTop      = trd.remaindTop;
            magicNumber     = trd.magicNumber;
            score           = trd.score;
            lost            = trd.lost;
            homerun         = trd.homerun;
            stealhome       = trd.stealhome;
            // The batting average is derived from hits and at-bats by GameScoreUtility. The last
            // argument is handed over as 0.
            batting         = GameScoreUtility.GetDivision(trd.hits, trd.atBats, 0);
            // The defence rate is derived from earned runs and innings pitched.
            defence         = GameScoreUtility.GetDefenseRate(trd.earnedRuns, trd.inning);
            // 勝敗記録
            lastRecord.winCount = trd.lastRecord.winCount;
            // The six records are instances created by the field initializers and owned by this
            // object. Only their win and loss counts are copied from the server record, one field
            // at a time.
            lastRecord.loseCount = trd.lastRecord.loseCount;

            continutyRecord.winCount = trd.continutyRecord.winCount;
            continutyRecord.loseCount = trd.continutyRecord.loseCount;

            homeRecord.winCount = trd.homeRecord.winCount;
            homeRecord.loseCount = trd.homeRecord.loseCount;

            visitorRecord.winCount = trd.visitorRecord.winCount;
            visitorRecord.loseCount = trd.visitorRecord.loseCount;

            extensionRecord.winCount = trd.extensionRecord.winCount;
            extensionRecord.loseCount = trd.extensionRecord.loseCount;

            oneBehindRecord.winCount = trd.oneBehindRecord.winCount;
            oneBehindRecord.loseCount = trd.oneBehindRecord.loseCount;
        }
    }

    /// <summary>
    /// ランキングの各項目のデータを入れるクラス。
    /// </summary>
    public class TeamRankDataListValue : MonoBehaviourExtends
    {
        /// <summary>
        /// チームランキング用トロフィー(リーダー絵)
        /// </summary>
        public GameObject teamRankTrophy;

        /// <summary>
        /// チームランキング用トロフィー背景
        /// </summary>
        public UISprite teamRankBG;

        /// <summary>
        /// 順位矢印(↓)
        /// </summary>
        public GameObject RankDownBorder;

        /// <summary>
        /// 順位矢印(↑)
        /// </summary>
        public GameObject RankUpBorder;

        /// <summary>
        /// 順位。
        /// </summary>
        public PropertyReference teamRank;

        /// <summary>
        /// 球団エンブレム。
        /// </summary>
        public UISprite teamLogo;

        /// <summary>
        /// チーム名ボタン。
        /// </summary>
        public UIButton teamNameButton;

        /// <summary>
        /// チーム名。
        /// </summary>
        public PropertyReference teamName;

        /// <summary>
        /// オーナースタジアムにいるとき。
        /// </summary>
        public GameObject userColor;

        /// <summary>
        /// チームID。
        /// </summary>
        public long teamId;

        /// <summary>
        /// オーナーID。
        /// </summary>
        public long ownerId;

        /// <summary>
        /// 成績ラベル。
        /// </summary>
        public List<UILabel> Scores;

        /// <summary>
        /// 順位からトロフィー背景への変換テーブル
        /// </summary>
        private Dictionary<int, string> TeamRankBGDictionary = new Dictionary<int, string>() 
        {
            {1,"UIParts_ranking_team_BG_1"},
            {2,"UIParts_ranking_team_BG_2"},
            {3,"UIParts_ranking_team_BG_3"}
        };

        /// <summary>
        /// ランキングのデータをセット。
        /// </summary>
        /// <param name="tl"> 取得ランキングデータ </param>
        /// <param name="gameSeries"> 試合数 </param>
        /// <param name="isBeginner"> 初心者モードかどうか </param>
        /// <param name="categorys"> 表示する成績種類 </param>
        /// <param name="up"> 順位上昇矢印を表示するか </param>
        /// <param name="down"> 順位下降矢印を表示するか </param>
        public void SetData(TeamRankDataList tl, int gameSeries, bool isBeginner, List<TeamRankingValue.RankingDataCategory> categorys, bool up, bool down)
        {
            // The trophy and both arrows start hidden, so a reused row never keeps a previous
            // team's state. The branches below switch on only what applies.
            teamRankTrophy.SetActive(false);

            // デフォルト時の表示設定
            NGUITools.SetActive(RankUpBorder, false);
            NGUITools.SetActive(RankDownBorder, false);

            // 初心者モードじゃないときは

            if (!isBeginner)
            {
                // 初期表示を上書き
                NGUITools.SetActive(RankUpBorder, up);
                // In beginner mode the arrows stay hidden whatever up and down say.
                NGUITools.SetActive(RankDownBorder, down);
            }

            // Only ranks 1, 2 and 3 get a trophy. All three have a background entry in
            // TeamRankBGDictionary, so rank 2 uses the second-place background.
            if (((tl.teamRank < 4) && (tl.teamRank > 0)))
            {
                teamRankTrophy.SetActive(true);

                // リーダー絵背景
                if (teamRankBG != null && TeamRankBGDictionary.ContainsKey(tl.teamRank))
                {
                    teamRankBG.spriteName = TeamRankBGDictionary[tl.teamRank];
                }
            }
            else
            {
                // クリア
                if (teamRankBG != null)
                {
                    // For rank 0, negative ranks or rank 4 and below, the background sprite is
                    // cleared and the trophy stays hidden.
                    teamRankBG.spriteName = string.Empty;
                }
            }

            if (tl.teamRank > 0)
            {
                // A rank of 0 or less is shown as the hyphen text instead of a number.
                teamRank.Set(tl.teamRank);
            }
            else
            {
                // 順位がない場合
                teamRank.Set(GetText(TextId.COMM_HYPHEN));
            }

            // The logo comes from the record's logo id, not from the team id.
            MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(teamLogo, tl.teamLogo);

            // teamId is kept so that a click on the row opens the information scene for this team.
            teamId = tl.teamId;
            ownerId = tl.ownerId;
            teamName.Set(tl.teamName);

            // チーム名に変身系の修飾効果を付与するのに使用する
            UITeamName.SetShiftOwnerInformation(teamName.target.gameObject, tl.teamName, tl.teamId);

            // The position in categorys decides the label. The third category is written into
            // Scores[2], so Scores needs at least as many labels as there are categories.
            int count = 0;
            foreach (TeamRankingValue.RankingDataCategory category in categorys)
            {
                UpdateData(tl, category, count);
                count++;
            }

            //値が自分のタグかどうか
            if (tl.teamId == MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId)
            {
                // The highlight is only switched on here when the row is the player's own team.
                // SetData never switches it off.
                userColor.SetActive(true);
            }
        }

        /// <summary>
        /// いずれかの成績更新処理
        /// </summary>
        /// <param name="data"> 更新データ </param>
        /// <param name="category"> 成績種類 </param>
        /// <param name="num"> 数 </param>
        public void UpdateData(TeamRankDataList data, TeamRankingValue.RankingDataCategory category, int num)
        {
            // スコア情報がない場合は更新しない（スコア情報をダウンロードしてから更新）
            if (Scores.IsNullOrEmpty() || Scores[0] == null)
            {
                return;
            }

            // Categories not listed below leave the label untouched.
            switch (category)
            {
                case TeamRankingValue.RankingDataCategory.Win:
                    Scores[num].text = data.winCount.ToString();
                    break;
                case TeamRankingValue.RankingDataCategory.Lose:
                    Scores[num].text = data.loseCount.ToString();
                    break;
                case TeamRankingValue.RankingDataCategory.Draw:
                    Scores[num].text = data.drawCount.ToString();
                    break;
                case TeamRankingValue.RankingDataCategory.WinRate:
                    Scores[num].text = GameScoreUtility.FixTeamWinRate(data.winRate);
                    break;
                case TeamRankingValue.RankingDataCategory.Behind:
                    // In this mode the games-behind column always shows the hyphen text, whatever
                    // the magic number is.
                    if (PennantSceneWorker.D_League_Mode)
                    {
                        // ***D_League_Mode***
                        //このデータは送られてこないためNULLにする必要はないのだが、
                        //将来どうなるかわからないのと、テクスチャーから消してるUI項目のみを初期化できないのを考慮して
                        //空白表示にしないとデザインと違う表記になる
                        Scores[num].text = GetText(TextId.COMM_HYPHEN);
                    }
                    else
                    {
                        //マジックナンバーが-1の場合
                        if (data.magicNumber < 0)
                        {
                            // A negative magic number means there is no magic number. The leader
                            // then shows a hyphen, since it has no gap to the top.
                            if (data.teamRank == 1)
                            {
                                Scores[num].text = GetText(TextId.COMM_HYPHEN);
                            }
                            else
                            {
                                // Other teams show the gap to the top with one decimal place. For
                                // example, 2.5 gives "2.5" and 3 gives "3.0".
                                Scores[num].text = string.Format("{0:0.0}", data.remaindTop);
                            }
                        }
                        //マジックナンバーが0の場合
                        else if (data.magicNumber == 0)
                        {
                            // A magic number of exactly 0 shows the victory text.
                            Scores[num].text = GetText(TextId.PENNANT_VICTORY);
                        }
                        //マジックナンバーが-1,0,でない。
                        else
                        {
                            // A positive magic number is put into the text's RestVictory wildcard.
                            // For example, 5 fills it with "5".
                            Scores[num].text = GetText(TextId.PENNANT_MAGIC_NUMBER_PLAIN, new Dictionary<TextWildCard, string>() { { TextWildCard.RestVictory, data.magicNumber.ToString() } });
                        }
                    }
                    break;
                case TeamRankingValue.RankingDataCategory.GainPoint:
                    Scores[num].text = data.score.ToString();
                    break;
                case TeamRankingValue.RankingDataCategory.LostPoint:
                    Scores[num].text = data.lost.ToString();
                    break;
                case TeamRankingValue.RankingDataCategory.Homerun:
                    Scores[num].text = data.homerun.ToString();
                    break;
                case TeamRankingValue.RankingDataCategory.Steal:
                    Scores[num].text = data.stealhome.ToString();
                    break;
                case TeamRankingValue.RankingDataCategory.Batting:
                    Scores[num].text = GameScoreUtility.FixBatting(data.batting);
                    break;
                case TeamRankingValue.RankingDataCategory.Guard:
                    Scores[num].text = GameScoreUtility.FixPitcherDefense(data.defence, false);
                    break;
                case TeamRankingValue.RankingDataCategory.Recent10:
                    // Recent results, and the home, visitor, extension and one-behind results
                    // below, join wins, the hyphen text and losses. For example, 6 wins and 4
                    // losses read as 6, hyphen, 4.
                    Scores[num].text = data.lastRecord.winCount.ToString() + GetText(TextId.COMM_HYPHEN) + data.lastRecord.loseCount.ToString();
                    break;
                case TeamRankingValue.RankingDataCategory.Continue:
                    int windata = data.continutyRecord.winCount;
                    int losedata = data.continutyRecord.loseCount;

                    // A win streak takes priority. With wins 3 and losses 0 the row shows the win
                    // prefix followed by "3". The loss prefix is used only when the win count is
                    // 0.
                    if (windata != 0)
                    {
                        Scores[num].text = GetText(TextId.PENNANT_WIN_BEELINE_W) + windata.ToString();
                    }
                    else if (losedata != 0)
                    {
                        Scores[num].text = GetText(TextId.PENNANT_LOSE_BEELINE_L) + losedata.ToString();
                    }
                    else
                    {
                        // With no streak either way, a plain "0" is shown.
                        Scores[num].text = "0";
                    }
                    break;
                case TeamRankingValue.RankingDataCategory.HomeResult:
                    Scores[num].text = data.homeRecord.winCount.ToString() + GetText(TextId.COMM_HYPHEN) + data.homeRecord.loseCount.ToString();
                    break;
                case TeamRankingValue.RankingDataCategory.VisiterResult:
                    Scores[num].text = data.visitorRecord.winCount.ToString() + GetText(TextId.COMM_HYPHEN) + data.visitorRecord.loseCount.ToString();
                    break;
                case TeamRankingValue.RankingDataCategory.ExtensionResult:
                    Scores[num].text = data.extensionRecord.winCount.ToString() + GetText(TextId.COMM_HYPHEN) + data.extensionRecord.loseCount.ToString();
                    break;
                case TeamRankingValue.RankingDataCategory.OneBehindResult:
                    Scores[num].text = data.oneBehindRecord.winCount.ToString() + GetText(TextId.COMM_HYPHEN) + data.oneBehindRecord.loseCount.ToString();
                    break;
            }
        }
        /// <summary>
        /// ティームマークがクリックされました
        /// </summary>
        private void OnClick()
        {
            //遷移
            SceneManager.AddScene(ScenePattern.OwnerInformationTeamOther, teamId);
        }

        /// <summary>
        /// 　取得したラベルのリストを貰い、保存しておく。フォーメーション画面のため。
        /// </summary>
        /// <param name="labelList"></param>
        public void AbsorbLabels(List<UILabel> labelList)
        {
            // 空チェック
            if (labelList.IsNullOrEmpty())
            {
                // A null or empty list keeps the labels already held, so UpdateData keeps working
                // with them.
                return;
            }

            // The list is copied so that later changes to the caller's list do not change these
            // labels. Until this runs, UpdateData returns early if Scores is empty or its first
            // label is null.
            Scores = new List<UILabel>(labelList);
        }
    }
}
