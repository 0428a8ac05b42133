using Zentenix.Define;

namespace Zentenix
{
	/// <summary>Small shared game rules.</summary>
	public static class Util
	{
		/// <summary>
		/// Where a league rank stands against the promotion / relegation borders of its class
		/// (GameScoreUtility.RankUpDownBorder, 0 = no border): 1 inside the promotion places,
		/// -1 inside the relegation places, 0 otherwise.
		/// </summary>
		public static int CheckRankupAndRankdown(int leagueRankType, int rank)
		{
			int up, down;
			GameScoreUtility.RankUpDownBorder((CommonDefine.League)leagueRankType, out up, out down);
			if (rank <= 0)
			{
				return 0;
			}
			if (up > 0 && rank <= up)
			{
				return 1;
			}
			if (down > 0 && rank >= down)
			{
				return -1;
			}
			return 0;
		}
	}
}
