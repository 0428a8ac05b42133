namespace Zentenix.Define.Player
{
	/// <summary>
	/// メガネ<para />
	/// [*_*]値に使用しているパラメータはプロトコル用に使用しているもの <para />
	/// [*_*]プロトコルを使用する際は使用する時に変換を行う
	/// </summary>
	public enum GlassType
	{
		/** なし */		None = 0,		//to_glass_0	= none
		/** ゴーグル */	SportsBlack,	//to_glass_2	= mBtacyOtodaste1
		/** ゴーグル */	SportsBlue,		//to_glass_2	= mBtacyOtodaste2
		/** ゴーグル */	SportsRed,		//to_glass_2	= mBtacyOtodaste3
		/** ゴーグル */	SportsMetal,	//to_glass_2	= mBtacyOtodaste4
		/** ゴーグル */	SportsGold,		//to_glass_2	= mBtacyOtodaste5
		/** ゴーグル */	SportsWhite,	//to_glass_2	= mBtacyOtodaste6

		/** 丸眼鏡 */	CellBlack,		//to_glass_5	= mMeganeMaru1
		/** 丸眼鏡 */	CellBlue,		//to_glass_5	= mMeganeMaru2
		/** 丸眼鏡 */	CellRed,		//to_glass_5	= mMeganeMaru3
		/** 丸眼鏡 */	CellMetal,		//to_glass_5	= mMeganeMaru4
		/** 丸眼鏡 */	CellGold,		//to_glass_5	= mMeganeMaru5
		/** 丸眼鏡 */	CellWhite,		//to_glass_5	= mMeganeMaru6

		/** 四角眼鏡 */	WireBlack,		//to_glass_7	= mMeganeShikaku1
		/** 四角眼鏡 */	WireBlue,		//to_glass_7	= mMeganeShikaku2
		/** 四角眼鏡 */	WireRed,		//to_glass_7	= mMeganeShikaku3
		/** 四角眼鏡 */	WireMetal,		//to_glass_7	= mMeganeShikaku4
		/** 四角眼鏡 */	WireGold,		//to_glass_7	= mMeganeShikaku5
		/** 四角眼鏡 */	WireWhite,		//to_glass_7	= mMeganeShikaku6
		GLASS1 = 19,
		SUNGLASS1 = 20,
		GLOSSY1 = 21,
		PINK1 = 22,
		RIMLESS1 = 23,
		TRANSPARENT1 = 24,
		GLASS2 = 25,
		SUNGLASS2 = 26,
		GLOSSY2 = 27,
		PINK2 = 28,
		RIMLESS2 = 29,
		TRANSPARENT2 = 30,
		GLASS3 = 31,
		SUNGLASS3 = 32,
		GLOSSY3 = 33,
		PINK3 = 34,
		RIMLESS3 = 35,
		TRANSPARENT3 = 36,
	}
}
