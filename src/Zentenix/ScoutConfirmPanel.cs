/*
 * A confirmation panel for buying a scout pack. A ScoutPlayConfirmPanelOpen cue carries the
 * ScoutInfo that fills the name and both price labels and decides whether the ten-pack button is
 * usable. Either buy button then posts ScoutPlayStart with that info and the chosen pack type. A
 * BonusTimeEnd cue closes the panel if that cue had opened it.
 */
using System;
using Zentenix.ProtocolService.Param;


namespace Zentenix
{
	public class ScoutConfirmPanel : UIElement, ICueReceiver<ScoutCue>
	{
		[Serializable]
		public class WidgetCollection
		{
			public UILabel Name;
			public UIButton OnePack;
			public UILabel OneYPLabel;
			public UIButton TenPack;
			public UILabel TenYPLabel;

			public UIButton Cancel;
		}
		public WidgetCollection Widget;

		Cue.CallBackTable<ScoutCue> callBackTable;

		bool OpenFlg;

		Zentenix.ProtocolService.Param.ScoutInfo selectInfo;

		void Start()
		{
			EventDelegate.Add(Widget.Cancel.onClick, () =>
			{
				SeHandler.Instance.Play((int)SoundConst.System.WindowClose);
				Close();
			});

			EventDelegate.Add(Widget.OnePack.onClick, OnClickBuyButton);
			EventDelegate.Add(Widget.TenPack.onClick, OnClickBuyButton);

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
				callBackTable = new Cue.CallBackTable<ScoutCue>()
				{
					{ ScoutCue.Id.ScoutPlayConfirmPanelOpen,	OnReceivedCue_PanelOpen },
					{ ScoutCue.Id.BonusTimeEnd,	OnReceivedCue_BonusTimeEnd }
				};
			}

			callBackTable.Execute(cue);
		}

		void OnReceivedCue_PanelOpen( ScoutCue cue )
		{
			selectInfo = ( Zentenix.ProtocolService.Param.ScoutInfo )cue.parameter;

			Widget.Name.text = GetText( selectInfo.name );

			// Each price label is read right after its own SetWildCard call because both use the
			// same Number wildcard. Swapping the order would show the wrong price.
			SetWildCard( TextWildCard.Number, selectInfo.onePlay.ToString() );
			Widget.OneYPLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText( TextId.COMM_GET_YP_WC, false );

			SetWildCard( TextWildCard.Number, selectInfo.tenPlay.ToString() );
			Widget.TenYPLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText( TextId.COMM_GET_YP_WC, false );

			// With a platinum cap, the ten pack needs a nonzero tenPlay and a platinumCount of at
			// least 10, so a count of 9 disables it. Without a cap, only tenPlay being nonzero
			// matters.
			bool check = selectInfo.platinumMaxCount != 0;
			if( check )
			{
				Widget.TenPack.isEnabled = selectInfo.tenPlay == 0 || selectInfo.platinumCount < 10 ? false : true;
			}
			else
			{
				if( selectInfo.tenPlay == 0 )
				{
					Widget.TenPack.isEnabled = false;
				}
				else
				{
					Widget.TenPack.isEnabled = true;
				}
			}

			OpenFlg = true;

			Open();
		}

		void OnReceivedCue_BonusTimeEnd( ScoutCue cue )
		{
			if (OpenFlg)
			{
				ClosePanel();
			}
		}

		//スカウト確認画面
		void OnClickBuyButton()
		{
			SeHandler.Instance.Play( ( int ) SoundConst.System.MessageOk );
			Scout.PackType type = Scout.PackType.OnePack;
			// Both buy buttons share this handler. UIButton.current tells which one fired, and the
			// default is one pack.
			if( UIButton.current == Widget.TenPack ){
				type = Scout.PackType.TenPack;
			}

			PostCue(new ScoutCue(Cue.Category.Data, ScoutCue.Id.ScoutPlayStart).With(new ScoutCue.ScoutPlayParam { info = selectInfo, packType = type }));
			Close();
		}

		void ClosePanel()
		{
			OpenFlg = false;
			Close();
		}
	}
}
