namespace Zentenix.Pennant
{
    // スコアの守備位置
    public enum ScorePosition
    {
        /// <summary>
        /// Starts at 1; zero is not a position, and OF covers every outfield spot.
        /// </summary>
        PITCHER = 1, // 投手
        CATCHER,     // 捕手
        FIRST,       // 一塁手
        SECOND,      // 二塁手
        THIRD,       // 三塁手
        SHORT,       // 遊撃手
        OF,          // 外野守備
        DH,          // 指名打者
    }
}
