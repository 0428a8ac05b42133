/*
 * Groups the shared baseball constants: a sentinel player id, a grid size, and enums for bases,
 * batted balls, stat tables, positions, rosters, innings, runners and results. In most enums a Num
 * member counts the members before it. A few enums put members above Num, and several give one
 * value two names. Position-like enums are numbered differently from each other, so their values
 * cannot be swapped between them.
 */
namespace Zentenix
{
	public static class ConstBaseballCommon
	{
		/// <summary>
		/// Marks the absence of a player with -1.
		/// </summary>
		public const int InvalidPlayerId = -1;
		public const int PitchedCourseGridNum = 9;

		/// <summary>
		/// Num (4) counts Home through Third. HomeBase is a second name for Home, and Enum.ToString
		/// on a value with two names may return either name.
		/// </summary>
		public enum BaseId
		{
			Invalid = -1,
			Home = 0,
			First = 1,
			Second = 2,
			Third = 3,
			Num = 4,
			HomeBase = Home,
		}

		public enum BattedBallStrengthType
		{
			None = 0,
			Normal = 1,
			Weak = 2,
			Strong = 3,
		}

		public enum BattedBallType
		{
			None = 0,
			Grounder = 1,
			Liner = 2,
			Fly = 3,
			Num = 4,
		}

		public enum BattedFieldingResultType
		{
			None = 0,
			Normal = 1,
			FinePlay = 2,
			ErrorCatch = 3,
			ErrorThrow = 4,
			FieldersChoice = 5,
			Num = 6,
		}

		/// <summary>
		/// Num (6) counts None through Foul. Doubleplay through Bunt take 7 to 12, above Num, so a
		/// table of length Num cannot index them.
		/// </summary>
		public enum BattedResultType
		{
			None = 0,
			Hit = 1,
			Error = 2,
			Fc = 3,
			Out = 4,
			Foul = 5,
			Num = 6,
			Doubleplay = 7,
			Fineplay = 8,
			HomeRun = 9,
			Three = 10,
			Two = 11,
			Bunt = 12,
			/// <summary>
			/// A pitch-bat scene (no batted ball) keeps the default None in the batted result field.
			/// </summary>
			Pit_Bat = None,
		}

		/// <summary>
		/// Num and PitcherOnDh are both 10. ExNum (11) is one past PitcherOnDh, so an array of
		/// length ExNum covers NoNone through the pitcher slot.
		/// </summary>
		public enum BattingOrder
		{
			NoNone = 0,
			No1 = 1,
			No2 = 2,
			No3 = 3,
			No4 = 4,
			No5 = 5,
			No6 = 6,
			No7 = 7,
			No8 = 8,
			No9 = 9,
			Num = 10,
			PitcherOnDh = 10,
			ExNum = 11,
		}

		/// <summary>
		/// Num (36) counts G through Sff, values 0 to 35.
		/// </summary>
		public enum BattingStats
		{
			G = 0,
			Ab = 1,
			R = 2,
			H = 3,
			Single = 4,
			Double = 5,
			Triple = 6,
			Hr = 7,
			Rbi = 8,
			Bb = 9,
			So = 10,
			Sb = 11,
			Cs = 12,
			Sf = 13,
			Sh = 14,
			Hbp = 15,
			Ibb = 16,
			Gdp = 17,
			Tpa = 18,
			Np = 19,
			Go = 20,
			Ao = 21,
			Over3hits = 22,
			CycleHit = 23,
			StreakHit = 24,
			StreakHr = 25,
			Sso = 26,
			Cso = 27,
			Shf = 28,
			GoodbyHit = 29,
			GoodbyHr = 30,
			GoodbyGroundslam = 31,
			PhHit = 32,
			PhHr = 33,
			Groundslam = 34,
			Sff = 35,
			Num = 36,
		}

		public enum BreakingBallType
		{
			None = 0,
			Straight = 1,
			Changeup = 2,
			Slider = 3,
			Shoot = 4,
			Curve = 5,
			Slowcurve = 6,
			Sinker = 7,
			Screw = 8,
			Fork = 9,
			Sff = 10,
			Vslider = 11,
			Palm = 12,
			Knuckle = 13,
			Cutball = 14,
			HighShoot = 15,
			TwoSeam = 16,
			CircleChange = 17,
			Drop = 18,
			HighSlider = 19,
			Bound = 20,
			Num = 21,
		}

		public enum BuntType
		{
			None = 0,
			Sacrifice = 1,
			Squeeze = 2,
			Safety = 3,
		}

