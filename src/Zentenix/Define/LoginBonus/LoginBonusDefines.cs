/*
 * Turns a login-bonus reward's item type and id into its icon sprite name, using the shared
 * special-item sprite lookup for the login bonus scene.
 */
namespace Zentenix.Define.LoginBonus
{
    public class LoginBonusDefines
    {
        /// <summary>
        /// イベントの報酬表示のアイコを引く(ボーナスアイテムなどもあり)
        /// </summary>
        /// <param name="ItemType">アイテム種類</param>
        /// <param name="ItemId">アイテムのId</param>
        /// <returns>アイコSpriteのName</returns>
        public static string GetRewardIconSpriteName(int ItemType, int ItemId)
        {
            // The int item type is cast straight to the present-type enum, so callers must pass a
            // value that enum defines.
            return SpriteNameUtility.GetSpecialItem(ScenePattern.LoginBonus, (CommonDefine.PresentType)ItemType, ItemId);
        }
    }
}
