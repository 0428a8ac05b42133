/*
 * Shows a confirmation for one ticket picked from the ticket list and turns the choice into a play
 * request. The ticket arrives with a ScoutTicketConfirmPanelOpen cue on the scout stream and is
 * kept in selectTicket. Either pack button then posts ScoutTicketPlayStart with that ticket's id
 * and the pack type, and closes the panel; cancel only closes it.
 */
using System;


namespace Zentenix
{
	/// <summary>
	/// Asks whether to use the chosen ticket, one or ten at a time, and starts the ticket scout.
	/// </summary>
	public class ScoutTicketConfirmPanel : UIElement, ICueReceiver<ScoutCue>
	{
		[Serializable]
		public class WidgetCollection
		{
			public UILabel Name;
			public UILabel Count;
			public UIButton OnePack;
			public UIButton TenPack;

			public UIButton Cancel;
		}
		public WidgetCollection Widget;

		Cue.CallBackTable<ScoutCue> callBackTable;

		ScoutCue.ScoutTicketConfirmParam selectTicket;

		void Start()
		{
			EventDelegate.Add(Widget.Cancel.onClick, () =>
			{
				SeHandler.Instance.Play((int)SoundConst.System.WindowClose);
				Close();
			});

			EventDelegate.Add(Widget.OnePack.onClick, OnClickUseButton);
			EventDelegate.Add(Widget.TenPack.onClick, OnClickUseButton);

			AddCueReceiver(Cue.Stream.Scout, this);
		}

		public override void OnDestroy()
		{
			RemoveCueReceiver(this);
			base.OnDestroy();
		}

		public void OnReceivedCue(ScoutCue cue)
		{
			// The table is built on the first cue and reused for every later one.
			if (callBackTable == null)
			{
				callBackTable = new Cue.CallBackTable<ScoutCue>()
				{
					{ ScoutCue.Id.ScoutTicketConfirmPanelOpen,	OnReceivedCue_PanelOpen }
				};
			}

			callBackTable.Execute(cue);
		}

		void OnReceivedCue_PanelOpen(ScoutCue cue)
		{
			selectTicket = (ScoutCue.ScoutTicketConfirmParam)cue.parameter;

			Widget.Name.text = selectTicket.spec.Name;
			Widget.Count.text = selectTicket.info.count.ToString();
			// Ten at a time needs ten tickets, as the result's one-more asks.
			Widget.TenPack.isEnabled = selectTicket.info.count >= (int)Scout.PackType.TenPack;

			Open();
		}

		void OnClickUseButton()
		{
			SeHandler.Instance.Play((int)SoundConst.System.MessageOk);
			Scout.PackType type = Scout.PackType.OnePack;
			// Both pack buttons share this handler. UIButton.current tells them apart, and any
			// button but TenPack counts as one pack.
			if (UIButton.current == Widget.TenPack)
			{
				type = Scout.PackType.TenPack;
			}

			// selectTicket must already be set by an open cue, or reading its info fails here.
			PostCue(new ScoutCue(Cue.Category.Data, ScoutCue.Id.ScoutTicketPlayStart).With(new ScoutCue.ScoutTicketParam { ticketId = selectTicket.info.ticketId, packType = type }));
			Close();
		}
	}
}
