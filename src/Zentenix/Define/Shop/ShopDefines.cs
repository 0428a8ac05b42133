/*
 * Lists the shop's effect types as a nested enum.
 */
namespace Zentenix.Define.Shop
{
    public class ShopDefines
    {
        public enum EffectType
        {
            /// <summary>
            /// Starts at 1, so no member is 0 and RecoverAP is 9.
            /// </summary>
            RecoverBP = 1,
            ChangeDropSkillMaterialType,
            RecoverMP,
            HighCostScout,
            BonusRarityUp,
            AbroadNumUp,
            TeamColorFrame,
            CostUp,
            RecoverAP,
        }
    }
}
