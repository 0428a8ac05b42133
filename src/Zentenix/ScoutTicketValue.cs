using System;
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// One ticket of the ticket panel: its name, how many are held, and the button to use it.
	/// </summary>
	public class ScoutTicketValue : MonoBehaviourExtends
	{
		[Serializable]
		public class TicketWidgetCollection
		{
			public UILabel Name;
			public UILabel Count;
			public UIButton Button;
		}

		public TicketWidgetCollection Ticket;

		ScoutCue.ScoutTicketConfirmParam ticketParam;

		public void TicketInfoSet(global::ScoutTicketSpec spec, ProtocolService.Param.TicketInfo info)
		{
			ticketParam = new ScoutCue.ScoutTicketConfirmParam { spec = spec, info = info };
			Ticket.Name.text = spec.Name;
			Ticket.Count.text = info.count.ToString();
			EventDelegate.Set(Ticket.Button.onClick, OnClickButton);
		}

		private void OnClickButton()
		{
			SeHandler.Instance.Play(UGUISoundSpec.Id.COMM_BUTTON_DECISION);
			PostCue(new ScoutCue(Cue.Category.Data, ScoutCue.Id.TicketButtonClick).With(ticketParam));
		}
	}
}
