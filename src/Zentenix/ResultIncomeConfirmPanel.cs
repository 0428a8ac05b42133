/*
 * Fills the labels of an income confirmation panel from one team's score-board common data, and
 * plays a sound effect when the panel is closed. IncomeValueSetOpen writes each value straight
 * into its label, registers the rank and winning point as wildcard values, and then picks the rank
 * caption according to the excite flag.
 */
using System;

/// <summary>
/// 収入確認パネル
/// </summary>

namespace Zentenix
{
    public class ResultIncomeConfirmPanel : MonoBehaviourExtends
    {
        //====================================================================
        // 演出用グループ
        #region TweenGroup
        public class TweenGroup
        {
            public const int Open = 3;			//開く
            public const int Close = 4;			// 閉じる
        }
        #endregion

        //====================================================================
        // Inspector ENUM
        #region IncomeValues
        [System.Serializable]
        public class IncomeValues
        {
            public UILabel StadiumLevel;
            public UILabel Capacity;
            public UILabel Population;
            public UILabel Funclub;

            public UILabel Audience;
            public UILabel AudienceCapacity;
            public UILabel AudienceIncome;

            public UILabel RankCaption;
            public UILabel WinnerIncome;
            public UILabel TotalIncome;
        }
        #endregion

        public IncomeValues value;

        private UIPlayTween playTween;

        /// <summary>
        /// 初期化
        /// </summary>
        private void Start()
        {

        }

        /// <summary>
        /// 毎フレーム呼ばれるメソッド
        /// </summary>
        private void Update()
        {

        }

        /// <summary>
        /// 収益情報を入れる
        /// </summary>
        public void IncomeValueSetOpen(ScoreBoardTeamInfo info, bool excite = false)
        {
            // The localized caption and the stadium level are joined with no separator between
            // them.
            value.StadiumLevel.text = GetText(TextId.PENNANT_STADIUM_LEVEL) + info.commonData.stadiumLevel;
            value.Capacity.text = info.commonData.capacity;
            value.Population.text = info.commonData.population;
            value.Funclub.text = info.commonData.fanclubMember;

            /// 観客動員
            value.Audience.text = info.commonData.spectator;
            value.AudienceCapacity.text = info.commonData.capacity;
            value.Population.text = info.commonData.population;
            value.AudienceIncome.text = info.commonData.audiencePoint;

            // The winner income label is cleared on every call; no value from the data is written
            // to it.
            value.WinnerIncome.text = string.Empty;

            // 合計収益
            value.TotalIncome.text = info.commonData.totalPoint;

            // The caption looked up below uses a wildcard text id, so both wildcard values are
            // registered before it is fetched.
            SetWildCard(TextWildCard.PREV_RESULT_RANK_WC7, GetText(info.commonData.rank));
            SetWildCard(TextWildCard.TIME_ANIMATION_WC24, info.commonData.winningPoint.ToString());

            // With excite set, the rank caption is blanked instead of showing the winning income
            // caption.
            if (excite == false)
            {
                value.RankCaption.text = GetText(TextId.PENNANT_WINNING_INCOME_CAPTION_WC);
            }
            else
            {
                value.RankCaption.text = string.Empty;
            }
        }

        /// <summary>
        /// パネルを閉じる
        /// </summary>
        public void PanelClose()
        {
            // Closing only plays sound effect 1 here; nothing in this method hides or tweens the
            // panel.
            SeHandler.Instance.Play(1);
        }
    }
}
