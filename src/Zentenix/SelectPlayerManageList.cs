namespace Zentenix
{
	/// <summary>
	/// 選手管理リスト。PrefsManager の個人成績整列キーが成績種別 (0..2) を引く。
	/// </summary>
	public class SelectPlayerManageList
	{
		/// <summary>
		/// 成績種別 (打撃・投手・守備の順)。
		/// </summary>
		public enum PlayerType
		{
			Batting = 0,
			Pitching = 1,
			Defense = 2,
		}
	}
}
