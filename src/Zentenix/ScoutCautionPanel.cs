/*
 * A closable caution panel that joins the Scout cue stream on Start and leaves it in OnDestroy
 * before base cleanup. Received cues pass through a callback table built on first use.
 */
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	public class ScoutCautionPanel : UIElement, ICueReceiver<ScoutCue>
	{
		Cue.CallBackTable<ScoutCue> callBackTable;

		void Start()
		{
			AddCueReceiver(Cue.Stream.Scout, this);
		}

		/************************************************/
		// Destroy
		/************************************************/
		public override void OnDestroy()
		{
			RemoveCueReceiver(this);
			base.OnDestroy();
		}

		/************************************************/
		//  callback
		/************************************************/

		public void OnReceivedCue(ScoutCue cue)
		{
			if (callBackTable == null)
			{
				callBackTable = new Cue.CallBackTable<ScoutCue>();
			}

			callBackTable.Execute(cue);
		}

		/// <summary>
		/// Plays the window-open sound before showing the panel.
		/// </summary>
		void OnReceivedCue_PanelOpen( ScoutCue cue )
		{
			SeHandler.Instance.Play( ( int ) SoundConst.System.WindowOpen );
			Open();
		}

		public void OnClickClose()
		{
			Close();
		}

	}
}
