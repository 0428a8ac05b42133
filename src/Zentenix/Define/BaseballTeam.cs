/*
 * Defines league kinds numbered from 1, which leaves 0 unnamed.
 */
namespace Zentenix.Define
{
	//プロ野球チームマスタ
	public class BaseballTeam
	{
		public enum LeagueType
		{
			PacificLeague = 1, // パシフィック・リーグ
			CentralLeague = 2, // セントラル・リーグ
		}
	}
}
