namespace Zentenix.Result
{
    /// <summary>
    /// Explicit values from 0; Normal is the default.
    /// </summary>
    public enum GameResultDateType
    {
        /// <summary>
        /// 通常
        /// </summary>
        Normal = 0,
        /// <summary>
        /// デートCT
        /// </summary>
        DateCT = 1,
        /// <summary>
        /// デート遠征
        /// </summary>
        DateTestMatch = 2,
    }
}
