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
    }
}
