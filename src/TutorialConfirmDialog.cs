/*
 * Fills a tutorial confirmation dialog from either an NPC team number or a player profile; both
 * paths put a team logo into LogoHolder.
 */
using UnityEngine;

using Zentenix.Define;
using Zentenix;
using Player = Zentenix.Define.Player;

public class TutorialConfirmDialog : UIAlertDialogElementHelper
{
	public UILabel OwnerName;
	public UILabel TeamName;
	public UIWidget LogoHolder;

	public void SetTeamNo(Player.TeamNo teamNo)
	{
		// The spec list takes the team number plus one, so a team whose enum value is 0 reads
		// entry 1.
		ExciteMatchNpcTeamSpec spec =
			MonoBehaviourSingleton<ApplicationModel>.Instance.
				GetExciteMatchNpcTeamSpecList((int)teamNo + 1);

		// The team name goes to the base message label, not TeamName.
		BasicUI.Message.text = spec.TeamName;

		MonoBehaviourSingleton<TeamLogoManager>.Instance.
			SetNpbTeamLogoWidget(LogoHolder, teamNo);
	}

	public void SetProfile(string ownerName, string teamName, int teamLogo)
	{
		OwnerName.text = ownerName;

		TeamName.text = teamName;

		MonoBehaviourSingleton<TeamLogoManager>.Instance.
			SetTeamLogoWidget(LogoHolder, teamLogo, false);
	}
}
