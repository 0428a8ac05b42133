/*
 * Defines the data passed through automatic team organization. EntrustedSetting holds the
 * organizing conditions, with defaults, and can print them. EntrustedTarget pairs the current team
 * with those settings. EntrustedResult carries the new team and the before and after fielder and
 * pitcher strengths, which the confirm window displays.
 */
using System.Text;

namespace Zentenix.EntrustedTeamOrganizationDefines
{
	public class EntrustedSetting
	{
		// おまかせ編成の種類
		public EntrustedType entrustedType;

		// ピッチャー固定
		public bool pitcherLocked;

		// 調子考慮
		public bool conditionChecked;

		// 条件(WBC,Japan)考慮
		public bool constraintChecked;

		// FANチームID
		public int fanTeamId;

		/// <summary>
		/// Defaults: Balance type, starter allowed to change, condition and constraints considered,
		/// and fanTeamId −1, which ToString prints as no fan team.
		/// </summary>
		public EntrustedSetting()
		{
			entrustedType = EntrustedType.Balance;
			pitcherLocked = false;
			conditionChecked = true;
			constraintChecked = true;
			fanTeamId = -1;
		}

		/// <summary>
		/// Prints one line per setting. A fanTeamId of 0 or more is cast to TeamNo and printed as
		/// that enum value; a negative value prints "指定なし".
		/// </summary>
		public string ToString()
		{
			StringBuilder contentString = new StringBuilder();
			contentString.AppendLine("おまかせ編成条件");
			contentString.AppendLine("編成 : " + entrustedType);
			contentString.AppendLine("先発 : " + (pitcherLocked ? "変更しない" : "変更する"));
			contentString.AppendLine("調子 : " + (conditionChecked ? "考慮する" : "考慮しない"));
			contentString.AppendLine("条件 : " + (constraintChecked ? "考慮する" : "考慮しない"));
			if (fanTeamId >= 0) {
				contentString.AppendLine("ファン球団 : " + (Define.Player.TeamNo) fanTeamId);
			}
			else 
			{
				contentString.AppendLine("ファン球団 : 指定なし");
			}
			return contentString.ToString();
		}
	}

	/// <summary>編成ロジック用構造体</summary>
	public class EntrustedTarget
	{
		// 現在の編成
		public TeamOrganizationInfo currentTeamInfo;

		// おまかせ編成条件
		public EntrustedSetting entrustedSetting;
	}

	/// <summary>
	/// The strengths are ints. The confirm window sums the fielder and pitcher values to get each
	/// total.
	/// </summary>
	public class EntrustedResult
	{
		public EntrustedType entrustedType;
		public TeamOrganizationInfo organizedTeamInfo;
		public int fielderPrevStrength;
		public int fielderPostStrength;
		public int pitcherPrevStrength;
		public int pitcherPostStrength;
	}
}
