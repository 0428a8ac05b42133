using Zentenix.ProtocolService.Param;

namespace Zentenix.TeamColor
{
	/// <summary>A team colour the team owns (colorInfo, may be null in the dictionary) with its master data (colorSpec).</summary>
	public class ExtendTeamColorInfo
	{
		public TeamColorInfo colorInfo;
		public TeamColorSpec colorSpec;
	}
}
