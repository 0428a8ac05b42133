/*
 * TopBad is 0 and the default; TopGood and NoneSort follow as 1 and 2.
 */
namespace Zentenix.Result
{
	public enum RecordSortType
	{
        TopBad = 0, // 悪い順
        TopGood,    // よい順
        NoneSort,
	}
}
