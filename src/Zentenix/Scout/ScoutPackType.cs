namespace Zentenix.Scout 
{
    /// <summary>
    /// Starts at 1; MAX is 4 and is one above the last real pack type.
    /// </summary>
    public enum ScoutPackType 
    {
        /// <summary>
        /// ランダムスカウト
        /// </summary>
        RandomScout = 1,
        /// <summary>
        /// 野手
        /// </summary>
        Fielder,
        /// <summary>
        /// 投手
        /// </summary>
        Pitcher,
        /// <summary>
        /// 最大値
        /// </summary>
        MAX,
    }
}
