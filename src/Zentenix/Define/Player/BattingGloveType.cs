/*
 * Numbers glove colors from 0 to 7, and NONE aliases None at zero.
 */
namespace Zentenix.Define.Player
{
	public enum BattingGloveType
	{
		None = 0,
		Black,
		Red,
		Blue,
		White,
		TeamColor,
		Uniform = 6,
		NONE = None,
		Uniform1st = 7,
	}
}
