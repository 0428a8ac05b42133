/*
 * Black starts at zero here, one below Black in BattingGloveType.
 */
namespace Zentenix.Define.Player
{
	public enum WristbandColor
	{
		Black = 0,
		Red,
		Blue,
		White,
		TeamColor,
		Uniform = 5,
		Uniform1st = 6,
	}
}
