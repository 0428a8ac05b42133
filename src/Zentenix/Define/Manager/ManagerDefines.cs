/*
 * Defines the manager data holder and the lookup helpers used by the manager screens. Team numbers
 * map to text ids (romanized names) and to logo sprite names, and hometown patterns are resolved
 * through ApplicationModel specs and TextManager. A manager effect level is the base level for the
 * card's rarity plus its power-up count. That level, together with the spec's EffectId, selects a
 * ManagerTextSpec whose text is fetched after the team-name wildcard has been set on TextManager,
 * so the effect text can embed the belonging team's name.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix.Define.Player;
using Zentenix.Define.Manager;
using HometownType = Zentenix.Define.CommonDefine.HometownType;

namespace Zentenix.Define
{
    namespace Manager
    {
        // The manager card the screens pass (Zentenix.ManagerCard), not the spec enums class Define.ManagerCard.
        using ManagerCard = global::Zentenix.ManagerCard;

        /// <summary>
        /// Per-card roster row data: the card plus counts of fielders and pitchers, total and in
        /// the starting lineup.
        /// </summary>
        public class ManagerMemberInfo
        {
            public ManagerCard card;

            /// <summary>
            /// 飼っているコーチのうち、出場停止が無いか(投手、野手かは関係無い)
            /// </summary>
            public int hasFlag;
            /// <summary>
            /// 野手の数
            /// </summary>
            public int fielderNum;
            /// <summary>
            /// 投手の数
            /// </summary>
            public int pitcherNum;
            /// <summary>
            /// 野手のスタメンの数
            /// </summary>
            public int startingFielderNum;
            /// <summary>
            /// 投手のスタメンの数
            /// </summary>
            public int startingPitcherNum;
        }

        public class ManagerDefines
        {
            /// <summary>
            /// Instance field (not static) mapping each team, including LEGEND, to the text id of
            /// its romanized name; read only by GetTeanNameAlphabet.
            /// </summary>
            Dictionary<Zentenix.Define.Player.TeamNo, string> TeamnoDict = new Dictionary<TeamNo, string>()
            {
                { TeamNo.SEIBU,  TextId.COMM_NPB_TEAM_SEIBU_ROMAN },
                { TeamNo.SOFT,   TextId.COMM_NPB_TEAM_SOFTBANK_ROMAN },
                { TeamNo.NIPPON, TextId.COMM_NPB_TEAM_NIPPONHAMU_ROMAN },
                { TeamNo.LOTTE,  TextId.COMM_NPB_TEAM_LOTTE_ROMAN },
                { TeamNo.ORIX,   TextId.COMM_NPB_TEAM_ORIX_ROMAN },
                { TeamNo.RAKUTEN,TextId.COMM_NPB_TEAM_RAKUTEN_ROMAN },
                { TeamNo.CHUNICHI,TextId.COMM_NPB_TEAM_CHUNICHI_ROMAN },
                { TeamNo.YAKLT,  TextId.COMM_NPB_TEAM_YAKLT_ROMAN },
                { TeamNo.KYOJIN, TextId.COMM_NPB_TEAM_KYOJIN_ROMAN },
                { TeamNo.HANSHIN, TextId.COMM_NPB_TEAM_HANSHIN_ROMAN },
                { TeamNo.HIROSHIMA,TextId.COMM_NPB_TEAM_HIROSHIMA_ROMAN },
                { TeamNo.YOKOHAMA, TextId.COMM_NPB_TEAM_YOKOHAMA_ROMAN },
                { TeamNo.LEGEND, TextId.COMM_LEGEND_ROMAN },
            };

            /// <summary>
            /// Static map from team to logo sprite name. Unlike TeamnoDict it has no LEGEND entry,
            /// so indexer lookups for such a team throw KeyNotFoundException.
            /// </summary>
            public static Dictionary<Zentenix.Define.Player.TeamNo, string> BelongTeamName = new Dictionary<TeamNo, string>()
            {
                { TeamNo.SEIBU,   "UIparts_teamlogo_lions" },
                { TeamNo.SOFT,    "UIparts_teamlogo_hawks" },
                { TeamNo.NIPPON,  "UIparts_teamlogo_fighters" },
                { TeamNo.LOTTE,   "UIparts_teamlogo_marines" },
                { TeamNo.ORIX,    "UIparts_teamlogo_buffaloes" },
                { TeamNo.RAKUTEN, "UIparts_teamlogo_eagles" },
                { TeamNo.CHUNICHI,"UIparts_teamlogo_dragons" },
                { TeamNo.YAKLT,   "UIparts_teamlogo_swallows"},
                { TeamNo.KYOJIN,  "UIparts_teamlogo_giants" },
                { TeamNo.HANSHIN, "UIparts_teamlogo_tigers" },
                { TeamNo.HIROSHIMA,"UIparts_teamlogo_carp" },
                { TeamNo.YOKOHAMA, "UIparts_teamlogo_baystars" },
            };

            public string GetHometown(int pattern)
            {
                // The int is cast straight to HometownType with no range check, so any value
                // reaches the spec lookup.
                return GetHometown((HometownType)pattern);
            }

            public string GetHometown(HometownType pattern)
            {
                HometownInfoSpec spec = ApplicationModel.Instance.GetHometownInfoSpec(pattern);
                // An unknown pattern yields no spec and falls through to the empty string rather
                // than null.
                if (spec != null)
                {
                    return TextManager.Instance.GetText(spec.NameTextId);
                }
                else
                {
                    return string.Empty;
                }
            }

            public string GetTeanNameAlphabet(TeamNo pattern)
            {
                string textId = string.Empty; ;
                // Returns the localized romanized name, or null (not empty) when the team has no
                // entry.
                if (TeamnoDict.TryGetValue(pattern, out textId))
                {
                    return TextManager.Instance.GetText(textId);
                }
                return null;
            }

            /// <summary>
            /// Base effect level per rarity: A is 1, S is 2, SS is 3. Rarities outside this table
            /// are handled separately by each caller below.
            /// </summary>
            private static readonly Dictionary<Rarity, int> effectLevelTable = new Dictionary<Rarity, int>()
            {
                { Rarity.A, 1 }, { Rarity.S,  2 }, { Rarity.SS, 3 },
            };

            public static string GetManagerEffectLv(Rarity rarity, int powerUpCount)
            {
                string lv = string.Empty;
                // Rarities missing from the table give an empty label here, even though
                // GetManagerEffectLvNumber would still return a number for them.
                if (effectLevelTable.ContainsKey(rarity))
                {
                    // Level label text followed by the number; for example, S with 2 power-ups
                    // appends "4".
                    lv = TextManager.Instance.GetText(TextId.COMM_PARAMETER_LEVEL) + GetManagerEffectLvNumber(rarity, powerUpCount).ToString();
                }
                return lv;
            }

            public static int GetManagerEffectLvNumber(Rarity rarity, int powerUpCount)
            {
                // Base 1 for rarities not in the table, then power-ups are added with no clamp.
                // For example, SS with 1 power-up gives 4, and an unknown rarity with 0 gives 1.
                int lv = 1;
                if (effectLevelTable.ContainsKey(rarity))
                {
                    lv = effectLevelTable[rarity];
                }
                lv += powerUpCount;
                return lv;
            }

            public static string GetManagerEffectLvSpriteName(ManagerCard manager)
            {
                string spriteName = "UIparts_icon_manage_effect_lv";
                // The level number is appended to the prefix; for example, level 3 gives
                // "UIparts_icon_manage_effect_lv3".
                spriteName += GetManagerEffectLvNumber((Rarity)manager.info.rarity, manager.info.powerupCount).ToString();
                return spriteName;
            }

            public static string GetManagerEffectDescription(ManagerCard manager)
            {
                string description = string.Empty;
                // The text spec is keyed by both the effect id and the computed level, so
                // power-ups can select a different description.
                ManagerTextSpec spec = ApplicationModel.Instance.GetManagerTextSpec(manager.spec.EffectId, GetManagerEffectLvNumber((Rarity)manager.info.rarity, manager.info.powerupCount));

                if (spec != null)
                {
                    if (PlayerSpec.BelongTeamName.ContainsKey(manager.spec.TeamNumber))
                    {
                        // The wildcard must be set before GetText below so the description can
                        // substitute the team name. It stays set on the shared TextManager
                        // instance.
                        TextManager.Instance.SetWildCard(TextWildCard.CN_BELONG_TO_TEAM_NAME, TextManager.Instance.GetText(PlayerSpec.BelongTeamName[manager.spec.TeamNumber]));
                    }

                    description = TextManager.Instance.GetText(spec.EffectDescription);
                }

                return description;
            }

            public static List<string> GetManagerEffectList(ManagerCard manager)
            {
                List<string> managerList = new List<string>();

                // Unlike GetManagerEffectDescription, the wildcard is set even when no spec is
                // found.
                if (PlayerSpec.BelongTeamName.ContainsKey(manager.spec.TeamNumber))
                {
                    TextManager.Instance.SetWildCard(TextWildCard.CN_BELONG_TO_TEAM_NAME, TextManager.Instance.GetText(PlayerSpec.BelongTeamName[manager.spec.TeamNumber]));
                }

                ManagerTextSpec spec = ApplicationModel.Instance.GetManagerTextSpec(manager.spec.EffectId, GetManagerEffectLvNumber((Rarity)manager.info.rarity, manager.info.powerupCount));
                // With a spec the list always holds exactly two entries (detail 1, then detail 2);
                // without one it is empty.
                if (spec != null)
                {
                    managerList.Add(TextManager.Instance.GetText(spec.Effect1Detail));
                    managerList.Add(TextManager.Instance.GetText(spec.Effect2Detail));
                }

                return managerList;
            }
        }
    }
}
