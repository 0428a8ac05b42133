/// <summary>
/// Gives integer IDs to match sounds, crowd cheers and jingles, marked by the SE_, CHEER_ and
/// JINGLE_ prefixes. The numbers have gaps, such as 7 between SE_HIT and SE_SLIDING. Some values
/// also carry other meanings in sim, game_umpire_01 and sys, for instance 2 is SE_SET in sim, so an
/// ID names a sound only together with its class.
/// </summary>
public class game
{
   public const int SE_CATCH = 2;
   public const int SE_SWING = 3;
   public const int SE_OUT = 4;
   public const int SE_BUNT = 5;
   public const int SE_HIT = 6;
   public const int SE_SLIDING = 8;
   public const int CHEER_IDLE = 15;
   public const int CHEER_STANDARD = 16;
   public const int CHEER_CHANCE = 17;
   public const int SE_CONTROLLER_CLICK = 30;
   public const int SE_FIELDING_FLY = 32;
   public const int SE_DEADBALL = 34;
   public const int SE_HOMERUN = 35;
   public const int CHEER_HIT = 38;
   public const int CHEER_SCORE = 39;
   public const int CHEER_FAILURE = 40;
   public const int CHEER_STRIKEOUT = 41;
   public const int CHEER_HOMERUN_ADD = 42;
   public const int CHEER_HOMERUN = 43;
   public const int CHEER_FINE = 44;
   public const int CHEER_RELIEF = 45;
   public const int CHEER_MEGAPHONE = 46;
   public const int SE_DIGEST_FADEIN = 47;
   public const int SE_POINT = 48;
   public const int CHEER_GENERAL = 49;
   public const int CHEER_SURPRISE = 50;
   public const int CHEER_RUNNER = 51;
   public const int CHEER_VICTORY = 52;
   public const int CHEER_SCOREBOARD_END = 53;
   public const int SE_MATCH_TEAM = 54;
   public const int SE_MATCH_STARTING_MEM = 55;
   public const int JINGLE_MATCH_START = 56;
   public const int JINGLE_MATCH_PH = 57;
   public const int JINGLE_MATCH_3OUT = 58;
   public const int SE_POTENTIAL = 59;
}
