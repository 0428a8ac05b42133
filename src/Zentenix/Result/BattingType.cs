/*
 * Batting order starts at 1, so the default value 0 names no member.
 */
namespace Zentenix.Result
{
	public enum BattingType
	{
        First   = 1, // 先攻
        Second,      // 後攻
	}
}
