/*
 * Lists event-camera names as string constants in a class with no instance members. Each value
 * equals its constant's name character for character. The list holds every name from
 * ConstCutSceneName with the same text, plus opening, ending, substitution, intro and switch
 * entries found only here.
 */
namespace Zentenix
{
   public class ConstEventCamera
   {
      /// <summary>
      /// From here through EV_END_INNING_P03_V_L the strings match the start of ConstCutSceneName
      /// one for one, and a rename in either class breaks that match.
      /// </summary>
      public const string EV_END_B_HIT_H = "EV_END_B_HIT_H";
      public const string EV_END_B_HIT_V = "EV_END_B_HIT_V";
      public const string EV_END_B_HR = "EV_END_B_HR";
      public const string EV_END_INNING_P01_H = "EV_END_INNING_P01_H";
      public const string EV_END_INNING_P01_H_L = "EV_END_INNING_P01_H_L";
      public const string EV_END_INNING_P01_V = "EV_END_INNING_P01_V";
      public const string EV_END_INNING_P01_V_L = "EV_END_INNING_P01_V_L";
      public const string EV_END_INNING_P02_H = "EV_END_INNING_P02_H";
      public const string EV_END_INNING_P02_H_L = "EV_END_INNING_P02_H_L";
      public const string EV_END_INNING_P02_V = "EV_END_INNING_P02_V";
      public const string EV_END_INNING_P02_V_L = "EV_END_INNING_P02_V_L";
      public const string EV_END_INNING_P03_H = "EV_END_INNING_P03_H";
      public const string EV_END_INNING_P03_H_L = "EV_END_INNING_P03_H_L";
      public const string EV_END_INNING_P03_V = "EV_END_INNING_P03_V";
      public const string EV_END_INNING_P03_V_L = "EV_END_INNING_P03_V_L";
      /// <summary>
      /// The ending entries number 1 to 2 and the opening entries 1 to 4, with PC in the name of
      /// the last of each run, so these names cannot be formed from the number alone.
      /// </summary>
      public const string EV_ENDING_1 = "EV_ENDING_1";
      public const string EV_ENDING_PC_2 = "EV_ENDING_PC_2";
      public const string EV_HR_RUN = "EV_HR_RUN";
      public const string EV_OPENING_1 = "EV_OPENING_1";
      public const string EV_OPENING_2 = "EV_OPENING_2";
      public const string EV_OPENING_3 = "EV_OPENING_3";
      public const string EV_OPENING_PC_4 = "EV_OPENING_PC_4";
      public const string EV_PERFECT = "EV_PERFECT";
      public const string EV_RECORD = "EV_RECORD";
      public const string EV_SCR_H_1 = "EV_SCR_H_1";
      public const string EV_SCR_H_2 = "EV_SCR_H_2";
      public const string EV_SCR_H_3 = "EV_SCR_H_3";
      public const string EV_SCR_V_1 = "EV_SCR_V_1";
      public const string EV_SCR_V_2 = "EV_SCR_V_2";
      public const string EV_SCR_V_3 = "EV_SCR_V_3";
      public const string EV_SHUTOUT = "EV_SHUTOUT";
      public const string EV_STAND_THROW_L = "EV_STAND_THROW_L";
      public const string EV_STAND_THROW_R = "EV_STAND_THROW_R";
      /// <summary>
      /// Substitution names come as 1 and 2, each with H and V forms. Unlike the EV_ entries above
      /// them, they have no counterpart in ConstCutSceneName.
      /// </summary>
      public const string EV_SUBSTITUTION_1_H = "EV_SUBSTITUTION_1_H";
      public const string EV_SUBSTITUTION_1_V = "EV_SUBSTITUTION_1_V";
      public const string EV_SUBSTITUTION_2_H = "EV_SUBSTITUTION_2_H";
      public const string EV_SUBSTITUTION_2_V = "EV_SUBSTITUTION_2_V";
      public const string EV_SWITCHRUNNER_H = "EV_SWITCHRUNNER_H";
      public const string EV_SWITCHRUNNER_V = "EV_SWITCHRUNNER_V";
      public const string EV_VICTORY_H = "EV_VICTORY_H";
      public const string EV_VICTORY_V = "EV_VICTORY_V";
      public const string EV_WIN_H = "EV_WIN_H";
      public const string EV_WIN_V = "EV_WIN_V";
      /// <summary>
      /// The last nine values drop the EV_ prefix and use mixed case, and none of them has a
      /// counterpart in ConstCutSceneName.
      /// </summary>
      public const string IntroHome = "IntroHome";
      public const string IntroVisitor = "IntroVisitor";
      public const string SwitchBatterLeft = "SwitchBatterLeft";
      public const string SwitchBatterRight = "SwitchBatterRight";
      public const string SwitchFielder = "SwitchFielder";
      public const string SwitchPitcher = "SwitchPitcher";
      public const string SwitchRunner1st = "SwitchRunner1st";
      public const string SwitchRunner2nd = "SwitchRunner2nd";
      public const string SwitchRunner3rd = "SwitchRunner3rd";
   }
}
