/*
 * Picks the sprite name to show for a present. For login-bonus players and managers it looks up
 * their spec, chooses a special-item-info entry from the spec's flags, and returns that entry's
 * LoginBonusImageFileName. Any other pattern or present type, or a lookup that yields null or
 * empty, falls back to the general special-item sprite name from ApplicationModel.
 */
using UnityEngine;
using Zentenix;

namespace Zentenix
{
    /// <summary>
    /// スプライトネームのユーティリティ.
    /// </summary>
    public class SpriteNameUtility
    {

        /// <summary>
        /// プレゼント配布パターンとプレゼント種類から、表示で使用する画像の名前を取得します.
        /// </summary>
        /// <param name="pattern">プレゼント配布パターン</param>
        /// <param name="presentType">プレゼント種類</param>
        /// <param name="itemId">アイテムID</param>
        public static string GetSpecialItem(ScenePattern pattern, Define.CommonDefine.PresentType presentType, int itemId)
        {

            // Only the LoginBonus pattern gets the player- or manager-specific image; every other
            // combination goes straight to the fallback below.
            if (pattern == ScenePattern.LoginBonus && presentType == Define.CommonDefine.PresentType.Player)
            {

                // プレイヤーなので、PlayerIdに関する情報を参照する
                var imageName = GetLoginBonusPlayerImage(itemId);
                // A null or empty name from the helper is not used; control drops through to the
                // general lookup instead.
                if (!string.IsNullOrEmpty(imageName)) {
                    return imageName;
                }

            }
            else if (pattern == ScenePattern.LoginBonus && presentType == Define.CommonDefine.PresentType.Manager)
            {

                // マネージャーなので、ManagerIdに関する情報を参照する
                var imageName = GetLoginBonusManagerImage(itemId);
                if (!string.IsNullOrEmpty(imageName))
                {
                    return imageName;
                }

            }

            return ApplicationModel.Instance.GetSpecialItemSpriteName(pattern ,presentType, itemId);

        }

        /// <summary>
        /// Returns null when either the player spec or the matching special-item info is missing,
        /// which tells GetSpecialItem to use its fallback.
        /// </summary>
        private static string GetLoginBonusPlayerImage(int itemId)
        {

            var spec = ApplicationModel.Instance.GetPlayerSpec(itemId);
            if (spec != null)
            {

                // The checks run in order: legend, then special, then plain. A spec that is both
                // legend and special therefore takes the legend images, and within each group
                // pitchers and non-pitchers get different second arguments.
                if (spec.IsLegend())
                {

                    if (spec.IsPitcher())
                    {
                        var sp = ApplicationModel.Instance.GetSpecialItemInfoSpec(4, 4);
                        if (sp != null) return sp.LoginBonusImageFileName;
                    }
                    else
                    {
                        var sp = ApplicationModel.Instance.GetSpecialItemInfoSpec(4, 3);
                        if (sp != null) return sp.LoginBonusImageFileName;
                    }

                }
                else if (spec.IsSpecial())
                {

                    if (spec.IsPitcher())
                    {
                        var sp = ApplicationModel.Instance.GetSpecialItemInfoSpec(4, 8);
                        if (sp != null) return sp.LoginBonusImageFileName;
                    }
                    else
                    {
                        var sp = ApplicationModel.Instance.GetSpecialItemInfoSpec(4, 7);
                        if (sp != null) return sp.LoginBonusImageFileName;
                    }

                }
                else if (spec.IsPitcher())
                {
                    var sp = ApplicationModel.Instance.GetSpecialItemInfoSpec(4, 2);
                    if (sp != null) return sp.LoginBonusImageFileName;
                }
                else
                {
                    var sp = ApplicationModel.Instance.GetSpecialItemInfoSpec(4, 1);
                    if (sp != null) return sp.LoginBonusImageFileName;
                }

            }

            return null;

        }

        /// <summary>
        /// Follows the same pattern as the player helper but uses first argument 5. ManagerType 3
        /// selects one entry and every other type selects the other, and it returns null when
        /// either spec is missing.
        /// </summary>
        private static string GetLoginBonusManagerImage(int itemId)
        {

            var spec = ApplicationModel.Instance.GetManagerSpec(itemId);
            if (spec != null)
            {

                if (spec.ManagerType == 3)
                {
                    var sp = ApplicationModel.Instance.GetSpecialItemInfoSpec(5, 6);
                    if (sp != null) return sp.LoginBonusImageFileName;
                }
                else
                {
                    var sp = ApplicationModel.Instance.GetSpecialItemInfoSpec(5, 5);
                    if (sp != null) return sp.LoginBonusImageFileName;
                }

            }

            return null;

        }
    }
}
