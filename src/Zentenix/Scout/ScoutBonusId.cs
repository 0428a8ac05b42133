namespace Zentenix.Scout
{
    public enum ScoutBonusId
    {
        /// <summary>
        /// Starts at -1, so NoBonus is 0 and RarityUp is 4.
        /// </summary>
        First         = -1,
        NoBonus,
        Roulette,
        ScoutDiscount,
        HighCost,
        RarityUp,
        /// <summary>
        /// Other spellings callers use: None and Non are no bonus, Second the first bonus value
        /// (the roulette), the one after NoBonus.
        /// </summary>
        None          = NoBonus,
        Non           = NoBonus,
        Second        = Roulette,
    }
}
