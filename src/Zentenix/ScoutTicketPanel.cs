using System;
using UnityEngine;


namespace Zentenix
{
	/// <summary>
	/// The scout's Ticket tab: lists the user's tickets (ScoutModel.ticketsInfo) with their ScoutTicketSpec.
	/// </summary>
	public class ScoutTicketPanel : UIElement, ICueReceiver<ScoutCue>
	{
		[Serializable]
		public class WidgetCollection
		{
			public UIGrid Grid;
		}
		public WidgetCollection Widget;

		public GameObject ticketPrefab;

		Cue.CallBackTable<ScoutCue> callBackTable;

		ScoutModel Scout;

		void Start()
		{
			AddCueReceiver(Cue.Stream.Scout, this);
		}

		public override void OnDestroy()
		{
			RemoveCueReceiver(this);
			ticketPrefab = null;
			base.OnDestroy();
		}

		public void OnReceivedCue(ScoutCue cue)
		{
			if (callBackTable == null)
			{
				callBackTable = new Cue.CallBackTable<ScoutCue>()
				{
					{ ScoutCue.Id.MainPanelOpen,	c => Scout = (ScoutModel)c.parameter },
					{ ScoutCue.Id.TicketPanelOpen,	OnReceivedCue_PanelOpen },
					{ ScoutCue.Id.TicketPanelClose,	c => Close() }
				};
			}

			callBackTable.Execute(cue);
		}

		void OnReceivedCue_PanelOpen(ScoutCue cue)
		{
			// The list is built again on each open, so the counts are those last asked of the server.
			Widget.Grid.gameObject.DestroyChildren();
			// GetScoutTicketInfo may leave the list null when no tickets are held.
			if (Scout.ticketsInfo != null)
			{
				foreach (var info in Scout.ticketsInfo)
				{
					GameObject ticketObject = NGUITools.AddChild(Widget.Grid.gameObject, ticketPrefab);
					ticketObject.GetComponent<ScoutTicketValue>().TicketInfoSet(MonoBehaviourSingleton<ApplicationModel>.Instance.GetScoutTicketSpec(info.ticketId), info);
				}
			}
			Widget.Grid.Reposition();
			Open();
		}
	}
}
