/*
 * Gives each main position a number and lets many alias spellings resolve to it. Only members with
 * their own number, 0 to 9 and 40 to 47, add values; every other name shares one of them. Because
 * many names share a value, Enum.ToString or GetName on such a value may return any of its
 * aliases.
 */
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
		/// <summary>
		/// An alias takes the value of the member it names, and chains end at a base member:
		/// Shortstop equals ShortStop, which equals ShortBaseman, 8.
		/// </summary>
		StartingPitcher = Starter,
		MiddleReliever = Middle,
		SetupPitcher = SetUpper,
		FirstBase = FirstBaseman,
		SecondBase = SecondBaseman,
		ThirdBase = ThirdBaseman,
		ShortStop = ShortBaseman,
		OutFielder = Outfielder,
		Shortstop = ShortStop,
		MAIN_POSITION_PITCHER = Starter,
		MAIN_POSITION_RELIEVER_PITCHER = Middle,
		MAIN_POSITION_CLOSER_PITCHER = Closer,
		MAIN_POSITION_SWINGMAN = SetUpper,
		CATCHER = Catcher,
		OUTFIELD = Outfielder,
		FIRST_BASEMAN = FirstBaseman,
		SECOND_BASEMAN = SecondBaseman,
		THIRD_BASEMAN = ThirdBaseman,
		SHORT_STOP = ShortStop,
		MC = Catcher,
		FB = FirstBaseman,
		SB = SecondBaseman,
		TB = ThirdBaseman,
		SS = ShortBaseman,
		OF = Outfielder,
		Setup = SetUpper,
		Relief = Middle,
		Outfield = OUTFIELD,
		Starting = Starter,
		MiddleRelief = Middle,
		Setupman = SetUpper,
		First = FirstBaseman,
		Second = SecondBaseman,
		Third = ThirdBaseman,
		Short = ShortBaseman,
		Cleanup = SetUpper,
		OUTFIELDER = Outfielder,
		FIRSTBASE = FirstBase,
		SECONDBASE = SecondBase,
		THIRDBASE = ThirdBase,
		SHORTSTOP = ShortStop,
		OutField = OUTFIELD,
		ShortBase = ShortBaseman,
		/// <summary>
		/// SetupMan resolves to Middle, 1, while Setupman resolves to SetUpper, 2. The two
		/// spellings differ only in case but give different numbers.
		/// </summary>
		SetupMan = Middle,
		LongMan = SetUpper,
		/// <summary>
		/// These eight values are set explicitly and alias none of the 0 to 9 roles, so code that
		/// handles only those roles does not cover them.
		/// </summary>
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
		MIDDLE_SHORT = Middle,
		StartupPitcher = Starter,
		RelieverPitcher = Middle,
		SetupmanPitcher = SetUpper,
		ClosingPitcher = Closer,
	}
}
