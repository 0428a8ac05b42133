/*
 * Five caution panel kinds numbered implicitly 0 to 4; their order sets their values.
 */
namespace Zentenix.Scout
{
    public enum ScoutCautionPanelType
    {
        RouletteChanceTimeEnd,
        RouletteEffectEnd,
        YCUseRarityUpConfirm,
        HighCostScoutPlayer,
        ScoutReplyConfirm,
    }
}
