/*
 * Holds fixed tuning values and lookup tables for the original-player training screens. It also
 * has static helpers that map position, pitching-form and batting-form enums to IDs and back, pick
 * card and card-set frame sprite names from a card kind and player kind, and fetch one parameter's
 * upper limit. Every member is static or const, so callers use the class without an instance. Only
 * ParameterMax reads shared state: it pulls the training limit spec from the ApplicationModel
 * singleton on each call.
 */
using System.Collections.Generic;
using UnityEngine;
using Zentenix;
using Zentenix.Define.Player;

namespace Zentenix.Define.Original
{
	public class OriginalDefines
	{
		// オリジナル型作成の初期値 SPはここでの値の6倍(=６システム分)_GameProcedureOriginalTraining
		public const int DefaultCost = 6;

		/// <summary>
		/// These are mutable statics rather than const, so any code can change them at run time and
		/// every later reader sees the new value.
		/// </summary>
		public static int TrainingDefaultMax = 50;							// 育成スカウトデフォルト値ALL50
		public static int TrainingRecoverNum = 1;							// 育成スカウト回復 1点
        public static int ScoutGlassUseMax = 10;                            // スカウトメガネ1人で使用できる数
		public static int StaminaDefaultMax = 3;                            // スタミナデフォルト値
		public static int StaminaRecoverNum = 3;                            // スタミナ回復量
		public static int AbilityPointUnit = 50;                            // 能力の上昇量
		public static int ActivePlayerHaveMax = 30;                         // 育成選手の所持上限数

		/// <summary>
		/// Only keys 0 and 1 exist; the indexer throws KeyNotFoundException for any other key,
		/// while TryGetValue returns false.
		/// </summary>
		public static readonly Dictionary<int, string> StaminaGaugeImageNameDict = new Dictionary<int, string>()
		{
			{ 0, "UIParts_icon_strength_empty" },
			{ 1, "UIParts_icon_strength" },
		};

		/// <summary>
		/// カードセット用アイコン名リスト
		/// </summary>
		public static readonly Dictionary<int, string> CardSetIconNameDic = new Dictionary<int, string>()
		{
			{ 0, string.Empty },
			{ 1,"UIParts_icon_skill_batter_5" },
			{ 2,"UIParts_icon_skill_batter_6" },
			{ 3,"UIParts_icon_skill_batter_1" },
			{ 4,"UIParts_icon_skill_batter_2" },
			{ 5,"UIParts_icon_skill_batter_3" },
			{ 6,"UIParts_icon_skill_batter_4" },
			{ 7,"UIParts_icon_skill_batter_5" },
			{ 8,"UIParts_icon_skill_pitcher_1" },
			{ 9,"UIParts_icon_skill_pitcher_2" },
			{ 10,"UIParts_icon_skill_pitcher_5" },
			{ 11,"UIParts_icon_skill_pitcher_4" },
			{ 12,"UIParts_icon_skill_pitcher_4" },
			{ 13,"UIParts_icon_skill_pitcher_3" },
		};

		/// <summary>
		/// カードアイコン名リスト
		/// </summary>
		public static readonly Dictionary<int, string> CardIconNameDic = new Dictionary<int, string>()
		{
			{ 1,"UIParts_icon_skill_batter_1" },
			{ 2,"UIParts_icon_skill_batter_2" },
			{ 3,"UIParts_icon_skill_batter_5" },
			{ 4,"UIParts_icon_skill_batter_3" },
			{ 5,"UIParts_icon_skill_batter_4" },
			{ 6,"UIParts_icon_skill_batter_6" },
			{ 7,"UIParts_icon_skill_pitcher_1" },
			{ 8,"UIParts_icon_skill_pitcher_2" },
			{ 9,"UIParts_icon_skill_pitcher_5" },
			{ 10,"UIParts_icon_skill_pitcher_4" },
			{ 11,"UIParts_icon_skill_pitcher_3" },
			{ 12,"UIParts_icon_skill_batter_6" },
		};

		/// <summary>
		/// 監督スカウト名リスト
		/// </summary>
		public static readonly Dictionary<int, string> RecuitmentPositionNameDic = new Dictionary<int, string>()
		{
			{ -1, TextId.ORIGINAL_SEARCH_INSTRUCTION_FREE },
			{ 0, TextId.COMM_POSITION_STARTING },
			{ 1, TextId.COMM_POSITION_RELIEF },
			{ 4, TextId.COMM_POSITION_CATCHER },
			{ 5, TextId.COMM_POSITION_FIRST },
			{ 6, TextId.COMM_POSITION_SECOND },
			{ 7, TextId.COMM_POSITION_THIRD },
			{ 8, TextId.COMM_POSITION_SHORT },
			{ 9, TextId.COMM_POSITION_OUTFIELD },
		};

