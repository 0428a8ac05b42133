/*
 * Names cut scenes as string constants in a class with no instance members, so the class only
 * groups the strings. Every value spells out exactly the name of its own constant, and a value
 * that differs from its name stands out at a glance.
 */
namespace Zentenix
{
   public class ConstCutSceneName
   {
      /// <summary>
      /// Each of these 33 names reappears in ConstEventCamera with the same string, so the two
      /// classes agree only while both are edited together.
      /// </summary>
      public const string EV_END_B_HIT_H = "EV_END_B_HIT_H";
      public const string EV_END_B_HIT_V = "EV_END_B_HIT_V";
      public const string EV_END_B_HR = "EV_END_B_HR";
      /// <summary>
      /// The end-of-inning entries come as P01 to P03, each in H and V forms with an _L variant,
      /// which makes twelve strings in all.
      /// </summary>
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
      public const string EV_HR_RUN = "EV_HR_RUN";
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
      public const string EV_SWITCHRUNNER_H = "EV_SWITCHRUNNER_H";
      public const string EV_SWITCHRUNNER_V = "EV_SWITCHRUNNER_V";
      public const string EV_VICTORY_H = "EV_VICTORY_H";
      public const string EV_VICTORY_V = "EV_VICTORY_V";
      public const string EV_WIN_H = "EV_WIN_H";
      public const string EV_WIN_V = "EV_WIN_V";
   }
}
