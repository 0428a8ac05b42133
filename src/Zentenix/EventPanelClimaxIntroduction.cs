/*
 * Fills the climax team slots from a GetClimaxTeams response in list order, setting each slot's
 * name, owner information and logo.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix;

namespace Zentenix
{
	public class EventPanelClimaxIntroduction : EventPanel
	{
		[Serializable]
		public class ClimaxTeamValue
		{
			public GameObject TeamObject;
			public UIWidget TeamLogo;
			public UILabel TeamNameLabel;
		}

		public List<ClimaxTeamValue> TeamList;

		void Start()
		{
		}

		void Update()
		{
		}

		public override void Action(object obj)
		{
			base.Action(obj);
			// Every slot is hidden first. Any other object type therefore leaves all slots hidden,
			// and slots beyond the response's team count stay hidden.
			foreach (var team in TeamList)
			{
				NGUITools.SetActive(team.TeamObject, false);
			}


			if (!(obj is ProtocolService.GetClimaxTeams.Response))
				return;
			var response = obj as ProtocolService.GetClimaxTeams.Response;
			var count = 0;
			foreach (var team in TeamList)
			{
				// Stops at the shorter of the two lists, so 5 slots and 3 teams fill slots 0 to 2.
				if (count >= response.teamLists.Count)
					break;
				team.TeamNameLabel.text = response.teamLists[count].teamName;
				UITeamName.SetShiftOwnerInformation(team.TeamNameLabel.gameObject, response.teamLists[count].teamName, response.teamLists[count].teamId);
				MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(team.TeamLogo, response.teamLists[count].teamIcon);
				NGUITools.SetActive(team.TeamObject, true);
				count++;
			}
		}
	}
}