		// MAIN_POSITION_PITCHER or MAIN_POSITION_RELIEVER_PITCHER or MAIN_POSITION_CLOSER_PITCHER or MAIN_POSITION_SWINGMAN
		public static bool isPitcher(MainPositionType type)
		{
			// Four main-position values fall through to the single true return; every other value
			// returns false.
			switch (type)
			{
				case MainPositionType.MAIN_POSITION_PITCHER:
				case MainPositionType.MAIN_POSITION_RELIEVER_PITCHER:
				case MainPositionType.MAIN_POSITION_CLOSER_PITCHER:
				case MainPositionType.MAIN_POSITION_SWINGMAN:
					return true;
			}
			return false;
		}	// end isPitcher()

		// 投法ID取得
		public static int GetPitchingFormID(PitchingFormType type)
		{
			// Each form has four variants (throw or quiet, each with or without _G) that collapse
			// to one of four form IDs, so the result does not keep which variant was given.
			switch (type)
			{
				case PitchingFormType.OVER_THROW:
				case PitchingFormType.OVER_THROW_G:
				case PitchingFormType.OVER_QUIET:
				case PitchingFormType.OVER_QUIET_G:
					return (int)PitchingFormId.OverThrow;

				case PitchingFormType.THREE_QUARTER_THROW:
				case PitchingFormType.THREE_QUARTER_THROW_G:
				case PitchingFormType.THREE_QUARTER_QUIET:
				case PitchingFormType.THREE_QUARTER_QUIET_G:
					return (int)PitchingFormId.ThreeQuarterThrow;

				case PitchingFormType.SIDE_SLOW_THROW:
				case PitchingFormType.SIDE_SLOW_THROW_G:
				case PitchingFormType.SIDE_SLOW_QUIET:
				case PitchingFormType.SIDE_SLOW_QUIET_G:
					return (int)PitchingFormId.SideslowThrow;

				case PitchingFormType.UNDER_SLOW_THROW:
				case PitchingFormType.UNDER_SLOW_THROW_G:
				case PitchingFormType.UNDER_SLOW_QUIET:
				case PitchingFormType.UNDER_SLOW_QUIET_G:
					return (int)PitchingFormId.UnderSlowThrow;
			}
			// Any type not listed, such as an out-of-range cast value, falls back to the overhand
			// ID rather than throwing.
			return (int)PitchingFormId.OverThrow;
		}	// end GetPitchingFormID()

		// 投法ID取得
		public static PitchingFormType GetPitchingFromType(PitchingFormId fromId)
		{
			// Inverse direction: one representative variant is picked per ID, so
			// GetPitchingFormID(GetPitchingFromType(id)) gives id back for the four listed IDs. A
			// round trip that starts from a type does not keep its variant; for example,
			// OVER_THROW_G gives OverThrow, which maps back to OVER_QUIET.
			switch (fromId)
			{
				case PitchingFormId.OverThrow:
					return PitchingFormType.OVER_QUIET;

				case PitchingFormId.ThreeQuarterThrow:
					return PitchingFormType.THREE_QUARTER_QUIET;

				case PitchingFormId.SideslowThrow:
					return PitchingFormType.SIDE_SLOW_QUIET;

				case PitchingFormId.UnderSlowThrow:
					return PitchingFormType.UNDER_SLOW_QUIET_G;
			}
			// An unlisted ID falls back to OVER_QUIET.
			return PitchingFormType.OVER_QUIET;
		}	// end GetPitchingFromType()

		// 打法ID取得
		public static int GetBattingFormID(BattingFormType type)
		{
			// Same grouping as the pitching mapping: the opener, closer and _G variants of a
			// stance collapse to that stance's ID.
			switch (type)
			{
				case BattingFormType.SQUARE_OPENER:
				case BattingFormType.SQUARE_OPENER_G:
				case BattingFormType.SQUARE_CLOSER:
				case BattingFormType.SQUARE_CLOSER_G:
					return (int)BattingFromId.SquareStance;

				case BattingFormType.OPEN_OPENER:
				case BattingFormType.OPEN_OPENER_G:
				case BattingFormType.OPEN_CLOSER:
				case BattingFormType.OPEN_CLOSER_G:
					return (int)BattingFromId.OpenStance;

				case BattingFormType.CLOSED_OPENER:
				case BattingFormType.CLOSED_OPENER_G:
				case BattingFormType.CLOSED_CLOSER:
				case BattingFormType.CLOSED_CLOSER_G:
					return (int)BattingFromId.ClosedStance;

			}
			// Any other type yields the raw number 4 rather than a value written through
			// BattingFromId.
			return 4;
		}

