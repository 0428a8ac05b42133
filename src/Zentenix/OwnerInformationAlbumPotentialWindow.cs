/*
 * Runs a screen where a sidebar switches between an album panel and a scrollable list of
 * potentials, which can be shown as all, fielder-only or pitcher-only entries. The constructor
 * finds buttons and panels by child name under three root objects, and builds the three sorted
 * lists once from the application model. Panels slide in and out when code plays the OnClick
 * animation of hidden open and close buttons. The fields sidebarEnabled and potentialPanelVisible
 * record which animations have already run, so SetSidebar and the sidebar handlers do not replay
 * them. Construction does not fill the list; SetupDefaultListItem does.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Zentenix
{
	public sealed class OwnerInformationAlbumPotentialWindow
	{
		private AppUIButton albumOpenButton;
		private AppUIButton albumCloseButton;

		private AppUIButton potentialOpenButton;
		private AppUIButton potentialCloseButton;

		private AppUIButton sidebarOpenButton;
		private AppUIButton sidebarCloseButton;
		/// <summary>
		/// Starts false; it is true once SetSidebar(true) has played the sidebar's open animation.
		/// </summary>
		private bool sidebarEnabled;

		private AppUIButton sidebarAlbumButton;
		private AppUIButton sidebarPotentialButton;

		private GameObject potentialPanel = null;
		private AppUIScrollViewController scrollViewController;

		private ButtonColorController buttonColorController;

		private GameObject potentialListItem = null;
		/// <summary>
		/// Set true only by OnClickSidebarPotential; SetSidebar(false) checks it to decide whether
		/// to slide the potential panel back.
		/// </summary>
		private bool potentialPanelVisible;

		/// <summary>
		/// The three lists are assigned only when the model returns a list; otherwise they stay
		/// null and UpdateWidgets ignores them.
		/// </summary>
		List<PotentialInfoSpec> allPotentialInfoList;
		List<PotentialInfoSpec> fielderPotentialInfoList;
		List<PotentialInfoSpec> pitcherPotentialInfoList;

		public OwnerInformationAlbumPotentialWindow( GameObject sidebar, GameObject album, GameObject potential )
		{
			InitializeUI( sidebar, album, potential );
		}
		public void Dispose()
		{
			FinalizeUI();
		}
		private void InitializeUI( GameObject sidebar, GameObject album, GameObject potential )
		{
			if ( sidebar != null )
			{
				// These open and close buttons are hidden; they are kept only so their animations
				// can be triggered from code.
				this.sidebarOpenButton = new AppUIButton( sidebar.FindChild( "Button_Open", true ), AppUIButton.Type.None );
				this.sidebarOpenButton.Visible = false;
				this.sidebarCloseButton = new AppUIButton( sidebar.FindChild( "Button_Close", true ), AppUIButton.Type.None );
				this.sidebarCloseButton.Visible = false;
				this.sidebarEnabled = false;

				this.sidebarAlbumButton = new AppUIButton( sidebar.FindChild( "Button_Album", true ), AppUIButton.Type.Ok );
				this.sidebarAlbumButton.onClick += this.OnClickSidebarAlbum;
				// The album starts out selected: its button is locked and the potential button is
				// clickable, matching "Button_Album" as the initial name given to the colour
				// controller.
				this.sidebarAlbumButton.Enabled = false;

				this.sidebarPotentialButton = new AppUIButton( sidebar.FindChild( "Button_Potential", true ), AppUIButton.Type.Ok );
				this.sidebarPotentialButton.onClick += this.OnClickSidebarPotential;
				this.sidebarPotentialButton.Enabled = true;

				var targetObj = sidebar.FindChild( "Panel_SideBar_Album", true );
				if ( targetObj != null )
				{
					this.buttonColorController = targetObj.AddComponent<ButtonColorController>();
					if ( this.buttonColorController != null )
					{
						var btnNameList = new List<string>() { "Button_Album", "Button_Potential" };
						this.buttonColorController.SetButtonList( "Button_Album", btnNameList );
					}
				}
			}

			if ( album != null )
			{
				this.albumOpenButton = new AppUIButton( album.FindChild( "Button_Open", true ), AppUIButton.Type.None );
				this.albumOpenButton.Visible = false;
				this.albumCloseButton = new AppUIButton( album.FindChild( "Button_Close", true ), AppUIButton.Type.None );
				this.albumCloseButton.Visible = false;
			}

			if ( potential != null )
			{
				this.potentialOpenButton = new AppUIButton( potential.FindChild( "Button_Open", true ), AppUIButton.Type.None );
				this.potentialOpenButton.Visible = false;
				this.potentialCloseButton = new AppUIButton( potential.FindChild( "Button_Close", true ), AppUIButton.Type.None );
				this.potentialCloseButton.Visible = false;


				this.potentialPanel = potential.FindChild( "Panel_Potential", true );
				// Template object that AddItem copies for each row of the list.
				this.potentialListItem = this.potentialPanel.FindChild( "PotentialListItem", true );

				var scrollViewObj = this.potentialPanel.FindChild( "Scroll View", true );
				var scrollBarObj = this.potentialPanel.FindChild( "Scroll Bar", true );
				this.scrollViewController = new AppUIScrollViewController( scrollViewObj, scrollBarObj, false );


				// Button_Sort_1, _2 and _3 select the all, fielder and pitcher views.
				var allPotentialButton = this.potentialPanel.FindChild( "Button_Sort_1", true ).GetComponent<UIButtonCustom>();
				EventDelegate.Add( allPotentialButton.onClick, this.OnClickAllButton );
				var fielderPotentialButton = this.potentialPanel.FindChild( "Button_Sort_2", true ).GetComponent<UIButtonCustom>();
				EventDelegate.Add( fielderPotentialButton.onClick, this.OnClickFielderButton );
				var pitcherPotentialButton = this.potentialPanel.FindChild( "Button_Sort_3", true ).GetComponent<UIButtonCustom>();
				EventDelegate.Add( pitcherPotentialButton.onClick, this.OnClickPitcherButton );
			}

			//ドリームチームポテンシャル一覧
			var potentialList = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPotentialInfoSpecList();
			if ( potentialList != null )
			{
				// DispOption 2 marks fielder entries and 3 marks pitcher entries. The "all" list
				// only drops entries with DispOption 1, so it also keeps any other value. Each
				// list is sorted ascending by Sort; for example, Sort values 5 and 3 give 5 - 3 =
				// 2, so the entry with Sort 3 comes first.
				fielderPotentialInfoList = potentialList.Where( x => x.DispOption == 2 ).ToList();
				fielderPotentialInfoList.Sort( ( x, y ) => { return x.Sort - y.Sort; } );
				pitcherPotentialInfoList = potentialList.Where( x => x.DispOption == 3 ).ToList();
				pitcherPotentialInfoList.Sort( ( x, y ) => { return x.Sort - y.Sort; } );
				allPotentialInfoList = potentialList.Where( x => x.DispOption != 1 ).ToList();
				allPotentialInfoList.Sort( ( x, y ) => { return x.Sort - y.Sort; } );
			}
		}

		private void FinalizeUI()
		{
			if ( this.scrollViewController != null )
			{
				this.scrollViewController.Dispose();
				this.scrollViewController = null;
			}
			// The null checks let Dispose run even when a root object was null and some buttons
			// were never created.
			if ( potentialOpenButton != null )
			{
				this.potentialOpenButton.Dispose();
				this.potentialOpenButton = null;
			}
			if ( potentialCloseButton != null )
			{
				this.potentialCloseButton.Dispose();
				this.potentialCloseButton = null;
			}
			if ( albumOpenButton != null )
			{
				this.albumOpenButton.Dispose();
				this.albumOpenButton = null;
			}
			if ( albumCloseButton != null )
			{
				this.albumCloseButton.Dispose();
				this.albumCloseButton = null;
			}
			if ( sidebarOpenButton != null )
			{
				this.sidebarOpenButton.Dispose();
				this.sidebarOpenButton = null;
			}
			if ( sidebarCloseButton != null )
			{
				this.sidebarCloseButton.Dispose();
				this.sidebarCloseButton = null;
			}
		}

		private void OnClickAllButton()
		{
			SeHandler.Play( SystemSeID.Click );
			// The all view goes through SetupDefaultListItem, so it shows the same list the screen
			// fills by default.
			SetupDefaultListItem();
		}
		private void OnClickFielderButton()
		{
			SeHandler.Play( SystemSeID.Click );
			UpdateWidgets( this.fielderPotentialInfoList );
		}
		private void OnClickPitcherButton()
		{
			SeHandler.Play( SystemSeID.Click );
			UpdateWidgets( this.pitcherPotentialInfoList );
		}

		public void SetupDefaultListItem()
		{
			UpdateWidgets( this.allPotentialInfoList );
		}

		private void UpdateWidgets( List<PotentialInfoSpec> list )
		{
			if ( list != null )
			{
				// Clearing first makes switching filters replace the rows instead of appending to
				// them.
				this.scrollViewController.RemoveAll();
				//items
				foreach ( var s in list )
				{
					var obj = this.scrollViewController.AddItem( this.potentialListItem, false );
					this.SetupListItem( obj, s );
				}
				// Called after every row has been added.
				this.scrollViewController.Open( false );
			}
		}

		private void SetupListItem( GameObject go, PotentialInfoSpec spec )
		{
			var fielderBgObj = go.FindChild( "BG_Fielder", true );
			var pitcherBgObj = go.FindChild( "BG_Pitcher", true );
			var labelPotentialExplain = go.FindChild( "Label_Potential_Explain", true ).GetComponent<UILabel>();
			var labelPotentialName = go.FindChild( "Label_Potential_Name", true ).GetComponent<UILabel>();

			// An entry whose DispOption is neither 2 nor 3 shows neither background.
			fielderBgObj.SetActive( spec.DispOption == 2 );
			pitcherBgObj.SetActive( spec.DispOption == 3 );
			labelPotentialName.text = MonoBehaviourSingleton<TextManager>.Instance.GetText( spec.TextIdName, false );
			labelPotentialExplain.text = MonoBehaviourSingleton<TextManager>.Instance.GetText( spec.TextIdDescription, false );
		}

		public void SetSidebar( bool enable )
		{
			// When enabling, the open animation runs only if the sidebar is not already out. The
			// sidebar is then reset to album-selected, with index 0 matching "Button_Album" in the
			// list given to SetButtonList.
			if ( enable )
			{
				if ( !this.sidebarEnabled )
				{
					if ( this.sidebarOpenButton != null )
					{
						this.sidebarOpenButton.PlayAnimation( AnimationOrTween.Trigger.OnClick );
						this.sidebarAlbumButton.Enabled = false;
						this.sidebarPotentialButton.Enabled = true;
						this.buttonColorController.SetEnable( 0 );
					}
				}
			}
			else
			{
				// Disabling locks both sidebar buttons every time, but plays the close animation
				// only if the sidebar was open.
				this.sidebarAlbumButton.Enabled = false;
				this.sidebarPotentialButton.Enabled = false;
				if ( this.sidebarEnabled )
				{
					if ( this.sidebarCloseButton != null )
						this.sidebarCloseButton.PlayAnimation( AnimationOrTween.Trigger.OnClick );
				}
			}
			// Assigned after the checks above, because they compare against the previous state.
			this.sidebarEnabled = enable;

			if ( !enable )
			{
				// If the potential panel is out when the sidebar hides, it slides it back and
				// brings the album out again, so the next time the sidebar is shown it starts on
				// the album.
				if ( this.potentialPanelVisible )
				{
					this.potentialCloseButton.PlayAnimation( AnimationOrTween.Trigger.OnClick );
					this.potentialPanelVisible = false;
					this.albumOpenButton.PlayAnimation( AnimationOrTween.Trigger.OnClick );
				}
			}
		}

		/// <summary>
		/// Mirror of OnClickSidebarPotential: each handler closes one panel, opens the other and
		/// swaps the button locks, so the panel currently showing cannot be selected again.
		/// </summary>
		private void OnClickSidebarAlbum( object sendr, object args )
		{
			//アルバム側のパネルを展開
			this.albumOpenButton.PlayAnimation( AnimationOrTween.Trigger.OnClick );
			//ポテンシャル側のパネルを格納
			this.potentialCloseButton.PlayAnimation( AnimationOrTween.Trigger.OnClick );
			this.potentialPanelVisible = false;
			//アルバムボタンをロック
			this.sidebarAlbumButton.Enabled = false;
			this.sidebarPotentialButton.Enabled = true;
		}

		private void OnClickSidebarPotential( object sendr, object args )
		{
			//アルバム側のパネルを格納
			this.albumCloseButton.PlayAnimation( AnimationOrTween.Trigger.OnClick );
			//ポテンシャル側のパネルを展開
			this.potentialOpenButton.PlayAnimation( AnimationOrTween.Trigger.OnClick );
			// Recorded so SetSidebar(false) knows to close this panel.
			this.potentialPanelVisible = true;
			//アルバムボタンをロック解除
			this.sidebarAlbumButton.Enabled = true;
			this.sidebarPotentialButton.Enabled = false;
		}
	}
}
