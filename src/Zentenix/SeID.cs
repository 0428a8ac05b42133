/*
 * Defines the numeric IDs for sound effects and a static table that turns an ID into the cue name
 * and category to use for it. A caller passes one of the public int constants as the key into
 * CueInfoDict and gets back a shared CueInfo holding the cue string and a CueCategory. The table
 * is filled once by the static initializer through a collection initializer, so its entries exist
 * before CueInfoDict is first read. The category is stored with each entry rather than worked out
 * from the ID, so where a number falls does not decide its group. CueInfo and CueCategory exist
 * only to shape those table entries.
 */
using System.Collections.Generic;

namespace Zentenix
{
    /// <summary>
    /// Holds the numeric sound-effect IDs and the table that maps each one to its cue name and
    /// category. IDs are grouped by hundreds: 0 system, 100 simulation, 1000 in-game, 2000 umpire
    /// voices.
    /// </summary>
    public class SeID
    {
        //"000_システム"
        public const int Click = 0;
        /// <summary>
        /// Each ID must stay unique across the whole class, because CueInfoDict uses them as keys
        /// and a duplicate key throws when the static initializer runs, which makes the whole type
        /// unusable.
        /// </summary>
        public const int Cancel = 1;
        /// <summary>
        /// These are const fields, so the compiler copies each number into every place that uses
        /// it, including other assemblies. If a value here changes and the code that references it
        /// is not rebuilt, that code keeps passing the old number.
        /// </summary>
        public const int Error = 2;
        public const int Window = 3;
        public const int Slide = 4;
        /// <summary>
        /// This value sits in the system block and is mapped with the Sys category even though its
        /// name matches the training entries in the 100 block; its category follows the table, not
        /// the name.
        /// </summary>
        public const int TrainingBatExcellent = 5;
        /// <summary>
        /// Each cue name is written out by hand in CueInfoDict, here "se_dorbetor_logo", and is not
        /// generated from the constant. Renaming a constant therefore leaves its cue unchanged.
        /// </summary>
        public const int DorbetorLogo = 6;
        public const int SlideInfoopen = 7;
        public const int SlideInfoclose = 8;
        public const int TabSwitch = 9;
        /// <summary>
        /// Click2 (10) is the highest system ID, so the next free system value is 11. Where an
        /// entry sits in the initializer has no effect on lookups, which go by key alone.
        /// </summary>
        public const int Click2 = 10;
        //"100_シミュレーション"
        public const int Set = 100;
        /// <summary>
        /// Sim IDs start at Set (100) and run one by one with no gaps up to 226. Putting a new ID
        /// in the middle would mean renumbering the ones after it, which the const rule above makes
        /// costly, so appending at the end avoids that.
        /// </summary>
        public const int PointYp = 101;
        public const int PointYpFin = 102;
        public const int Scout1 = 103;
        public const int Scout10 = 104;
        public const int GetPlayer = 105;
        public const int GetDouble = 106;
        public const int DoubleLvup = 107;
        public const int Scoreboard = 108;
        /// <summary>
        /// Cues whose names begin with "jingle_" share the Sim category with the "se_" cues around
        /// them. The category field, not the prefix of the name, is what separates the groups.
        /// </summary>
        public const int JingleLevelUp = 109;
        public const int JingleEventGood = 110;
        public const int JingleEventBad = 111;
        public const int JingleGetItem = 112;
        public const int Construction = 113;
        /// <summary>
        /// Ambient1 and Ambient2 (114, 115) are ordinary keys like the rest. The table stores only
        /// a name and a category for each ID, nothing about how a cue plays or for how long.
        /// </summary>
        public const int Ambient1 = 114;
        public const int Ambient2 = 115;
        public const int Airplane = 116;
        public const int Helicopter = 117;
        /// <summary>
        /// Win, Draw and Lose (118 to 120) have smaller counterparts WinSmall, DrawSmall and
        /// Losmall at 157 to 159. Each of the six is a separate key with its own cue name.
        /// </summary>
        public const int Win = 118;
        public const int Draw = 119;
        public const int Lose = 120;
        public const int TrainingThrow = 121;
        public const int TrainingSwing = 122;
        public const int TrainingBatFail = 123;
        public const int TrainingBatGood = 124;
        public const int TrainingMittPosition = 125;
        public const int TrainingCatchFail = 126;
        public const int TrainingCatchGood = 127;
        public const int TrainingCatchExcellent = 128;
        public const int CardShuffle = 129;
        public const int CardTurn = 130;
        public const int Goggles = 131;
        public const int RouletteSingle = 132;
        public const int RouletteResult = 133;
        public const int ExcitematchTeam = 134;
        public const int ExcitematchResult = 135;
        public const int LoginBonus = 136;
        public const int ChangeOrder = 137;
        public const int Shine = 138;
        /// <summary>
        /// The result jingles rise from C (139) to Ss (143), so the grade order C, B, A, S, Ss
        /// matches the numeric order. For example, an offset of 3 from 139 gives 142, which is S.
        /// Any offset-based choice depends on this run staying unbroken.
        /// </summary>
        public const int JingleTrainingResultC = 139;
        public const int JingleTrainingResultB = 140;
        public const int JingleTrainingResultA = 141;
        public const int JingleTrainingResultS = 142;
        public const int JingleTrainingResultSs = 143;
        public const int JingleTrainingSuccess = 144;
        public const int JingleOriginalPro = 145;
        public const int JingleCutinRoulette = 146;
        /// <summary>
        /// The cost value is part of the cue name, "jingle_get_player_cost8" and
        /// "jingle_get_player_cost10". Only costs 8 and 10 have their own jingle IDs here.
        /// </summary>
        public const int JingleGetPlayerCost8 = 147;
        public const int JingleGetPlayerCost10 = 148;
        public const int JingleCutinTalent = 149;
        public const int JingleQuestClear = 150;
        public const int JingleBonusChance = 151;
        public const int ConstructionCompleted = 152;
        public const int ConstructionStamp = 153;
        public const int WindSky = 154;
        public const int JinglePerfectgame = 155;
        public const int JingleVictory = 156;
        public const int WinSmall = 157;
        public const int DrawSmall = 158;
        /// <summary>
        /// The cue name for this ID is "se_lose_small", so the constant's name differs from the cue
        /// it plays.
        /// </summary>
        public const int Losmall = 159;
        /// <summary>
        /// The gacha IDs come in triples ordered Normal, Rare, Gekirare: op at 160 to 162, result
        /// at 164 to 166 and resultcard at 167 to 169. GachaChange (163) sits between the first two
        /// triples.
        /// </summary>
        public const int GachaOpNormal = 160;
        public const int GachaOpRare = 161;
        public const int GachaOpGekirare = 162;
        public const int GachaChange = 163;
        public const int GachaResultNormal = 164;
        public const int GachaResultRare = 165;
        public const int GachaResultGekirare = 166;
        public const int GachaResultcardNormal = 167;
        public const int GachaResultcardRare = 168;
        public const int GachaResultcardGekirare = 169;
        public const int GachaYpBonus = 170;
        public const int TrainingMissFail = 171;
        public const int Countdown = 172;
        public const int Start = 173;
        public const int CardShuffle2 = 174;
        public const int JingleTrainingSuccess2 = 175;
        public const int JingleJpRival = 176;
        public const int JingleJpRare = 177;
        public const int JingleChancetime = 178;
        public const int Extrahard = 179;
        public const int JingleCongratulations = 180;
        public const int GachaItem = 181;
        public const int Tama = 182;
        public const int ItemGet = 183;
        public const int Scout10Result = 184;
        public const int GekiPt = 185;
        public const int ItemboxOpen = 186;
        public const int DoubleLvupFail = 187;
        /// <summary>
        /// The Hilow IDs are not contiguous. Open to Lvup fill 188 to 192, while HilowFlash is 201
        /// and HilowStart is 205, so a range check from 188 to 192 would miss the later two.
        /// </summary>
        public const int HilowOpen = 188;
        public const int HilowWin = 189;
        public const int HilowDraw = 190;
        public const int HilowLose = 191;
        public const int HilowLvup = 192;
        /// <summary>
        /// The Camp IDs are split in the same way: 193 to 198 here, then JingleCampTrainer and
        /// JingleCampTraining at 202 and 203, and CampRouletteB at 204.
        /// </summary>
        public const int CampRoulette = 193;
        public const int CampButton = 194;
        public const int CampFly = 195;
        public const int CampResult1 = 196;
        public const int CampResult2 = 197;
        public const int CampResult3 = 198;
        /// <summary>
        /// Although the name looks like Click and Click2, this ID is in the 100 block and maps to
        /// the Sim category.
        /// </summary>
        public const int Click3 = 199;
        /// <summary>
        /// Shine3 is 200, yet it keeps the Sim category, as does every table entry from 200 to 223.
        /// Dividing an ID by 100 therefore does not give its category: 200 / 100 = 2 would suggest
        /// a separate block that the table does not have.
        /// </summary>
        public const int Shine3 = 200;
        public const int HilowFlash = 201;
        public const int JingleCampTrainer = 202;
        public const int JingleCampTraining = 203;
        public const int CampRouletteB = 204;
        public const int HilowStart = 205;
        /// <summary>
        /// Airplane2 (206) and Airplane2Stop (209) are separate cues, "se_airplane2" and
        /// "se_airplane2_stop". The table records no link between them, and each one is looked up
        /// on its own.
        /// </summary>
        public const int Airplane2 = 206;
        public const int MpUp = 207;
        public const int JingleGradeUp = 208;
        public const int Airplane2Stop = 209;
        /// <summary>
        /// GvG IDs 210 to 217 mix "se_" and "jingle_" cues under the one Sim category.
        /// GvgMatchResultShine (216) comes after the two jingles rather than next to GvgMatchResult
        /// (213).
        /// </summary>
        public const int GvgMatchSpark = 210;
        public const int GvgMatchCutin = 211;
        public const int GvgMatchStar = 212;
        public const int GvgMatchResult = 213;
        public const int JingleGvgDefeatGuild = 214;
        public const int JingleGvgNextGuild = 215;
        public const int GvgMatchResultShine = 216;
        public const int GvgMatchVs = 217;
        public const int JingleSecretaryCutin = 218;
        public const int Spark = 219;
        /// <summary>
        /// The cue names for 220 to 223 begin with "v_" rather than "se_" or "jingle_", but they
        /// are still mapped to Sim. A cue's prefix is not a category marker.
        /// </summary>
        public const int VDreamscoutCombo = 220;
        public const int VDreamscoutMiracle = 221;
        public const int VVictoryroadStart = 222;
        public const int VVictoryroadFinish = 223;
        public const int ORIGINAL_TRAINING_SHUFFLE = 224;
        public const int ORIGINAL_CHANCE_TIME_ANOUNCE = 225;
        public const int ORIGINAL_RARE_CARD_ANOUNCE = 226;
        //"1000_ゲーム（選手、プレイボール前）"
        public const int SE_Catch = 1000;
        /// <summary>
        /// The in-game IDs run from 1000 to 1034 without gaps, and the table maps all 35 of them to
        /// Game. The headings above split them into groups labelled 1000, 1100 and 1200, but the
        /// groups share one category.
        /// </summary>
        public const int SE_Swing = 1001;
        public const int SE_Out = 1002;
        public const int SE_Bunt = 1003;
        public const int SE_Hit = 1004;
        public const int SE_Sliding = 1005;
        //"1100_ゲーム（応援団、観客）"
        public const int Cheer_Idle = 1006;
        /// <summary>
        /// The group headed 1100 begins at 1006, not 1100. Cheer_Idle simply follows SE_Sliding
        /// (1005), so the heading names a group, not a starting value.
        /// </summary>
        public const int Cheer_Standard = 1007;
        public const int Cheer_Chance = 1008;
        /// <summary>
        /// This controller sound sits among the cheer IDs and is mapped to Game like its
        /// neighbours, not to Sys like Click (0).
        /// </summary>
        public const int SE_Controller_Click = 1009;
        public const int SE_Fielding_Fly = 1010;
        public const int SE_Deadball = 1011;
        public const int SE_Homerun = 1012;
        public const int Cheer_Hit = 1013;
        public const int Cheer_Score = 1014;
        public const int Cheer_Failure = 1015;
        public const int Cheer_Strikeout = 1016;
        //"1200_ゲーム（キャッチャーの構えと、抜け球、ホームラン、ホームランダイジェスト）"
        public const int Cheer_Homerun_Add = 1017;
        /// <summary>
        /// The 1200 group likewise starts at 1017, with Cheer_Homerun_Add one past Cheer_Strikeout
        /// (1016), rather than at 1200.
        /// </summary>
        public const int Cheer_Homerun = 1018;
        public const int Cheer_Fine = 1019;
        public const int Cheer_Relief = 1020;
        public const int Cheer_Megaphone = 1021;
        public const int SE_Digest_Fadein = 1022;
        public const int SE_Point = 1023;
        public const int Cheer_General = 1024;
        public const int Cheer_Surprise = 1025;
        public const int Cheer_Runner = 1026;
        public const int Cheer_Victory = 1027;
        public const int Cheer_Scoreboard_End = 1028;
        public const int SE_Match_Team = 1029;
        public const int SE_Match_Starting_Mem = 1030;
        /// <summary>
        /// The match jingles 1031 to 1033 use cue names starting "jingle_match_". Jingle_Match_3Out
        /// keeps its digit in lower-case form as "jingle_match_3out".
        /// </summary>
        public const int Jingle_Match_Start = 1031;
        public const int Jingle_Match_Ph = 1032;
        public const int Jingle_Match_3Out = 1033;
        /// <summary>
        /// SE_Potential (1034) is the last in-game ID. A new one appended here would be 1035, still
        /// far below 2000, so it cannot collide with the umpire block.
        /// </summary>
        public const int SE_Potential = 1034;
        //"2000_ゲーム審判"
        public const int Voice_Playball = 2000;
        /// <summary>
        /// Umpire voice IDs run from 2000 to 2015 and are the only ones mapped to GameUmpire. A
        /// caller can therefore tell voice cues apart from other game sounds by category alone.
        /// </summary>
        public const int Voice_Out = 2001;
        public const int Voice_Safe = 2002;
        public const int Voice_Strikeout = 2003;
        /// <summary>
        /// Voice_Fourball (2004) and Voice_Baseonballs (2015) are separate keys with separate cues,
        /// as are Voice_Deadball (2008) and Voice_Hitbypitch (2014). The table does not relate one
        /// to the other.
        /// </summary>
        public const int Voice_Fourball = 2004;
        public const int Voice_Fair = 2005;
        public const int Voice_Homerun = 2006;
        public const int Voice_Time = 2007;
        public const int Voice_Deadball = 2008;
        public const int Voice_Threeout = 2009;
        public const int Voice_Play = 2010;
        public const int Voice_Gameset = 2011;
        public const int Voice_Infieldfly = 2012;
        public const int Voice_Infieldplay = 2013;
        public const int Voice_Hitbypitch = 2014;
        /// <summary>
        /// 2015 is the highest ID in the class, and the table has no entry above it.
        /// </summary>
        public const int Voice_Baseonballs = 2015;

