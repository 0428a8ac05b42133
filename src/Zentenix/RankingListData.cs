/*
 * One row of an excite-match ranking list, holding the row's values and writing them into its NGUI
 * labels. Callers fill it through one of the two data overloads of SetViewData. The overload
 * taking an ExciteMatchRank serves the Top and Friend lists, and the overload taking an
 * ExciteMatchRankingHistory serves the Old list. Both copy values into the public fields and then
 * call the parameterless SetViewData, which formats the labels according to Type. The same
 * formatting can be run in the editor through OnValidate when IsInspectorUpdate is ticked, so the
 * public fields also act as inspector preview values. Any label left unassigned is skipped instead
 * of written.
 */
using System.Collections.Generic;
using UnityEngine;
using Zentenix;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
    /// <summary>
    /// ランキングリストデータ
    /// </summary>
    public class RankingListData : MonoBehaviourExtends
    {
        /// <summary>
        /// ランキングリストデータの種類
        /// </summary>
        public enum ListType
        {
            /// <summary>
            /// Top
            /// </summary>
            Top,

            /// <summary>
            /// 友達
            /// </summary>
            Friend,

            /// <summary>
            /// 歴代
            /// </summary>
            Old
        }

        /// <summary>
        /// タイプ
        /// </summary>
        public ListType Type;

        /// <summary>
        /// 順位
        /// </summary>
        [SerializeField]
        public int Rank;

        /// <summary>
        /// 順位
        /// </summary>
        public UILabel RankLabel;

        /// <summary>
        /// オーナー名
        /// </summary>
        public string OwnerName;

        /// <summary>
        /// 勝利数
        /// </summary>
        public int WinNum;

        /// <summary>
        /// 勝利数
        /// </summary>
        public UILabel WinNumLabel;

        /// <summary>
        /// オーナーネーム
        /// </summary>
        public UILabel OwnerNameLabel;

        /// <summary>
        /// チーム名ステータス
        /// </summary>
        public UITeamName TeamNameLabel;

        /// <summary>
        /// チーム名
        /// </summary>
        public string TeamName;

        /// <summary>
        /// チームID
        /// </summary>
        public long TeamId;

        /// <summary>
        /// 資格名
        /// </summary>
        public string Qualification;

        /// <summary>
        /// 資格名
        /// </summary>
        public UILabel QualificationLabel;

        /// <summary>
        /// 資格期間
        /// </summary>
        public string Term;

        /// <summary>
        /// 資格期間
        /// </summary>
        public UILabel TermLabel;

        /// <summary>
        /// インスペクタでの更新を行う
        /// </summary>
        public bool IsInspectorUpdate;

        /// <summary>
        /// スタート
        /// </summary>
        void Start()
        {
        }

        /// <summary>
        /// 更新
        /// </summary>
        void Update()
        {
        }

        /// <summary>
        /// インスペクタ上での実行
        /// </summary>
        void OnValidate()
        {
            // Unity calls OnValidate when the script loads or a value is changed in the inspector.
            // This flag check makes the label preview opt-in, so ordinary edits do not rewrite the
            // labels.
            if(IsInspectorUpdate == false)
            {
                return;
            }
            SetViewData();
        }

        /// <summary>
        /// viewDataを設定する
        /// </summary>
        public void SetViewData()
        {
            // Top and Friend rows are rendered the same way. The rank goes through the
            // EXCITE_RANK_WC template, the win count through EXCITE_MEDAL_NUM_WC, and the team
            // name is set together with its id. OwnerName is stored on the row but is not written
            // by this method.
            if (Type == ListType.Top)
            {
                if(RankLabel != null)
                {
                    RankLabel.text = GetText(TextId.EXCITE_RANK_WC, new Dictionary<TextWildCard, string>()
                    {
                        {TextWildCard.EXCITE_RANK, Rank.ToString()}
                    });
                }

                if (WinNumLabel != null)
                {
                    WinNumLabel.text = GetText(TextId.EXCITE_MEDAL_NUM_WC, new Dictionary<TextWildCard, string>()
                    {
                        {TextWildCard.COMM_NUMBER, WinNum.ToString()},
                    });
                }

                if (TeamNameLabel != null)
                {
                    // SetWithDragScroll receives both the name and the team id, so TeamId must be
                    // filled before this runs.
                    TeamNameLabel.SetWithDragScroll(TeamName, TeamId);
                }
            }
            else if(Type == ListType.Friend)
            {
                if (RankLabel != null)
                {
                    RankLabel.text = GetText(TextId.EXCITE_RANK_WC, new Dictionary<TextWildCard, string>()
                    {
                        {TextWildCard.EXCITE_RANK, Rank.ToString()}
                    });
                }
                if (WinNumLabel != null)
                {
                    WinNumLabel.text = GetText(TextId.EXCITE_MEDAL_NUM_WC, new Dictionary<TextWildCard, string>()
                    {
                        { TextWildCard.COMM_NUMBER, WinNum.ToString() },
                    });
                }

                if (TeamNameLabel != null)
                {
                    TeamNameLabel.SetWithDragScroll(TeamName, TeamId);
                }
            }
            else if (Type == ListType.Old)
            {
                // Old rows also show the past match's qualification name and term, which the
                // history overload builds before calling here.
                if (QualificationLabel != null)
                {
                    QualificationLabel.text = Qualification;
                }
                // The rank text is chosen by value. 0, the value RankingPanel names
                // NOT_PARTICIPATION, gives the not-joined text. -1 or anything from 1000000 up
                // gives the out-of-range text. Any other value gives the numbered rank, so 57
                // shows as rank 57 and 1000000 as out of range.
                if(Rank == 0)
                {
                    if (RankLabel != null)
                    {
                        //未参加
                        RankLabel.text = GetText(TextId.EXCITE_NO_JOIN);
                    }
                }
                else if(Rank == RankingPanel.UNDER_RANK_FLAG || Rank >= RankingPanel.UNDER_RANK)
                {
                    if (RankLabel != null)
                    {
                        //圏外
                        RankLabel.text = GetText(TextId.EXCITE_OUT_OF_RANGE);
                    }
                }
                else
                {
                    if (RankLabel != null)
                    {
                        RankLabel.text = GetText(TextId.EXCITE_RANK_WC, new Dictionary<TextWildCard, string>()
                        {
                            { TextWildCard.EXCITE_RANK, Rank.ToString() }
                        });
                    }

                }
                if (TermLabel != null)
                {
                    TermLabel.text = Term;
                }

                if (TeamNameLabel != null)
                {
                    TeamNameLabel.SetWithDragScroll(TeamName, TeamId);
                }
            }
        }

        /// <summary>
        /// 現在用のデータをセットする
        /// </summary>
        /// <param name="matchRank"></param>
        /// <param name="type"></param>
        public void SetViewData(ExciteMatchRank matchRank, ListType type)
        {
            // Copies the rank entry into the fields and then renders it. The type argument chooses
            // between the Top and Friend branches. Passing Old would render through the history
            // branch, with Qualification and Term left as they were.
            Type = type;
            OwnerName = matchRank.ownerName;
            TeamName = matchRank.teamName;
            Rank = matchRank.rank;
            WinNum = matchRank.winNum;
            TeamId = matchRank.teamId;
            SetViewData();
        }

        /// <summary>
        /// 歴代用のデータをセットする
        /// </summary>
        /// <param name="history"></param>
        public bool SetViewData(ExciteMatchRankingHistory history)
        {
            // Forces the Old type and maps the winning team of that past match and the player's
            // own rank in it. The term is built as the start date, then the COMM_FROM text, then
            // the end date.
            Type = ListType.Old;
            TeamName = history.winnerTeamName;
            TeamId = history.winnerTeamId;
            Rank = history.playerRank;
            // System.DateTime.Parse throws a FormatException when startAt or endAt cannot be
            // parsed, so a malformed entry stops before SetViewData runs.
            Term = TimeUtility.DateToStr(System.DateTime.Parse(history.startAt)) + GetText(TextId.COMM_FROM) + TimeUtility.DateToStr(System.DateTime.Parse(history.endAt));
            Qualification = history.name;
            SetViewData();
            // Returns true once the row is filled. SetTopList destroys the row when this result is
            // false.
            return true;
        }
    }
}
