/*
 * Fills one row of the order list: batting number, position abbreviation, name, cost, rarity and
 * an optional special-effect icon. SetListItem uses the batting and position numbers to choose
 * between batter and pitcher position texts.
 */
namespace Zentenix
{
    using System.Collections.Generic;
    using UnityEngine;

    public class ExciteMatchOrderListItem : MonoBehaviourExtends
    {
        public UILabel BattingNumberLabel;
        public UILabel PositionLabel;
        public UILabel NameLabel;
        public UILabel CostLabel;
        public UILabel RarityLabel;
        public GameObject SpecialEffect;

        /// <summary>
        /// Effect types 1 to 3 select an icon sprite; any other type leaves the sprite as it was.
        /// </summary>
        private readonly Dictionary<int, string> SpecialEffectIconSpriteName = new Dictionary<int, string>()
        {
            {1, "UIparts_icon_special_pt" },
            {2, "UIparts_icon_special_ability" },
            {3, "UIparts_icon_special_pt_ability" },
        };

        private void Start()
        {
        }

        private void Update()
        {
        }

        public void SetListItem( ExciteMatchOrderList.OrderPlayerInfo info, bool starting )
        {
            // Only batting numbers 1 to 9 are shown. For anyone else the number is blank, and a
            // position above 13 is read as a pitcher role. For example, BattingNum 0 with
            // PositionNum 24 shows the closer text, while BattingNum 0 with PositionNum 3 shows
            // the third-base text.
            if (info.BattingNum > 0 && info.BattingNum <= 9)
            {
                BattingNumberLabel.text = info.BattingNum.ToString();
                PositionLabel.text = SetBatterPosition(info.PositionNum, starting);
            }
            else
            {
                BattingNumberLabel.text = string.Empty;
                if (info.PositionNum > 13)
                {
                    PositionLabel.text = SetPitcherPosition(info.PositionNum);
                }
                else
                {
                    PositionLabel.text = SetBatterPosition(info.PositionNum, starting);
                }
            }
            NameLabel.text = info.PlayerName;
            CostLabel.text = info.Cost.ToString();
            RarityLabel.text = Zentenix.Define.Player.PlayerDefines.GetRarityString((Zentenix.Define.CommonDefine.Rarity)info.Rarity);

            // In the CBT version the special icon is always hidden; otherwise its visibility
            // follows Special and its sprite follows EffectType.
            if(!SystemSetting.IsCBTVersion)
            {
                NGUITools.SetActive(SpecialEffect, info.Special);

                UISprite epicon = SpecialEffect.GetComponent<UISprite>();
                if (SpecialEffectIconSpriteName.ContainsKey(info.EffectType))
                {
                    epicon.spriteName = SpecialEffectIconSpriteName[info.EffectType];
                }
            }
            else
            {
                NGUITools.SetActive(SpecialEffect, false);
            }
        }

        /// <summary>
        /// Positions 0 to 8 map to short texts. Positions 5, 6 and 7 show the specific field only
        /// in the starting list and the generic outfield text otherwise. Any other value gives an
        /// empty string.
        /// </summary>
        private string SetBatterPosition( int position, bool starting )
        {
            string posString = string.Empty;
            switch( position )
            {
                case 0:
                    posString = GetText(TextId.COMM_SHORT_POSITION_CATCHER);
                    break;
                case 1:
                    posString = GetText(TextId.COMM_SHORT_POSITION_FIRST);
                    break;
                case 2:
                    posString = GetText(TextId.COMM_SHORT_POSITION_SECOND);
                    break;
                case 3:
                    posString = GetText(TextId.COMM_SHORT_POSITION_THIRD);
                    break;
                case 4:
                    posString = GetText(TextId.COMM_SHORT_POSITION_SHORT);
                    break;
                case 5:
                    posString = starting ? GetText(TextId.COMM_SHORT_POSITION_LEFT) : GetText(TextId.COMM_SHORT_POSITION_OUTFIELD);
                    break;
                case 7:
                    posString = starting ? GetText(TextId.COMM_SHORT_POSITION_RIGHT) : GetText(TextId.COMM_SHORT_POSITION_OUTFIELD);
                    break;
                case 6:
                    posString = starting ? GetText(TextId.COMM_SHORT_POSITION_CENTER) : GetText(TextId.COMM_SHORT_POSITION_OUTFIELD);
                    break;
                case 8:
                    posString = GetText(TextId.COMM_SHORT_POSITION_DH);
                    break;
                default:
                    break;
            }

            return posString;
        }

        /// <summary>
        /// Positions 14 to 19 share the starting text, 20 to 22 use the COMM_SHORT_POSITION_CENTER
        /// text, 23 and 24 have their own texts, and any other value gives an empty string.
        /// </summary>
        private string SetPitcherPosition( int position )
        {
            string posString = string.Empty;
            switch( position )
            {
                case 14:
                case 15:
                case 16:
                case 17:
                case 18:
                case 19:
                    posString = GetText(TextId.COMM_SHORT_POSITION_STARTING);
                    break;
                case 20:
                case 21:
                case 22:
                    posString = GetText(TextId.COMM_SHORT_POSITION_CENTER);
                    break;
                case 23:
                    posString = GetText(TextId.COMM_SHORT_POSITION_SETUPPER_2);
                    break;
                case 24:
                    posString = GetText(TextId.COMM_SHORT_POSITION_CLOSER);
                    break;
            }
            return posString;
        }
    }
}
