/*
 * Result info kinds start at 1; the default 0 matches none of the four.
 */
namespace Zentenix.Result
{
    public enum ResultInfoType
    {
        RunsScore = 1,      // 得点
        AllHits = 2,        // 安打数
        RunsAgainst = 3,    // 失点
        GetPoints = 4,

    }
}
