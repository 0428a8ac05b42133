/*
 * Maps each SPECIAL_ENCOURAGEMENT value to its object path under the training top panel.
 */
using System;

namespace Zentenix
{
    public static class SpecialEncouragementExt
    {
        public static string GetPath(this TrainingTopPanel.SPECIAL_ENCOURAGEMENT value)
        {
            string[] pathStrs = new string[]
            {
                "Panel_Training_Top/Special_Encouragement",
                "Panel_Training_Top/Special_Encouragement/Secretary",
                "Panel_Training_Top/Special_Encouragement/Button_Encouragement",
                "Panel_Training_Top/Special_Encouragement/Button_Encouragement/Label",
            };

            // ここが使用されていない場合の処理は考えていません
            if(Enum.GetValues(typeof(TrainingTopPanel.SPECIAL_ENCOURAGEMENT)).Length < pathStrs.Length)
            {
                // If the enum has fewer values than the table has paths, every call returns an
                // empty string.
                return string.Empty;
            }


            // The enum value is the array index, so ROOT gives the first path and
            // TO_ENCOURAGEMENT_LABEL the fourth.
            return pathStrs[(int)value];
        }
    }
}
