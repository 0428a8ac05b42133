/// <summary>
/// Gives umpire voice calls integer IDs from 18 to 42, skipping 19 and 23 to 30. Numbers such as 20
/// and 32 also name other sounds in game and sim.
/// </summary>
public class game_umpire_01
{
   public const int VOICE_PLAYBALL = 18;
   public const int VOICE_OUT = 20;
   public const int VOICE_SAFE = 21;
   public const int VOICE_STRIKEOUT = 22;
   public const int VOICE_FOURBALL = 31;
   public const int VOICE_FAIR = 32;
   public const int VOICE_HOMERUN = 33;
   public const int VOICE_TIME = 34;
   public const int VOICE_DEADBALL = 35;
   public const int VOICE_THREEOUT = 36;
   public const int VOICE_PLAY = 37;
   public const int VOICE_GAMESET = 38;
   public const int VOICE_INFIELDFLY = 39;
   public const int VOICE_INFIELDPLAY = 40;
   public const int VOICE_HITBYPITCH = 41;
   public const int VOICE_BASEONBALLS = 42;
}
