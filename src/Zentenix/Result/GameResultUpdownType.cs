namespace Zentenix.Result
{
    /// <summary>
    /// NoChange is 0, so an unset value means no movement.
    /// </summary>
    public enum GameResultUpdownType
    {
        /// <summary>
        /// 変化なし
        /// </summary>
        NoChange = 0,
        /// <summary>
        /// ↑
        /// </summary>
        Up       = 1,
        /// <summary>
        /// ↓
        /// </summary>
        Down     = 2,
    }
}
