/*
 * Explicit values 0 to 8; the first six match GameResultCutInType by name and number.
 */
namespace Zentenix.Result
{
    public enum GameResultChangeGameType
    {
        None         = 0,
        Winning      = 1,
        Magic        = 2,
        Perfect      = 3,
        NoHitter     = 4,
        Update       = 5,
        GrabFirst    = 6,
        UpBorder     = 7,
        Successive   = 8, // 連勝
    }
}
