namespace Zentenix.Result
{
    /// <summary>
    /// Explicit values; numbering differs from PennantDateRequestIDType, so map between them by
    /// name, not by number.
    /// </summary>
    public enum GameResultSeriesType
    {
        /// <summary>
        /// ペナント
        /// </summary>
        Pennant    = 0,
        /// <summary>
        /// クライマックス
        /// </summary>
        Climax     = 1,
        /// <summary>
        /// 日本シリーズ
        /// </summary>
        Champion   = 2,
        /// <summary>
        /// 強化試合
        /// </summary>
        Strength   = 3,
        /// <summary>
        /// 交流戦
        /// </summary>
        InterLeague = 4,

        /// <summary>
        /// D1戦
        /// </summary>
        DLeague = 5,
    }
}