		/// <summary>
		/// None is -1 and Num (4) counts Ok through CantCatch. Failure (5) sits above Num.
		/// </summary>
		public enum CatchingResult
		{
			None = -1,
			Ok = 0,
			ErrorFall = 1,
			Side = 2,
			CantCatch = 3,
			Num = 4,
			Failure = 5,
		}

		public enum FielderShift
		{
			None = 0,
			Normal = 1,
			Bunt = 2,
			CornersIn = 3,
			DoublePlayDepth = 4,
			Forward = 5,
			Backward = 6,
		}

		public enum FieldingStats
		{
			G = 0,
			Gs = 1,
			Out = 2,
			Po = 3,
			A = 4,
			E = 5,
			Dp = 6,
			Sb = 7,
			Cs = 8,
			Pb = 9,
			Num = 10,
		}

		/// <summary>
		/// P through Dh have the same numbers as PosId Pitcher through Dh. All (10), however, has
		/// the value that PosId gives Ph.
		/// </summary>
		public enum FieldingStatsPos
		{
			P = 0,
			C = 1,
			First = 2,
			Second = 3,
			Third = 4,
			Ss = 5,
			Lf = 6,
			Cf = 7,
			Rf = 8,
			Dh = 9,
			All = 10,
			Num = 11,
		}

		/// <summary>
		/// NoNormalLast and NoExtendLast are second names for No9 and No12. NoMax (13) is one past
		/// No12, so innings 0 to 12 fit in an array of length NoMax.
		/// </summary>
		public enum Inning
		{
			NoNone = 0,
			No1 = 1,
			No2 = 2,
			No3 = 3,
			No4 = 4,
			No5 = 5,
			No6 = 6,
			No7 = 7,
			No8 = 8,
			No9 = 9,
			No10 = 10,
			No11 = 11,
			No12 = 12,
			NoMax = 13,
			NoNormalLast = 9,
			NoExtendLast = 12,
		}

		public enum InningPhase
		{
			None = -1,
			Batting = 0,
			Fielding = 1,
		}

		public enum InningSide
		{
			None = -1,
			Top = 0,
			Bottom = 1,
			Num = 2,
		}

		public enum InningStats
		{
			Run = 0,
			Hit = 1,
			Error = 2,
			Num = 3,
		}

		/// <summary>
		/// Num (17) counts None through Shutout. No1Hit and AtbatHomerun lie above it.
		/// </summary>
		public enum MatchPointType
		{
			None = 0,
			StreakPlayerStrikeOut = 1,
			StreakPlayerHomerun = 2,
			StreakAtbatHomerun = 3,
			StreakPlayerHit = 4,
			StreakAtbatHit = 5,
			Over3hits = 6,
			TheCycle = 7,
			GameEndingHomerun = 8,
			GameEndingHomeHit = 9,
			DoublePlay = 10,
			TriplePlay = 11,
			DoubleSteal = 12,
			FinePlay = 13,
			PerfectGame = 14,
			NoHitNoRun = 15,
			Shutout = 16,
			Num = 17,
			No1Hit = 18,
			AtbatHomerun = 19,
		}

		public enum PitchingForm
		{
			None = 0,
			OverThrow = 1,
			ThreeQuarter = 2,
			SideThrow = 3,
			Submarine = 4,
			Tornado = 5,
		}

		public enum PitchingStats
		{
			W = 0,
			L = 1,
			G = 2,
			Gs = 3,
			Cg = 4,
			Sho = 5,
			Sv = 6,
			Svo = 7,
			Out = 8,
			H = 9,
			R = 10,
			Er = 11,
			Hr = 12,
			Sf = 13,
			Hb = 14,
			Bb = 15,
			So = 16,
			Tb = 17,
			Wp = 18,
			Ibb = 19,
			Sb = 20,
			Cs = 21,
			Go = 22,
			Ao = 23,
			Pa = 24,
			Ab = 25,
			Np = 26,
			Hld = 27,
			Ga = 28,
			Rw = 29,
			NoHitNoRun = 30,
			PerfectGame = 31,
			StreakSo = 32,
			Num = 33,
		}

		public enum PlayerCondition
		{
			Worst = 0,
			Bad = 1,
			Normal = 2,
			Good = 3,
			Best = 4,
			Slump = 5,
			Num = 6,
		}

