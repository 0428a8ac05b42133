/// <summary>
/// Numbers eleven sound effects using only values that sim skips, such as 35 and 83 to 86, so no
/// number here also appears in sim.
/// </summary>
public class sys
{
   public const int SE_CLICK = 0;
   public const int SE_CANCEL = 1;
   public const int SE_ERROR = 3;
   public const int SE_WINDOW = 4;
   public const int SE_SLIDE = 5;
   public const int SE_TRAINING_BAT_EXCELLENT = 35;
   public const int SE_DORBETOR_LOGO = 83;
   public const int SE_SLIDE_INFOOPEN = 84;
   public const int SE_SLIDE_INFOCLOSE = 85;
   public const int SE_TAB_SWITCH = 86;
   public const int SE_CLICK2 = 104;
}
