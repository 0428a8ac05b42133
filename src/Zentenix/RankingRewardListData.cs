/*
 * One row of the reward line-up. SetData copies a reward tier's rank range and medal count into
 * backing fields, and SetViewData writes them to the three labels. GetRewardMess formats a bare
 * medal count with the same wording, and RankingPanel uses it for its current and next medal
 * lines.
 */
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
    /// <summary>
    /// もらえるラインナップのデータ
    /// </summary>
    public class RankingRewardListData : MonoBehaviourExtends
    {
        /// <summary>
        /// 順位開始値
        /// </summary>
        public UILabel StartRank;

        /// <summary>
        /// 順位終了値
        /// </summary>
        public UILabel EndRank;

        /// <summary>
        /// 報酬
        /// </summary>
        public UILabel Reward;

        public int _StartRank;

        public int _EndRank;

        public string _Reward;

        void Start()
        {

        }

        void Onvalidate()
        {
            SetViewData();
        }

        /// <summary>
        /// データをセットする
        /// </summary>
        /// <param name="spec"></param>
        public bool SetData(ExciteMatchRankedReward spec)
        {
            _StartRank = spec.rankBegin;
            _EndRank = spec.rankEnd;
            _Reward = string.Empty;
            // The reward text is the EXCITE_WIN_MEDAL text, the medal count, then the COMM_PIECE
            // text, which is the same string GetRewardMess builds.
            _Reward += GetText(TextId.EXCITE_WIN_MEDAL) + spec.addMedalNum + GetText(TextId.COMM_PIECE);
            SetViewData();
            return true;
        }

        /// <summary>
        /// viewDataを設定する
        /// </summary>
        public void SetViewData()
        {
            // Both ends of the range use the PENNANT_TEAM_RANKING_WC template, so a tier 2–10
            // fills it with 2 and 10.
            StartRank.text = GetText(TextId.PENNANT_TEAM_RANKING_WC, new Dictionary<TextWildCard, string>() { {TextWildCard.PENNANT_TEAM_RANKING, _StartRank.ToString() }});
            EndRank.text = GetText(TextId.PENNANT_TEAM_RANKING_WC, new Dictionary<TextWildCard, string>() { { TextWildCard.PENNANT_TEAM_RANKING, _EndRank.ToString() } });
            Reward.text = _Reward;
        }

        /// <summary>
        /// Replaces mess entirely instead of appending to it, and returns true. Callers use the
        /// return value to decide whether to append further text.
        /// </summary>
        public bool GetRewardMess(int medalNum, ref string mess)
        {
            mess = GetText(TextId.EXCITE_WIN_MEDAL) + medalNum + GetText(TextId.COMM_PIECE);
            return true;
        }
    }
}