		public enum PlusResult
		{
			Not = 0,
			Double = 1,
			StealSuccess = 2,
			StealFail = 3,
			Bunt = 4,
			Fly = 5,
			BuntAfter2strikes = 6,
			Error = 7,
			Intentional = 8,
			Infieldfly = 9,
			Pickoff1 = 10,
			Pickoff2 = 11,
			Pickoff3 = 12,
			FoulFly = 13,
			Num = 14,
		}

		/// <summary>
		/// FielderNum and Dh are both 9, so the fielders fill 0 to 8 and Dh is the first
		/// non-fielder. Outer and ToOuter reuse 6 and 7, the values of Left and Center. Max (15) is
		/// one past Done.
		/// </summary>
		public enum PosId
		{
			None = -1,
			Pitcher = 0,
			Catcher = 1,
			First = 2,
			Second = 3,
			Third = 4,
			Shortstop = 5,
			Left = 6,
			Center = 7,
			Right = 8,
			FielderNum = 9,
			Dh = 9,
			Ph = 10,
			Pd = 11,
			Pr = 12,
			Reserve = 13,
			Done = 14,
			Max = 15,
			Outer = 6,
			ToOuter = 7,
			LeftField = Left,
			/// <summary>
			/// Fielding reaction is kept for seven positions (pitcher to shortstop, then one for the outfield).
			/// </summary>
			PositionNum = 7,
		}

		public enum PositionAreaType
		{
			None = 0,
			Infield = 1,
			Outfield = 2,
			Num = 3,
		}

		/// <summary>
		/// Unlike PosId, Catcher is 0 here, so values do not cast between the two enums. Catcher
		/// through Bw5 use 0 to 13, and FielderLimit equals Sp (14). Num and PlayerNum (20) count
		/// through Cl.
		/// </summary>
		public enum RosterType
		{
			None = -1,
			Catcher = 0,
			First = 1,
			Second = 2,
			Third = 3,
			Shortstop = 4,
			Left = 5,
			Center = 6,
			Right = 7,
			Dh = 8,
			Bw1 = 9,
			Bw2 = 10,
			Bw3 = 11,
			Bw4 = 12,
			Bw5 = 13,
			Sp = 14,
			FielderLimit = 14,
			Mr1 = 15,
			Mr2 = 16,
			Mr3 = 17,
			Su = 18,
			Cl = 19,
			Num = 20,
			Pitcher = Sp,
			PlayerNum = Num,
		}

		public enum RunnerActionType
		{
			None = -1,
			Stay = 0,
			Go = 1,
			Start = 2,
			Steal = 3,
			TagUp = 4,
			Back = 5,
			Num = 6,
		}

		/// <summary>
		/// Num (4) counts Safe through FlyOut. Out (5) lies above it.
		/// </summary>
		public enum RunnerResultType
		{
			None = -1,
			Safe = 0,
			ForceOut = 1,
			TouchOut = 2,
			FlyOut = 3,
			Num = 4,
			Out = 5,
		}

		public enum SlidingType
		{
			None = 0,
			Foot = 1,
			Foot_R_SLD_5 = 2,
			HandTouch = 3,
			Head = 4,
			Restart = 5,
			Num = 6,
		}

		public enum StatsDetailType
		{
			All = 0,
			Left = 1,
			Right = 2,
			Risp = 3,
			Num = 4,
		}

		public enum StreakStats
		{
			BattingH = 0,
			BattingHr = 1,
			BattingHGame = 2,
			BattingHrGame = 3,
			PitchingSo = 4,
			Num = 5,
		}

		/// <summary>
		/// Home through Third match the BaseId numbers. Relay takes 4, the value BaseId gives Num.
		/// </summary>
		public enum TargetBaseId
		{
			Invalid = -1,
			Home = 0,
			First = 1,
			Second = 2,
			Third = 3,
			Relay = 4,
			Num = 5,
		}

		/// <summary>
		/// Away and A are second names for Visitor (0).
		/// </summary>
		public enum TeamSide
		{
			None = -1,
			Visitor = 0,
			Home = 1,
			Num = 2,
			Away = Visitor,
			A = Visitor,
		}

		public enum TeamStats
		{
			Dp = 0,
			Sho = 1,
			NoHitNoRun = 2,
			PerfectGame = 3,
			GoodbyWin = 4,
			StreakPlayerHit = 5,
			StreakPlayerHr = 6,
			Num = 7,
		}

		public enum ThrowingResult
		{
			None = -1,
			Ok = 0,
			BaseTouch = 1,
			ErrorSide = 2,
			ErrorOver = 3,
			OkSide = 4,
			Num = 5,
		}
	}
}