        /// <summary>
        /// Lookup from ID to cue name and category. An ID with no entry here has no cue, so every
        /// new constant needs a matching entry in this table. The dictionary is static readonly,
        /// but its contents can still be changed at runtime.
        /// </summary>
        public static readonly Dictionary<int, CueInfo> CueInfoDict = new Dictionary<int, CueInfo>() {
			// SNM3用CueInfo
			///////// 000 System ////////////////////////////////////////////
			{ SeID.Click, new CueInfo( "se_click", CueCategory.Sys ) },
			{ SeID.Cancel, new CueInfo( "se_cancel", CueCategory.Sys ) },
			{ SeID.Error, new CueInfo( "se_error", CueCategory.Sys ) },
			{ SeID.Window, new CueInfo( "se_window", CueCategory.Sys ) },
			{ SeID.Slide, new CueInfo( "se_slide", CueCategory.Sys ) },
			{ SeID.TrainingBatExcellent, new CueInfo( "se_training_bat_excellent", CueCategory.Sys ) },
			{ SeID.DorbetorLogo, new CueInfo( "se_dorbetor_logo", CueCategory.Sys ) },
			{ SeID.SlideInfoopen, new CueInfo( "se_slide_infoopen", CueCategory.Sys ) },
			{ SeID.SlideInfoclose, new CueInfo( "se_slide_infoclose", CueCategory.Sys ) },
			{ SeID.TabSwitch, new CueInfo( "se_tab_switch", CueCategory.Sys ) },
			{ SeID.Click2, new CueInfo( "se_click2", CueCategory.Sys ) },

			///////// 100 ///////////////////////////////////////////////////
			{ SeID.Set, new CueInfo( "se_set", CueCategory.Sim ) },
			{ SeID.PointYp, new CueInfo( "se_point_yp", CueCategory.Sim ) },
			{ SeID.PointYpFin, new CueInfo( "se_point_yp_fin", CueCategory.Sim ) },
			{ SeID.Scout1, new CueInfo( "se_scout1", CueCategory.Sim ) },
			{ SeID.Scout10, new CueInfo( "se_scout10", CueCategory.Sim ) },
			{ SeID.GetPlayer, new CueInfo( "se_get_player", CueCategory.Sim ) },
			{ SeID.GetDouble, new CueInfo( "se_get_double", CueCategory.Sim ) },
			{ SeID.DoubleLvup, new CueInfo( "se_double_lvup", CueCategory.Sim ) },
			{ SeID.Scoreboard, new CueInfo( "se_scoreboard", CueCategory.Sim ) },
			{ SeID.JingleLevelUp, new CueInfo( "jingle_level_up", CueCategory.Sim ) },
			{ SeID.JingleEventGood, new CueInfo( "jingle_event_good", CueCategory.Sim ) },
			{ SeID.JingleEventBad, new CueInfo( "jingle_event_bad", CueCategory.Sim ) },
			{ SeID.JingleGetItem, new CueInfo( "jingle_get_item", CueCategory.Sim ) },
			{ SeID.Construction, new CueInfo( "se_construction", CueCategory.Sim ) },
			{ SeID.Ambient1, new CueInfo( "se_ambient1", CueCategory.Sim ) },
			{ SeID.Ambient2, new CueInfo( "se_ambient2", CueCategory.Sim ) },
			{ SeID.Airplane, new CueInfo( "se_airplane", CueCategory.Sim ) },
			{ SeID.Helicopter, new CueInfo( "se_helicopter", CueCategory.Sim ) },
			{ SeID.Win, new CueInfo( "se_win", CueCategory.Sim ) },
			{ SeID.Draw, new CueInfo( "se_draw", CueCategory.Sim ) },
			{ SeID.Lose, new CueInfo( "se_lose", CueCategory.Sim ) },
			{ SeID.TrainingThrow, new CueInfo( "se_training_throw", CueCategory.Sim ) },
			{ SeID.TrainingSwing, new CueInfo( "se_training_swing", CueCategory.Sim ) },
			{ SeID.TrainingBatFail, new CueInfo( "se_training_bat_fail", CueCategory.Sim ) },
			{ SeID.TrainingBatGood, new CueInfo( "se_training_bat_good", CueCategory.Sim ) },
			{ SeID.TrainingMittPosition, new CueInfo( "se_training_mitt_position", CueCategory.Sim ) },
			{ SeID.TrainingCatchFail, new CueInfo( "se_training_catch_fail", CueCategory.Sim ) },
			{ SeID.TrainingCatchGood, new CueInfo( "se_training_catch_good", CueCategory.Sim ) },
			{ SeID.TrainingCatchExcellent, new CueInfo( "se_training_catch_excellent", CueCategory.Sim ) },
			{ SeID.CardShuffle, new CueInfo( "se_card_shuffle", CueCategory.Sim ) },
			{ SeID.CardTurn, new CueInfo( "se_card_turn", CueCategory.Sim ) },
			{ SeID.Goggles, new CueInfo( "se_goggles", CueCategory.Sim ) },
			{ SeID.RouletteSingle, new CueInfo( "se_roulette_single", CueCategory.Sim ) },
			{ SeID.RouletteResult, new CueInfo( "se_roulette_result", CueCategory.Sim ) },
			{ SeID.ExcitematchTeam, new CueInfo( "se_excitematch_team", CueCategory.Sim ) },
			{ SeID.ExcitematchResult, new CueInfo( "se_excitematch_result", CueCategory.Sim ) },
			{ SeID.LoginBonus, new CueInfo( "se_login_bonus", CueCategory.Sim ) },
			{ SeID.ChangeOrder, new CueInfo( "se_change_order", CueCategory.Sim ) },
			{ SeID.Shine, new CueInfo( "se_shine", CueCategory.Sim ) },
			{ SeID.JingleTrainingResultC, new CueInfo( "jingle_training_result_c", CueCategory.Sim ) },
			{ SeID.JingleTrainingResultB, new CueInfo( "jingle_training_result_b", CueCategory.Sim ) },
			{ SeID.JingleTrainingResultA, new CueInfo( "jingle_training_result_a", CueCategory.Sim ) },
			{ SeID.JingleTrainingResultS, new CueInfo( "jingle_training_result_s", CueCategory.Sim ) },
			{ SeID.JingleTrainingResultSs, new CueInfo( "jingle_training_result_ss", CueCategory.Sim ) },
			{ SeID.JingleTrainingSuccess, new CueInfo( "jingle_training_success", CueCategory.Sim ) },
			{ SeID.JingleOriginalPro, new CueInfo( "jingle_original_pro", CueCategory.Sim ) },
			{ SeID.JingleCutinRoulette, new CueInfo( "jingle_cutin_roulette", CueCategory.Sim ) },
			{ SeID.JingleGetPlayerCost8, new CueInfo( "jingle_get_player_cost8", CueCategory.Sim ) },
			{ SeID.JingleGetPlayerCost10, new CueInfo( "jingle_get_player_cost10", CueCategory.Sim ) },
			{ SeID.JingleCutinTalent, new CueInfo( "jingle_cutin_talent", CueCategory.Sim ) },
			{ SeID.JingleQuestClear, new CueInfo( "jingle_quest_clear", CueCategory.Sim ) },
			{ SeID.JingleBonusChance, new CueInfo( "jingle_bonus_chance", CueCategory.Sim ) },
			{ SeID.ConstructionCompleted, new CueInfo( "se_construction_completed", CueCategory.Sim ) },
			{ SeID.ConstructionStamp, new CueInfo( "se_construction_stamp", CueCategory.Sim ) },
			{ SeID.WindSky, new CueInfo( "se_wind_sky", CueCategory.Sim ) },
			{ SeID.JinglePerfectgame, new CueInfo( "jingle_perfectgame", CueCategory.Sim ) },
			{ SeID.JingleVictory, new CueInfo( "jingle_victory", CueCategory.Sim ) },
			{ SeID.WinSmall, new CueInfo( "se_win_small", CueCategory.Sim ) },
			{ SeID.DrawSmall, new CueInfo( "se_draw_small", CueCategory.Sim ) },
			{ SeID.Losmall, new CueInfo( "se_lose_small", CueCategory.Sim ) },
			{ SeID.GachaOpNormal, new CueInfo( "se_gacha_op_normal", CueCategory.Sim ) },
			{ SeID.GachaOpRare, new CueInfo( "se_gacha_op_rare", CueCategory.Sim ) },
			{ SeID.GachaOpGekirare, new CueInfo( "se_gacha_op_gekirare", CueCategory.Sim ) },
			{ SeID.GachaChange, new CueInfo( "se_gacha_change", CueCategory.Sim ) },
			{ SeID.GachaResultNormal, new CueInfo( "se_gacha_result_normal", CueCategory.Sim ) },
			{ SeID.GachaResultRare, new CueInfo( "se_gacha_result_rare", CueCategory.Sim ) },
			{ SeID.GachaResultGekirare, new CueInfo( "se_gacha_result_gekirare", CueCategory.Sim ) },
			{ SeID.GachaResultcardNormal, new CueInfo( "se_gacha_resultcard_normal", CueCategory.Sim ) },
			{ SeID.GachaResultcardRare, new CueInfo( "se_gacha_resultcard_rare", CueCategory.Sim ) },
			{ SeID.GachaResultcardGekirare, new CueInfo( "se_gacha_resultcard_gekirare", CueCategory.Sim ) },
			{ SeID.GachaYpBonus, new CueInfo( "se_gacha_yp_bonus", CueCategory.Sim ) },
			{ SeID.TrainingMissFail, new CueInfo( "se_training_miss_fail", CueCategory.Sim ) },
			{ SeID.Countdown, new CueInfo( "se_countdown", CueCategory.Sim ) },
			{ SeID.Start, new CueInfo( "se_start", CueCategory.Sim ) },
			{ SeID.CardShuffle2, new CueInfo( "se_card_shuffle2", CueCategory.Sim ) },
			{ SeID.JingleTrainingSuccess2, new CueInfo( "jingle_training_success2", CueCategory.Sim ) },
			{ SeID.JingleJpRival, new CueInfo( "jingle_jp_rival", CueCategory.Sim ) },
			{ SeID.JingleJpRare, new CueInfo( "jingle_jp_rare", CueCategory.Sim ) },
			{ SeID.JingleChancetime, new CueInfo( "jingle_chancetime", CueCategory.Sim ) },
			{ SeID.Extrahard, new CueInfo( "se_extrahard", CueCategory.Sim ) },
			{ SeID.JingleCongratulations, new CueInfo( "jingle_congratulations", CueCategory.Sim ) },
			{ SeID.GachaItem, new CueInfo( "se_gacha_item", CueCategory.Sim ) },
			{ SeID.Tama, new CueInfo( "se_tama", CueCategory.Sim ) },
			{ SeID.ItemGet, new CueInfo( "se_item_get", CueCategory.Sim ) },
			{ SeID.Scout10Result, new CueInfo( "se_scout10_result", CueCategory.Sim ) },
			{ SeID.GekiPt, new CueInfo( "se_geki_pt", CueCategory.Sim ) },
			{ SeID.ItemboxOpen, new CueInfo( "se_itembox_open", CueCategory.Sim ) },
			{ SeID.DoubleLvupFail, new CueInfo( "se_double_lvup_fail", CueCategory.Sim ) },
			{ SeID.HilowOpen, new CueInfo( "se_hilow_open", CueCategory.Sim ) },
			{ SeID.HilowWin, new CueInfo( "se_hilow_win", CueCategory.Sim ) },
			{ SeID.HilowDraw, new CueInfo( "se_hilow_draw", CueCategory.Sim ) },
			{ SeID.HilowLose, new CueInfo( "se_hilow_lose", CueCategory.Sim ) },
			{ SeID.HilowLvup, new CueInfo( "se_hilow_lvup", CueCategory.Sim ) },
			{ SeID.CampRoulette, new CueInfo( "se_camp_roulette", CueCategory.Sim ) },
			{ SeID.CampButton, new CueInfo( "se_camp_button", CueCategory.Sim ) },
			{ SeID.CampFly, new CueInfo( "se_camp_fly", CueCategory.Sim ) },
			{ SeID.CampResult1, new CueInfo( "se_camp_result1", CueCategory.Sim ) },
			{ SeID.CampResult2, new CueInfo( "se_camp_result2", CueCategory.Sim ) },
			{ SeID.CampResult3, new CueInfo( "se_camp_result3", CueCategory.Sim ) },
			{ SeID.Click3, new CueInfo( "se_click3", CueCategory.Sim ) },
			{ SeID.Shine3, new CueInfo( "se_shine3", CueCategory.Sim ) },
			{ SeID.HilowFlash, new CueInfo( "se_hilow_flash", CueCategory.Sim ) },
			{ SeID.JingleCampTrainer, new CueInfo( "jingle_camp_trainer", CueCategory.Sim ) },
			{ SeID.JingleCampTraining, new CueInfo( "jingle_camp_training", CueCategory.Sim ) },
			{ SeID.CampRouletteB, new CueInfo( "se_camp_roulette_b", CueCategory.Sim ) },
			{ SeID.HilowStart, new CueInfo( "se_hilow_start", CueCategory.Sim ) },
			{ SeID.Airplane2, new CueInfo( "se_airplane2", CueCategory.Sim ) },
			{ SeID.MpUp, new CueInfo( "se_mp_up", CueCategory.Sim ) },
			{ SeID.JingleGradeUp, new CueInfo( "jingle_grade_up", CueCategory.Sim ) },
			{ SeID.Airplane2Stop, new CueInfo( "se_airplane2_stop", CueCategory.Sim ) },
			{ SeID.GvgMatchSpark, new CueInfo( "se_gvg_match_spark", CueCategory.Sim ) },
			{ SeID.GvgMatchCutin, new CueInfo( "se_gvg_match_cutin", CueCategory.Sim ) },
			{ SeID.GvgMatchStar, new CueInfo( "se_gvg_match_star", CueCategory.Sim ) },
			{ SeID.GvgMatchResult, new CueInfo( "se_gvg_match_result", CueCategory.Sim ) },
			{ SeID.JingleGvgDefeatGuild, new CueInfo( "jingle_gvg_defeat_guild", CueCategory.Sim ) },
			{ SeID.JingleGvgNextGuild, new CueInfo( "jingle_gvg_next_guild", CueCategory.Sim ) },
			{ SeID.GvgMatchResultShine, new CueInfo( "se_gvg_match_result_shine", CueCategory.Sim ) },
			{ SeID.GvgMatchVs, new CueInfo( "se_gvg_match_vs", CueCategory.Sim ) },
			{ SeID.JingleSecretaryCutin, new CueInfo( "jingle_secretary_cutin", CueCategory.Sim ) },
			{ SeID.Spark, new CueInfo( "se_spark", CueCategory.Sim ) },
			{ SeID.VDreamscoutCombo, new CueInfo( "v_dreamscout_combo", CueCategory.Sim ) },
			{ SeID.VDreamscoutMiracle, new CueInfo( "v_dreamscout_miracle", CueCategory.Sim ) },
			{ SeID.VVictoryroadStart, new CueInfo( "v_victoryroad_start", CueCategory.Sim ) },
			{ SeID.VVictoryroadFinish, new CueInfo( "v_victoryroad_finish", CueCategory.Sim ) },

			///////// 1000 //////////////////////////////////////////////////
			{ SeID.SE_Catch, new CueInfo( "se_catch", CueCategory.Game ) },
			{ SeID.SE_Swing, new CueInfo( "se_swing", CueCategory.Game ) },
			{ SeID.SE_Out, new CueInfo( "se_out", CueCategory.Game ) },
			{ SeID.SE_Bunt, new CueInfo( "se_bunt", CueCategory.Game ) },
			{ SeID.SE_Hit, new CueInfo( "se_hit", CueCategory.Game ) },
			{ SeID.SE_Sliding, new CueInfo( "se_sliding", CueCategory.Game ) },

			///////// 1100 //////////////////////////////////////////////////
			{ SeID.Cheer_Idle, new CueInfo( "cheer_idle", CueCategory.Game ) },
			{ SeID.Cheer_Standard, new CueInfo( "cheer_standard", CueCategory.Game ) },
			{ SeID.Cheer_Chance, new CueInfo( "cheer_chance", CueCategory.Game ) },
			{ SeID.SE_Controller_Click, new CueInfo( "se_controller_click", CueCategory.Game ) },
			{ SeID.SE_Fielding_Fly, new CueInfo( "se_fielding_fly", CueCategory.Game ) },
			{ SeID.SE_Deadball, new CueInfo( "se_deadball", CueCategory.Game ) },
			{ SeID.SE_Homerun, new CueInfo( "se_homerun", CueCategory.Game ) },
			{ SeID.Cheer_Hit, new CueInfo( "cheer_hit", CueCategory.Game ) },
			{ SeID.Cheer_Score, new CueInfo( "cheer_score", CueCategory.Game ) },
			{ SeID.Cheer_Failure, new CueInfo( "cheer_failure", CueCategory.Game ) },
			{ SeID.Cheer_Strikeout, new CueInfo( "cheer_strikeout", CueCategory.Game ) },

			///////// 1200 //////////////////////////////////////////////////
			{ SeID.Cheer_Homerun_Add, new CueInfo( "cheer_homerun_add", CueCategory.Game ) },
			{ SeID.Cheer_Homerun, new CueInfo( "cheer_homerun", CueCategory.Game ) },
			{ SeID.Cheer_Fine, new CueInfo( "cheer_fine", CueCategory.Game ) },
			{ SeID.Cheer_Relief, new CueInfo( "cheer_relief", CueCategory.Game ) },
			{ SeID.Cheer_Megaphone, new CueInfo( "cheer_megaphone", CueCategory.Game ) },
			{ SeID.SE_Digest_Fadein, new CueInfo( "se_digest_fadein", CueCategory.Game ) },
			{ SeID.SE_Point, new CueInfo( "se_point", CueCategory.Game ) },
			{ SeID.Cheer_General, new CueInfo( "cheer_general", CueCategory.Game ) },
			{ SeID.Cheer_Surprise, new CueInfo( "cheer_surprise", CueCategory.Game ) },
			{ SeID.Cheer_Runner, new CueInfo( "cheer_runner", CueCategory.Game ) },
			{ SeID.Cheer_Victory, new CueInfo( "cheer_victory", CueCategory.Game ) },
			{ SeID.Cheer_Scoreboard_End, new CueInfo( "cheer_scoreboard_end", CueCategory.Game ) },
			{ SeID.SE_Match_Team, new CueInfo( "se_match_team", CueCategory.Game ) },
			{ SeID.SE_Match_Starting_Mem, new CueInfo( "se_match_starting_mem", CueCategory.Game ) },
			{ SeID.Jingle_Match_Start, new CueInfo( "jingle_match_start", CueCategory.Game ) },
			{ SeID.Jingle_Match_Ph, new CueInfo( "jingle_match_ph", CueCategory.Game ) },
			{ SeID.Jingle_Match_3Out, new CueInfo( "jingle_match_3out", CueCategory.Game ) },
			{ SeID.SE_Potential, new CueInfo( "se_potential", CueCategory.Game ) },

			///////// 2000 //////////////////////////////////////////////////
			{ SeID.Voice_Playball, new CueInfo( "voice_playball", CueCategory.GameUmpire ) },
			{ SeID.Voice_Out, new CueInfo( "voice_out", CueCategory.GameUmpire ) },
			{ SeID.Voice_Safe, new CueInfo( "voice_safe", CueCategory.GameUmpire ) },
			{ SeID.Voice_Strikeout, new CueInfo( "voice_strikeout", CueCategory.GameUmpire ) },
			{ SeID.Voice_Fourball, new CueInfo( "voice_fourball", CueCategory.GameUmpire ) },
			{ SeID.Voice_Fair, new CueInfo( "voice_fair", CueCategory.GameUmpire ) },
			{ SeID.Voice_Homerun, new CueInfo( "voice_homerun", CueCategory.GameUmpire ) },
			{ SeID.Voice_Time, new CueInfo( "voice_time", CueCategory.GameUmpire ) },
			{ SeID.Voice_Deadball, new CueInfo( "voice_deadball", CueCategory.GameUmpire ) },
			{ SeID.Voice_Threeout, new CueInfo( "voice_threeout", CueCategory.GameUmpire ) },
			{ SeID.Voice_Play, new CueInfo( "voice_play", CueCategory.GameUmpire ) },
			{ SeID.Voice_Gameset, new CueInfo( "voice_gameset", CueCategory.GameUmpire ) },
			{ SeID.Voice_Infieldfly, new CueInfo( "voice_infieldfly", CueCategory.GameUmpire ) },
			{ SeID.Voice_Infieldplay, new CueInfo( "voice_infieldplay", CueCategory.GameUmpire ) },
			{ SeID.Voice_Hitbypitch, new CueInfo( "voice_hitbypitch", CueCategory.GameUmpire ) },
			{ SeID.Voice_Baseonballs, new CueInfo( "voice_baseonballs", CueCategory.GameUmpire ) },
        };



