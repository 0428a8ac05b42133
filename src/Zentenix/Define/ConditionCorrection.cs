/*
 * Packs three groups into one enum: nine ability kinds 0 to 8 with their count, column indexes 0
 * to 6 with their count, and the ability kinds again at 10 to 18.
 */
namespace Zentenix.Define
{
	// コンディション補正による能力値の補正率データ参照上のルール値を定義する定義ファイル
	public class ConditionCorrection
	{
		public enum Conditioncorrectiontype	//補正が掛けられる値の種類
		{
			PitchingSpeed		= 0,
			PitchingPower		= 1,
			PitchingControl		= 2,
			PitchingBallTypeLevel	= 3,
	
			PitcherMental		= 4,
	
			BattingTech			= 5,
			BattingPower		= 6,

			FieldingReaction	= 7,
	
			FielderMental		= 8,
	
			ConditionCorrectionAbilityTypeNum	= 9,
	
			/// <summary>
			/// These reuse values 0 to 7, so ColumnIndexGood equals PitcherMental and ToString can
			/// return either name.
			/// </summary>
			ColumnIndexAbility	= 0,

			ColumnIndexVeryBad	= 1,
			ColumnIndexBad		= 2,
			ColumnIndexNormal	= 3,
			ColumnIndexGood		= 4,
			ColumnIndexVeryGood	= 5,
	
			ColumnIndexVerySlump=6,
			
			ColumnIndexNum		= 7,
			/// <summary>
			/// These follow the order of the 0 to 8 block, shifted by 10, so Hit is 15 where
			/// BattingTech is 5.
			/// </summary>
			Speed = 10,
			Power = 11,
			Control = 12,
			BreakingBall = 13,
			MentalStrengthPitcher = 14,
			Hit = 15,
			LongHit = 16,
			Defence = 17,
			MentalStrengthFielder = 18,
		}
	}
}
