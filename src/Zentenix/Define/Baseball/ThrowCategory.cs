/*
 * Gives throw kinds sixteen integer codes, 0 through 15 with no gaps, for callers to compare or
 * switch on.
 */
namespace Zentenix.Define.Baseball
{
    /// <summary>
    /// These are plain int constants, not an enum, so any int can be passed as a category,
    /// including values outside 0 to 15.
    /// </summary>
    public class ThrowCategory
    {
        public const int Toss = 0;
        public const int CloseRange = 1;
        public const int MiddleRange = 2;
        public const int LongRange = 3;
        public const int Tagup = 4;
        public const int Steal2B = 5;
        public const int Steal = 6;
        public const int StealOver = 7;
        public const int Warmup = 8;
        public const int DpClose = 9;
        public const int DpMiddle = 10;
        public const int DivOut = 11;
        public const int DivSafe = 12;
        public const int Fixed = 13;
        public const int ErrorUpOver = 14;
        public const int ErrorSideOver = 15;
    }
}
