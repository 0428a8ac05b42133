/*
 * Sets up a player row in the free-agent list. A starting member, a studying player or a leader
 * gets the matching mini-card status flag and cannot be clicked; the checks run in that order, so
 * at most one flag is set. All other players stay clickable, and drag scrolling is turned off for
 * every row.
 */
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	//============================================================
	/// <summary>
	/// 選手リストアイテム
	/// </summary>
	public class ContractFreePlayerListItem : SelectPlayerListItem
	{ 
		//------------------------------------------------------------
		protected override void SetUpChangeStatus(PlayerListItemProperty prop)
		{
			Clickable = true;
			if (prop.Info.IsStartingMember()) {
				Widgets.MiniCard.Param.Status.FirstTeam = true;
				Clickable = false;
			} 
			else if (prop.Info.IsStuding())
			{
				Widgets.MiniCard.Param.Status.Overseas = true;
				Clickable = false;	
			}
			else if (prop.Info.IsLeader())
			{
				Widgets.MiniCard.Param.Status.Leader = true;
				Clickable = false;	
			}
			EnableDragScroll( false );
		}
	}
}
