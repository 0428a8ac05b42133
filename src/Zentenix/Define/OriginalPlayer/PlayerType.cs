using Zentenix.Define.Original;
using Zentenix.Define.Player;

namespace Zentenix.Define.OriginalPlayer
{
	/// <summary>
	/// 選手タイプ (PlayerInfo.type の値): 1 = 野手, 2 = 投手.
	/// </summary>
	public static class PlayerType
	{
		public const int BATTER = 1;
		public const int PITCHER = 2;

		/// <summary>
		/// メインポジションが投手かどうか.
		/// </summary>
		public static bool isPitcher(int mainPosition)
		{
			return OriginalDefines.isPitcher((MainPositionType)mainPosition);
		}

		/// <summary>
		/// メインポジションから選手タイプを返す.
		/// </summary>
		public static int GetTypeByPosition(int mainPosition)
		{
			return isPitcher(mainPosition) ? PITCHER : BATTER;
		}
	}
}
