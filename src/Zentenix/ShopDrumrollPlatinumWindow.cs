/*
 * Wraps a drum roll picker for choosing how many platinum tickets to use. Open takes an object[]
 * holding a GetShopPlatinum response and the current count, then builds drum 0 with entries from 1
 * to the ticket maximum. OnOpen moves the drum to that count. Decide closes with the drum's
 * selected id, and Cancel closes with the count given to Open.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix.ProtocolService;
using Zentenix.Define;

namespace Zentenix
{
	public class ShopDrumrollPlatinumWindow : AppUIWindow
	{
		UIDrumrollWindow drumRoll;
		/// <summary>
		/// The count passed in at Open; Cancel returns it unchanged.
		/// </summary>
		int useNum;

		public ShopDrumrollPlatinumWindow( AppUIControl parent, GameObject rootObject )
			: base( parent, rootObject, AppUIWindow.Type.None, true, true )
		{
			InitializeUI();
		}

		void InitializeUI()
		{
			var okButton = GetButton( "Panel_Drumroll_Platinum_Ticket_Trial/Button_Decide" );
			okButton.onClick += OnClickDecide;

			var cancelButton = GetButton( "Panel_Drumroll_Platinum_Ticket_Trial/Button_Cancel" );
			cancelButton.onClick += OnClickCancel;

			drumRoll = PanelRoot.AddComponent< UIDrumrollWindow >();

			UILabel title = GetNGUILabel( "Panel_Drumroll_Platinum_Ticket_Trial/Label_Title" );
			GameObject drumParentObj = GetGameObjectFromPath( "Panel_Drumroll_Platinum_Ticket_Trial/Panel_Text_Area" );
			drumRoll.Initialize( title, drumParentObj ); //タイトルラベルとドラムの親を設定

			drumRoll.SetPanel( PanelRoot.GetComponent< UIPanel >() );
			drumRoll.DrumrollListPrefab = UnityExtention.FindChild( gameObject.transform.root.gameObject, "DrumrollItem", true );

			onOpen += OnOpen;
		}

		void OnClickDecide( object sender, object args )
		{
			useNum = (int)drumRoll.GetSelectedID(0);
			Close( useNum );
		}

		void OnClickCancel( object sender, object args )
		{
			Close( useNum );
		}

		public override void Open( object args )
		{
			var args_ = (object[])args;
			var response = args_[0] as Zentenix.ProtocolService.GetShopPlatinum.Response;
			useNum = (int)args_[1];

			// The drum list is built before the parameterless Open is called.
			UpdateWidgets( response );
			Open();
		}

		private void OnOpen( object sender, object args )
		{
			//ドラム全体の設定
			drumRoll.SetTarget( useNum, 0 );
			drumRoll.SetSelectedId( useNum, 0 );
		}

		private void UpdateWidgets(GetShopPlatinum.Response response)
		{
			List<DrumrollElementInfo> elements = new List<DrumrollElementInfo>();

			//プラチナのチケット使用枚数ドラム設定
			int platinumTicketMaxCount = Mathf.Max( 1, response.ticketMaxCount );
			for ( int i = 1; i <= platinumTicketMaxCount; ++i )
			{
				elements.Add( new DrumrollElementInfo( i, i + "" ) );
			}
			drumRoll.GetDrum( 0 ).GetComponent<UIGrid>().enabled = true;

			drumRoll.SetDrumrollList( elements, useNum, 0 );
		}

	}
}
