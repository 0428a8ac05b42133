/*
 * Exposes width and height slider helpers and an OK button as public fields, and defines no logic
 * of its own.
 */
using UnityEngine;

namespace Zentenix
{
    public class UnderConstructionPanel : MonoBehaviourExtends {
        public UISliderValueHelper SliderWidth;
        public UISliderValueHelper SliderHeight;
        public UIButton OkButton;
    }
}
