/*
 * Builds one row of the training-camp player list. Initialize finds the parameter drawer and mini
 * card, SetAddParametarInfo stores the bonus entries, and ChangeDisplayMode redraws the values and
 * appends this player's bonuses. Initialize must run before the other calls, since they read
 * Widgets. SetAddParametarInfo must run before ChangeDisplayMode, since the stored list is queried
 * there.
 */
using System.Linq;
using UnityEngine;
using System;
using System.Collections.Generic;
using Zentenix.Define;
using Zentenix.Define.Player;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
namespace Zentenix
{
    public class TrainingCampPlayerListItem : SelectPlayerListItem
    {
        private PlayerListItemProperty prop;

        //素質向上情報
        private List<TrainingCampParameterUpPlayer> parameterUpPlayer = null;
        /// <summary>
        /// Holds the entry matched by the last ChangeDisplayMode call; a later call that finds no
        /// match leaves it unchanged.
        /// </summary>
        private TrainingCampParameterUpPlayer trainingCampParameterUpPlayer = null;

        public void Initialize()
        {
            this.Widgets = new WidgetCollection();

            GameObject go;
            if ((go = gameObject.FindChildPath("PlayerParameterDrawer")) != null)
            {
                Widgets.ParameterDrawer = go.GetComponent<PlayerParameterDrawer>();
            }

            if ((go = gameObject.FindChildPath("Mini_Card_Place/MiniCard")) != null)
            {
                Widgets.MiniCard = go.GetComponent<MiniCardDrawer>();
                // These mini card status flags are set once per item here, while Overseas is set
                // per player in SetUpChangeStatus.
                Widgets.MiniCard.Param.Status.FirstTeam = true;
                Widgets.MiniCard.Param.Status.FirstTeamClear = true;
                Widgets.MiniCard.Param.Status.OverseasBG = true;
            }
        }

        public void SetAddParametarInfo(List<TrainingCampParameterUpPlayer> addInfo)
        {
            this.parameterUpPlayer = addInfo;
        }

        /// <summary>
        /// Adds each ability's bonus in brackets under its value; players with no entry keep the
        /// plain text.
        /// </summary>
        public void ChangeDisplayMode(SelectPlayerListPanel.ItemDisplayMode displayMode)
        {
            Widgets.ParameterDrawer.ChangeDisplayMode(displayMode);

            // 自分のプレイヤーIDの素質情報を取得する
            var addData = parameterUpPlayer.Where(p=>p.playerId == Widgets.MiniCard.Info.playerId);
            var cot = addData.Count();
            if( cot > 0)
            {
                // If several entries share the player ID, only the first is used. Its pointList is
                // read by index 0 to 5, in the same order as the drawer's value labels.
                trainingCampParameterUpPlayer = parameterUpPlayer.Where(p=>p.playerId == Widgets.MiniCard.Info.playerId).First();

                //各パラメータ表示開始(ここから)
                for(int i=0; i<6; i++)
                {
                    UILabel value = Widgets.ParameterDrawer.ValueLabels[i];
                    // Appends to the label's current text, so calling this twice without a redraw
                    // adds the bonus twice.
                    string normal = value.text;

                    value.text = normal + "\n" +
                                GetText( TextId.COMM_LEFT_PARENTHESES ) + 
                                trainingCampParameterUpPlayer.pointList[i] +
                                GetText( TextId.COMM_RIGHT_PARENTHESES );
                }
            }
        }

        override protected void SetUpChangeStatus(PlayerListItemProperty prop)
        {
            // Every item becomes clickable with drag scrolling off, whatever the property holds.
            Clickable = true;
            EnableDragScroll( false );
            Widgets.MiniCard.Param.Status.Overseas = prop.Info.IsStuding();
        }
    }
}
