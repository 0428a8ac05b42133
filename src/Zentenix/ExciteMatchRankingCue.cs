using UnityEngine;

namespace Zentenix
{
    /// <summary>
    /// ランキングのキュー
    /// </summary>
    public class ExciteMatchRankingCue : Cue
    {
        /// <summary>
        /// Id
        /// </summary>
        public enum Id
        {
            /// <summary>
            /// 初回更新
            /// </summary>
            FirstUpdate,

            /// <summary>
            /// 現在
            /// </summary>
            OpenNow,

            /// <summary>
            /// Top10
            /// </summary>
            OpenTop,

            /// <summary>
            /// フレンド
            /// </summary>
            OpenFriend,

            /// <summary>
            /// 歴代
            /// </summary>
            OpenOld,

            /// <summary>
            /// 現在を再表示する
            /// </summary>
            FixNow,

            /// <summary>
            /// 現在タップ
            /// </summary>
            SelectNow,
            /// <summary>
            /// top10タップ
            /// </summary>
            SelectTop,
            /// <summary>
            /// フレンドタップ
            /// </summary>
            SelectFriend,

            /// <summary>
            /// 歴代タップ
            /// </summary>
            SelectOld,

            /// <summary>
            /// もらえるラインナップ
            /// </summary>
            SelectRewardLineUp
        }

        /// <summary>
        /// 名前を取得する
        /// </summary>
        protected override string idName
        {
            // The enum member name doubles as the cue's display name, so renaming or reordering Id
            // members changes both this string and the int value sent through the base
            // constructor.
            get { return ((Id)id).ToString(); }
        }

        /// <summary> 
        /// コンストラクタ
        /// </summary>
        /// <param name="category">カテゴリ</param>
        /// <param name="id">type</param>
        public ExciteMatchRankingCue(Category category, Id id) : base(Stream.ExciteMatchRanking, category, (int)id)
        {
        }
    }

}
