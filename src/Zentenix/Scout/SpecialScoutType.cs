namespace Zentenix.Scout
{
    public enum SpecialScoutType
    {
        /// <summary>
        /// Implicit values from 0; NotBeginning is the default.
        /// </summary>
        NotBeginning = 0, // 初回分よりも後で取れるガチャ
        HighAndLow,       // ⾼低払い
        Limiter,          // 限定
        NewComer,         // 新⼈
        HighAndLowContinue, // 高低連コース
        /// <summary>
        /// No special scout: the same value as NotBeginning, the default.
        /// </summary>
        Non = NotBeginning,
    }
}
