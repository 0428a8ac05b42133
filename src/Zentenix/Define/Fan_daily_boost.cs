/*
 * Declares EffectType, numbered from 0, for the effect a daily fan boost applies: attendance, two
 * flash-rate scopes and a customer unit price multiplier.
 */
namespace Zentenix.Define
{
    public class Fan_daily_boost
    {
        public Fan_daily_boost()
        {
        }

        public enum EffectType {
            /** 来場者数 */
            Attendance = 0,
            /** フラッシュ影響人数（不人気選手） */
            FlashRateBad = 1,
            /** フラッシュ影響人数（全選手） */
            FlashRateAll = 2,
            /** 客単価倍率 */
            CustomerUnitPrice = 3
        }
    }
}
