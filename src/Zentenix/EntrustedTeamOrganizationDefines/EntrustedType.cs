/*
 * Team organization strategies, each pinned to an explicit value 0 to 4.
 */
namespace Zentenix.EntrustedTeamOrganizationDefines {
	public enum EntrustedType {
		Balance = 0,
		Strength = 1,
		Batting = 2,
		Pitching = 3,
		Fan = 4
	}
}
