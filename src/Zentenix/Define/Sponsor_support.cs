namespace Zentenix.Define
{
    /// <summary>
    /// サポート(スポンサー).
    /// </summary>
    public class Sponsor_support
    {
        /// <summary>
        /// 対象カテゴリ.
        /// </summary>
        public enum Type
        {
            /// <summary>
            /// 全体.
            /// </summary>
            Whole = 0,
            /// <summary>
            /// ミーティングルーム.
            /// </summary>
            Meeting,
            /// <summary>
            /// 浴場.
            /// </summary>
            Bathroom,
            /// <summary>
            /// リラクゼーションルーム.
            /// </summary>
            Relaxation,
            /// <summary>
            /// マッサージルーム.
            /// </summary>
            Massage,
        }
    }
}
