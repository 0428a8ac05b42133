/*
 * Two player score kinds: Fielder is 0 and the default, Pitcher is 1.
 */
namespace Zentenix.Pennant
{
    public enum PlayerScoreType
    {
        Fielder, // 打者
        Pitcher, // 投手
    }
}
