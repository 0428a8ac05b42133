namespace Zentenix.Scout
{
    public enum BonusValuesType
    {
        /// <summary>
        /// Implicit values from 0; ScoutDiscount is the default.
        /// </summary>
        ScoutDiscount, // スカウト費用減少
        HighCost,      // 最高ランク増加
        RarityUp,      // 戻すボタンでレアリティ更新
        Reach,         // リーチ
    }
}
