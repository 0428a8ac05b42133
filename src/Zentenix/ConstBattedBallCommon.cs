/*
 * Collects the integer codes for batted-ball handling in one static class: an enum of parameter
 * slots, result IDs, and constant groups for home-run kinds, fielding directions, double-play
 * patterns, fielding motions, dives and fine plays. Because they are const, each value is copied
 * into the code that uses it when that code is compiled.
 */
namespace Zentenix{
	public static class ConstBattedBallCommon
	{
		/// <summary>
		/// Members take the default enum values 0 through 6 in the order written, so HangTime is 6.
		/// Inserting or reordering a member shifts every later value.
		/// </summary>
		public enum IntegerParam
		{
			User,
			Position,
			FieldingId,
			BattedDetailId1,
			FielderExactDirection,
			FlyCatchIndex,
			HangTime,
		}

		/// <summary>
		/// These are plain int constants rather than an enum, so results compare with other ints
		/// without a cast. Values run from 0 for Hit to 11 for HomeGettwo, one per result with no
		/// gaps.
		/// </summary>
		public class ResultId
		{
			public const int Hit = 0;
			public const int Out = 1;
			public const int Bunt = 2;
			public const int Hit2B = 3;
			public const int Hit3B = 4;
			public const int HR = 5;
			public const int Fc = 6;
			public const int Error = 7;
			public const int DoublePlay = 8;
			public const int Fineplay = 9;
			public const int Fixed = 10;
			public const int HomeGettwo = 11;
		}

		/// <summary>
		/// Each of these groups restarts at 0, so HRNormal, FieldingFront, DoublePlaySS1,
		/// BaseTouch1B, DivingRight and FinePlayDiv all equal 0. A value means something only
		/// together with its group.
		/// </summary>
		public const int HRNormal = 0;

		public const int HROver = 1;

		public const int HRUnclear = 2;

		public const int FieldingFront = 0;

		public const int FieldingFront3B = 1;

		public const int FieldingRight = 2;

		public const int FieldingLeft = 3;

		public const int FieldingStand = 4;

		public const int FieldingUpRight = 5;

		public const int FieldingUpLeft = 6;

		public const int FieldingGr = 7;

		public const int FieldingGrHi = 8;

		public const int DoublePlaySS1 = 0;

		public const int DoublePlay2B1 = 1;

		public const int DoublePlay2B2 = 2;

		public const int DoublePlaySS2 = 3;

		public const int DoublePlay2B3 = 4;

		public const int DoublePlaySS3 = 5;

		public const int BaseTouch1B = 0;

		/// <summary>
		/// Motion codes run from 0 to 28 with no gaps. The shared fly, error-catch and error-throw
		/// groups below restart at 0, so F_SHARED_CATCH equals F_SHARED_ERR_TRW.
		/// </summary>
		public const int F_SHARED_CATCH = 0;

		public const int F_STD_CAT_GR = 1;

		public const int F_STD_CAT_HI = 2;

		public const int F_DAS_CAT_GR_2 = 3;

		public const int F_DAS_CAT_GR_3 = 4;

		public const int F_DAS_CAT_R_LW_2 = 5;

		public const int F_DAS_CAT_L_LW_2_2 = 6;

		public const int F_DAS_CAT_R_FR_2_1 = 7;

		public const int F_DAS_CAT_L_FR_2_3 = 8;

		public const int F_DP_3B_ON_TRW_1B = 9;

		public const int F_DP_3B_ON_TRW_2B = 10;

		public const int F_BP_CAT_ACT = 11;

		public const int F_FLY_F = 12;

		public const int F_FLY_F2 = 13;

		public const int F_FLY_F_6 = 14;

		public const int F_FLY_F_7 = 15;

		public const int F_FLY_OT_1 = 16;

		public const int F_FLY_OT_2 = 17;

		public const int F_FLY_F3_4 = 18;

		public const int F_FLY_F3_5 = 19;

		public const int F_FLY_R = 20;

		public const int F_FLY_F_8 = 21;

		public const int F_FLY_F2_ERR = 22;

		public const int F_FLY_F_8_ERR = 23;

		public const int F_FLY_F4_1 = 24;

		public const int F_DAS_CAT_HI = 25;

		public const int F_JOG_CAT_F000 = 26;

		public const int F_JOG_CAT_B180 = 27;

		public const int F_DAS_CAT_GR = 28;

		public const int F_SHARED_FLY_CATCH = 0;

		public const int F_SHARED_ERR_CATCH = 0;

		public const int F_DAS_CAT_GR_MISS_1 = 1;

		public const int F_SHARED_ERR_TRW = 0;

		public const int F_JOG_TRW_NO_L090 = 1;

		public const int F_JOG_TRW_L090_MISS = 2;

		public const int DivingRight = 0;

		public const int DivingLeft = 1;

		public const int Diving1B = 2;

		public const int FinePlayDiv = 0;

		public const int FinePlaySliding = 1;

		public const int FinePlayJump = 2;
	}
}
