/*
 * All is -1, so Common takes 0 and is the default value.
 */
namespace Zentenix.TeamColor
{
    public enum TeamColorSortType
    {
        All = -1,
        Common,
        Batter,
        Pitcher,
        Manager,
    }
}
