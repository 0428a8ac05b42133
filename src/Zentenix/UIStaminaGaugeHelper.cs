/*
 * Draws stamina as a row of icons plus an overflow label. Each icon switches between the full and
 * the empty sprite by its position, and the label shows how far the value goes past six.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix;

namespace Zentenix
{
    public class UIStaminaGaugeHelper : MonoBehaviourExtends
    {
        public List<UISprite> staminaGauges;
        public UILabel labelStamina;

        public static readonly string STAMINA_GAUGE_ACTIVE = "UIParts_icon_strength";
        public static readonly string STAMINA_GAUGE_INACTIVE = "UIParts_icon_strength_empty";

        public static readonly int MAX_DISPLAY_STAMINA = 6;

        public override void Awake()
        {
            base.Awake();
        }

        // Use this for initialization
        void Start()
        {

        }

        void OnDestroy()
        {
        }

        public void SetGaugeValue(int value)
        {
            if(this.labelStamina != null)
            {
                // Only the part above six is printed, so 8 gives "+2"; six or less clears the
                // label. This limit does not depend on how many icons staminaGauges holds.
                if (value > MAX_DISPLAY_STAMINA)
                {
                    labelStamina.text = "+" + ( value - MAX_DISPLAY_STAMINA ).ToString();
                }
                else
                {
                    labelStamina.text = string.Empty;
                }
            }
            // Icons are counted from 1, so with value 4 the first four icons are full and the rest
            // empty; zero or a negative value empties all of them.
            int iconNumber = 1;
            foreach (UISprite sprite in staminaGauges)
            {
                sprite.spriteName = (iconNumber <= value) ? STAMINA_GAUGE_ACTIVE : STAMINA_GAUGE_INACTIVE;
                iconNumber++;
            }
        }
    }
}
