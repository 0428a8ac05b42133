/*
 * Player categories have explicit values, most upper-case names alias PascalCase ones, and no
 * member has 8 or 15.
 */
namespace Zentenix.Define.Player
{
	/// <summary>
	/// 選手タイプの識別IDを定義します。
	/// </summary>
	public enum PlayerType
	{
		Normal 		=	0,		//ノーマル(新規含む)
		NewComer	=	1,		//新人
		Legend		=	2,		//レジェンド
		Revival		=	3,		//復刻
		Special		=	4,		//特殊

		TOKEN = 5,
		SPECIAL = Special,
		GOSHOGURUMA = 6,
		REVIVAL = Revival,
		LEGEND = Legend,
		NEW_COMER = NewComer,
		SP = 7,
		LegendNegotiation = 9,
		NormalLower = 10,
		NormalType = 11,
		NormalTypeCapable = 12,
		Empathy = 13,
		Super = 14,
		/// <summary>
		/// SECOND equals 2, so it is the same value as Legend.
		/// </summary>
		SECOND = 2,
		BATTER = 16,
		ORIGINAL = 17,
		BIG_STAR = 18,
		MY_BEST = 19,
	}
}
