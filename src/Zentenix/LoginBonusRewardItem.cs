/*
 * Shows one login-bonus reward as an icon with a day-count label, a quantity label, and received
 * or expired markers. SetData fills every part from the bonus and the item, and keeps the item so
 * GetRewardInfo can return it. PlayGetAnime plays the tweens on GetEffectAnime through
 * CoActionTween and waits for them to finish. IsAnimePlay reports on the most recent tween run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define;
using Zentenix.Define.LoginBonus;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
    public class LoginBonusRewardItem : UIElement
    {
        public UISprite BgSprite;
        public UISprite RewardIcon;
        public UILabel DayCount;
        public UILabel RewardNum;
        public UILabel RewardDate;
        public UIButtonCustom Button;
        public GameObject GotIcon;
        public GameObject ExpirationIcon;
        public GameObject PlatinumDateIcon;
        public GameObject GetEffectAnime;
        public GameObject effect_1;
        public GameObject effect_2;

        private LoginItemInfo bonusInfo;
        private TweenListHelper tHelper;
        private List<UIPlayTween> tweens;
        private static MultipleDictionary<int, int, string> _bgNameDic;
        private static MultipleDictionary<int, int, string> bgSpriteNameDic
        {
            get
            {
                if (_bgNameDic == null)
                {
                    _bgNameDic = new MultipleDictionary<int, int, string>();
                    _bgNameDic.Add(1, 1, "UIparts_icon_BG_1");
                    _bgNameDic.Add(2, 1, "UIparts_icon_BG_3");
                    _bgNameDic.Add(3, 1, "UIparts_icon_BG_2");
                    _bgNameDic.Add(4, 1, "UIparts_icon_BG_4");
                    _bgNameDic.Add(4, 2, "UIparts_icon_BG_5");
                    _bgNameDic.Add(5, 1, "UIparts_icon_BG_6");
                    _bgNameDic.Add(5, 2, "UIparts_icon_BG_6");
                }
                return _bgNameDic;
            }
        }

        void Start()
        {
            Basic.AllowInput = true;
        }

        /// <summary>
        /// Collects every UIPlayTween on the object and plays them together through a
        /// TweenListHelper. It then yields one frame at a time until they stop. If the object has
        /// no tweens, it ends at once and tHelper keeps its earlier value.
        /// </summary>
        private IEnumerator CoActionTween(GameObject animations)
        {
            tweens = new List<UIPlayTween>();
            animations.GetComponents(tweens);

            if (tweens.Count > 0)
            {
                tHelper = new TweenListHelper(tweens);
                StartCoroutine(tHelper.Play());
                while (tHelper.isPlaying)
                {
                    yield return null;
                }
            }
        }
        /// <summary>
        /// bDays set to false leaves DayCount untouched. Bonus types not listed in the switch also
        /// leave it unchanged.
        /// </summary>
        public void SetData(LoginBonusinfo info, LoginItemInfo item, Color dayColor, bool bDays = true)
        {
            bonusInfo = item;
            BgSprite.spriteName = info.bgIconName;
            ItemImageUtility.SetSprite(RewardIcon, LoginBonusDefines.GetRewardIconSpriteName(item.itemType, item.itemId));
            
            if (bDays)
            {
                // The bonus type decides which wildcard carries item.count and which text is
                // looked up. For example, a LoginCount bonus with count 7 stores "7" as
                // LOGINBONUS_TOTALDATE and shows the total-login text. Normal-style bonuses use
                // LOGINBONUS_DATECOUNT instead.
                switch ((CommonDefine.LoginBonusType)info.type)
                {
                    case CommonDefine.LoginBonusType.Reserve_01:
                    case CommonDefine.LoginBonusType.Normal:
                    case CommonDefine.LoginBonusType.Special:
                    case CommonDefine.LoginBonusType.Event:
                    case CommonDefine.LoginBonusType.EventCumulative:
                    case CommonDefine.LoginBonusType.FreeCumulative:
                    case CommonDefine.LoginBonusType.ComeBack:
                        SetWildCard(TextWildCard.LOGINBONUS_DATECOUNT, item.count.ToString());
                        DayCount.text = GetText(TextId.LOGINBONUS_MAIN_DAY);
                        DayCount.color = dayColor;
                        break;
                    case CommonDefine.LoginBonusType.LoginCount:
                        SetWildCard(TextWildCard.LOGINBONUS_TOTALDATE, item.count.ToString());
                        DayCount.text = GetText(TextId.LOGINBONUS_MAIN_TOTAL_LOGINDATE);
                        DayCount.color = dayColor;
                        break;
                    case CommonDefine.LoginBonusType.Platinum:
                        SetWildCard(TextWildCard.LOGINBONUS_PLATINUM_DAY, item.count.ToString());
                        DayCount.text = GetText(TextId.LOGINBONUS_PLATINUM_DAY);
                        DayCount.color = dayColor;
                        break;
                }
            }

            SetWildCard(TextWildCard.ITEM_NUM, item.itemCount.ToString());
            RewardNum.text = GetText(TextId.LOGINBONUS_MAIN_ITEMNUM);

            // At most one marker shows, because the state matches at most one value. Any other
            // state hides both markers.
            GotIcon.SetActive(item.state == (int)LoginBonusCommon.ItemState.Got);
            ExpirationIcon.SetActive(item.state == (int)LoginBonusCommon.ItemState.Expiration);
        }

        public IEnumerator PlayGetAnime()
        {
            yield return StartCoroutine(CoActionTween(GetEffectAnime));
        }

        public LoginItemInfo GetRewardInfo()
        {
            return bonusInfo;
        }

        /// <summary>
        /// tHelper is only assigned after a CoActionTween run that found tweens. Before that, this
        /// call throws NullReferenceException.
        /// </summary>
        public bool IsAnimePlay()
        {
            return tHelper.isPlaying;
        }
    }
}
