/*
 * Shows one team's line in the pennant ranking: rank, name, logo, magic number or games behind,
 * league background, own-team highlight and an upper or lower border line. SetValue fills
 * everything and stores the border ranks, the season and the inter-league flag. UpdateValue later
 * refreshes only the rank and the behind text, reusing those stored values. TeamId and TeamRank
 * are public so UnknownGamePennantRank can match and sort rows.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;

using Zentenix.Define;

namespace Zentenix
{
    /// <summary>
    /// ペナントランキング1クラス
    /// </summary>
    public class UnknownGamePennantRankValue : UIElement
    {
        /// <summary>
        /// チームマーク
        /// </summary>
        public UISprite TeamLogoPlace;

        /// <summary>
        /// ランキング
        /// </summary>
        public UILabel RankingLabel;

        /// <summary>
        /// チーム名
        /// </summary>
        public UILabel TeamNameLabel;

        /// <summary>
        /// マジック・ゲーム差
        /// </summary>
        public UILabel BehindLabel;

        /// <summary>
        /// 上枠
        /// </summary>
        public GameObject RankUpBorder;

        /// <summary>
        /// 下枠
        /// </summary>
        public GameObject RankDownBorder;

        /// <summary>
        /// 自チーム
        /// </summary>
        public GameObject OwnTeam;

        /// <summary>
        /// チームID
        /// </summary>
        public long TeamId;

        /// <summary>
        /// チーム順位
        /// </summary>
        public int TeamRank;

        /// <summary>
        /// セ・パ交流戦モード
        /// </summary>
        public bool InterLeague;

        /// <summary>
        /// 上位枠表示用
        /// </summary>
        private int UpRank;

        /// <summary>
        /// 下位枠表示用
        /// </summary>
        private int DownRank;

        /// <summary>
        /// 表示中シーズン数
        /// </summary>
        private int DisplaySeason;

        /// <summary>
        /// 基本テキスト色
        /// </summary>
        public Color NormalColor;

        /// <summary>
        /// ゼロマジックテキスト色
        /// </summary>
        public Color MagicColor;

        /// <summary>
        /// セリーグの背景
        /// </summary>
        GameObject leagueOcean;

        /// <summary>
        /// パリーグの背景
        /// </summary>
        GameObject leagueMountain;

        public override void Awake()
        {
            //既定のAwakeを実行
            base.Awake();

            //値を初期化
            NGUITools.SetActive(OwnTeam, false);
            // The highlight and both borders start hidden until SetValue decides which to show.
            NGUITools.SetActive(RankUpBorder, false);
            NGUITools.SetActive(RankDownBorder, false);

            //背景取得
            leagueOcean = UnityExtention.FindChild(this.gameObject, "League_BG_Ocean", true);
            // Either background may be missing; SetValue then skips it.
            leagueMountain = UnityExtention.FindChild(this.gameObject, "League_BG_Mountain", true);
        }

        void Start()
        {

        }

        void Update()
        {

        }

        /// <summary>
        /// 値設定
        /// </summary>
        /// <param name="data"></param>
        public void SetValue(PennantRanking data, int season, int up, int down, bool interLeague)
        {
            //上下枠の順位と表示シーズンを保持
            UpRank = up;
            DownRank = down;
            DisplaySeason = season;
            // Stored so that UpdateValue and CheckRank can reuse them without being passed the
            // values again.
            InterLeague = interLeague;

            //ランキング
            RankingLabel.text = data.teamRank.ToString();
            // A rank of 0 or less shows a hyphen instead of the number.
            if (data.teamRank <= 0)
            {
                RankingLabel.text = GetText(TextId.COMM_HYPHEN);
            }
            //チーム名
            TeamNameLabel.text = data.teamName;
            UITeamName.SetShiftOwnerInformation(TeamNameLabel.gameObject, data.teamName, data.teamId, false, 0);

            //エンブレム
            MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(TeamLogoPlace, data.teamIcon, false, null);

            //ゲームビハインド
            BehindLabel.text = CreateGameBehind(data, season);

            //チームIDを覚えておく
            TeamId = data.teamId;

            //自チームなら背景付ける
            if (TeamId == ApplicationModel.Instance.teamInfo.teamId)
            {
                // The highlight is set on or off on every call, so a reused row does not keep a
                // stale state.
                NGUITools.SetActive(OwnTeam, true);
            }
            else
            {
                NGUITools.SetActive(OwnTeam, false);
            }

            //バックを貼る
            if (leagueOcean != null)
            {
                // leagueNumber 1 shows the Ocean background and 2 shows the Mountain one; any
                // other value hides both.
                leagueOcean.SetActive(data.leagueNumber == 1);
            }
            if (leagueMountain != null)
            {
                leagueMountain.SetActive(data.leagueNumber == 2);
            }
            //順位枠の表示
            CheckRank(data.teamRank);

            //入力を受け付ける
            AllowInput = true;
        }

        /// <summary>
        /// ゲームビハインド作成
        /// </summary>
        /// <param name="data"></param>
        /// <param name="season"></param>
        /// <returns></returns>
        private string CreateGameBehind(PennantRanking data, int season)
        {
            // Color is reset first, so a row that loses its magic number goes back to NormalColor.
            BehindLabel.color = NormalColor;

            //マジック0なら優勝
            if (data.magicNumber == 0)
            {
                BehindLabel.color = MagicColor;
				// A magic number of 0 shows the victory text and a positive one shows the number,
				// both in MagicColor. Negative values fall through to the games-behind text.
				return GetText(TextId.PENNANT_VICTORY);
            }

            //マジックナンバー計算
            if (data.magicNumber > 0)
            {
                BehindLabel.color = MagicColor;
                return GetText(TextId.PENNANT_MAGIC_NUMBER_PLAIN, new Dictionary<TextWildCard, string>() { { TextWildCard.VALUE, data.magicNumber.ToString() } });
            }

            //1位はゲーム差ない
            if (data.teamRank == 1)
            {
                // Checked after the magic number, so a leader with a magic number of 0 or more
                // still shows that text.
                return GetText(TextId.COMM_HYPHEN);
            }
            //マジックナンバーが0以下＆ゲーム差でないなら「-」
            if (data.gameBehind <= 0)
            {
                // Zero or negative games behind also shows a hyphen. Positive values print with
                // one decimal, for example 3 becomes "3.0".
                return GetText(TextId.COMM_HYPHEN);
            }
            //ゲーム差計算
            return string.Format("{0:0.0}", data.gameBehind);
        }

        /// <summary>
        /// 値の更新
        /// </summary>
        public void UpdateValue(PennantRanking data)
        {
            //ランキング
            RankingLabel.text = data.teamRank.ToString();
            //ゲームビハインド
            BehindLabel.text = CreateGameBehind(data, DisplaySeason);

            // Uses the UpRank, DownRank and inter-league flag stored by SetValue, so SetValue must
            // have run first.
            CheckRank(data.teamRank);
        }

        private void CheckRank(int rank)
        {

            // Both borders are hidden first, so a team that moves off a border rank loses its
            // line.
            NGUITools.SetActive(RankUpBorder, false);
            NGUITools.SetActive(RankDownBorder, false);
            // TeamRank is stored even when no border is shown, because the list sorts its rows by
            // it.
            this.TeamRank = rank;

            //チーム順位が0以下か交流戦モードなら区切りを表示しない
            if (rank <= 0 || InterLeague)
            {
                return;
            }
            //順位と一致すれば枠を表示する
            if (rank == UpRank)
            {
                // If UpRank and DownRank are equal, only the upper border shows.
                NGUITools.SetActive(RankUpBorder, true);
            }
            else if (rank == DownRank)
            {
                NGUITools.SetActive(RankDownBorder, true);
            }
        }
    }
}