		// 打法ID取得
		public static BattingFormType GetBattingFromType(BattingFromId fromId)
		{
			// Returns the OPENER variant of each stance, so the closer and _G variants are not
			// restored on a round trip.
			switch (fromId)
			{
				case BattingFromId.SquareStance:
					return BattingFormType.SQUARE_OPENER;

				case BattingFromId.OpenStance:
					return BattingFormType.OPEN_OPENER;

				case BattingFromId.ClosedStance:
					return BattingFormType.CLOSED_OPENER;
			}
			// An unlisted ID falls back to SQUARE_OPENER.
			return BattingFormType.SQUARE_OPENER;
		}

		// カードイメージ名取得
		public static string GetCardImageName(int cardType, int playerType)
		{
			//影が入るパターン
			switch (cardType)
			{
				// cardType picks the sprite family and playerType picks fielder (1) or pitcher
				// (2); for example, cardType 1 with playerType 2 gives
				// UIParts_card_pitcher_special.
				case 0://Normal
					switch (playerType)
					{
						case 1://野手
							return "UIParts_card_fielder";
						case 2://投手
							return "UIParts_card_pitcher";
					}
					// break rather than return lets an unknown playerType drop through to the null
					// result below.
					break;
				case 1://Super
					switch (playerType)
					{
						case 1://野手
							return "UIParts_card_fielder_special";
						case 2://投手
							return "UIParts_card_pitcher_special";
					}
					break;

				case 2://Ultra
					switch (playerType)
					{
						case 1://野手
							return "UIParts_card_fielder_2";
						case 2://投手
							return "UIParts_card_pitcher_2";
					}
					break;

			}
			// Reached for any unknown cardType or playerType, so callers must check for null
			// before loading a sprite.
			return null;
		}	// end GetCardImageName()

		// カードセット枠イメージ名取得
		public static string GetCardSetIcomImageName(int cardType, int playerType)
		{
			//影が入るパターン
			switch (cardType)
			{
				// Same key scheme as GetCardImageName, but returns the frame icon names used for
				// card sets.
				case 0://Normal
					switch (playerType)
					{
						case 1://野手
							return "UIParts_icon_card_fielder";
						case 2://投手
							return "UIParts_icon_card_pitcher";
					}
					break;
				case 1://Super
					switch (playerType)
					{
						case 1://野手
							return "UIParts_icon_card_fielder_special";
						case 2://投手
							return "UIParts_icon_card_pitcher_special";
					}
					break;

				case 2://Ultra
					switch (playerType)
					{
						case 1://野手
							// For cardType 2 both player kinds share one sprite name.
							return "UIParts_icon_card_special";
						case 2://投手
							return "UIParts_icon_card_special";
					}
					break;

			}
			// Unknown combinations return null here as well.
			return null;
		}	// end GetCardSetIcomImageName()

		// パラメータ最大値取得
		public static int ParameterMax(bool bBatter, int idx)
		{
			// 1000 is the result whenever no limit spec is loaded or idx is outside 0 to 5.
			int iValue = 1000;
			// The spec is read fresh on every call, so the limits follow whatever the
			// ApplicationModel holds at that moment.
			OriginalPlayerTrainingLimitSpec Spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetOriginalPlayerTrainingLimitSpec();
			if (Spec != null)
			{
				// idx picks one of six slots whose meaning depends on bBatter; for example, idx 1
				// returns LongHitLv for a batter and PowerLv for a pitcher.
				switch (idx)
				{
					case 0:
						iValue = bBatter == true ? Spec.LeftHitLv : Spec.BallSpeedLv;
						break;
					case 1:
						iValue = bBatter == true ? Spec.LongHitLv : Spec.PowerLv;
						break;
					case 2:
						iValue = bBatter == true ? Spec.RunningLv : Spec.ControlLv;
						break;
					case 3:
						iValue = bBatter == true ? Spec.BuntLv : Spec.PitchesVarietyLv;
						break;
					case 4:
						iValue = bBatter == true ? Spec.FirstReactionLv : Spec.PhysicalStrengthLv;
						break;
					case 5:
						iValue = bBatter == true ? Spec.EmotionalStrengthLv : Spec.EmotionalStrengthLv;
						break;
				}
			}
			return iValue;
		}	// end ParameterMax()
	}

}