        /// <summary>
        /// Pairs the name of an ADX2 cue with the category it belongs to. Both fields are public
        /// and mutable, so the entries in CueInfoDict are shared and can be changed.
        /// </summary>
        public class CueInfo
        {
            /// <summary>
            /// Holds the cue string as given, for example "se_click" for Click. The constructor
            /// stores it with no check for null or empty, and nothing builds it from the constant's
            /// name.
            /// </summary>
            public string cueName;
            /// <summary>
            /// Holds the enum value for this entry. CueCategory is a plain enum, so any int cast to
            /// it is accepted here, including numbers outside its four named members.
            /// </summary>
            public CueCategory cueCategory;

            /// <summary>
            /// Takes both values by position, name first and then category, matching each new
            /// CueInfo(...) call in the table. There is no other constructor, so every entry
            /// supplies both values.
            /// </summary>
            public CueInfo(string name, CueCategory category)
            {
                // Stores the string reference. Strings are immutable, so the cue name held here
                // changes only if the field itself is reassigned.
                cueName = name;
                cueCategory = category;
            }
        }

        /// <summary>
        /// Grouping used by the table above: Sys for the 0 block, Sim for the 100 block, Game for
        /// the 1000 block, GameUmpire for the 2000 block.
        /// </summary>
        public enum CueCategory
        {
            /// <summary>
            /// As the first member, Sys has underlying value 0, which is also what
            /// default(CueCategory) yields. The table uses it for IDs 0 to 10.
            /// </summary>
            Sys,
            /// <summary>
            /// Underlying value 1. It covers every table entry from 100 to 223, including those in
            /// the 200s.
            /// </summary>
            Sim,
            /// <summary>
            /// Underlying value 2. It covers 1000 to 1034, and the three groups labelled 1000, 1100
            /// and 1200 all share it.
            /// </summary>
            Game,
            /// <summary>
            /// Underlying value 3, used only for 2000 to 2015. Members take their numbers from
            /// their position, so inserting one before this shifts its value, and anything that
            /// stores the number rather than the name would then read a different category.
            /// </summary>
            GameUmpire,
        }
    }
}
