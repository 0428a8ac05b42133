/*
 * Holds slash-separated path strings for the controls of two panels, Panel_AutomaticOrder and
 * Panel_Confirmation, as public constants with no behavior of their own.
 */
namespace Zentenix
{
    /// <summary>
    /// Being const, each value is copied into any referencing assembly at compile time, so after a
    /// path changes those assemblies must be rebuilt.
    /// </summary>
    public class AutomaticOrderDefines
    {
        /// <summary>
        /// Cancel and Decide both sit under Panel_Confirmation/Confirmation, while Close and OK sit
        /// directly under Panel_AutomaticOrder.
        /// </summary>
        public const string Button_Cancel = "Panel_Confirmation/Confirmation/Button_Cancel";
        public const string Button_Close = "Panel_AutomaticOrder/Button_Close";
        public const string Button_Decide = "Panel_Confirmation/Confirmation/Button_Decide";
        public const string Button_OK = "Panel_AutomaticOrder/Button_OK";
        /// <summary>
        /// The A labels live under the After node and the B labels under the Before node, so the
        /// letter suffix pairs with that subfolder.
        /// </summary>
        public const string Label_Editable_FielderA = "Panel_Confirmation/Confirmation/After/Label_Editable_FielderA";
        public const string Label_Editable_FielderB = "Panel_Confirmation/Confirmation/Before/Label_Editable_FielderB";
        public const string Label_Editable_PitcherA = "Panel_Confirmation/Confirmation/After/Label_Editable_PitcherA";
        public const string Label_Editable_PitcherB = "Panel_Confirmation/Confirmation/Before/Label_Editable_PitcherB";
        public const string Label_Editable_Title = "Panel_Confirmation/Confirmation/Label_Editable_Title";
        public const string Label_Editable_TotalA = "Panel_Confirmation/Confirmation/After/Label_Editable_TotalA";
        public const string Label_Editable_TotalB = "Panel_Confirmation/Confirmation/Before/Label_Editable_TotalB";
        /// <summary>
        /// Toggles 1–5 are under Set_Recommend, 6–7 Set_StartingPitcher, 8–9 Set_Condition and
        /// 10–11 Set_Theme; they are listed in string order, so 10 and 11 follow 1.
        /// </summary>
        public const string Toggle_1 = "Panel_AutomaticOrder/Set_Recommend/Toggle_1";
        public const string Toggle_10 = "Panel_AutomaticOrder/Set_Theme/Toggle_10";
        public const string Toggle_11 = "Panel_AutomaticOrder/Set_Theme/Toggle_11";
        public const string Toggle_2 = "Panel_AutomaticOrder/Set_Recommend/Toggle_2";
        public const string Toggle_3 = "Panel_AutomaticOrder/Set_Recommend/Toggle_3";
        public const string Toggle_4 = "Panel_AutomaticOrder/Set_Recommend/Toggle_4";
        public const string Toggle_5 = "Panel_AutomaticOrder/Set_Recommend/Toggle_5";
        public const string Toggle_6 = "Panel_AutomaticOrder/Set_StartingPitcher/Toggle_6";
        public const string Toggle_7 = "Panel_AutomaticOrder/Set_StartingPitcher/Toggle_7";
        public const string Toggle_8 = "Panel_AutomaticOrder/Set_Condition/Toggle_8";
        public const string Toggle_9 = "Panel_AutomaticOrder/Set_Condition/Toggle_9";
    }
}
