namespace Zentenix.Training
{
    public enum RoomType
    {
        /// <summary>
        /// Explicit values; Whole is 3.
        /// </summary>
        Fielder = 1, ///< 野手
        Pitcher = 2, ///< 投手
        Whole   = 3, ///< 全部

    }
}
