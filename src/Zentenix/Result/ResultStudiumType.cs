namespace Zentenix.Result
{
    /// <summary>
    /// Starts at 1, so zero matches no stadium; Visitor is 2.
    /// </summary>
    public enum ResultStudiumType
    {
        /// <summary>
        /// 自球場
        /// </summary>
        Home    = 1,
        /// <summary>
        /// 敵球場
        /// </summary>
        Visitor,
    }
}
