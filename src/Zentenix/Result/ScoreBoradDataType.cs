/*
 * Two values: Enemy is 0 and the default, User is 1.
 */
namespace Zentenix.Result
{
    public enum ScoreBoradDataType
    {
        Enemy = 0,
        User  = 1,
    }
}
