namespace Zentenix.Pennant
{
    // スコアの並び順
    public enum ScoreOrder
    {
        /// <summary>
        /// ASCENDING is 0 and is therefore the default order.
        /// </summary>
        ASCENDING,  // 昇順
        DESCENDING, // 降順
    }
}
