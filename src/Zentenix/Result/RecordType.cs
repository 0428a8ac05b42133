/*
 * Three record categories with explicit values 0 to 2; Hits is the default.
 */
namespace Zentenix.Result
{
    public enum RecordType
    {
        Hits    = 0,// 打つ
        Pitcher = 1,
        Defense = 2,
    }
}
