/*
 * Fills one list row with a player's name, a position label and a bonus label for each parameter.
 * The position text comes from the batter map for batters and from the pitcher map otherwise,
 * indexed by pos. EffectParameterSet writes each value with an addition prefix and colours it by
 * size; NoEffectParameterSet shows zero in white on every label. The name is a fallback text when
 * the player has no spec; otherwise it is the last name for original players and the full name for
 * others, converted to half-width katakana.
 */
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;
using PlayerType = Zentenix.Define.OriginalPlayer.PlayerType;


namespace Zentenix
{
    public class TeamColorEffectPlayerList : MonoBehaviourExtends
    {
        /// <summary>
        /// Values at or above this are red, 1 to 49 are yellow and 0 is white.
        /// </summary>
        const int redNumber = 50;

        [System.Serializable]
        public class WidgetsGroup
        {
            public UILabel[] param;  //パラメータ
            public UILabel name;  //名前
            public UILabel position;  //位置
        }

        //【Inspectorウィジェット作成】
        public WidgetsGroup Widgets;

        /// <summary>打者ポジション名一覧</summary>
        public Dictionary<int, string> BatterPositionNames
            = new Dictionary<int, string>() {
                {0 , TextId.COLOR_BATTER1 },   // 打順1
                {1 , TextId.COLOR_BATTER2 },   // 打順2
                {2 , TextId.COLOR_BATTER3 },   // 打順3
                {3 , TextId.COLOR_BATTER4 },   // 打順4
                {4 , TextId.COLOR_BATTER5 },   // 打順5
                {5 , TextId.COLOR_BATTER6 },   // 打順6
                {6 , TextId.COLOR_BATTER7 },   // 打順7
                {7 , TextId.COLOR_BATTER8 },   // 打順8
                {8 , TextId.COLOR_BATTER9 },   // 打順9
                {9 , TextId.COLOR_NOTE },   // 補欠1
                {10, TextId.COLOR_NOTE},  // 補欠2
                {11, TextId.COLOR_NOTE},  // 補欠3
                {12, TextId.COLOR_NOTE},  // 補欠4
                {13, TextId.COLOR_NOTE},  // 補欠5
        };

        /// <summary>ピッチャーポジション名一覧</summary>
        public Dictionary<int, string> PitcherPositionNames
            = new Dictionary<int, string>() {
                {0, TextId.COLOR_STARTING  },  // スターター1
                {1, TextId.COLOR_STARTING  },  // スターター2
                {2, TextId.COLOR_STARTING  },  // スターター3
                {3, TextId.COLOR_STARTING  },  // スターター4
                {4, TextId.COLOR_STARTING  },  // スターター5
                {5, TextId.COLOR_STARTING  },  // スターター6
                {6, TextId.COLOR_RELIEVER  },  // リリーフ1
                {7, TextId.COLOR_RELIEVER  },  // リリーフ2
                {8, TextId.COLOR_RELIEVER  },  // リリーフ3
                {9, TextId.COLOR_SETUP  },  // セットアップ
                {10, TextId.COLOR_CLOSER},  // クローザー           
        };

        private readonly Color32 white = new Color32(255, 255, 255, 255);
        private readonly Color32 yellow = new Color32(255, 233, 133, 255);
        private readonly Color32 red = new Color32(255, 170, 133, 255);

        public void EffectParameterSet(PlayerInfo player, List<int> parameter, int pos)
        {
            Widgets.name.text = getPlayerName(player);
            // pos must be a key of the chosen map (0 to 13 for batters, 0 to 10 for others), or
            // the lookup throws KeyNotFoundException.
            Widgets.position.text = (player.type == (int)PlayerType.BATTER) 
                ? GetText(BatterPositionNames[pos]) : GetText(PitcherPositionNames[pos]);

            // i walks parameter in step with the labels, so parameter needs at least as many
            // entries as Widgets.param has labels.
            int i = 0;
            foreach (UILabel label in Widgets.param)
            {
                int value = parameter[i];
                // e.g. a value of 12 shows as the addition text followed by 12, coloured yellow.
                label.text = GetText(TextId.COMM_ADDITION) + parameter[i].ToString();
                // A negative value matches none of the branches, so that label keeps its previous
                // colour.
                if (value >= redNumber)
                {
                    label.color = red;
                }
                else if (value < redNumber && value > 0)
                {
                    label.color = yellow;
                }
                else if (value == 0)
                {
                    label.color = white;
                }
                i++;
            }
        }
        public void NoEffectParameterSet(PlayerInfo player, int pos)
        {
            Widgets.name.text = getPlayerName(player);
            Widgets.position.text = (player.type == (int)PlayerType.BATTER)
                ? GetText(BatterPositionNames[pos]) : GetText(PitcherPositionNames[pos]);

            // Each label gets zero and white, whatever its earlier state.
            int i = 0;
            foreach (UILabel label in Widgets.param)
            {
                int value = 0;
                label.text = GetText(TextId.COMM_ADDITION) + value.ToString();
                {
                    label.color = white;
                }
                i++;
            }
        }

        private string getPlayerName(PlayerInfo p)
        {
            PlayerSpec playerSpec = p.GetPlayerSpec();
            // A player without a spec shows the unregistered-player text instead of a name.
            if (playerSpec == null)
            {
                return GetText(TextId.ORGANIZATION_PLAYER_UNREGISTERED);
            }

            string fullName = string.Empty;
            // Original players show only the last name; all others show the full name.
            if (p.IsOriginal())
            {
                fullName = playerSpec.LastName.ToKatakanaHalfFromKatakana();
            }
            else
            {
                fullName = playerSpec.FullName.ToKatakanaHalfFromKatakana();
            }

            return fullName;
        }
    }
}
