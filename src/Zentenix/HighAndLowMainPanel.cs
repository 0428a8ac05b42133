/*
 * Groups a panel's button and label references into serializable nested classes; the panel holds
 * only these two group fields and has no behavior.
 */
namespace Zentenix
{
    public class HighAndLowMainPanel : UIElement
    {
        [System.Serializable]
        public class ButtonGroup
        {
            public UIButton Scout;
            public UIButton Detail;
        }

        [System.Serializable]
        public class LabelGroup
        {
            public UILabel OnePackYP;
        }

        public ButtonGroup Buttons;
        public LabelGroup Labels;
    }
}
