namespace Zentenix.Define.Player
{
	/// <summary>
	/// 主なポジション
	/// </summary>
	public enum MainPositionType
	{
		/// <summary>
		/// Pitcher roles take 0 to 3 and fielders 4 to 9; inserting a member shifts every later
		/// value.
		/// </summary>
		Starter,		//先発
		Middle,			//中継ぎ
		SetUpper,		//セットアッパー
		Closer,			//クローザー
		Catcher,		//キャッチャー
		FirstBaseman,	//ファースト
		SecondBaseman,	//セカンド
		ThirdBaseman,	//サード
		ShortBaseman,	//ショート
		Outfielder,		//外野手
		StartingPitcher = 10,
		MiddleReliever = 11,
		SetupPitcher = 12,
		FirstBase = 13,
		SecondBase = 14,
		ThirdBase = 15,
		ShortStop = 16,
		OutFielder = Outfielder,
		Shortstop = ShortStop,
		MAIN_POSITION_PITCHER = 17,
		MAIN_POSITION_RELIEVER_PITCHER = 18,
		MAIN_POSITION_CLOSER_PITCHER = 19,
		MAIN_POSITION_SWINGMAN = 20,
		CATCHER = Catcher,
		OUTFIELD = 21,
		FIRST_BASEMAN = FirstBaseman,
		SECOND_BASEMAN = SecondBaseman,
		THIRD_BASEMAN = ThirdBaseman,
		SHORT_STOP = ShortStop,
		MC = 22,
		FB = 23,
		SB = 24,
		TB = 25,
		SS = 26,
		OF = 27,
		Setup = 28,
		Relief = 29,
		Outfield = OUTFIELD,
		Starting = 30,
		MiddleRelief = 31,
		Setupman = 32,
		First = 33,
		Second = 34,
		Third = 35,
		Short = 36,
		Cleanup = 37,
		OUTFIELDER = Outfielder,
		FIRSTBASE = FirstBase,
		SECONDBASE = SecondBase,
		THIRDBASE = ThirdBase,
		SHORTSTOP = ShortStop,
		OutField = OUTFIELD,
		ShortBase = 38,
		SetupMan = Setupman,
		LongMan = 39,
		LeftStarter = 40,
		LeftClose = 41,
		RightStarter = 42,
		RightClose = 43,
		Pitcher = 44,
		PitcherStarting = 45,
		PitcherLifeLine = 46,
		PitcherClosing = 47,
		STARTER = Starter,
		SET_UP = Setup,
		SET_UPPER = SetUpper,
		CLOSER = Closer,
		FIRST = First,
		SECOND = Second,
		THIRD = Third,
		OUT_FIELDER = Outfielder,
		MIDDLE_SHORT = 48,
		StartupPitcher = 49,
		RelieverPitcher = 50,
		SetupmanPitcher = 51,
		ClosingPitcher = 52,
	}
}
