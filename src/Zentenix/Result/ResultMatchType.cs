/*
 * Another is 0 and the default; Home and Visitor follow as 1 and 2.
 */
namespace Zentenix.Result
{
    /// <summary>
    /// 独自switch
    /// </summary>
    public enum ResultMatchType
    {
        Another = 0,
        Home,
        Visitor,
    }
}
