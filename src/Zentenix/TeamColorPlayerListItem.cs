/*
 * Shows one player's mini card and six effect values, colouring each value by size. SetPlayerInfo
 * copies the values into the serializable Parameter before drawing, so inspector edits to it
 * redraw the labels through OnValidate once Start has run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
    public class TeamColorPlayerListItem : MonoBehaviourExtends
    {
        private const int ParamNumber = 6;
        /// <summary>
        /// Values of 100 or more are drawn red, 1 to 99 yellow, 0 white.
        /// </summary>
        private const int redNumber = 100;

        public WidgetCollection Widgets;
        public Parameter parameter = new Parameter();
        public TeamColorCue.EffectPlayerInfo Info;
        private bool isStarted;

        private readonly Color32 white = new Color32(255, 255, 255, 255);
        private readonly Color32 yellow = new Color32(255, 233, 133, 255);
        private readonly Color32 red = new Color32(255, 170, 133, 255);

        [Serializable]
        public class WidgetCollection
        {
            public MiniCardDrawer MiniCard;
            public List<UILabel> ValueLabels;
        }

        [Serializable]
        public class Parameter
        {
            public int[] param = new int[ParamNumber];
        }
        // Unity Functions
        void Start()
        {
            // OnValidate redraws only after this is set, so inspector checks before Start change
            // no labels.
            isStarted = true;
        }

        void Update()
        {

        }

        void OnValidate()
        {
            if (isStarted)
            {
                updateParameter();
            }
        }

        public void SetPlayerInfo(TeamColorCue.EffectPlayerInfo playerInfo)
        {
            Info = playerInfo;
            Widgets.MiniCard.SetPlayerInfo(Info.playerInfo);
            // Needs at least six values in Info.param and six labels in ValueLabels.
            for (var i = 0; i < ParamNumber; ++i)
            {
                parameter.param[i] = Info.param[i];
            }
            updateParameter();
        }

        private void updateParameter()
        {
            for (var i = 0; i < ParamNumber; ++i)
            {
                SetColumn(i, parameter.param[i]);
            }
        }

        private void SetColumn(int index, int value)
        {
            // Positive values get the addition text as a prefix, while zero and negatives show as
            // plain numbers; 120 shows the prefix and 120 in red, 5 the prefix and 5 in yellow.
            if (value > 0)
            {
                Widgets.ValueLabels[index].text = GetText(TextId.COMM_ADDITION) + value.ToString();
            }
            else
            {
                Widgets.ValueLabels[index].text = value.ToString();
            }
            if (value >= redNumber)
            {
                Widgets.ValueLabels[index].color = red;
            }
            else if (value < redNumber && value > 0)
            {
                Widgets.ValueLabels[index].color = yellow;
            }
            else if (value == 0)
            {
                Widgets.ValueLabels[index].color = white;
            }
        }
    }
}
