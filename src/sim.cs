/// <summary>
/// Gives integer IDs to sound effects, jingles and voice lines, marked by the SE_, JINGLE_ and V_
/// prefixes. The values rise line by line from 2 for SE_SET to 142 for V_VICTORYROAD_FINISH. The
/// gaps matter: sys uses 0, 1, 3 to 5, 35, 83 to 86 and 104, so sim and sys never share a number,
/// while 8 to 11, 17, 48, 119 and 120 appear in neither. Numbers do repeat in game and
/// game_umpire_01, as 2 is also SE_CATCH in game, so an ID names a sound only within its own class.
/// </summary>
public class sim
{
   public const int SE_SET = 2;
   public const int SE_POINT_YP = 6;
   public const int SE_POINT_YP_FIN = 7;
   public const int SE_SCOUT1 = 12;
   public const int SE_SCOUT10 = 13;
   public const int SE_GET_PLAYER = 14;
   public const int SE_GET_DOUBLE = 15;
   public const int SE_DOUBLE_LVUP = 16;
   public const int SE_SCOREBOARD = 18;
   public const int JINGLE_LEVEL_UP = 19;
   public const int JINGLE_EVENT_GOOD = 20;
   public const int JINGLE_EVENT_BAD = 21;
   public const int JINGLE_GET_ITEM = 22;
   public const int SE_CONSTRUCTION = 23;
   public const int SE_AMBIENT1 = 24;
   public const int SE_AMBIENT2 = 25;
   public const int SE_AIRPLANE = 26;
   public const int SE_HELICOPTER = 27;
   public const int SE_WIN = 28;
   public const int SE_DRAW = 29;
   public const int SE_LOSE = 30;
   public const int SE_TRAINING_THROW = 31;
   public const int SE_TRAINING_SWING = 32;
   public const int SE_TRAINING_BAT_FAIL = 33;
   public const int SE_TRAINING_BAT_GOOD = 34;
   public const int SE_TRAINING_MITT_POSITION = 36;
   public const int SE_TRAINING_CATCH_FAIL = 37;
   public const int SE_TRAINING_CATCH_GOOD = 38;
   public const int SE_TRAINING_CATCH_EXCELLENT = 39;
   public const int SE_CARD_SHUFFLE = 40;
   public const int SE_CARD_TURN = 41;
   public const int SE_GOGGLES = 42;
   public const int SE_ROULETTE_SINGLE = 43;
   public const int SE_ROULETTE_RESULT = 44;
   public const int SE_EXCITEMATCH_TEAM = 45;
   public const int SE_EXCITEMATCH_RESULT = 46;
   public const int SE_LOGIN_BONUS = 47;
   public const int SE_CHANGE_ORDER = 49;
   public const int SE_SHINE = 50;
   public const int JINGLE_TRAINING_RESULT_C = 51;
   public const int JINGLE_TRAINING_RESULT_B = 52;
   public const int JINGLE_TRAINING_RESULT_A = 53;
   public const int JINGLE_TRAINING_RESULT_S = 54;
   public const int JINGLE_TRAINING_RESULT_SS = 55;
   public const int JINGLE_TRAINING_SUCCESS = 56;
   public const int JINGLE_ORIGINAL_PRO = 57;
   public const int JINGLE_CUTIN_ROULETTE = 58;
   public const int JINGLE_GET_PLAYER_COST8 = 59;
   public const int JINGLE_GET_PLAYER_COST10 = 60;
   public const int JINGLE_CUTIN_TALENT = 61;
   public const int JINGLE_QUEST_CLEAR = 62;
   public const int JINGLE_BONUS_CHANCE = 63;
   public const int SE_CONSTRUCTION_COMPLETED = 64;
   public const int SE_CONSTRUCTION_STAMP = 65;
   public const int SE_WIND_SKY = 66;
   public const int JINGLE_PERFECTGAME = 67;
   public const int JINGLE_VICTORY = 68;
   public const int SE_WIN_SMALL = 69;
   public const int SE_DRAW_SMALL = 70;
   public const int SE_LOSE_SMALL = 71;
   public const int SE_GACHA_OP_NORMAL = 72;
   public const int SE_GACHA_OP_RARE = 73;
   public const int SE_GACHA_OP_GEKIRARE = 74;
   public const int SE_GACHA_CHANGE = 75;
   public const int SE_GACHA_RESULT_NORMAL = 76;
   public const int SE_GACHA_RESULT_RARE = 77;
   public const int SE_GACHA_RESULT_GEKIRARE = 78;
   public const int SE_GACHA_RESULTCARD_NORMAL = 79;
   public const int SE_GACHA_RESULTCARD_RARE = 80;
   public const int SE_GACHA_RESULTCARD_GEKIRARE = 81;
   public const int SE_GACHA_YP_BONUS = 82;
   public const int SE_TRAINING_MISS_FAIL = 87;
   public const int SE_COUNTDOWN = 88;
   public const int SE_START = 89;
   public const int SE_CARD_SHUFFLE2 = 90;
   public const int JINGLE_TRAINING_SUCCESS2 = 91;
   public const int JINGLE_JP_RIVAL = 92;
   public const int JINGLE_JP_RARE = 93;
   public const int JINGLE_CHANCETIME = 94;
   public const int SE_EXTRAHARD = 95;
   public const int JINGLE_CONGRATULATIONS = 96;
   public const int SE_GACHA_ITEM = 97;
   public const int SE_TAMA = 98;
   public const int SE_ITEM_GET = 99;
   public const int SE_SCOUT10_RESULT = 100;
   public const int SE_GEKI_PT = 101;
   public const int SE_ITEMBOX_OPEN = 102;
   public const int SE_DOUBLE_LVUP_FAIL = 103;
   public const int SE_HILOW_OPEN = 105;
   public const int SE_HILOW_WIN = 106;
   public const int SE_HILOW_DRAW = 107;
   public const int SE_HILOW_LOSE = 108;
   public const int SE_HILOW_LVUP = 109;
   public const int SE_CAMP_ROULETTE = 110;
   public const int SE_CAMP_BUTTON = 111;
   public const int SE_CAMP_FLY = 112;
   public const int SE_CAMP_RESULT1 = 113;
   public const int SE_CAMP_RESULT2 = 114;
   public const int SE_CAMP_RESULT3 = 115;
   public const int SE_CLICK3 = 116;
   public const int SE_SHINE3 = 117;
   public const int SE_HILOW_FLASH = 118;
   public const int JINGLE_CAMP_TRAINER = 121;
   public const int JINGLE_CAMP_TRAINING = 122;
   public const int SE_CAMP_ROULETTE_B = 123;
   public const int SE_HILOW_START = 124;
   public const int SE_AIRPLANE2 = 125;
   public const int SE_MP_UP = 126;
   public const int JINGLE_GRADE_UP = 127;
   public const int SE_AIRPLANE2_STOP = 128;
   public const int SE_GVG_MATCH_SPARK = 129;
   public const int SE_GVG_MATCH_CUTIN = 130;
   public const int SE_GVG_MATCH_STAR = 131;
   public const int SE_GVG_MATCH_RESULT = 132;
   public const int JINGLE_GVG_DEFEAT_GUILD = 133;
   public const int JINGLE_GVG_NEXT_GUILD = 134;
   public const int SE_GVG_MATCH_RESULT_SHINE = 135;
   public const int SE_GVG_MATCH_VS = 136;
   public const int JINGLE_SECRETARY_CUTIN = 137;
   public const int SE_SPARK = 138;
   public const int V_DREAMSCOUT_COMBO = 139;
   public const int V_DREAMSCOUT_MIRACLE = 140;
   public const int V_VICTORYROAD_START = 141;
   public const int V_VICTORYROAD_FINISH = 142;
}
