/*
 * Builds and runs a picker for fielders, pitchers and managers. It pulls named child objects out
 * of a prefab hierarchy, moves the list panel under a given panel root and the filter and sort
 * drumroll windows under the UI root, then wires up their buttons. Callers hand in the fielder,
 * pitcher and manager lists through the setters and then call SelectTabCategory. That call
 * activates the matching panel, feeds it the stored list, and enables each other tab only when
 * that tab's list is non-null. Taps on list cards arrive through the panels' callbacks and are
 * raised again as this class's events, with an object[3] argument. Double taps also open a
 * big-card scene.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	public class AppUIPlayerSelectList
	{
		/// <summary>
		/// None is the starting value of the current tab. Passing None to SelectTabCategory changes
		/// no panel and only refreshes whether the manager tab is visible.
		/// </summary>
		public enum TabCategory{
			None,
			Fielder,
			Pitcher,
			Manager,
		}
		
		/// <summary>
		/// The select and open events for player and manager cards all receive an object[3] of tab
		/// category, tapped card GameObject, then the PlayerInfo or ManagerCard.
		/// </summary>
		public event AppUIEventHandler	onSelectPlayerMiniPanel = null;
		public event AppUIEventHandler	onOpenPlayerMiniPanel	= null;
		public event AppUIEventHandler	onOpenChangeListButton = null;
		public event AppUIEventHandler 	onSelectManagerMiniPanel = null;
		public event AppUIEventHandler	onOpenManagerMiniPanel	= null;
		public event AppUIEventHandler	onAdditionInfo			= null;
		
		/// <summary>
		/// Names of child objects looked up under playerSelectListObject. The select-player set
		/// supplies the list panel for panelRoot, while both drumroll sets are reparented under
		/// uiRoot.
		/// </summary>
		private	static readonly string	PANEL_SET_NAME_SELECT_PLAYER	= "Panel_Set_Select_Player";
		private	static readonly string	PANEL_SET_NAME_DRUMROLL_FILTER	= "Panel_Set_Drumroll_Window_1";
		private	static readonly string	PANEL_SET_NAME_DRUMROLL_SORT	= "Panel_Set_Drumroll_Window_2";
		
		private	GameObject		m_panelSelectPlayerObject = null;
		
		private GameObject		m_fielderTabObject	= null;
		private GameObject		m_pitcherTabObject	= null;
		private	GameObject		m_managerTabObject	= null;
		private AppUIButton 	m_fielderTabButton	= null;
		private AppUIButton		m_pictherTabButton	= null;
		private AppUIButton		m_managerTabButton	= null;
		
		private AppUIWindow		m_filterSettingWindow	= null;
		private AppUIWindow		m_sortSettingWindow		= null;
		
		private GameObject		m_panelPlayerListTabObject	= null;
		private	GameObject		m_panelManagerListTabObject	= null;
		
		private SelectPlayerListPanel	m_selectPlayerListPanel = null;
		private	ManagerListPanel	m_selectManagerListPanel = null;
		
		private	UIScrollView	m_playerListScrollView = null;
		private	UIScrollView	m_managerListScrollView = null;
		
		private	AppUIButton		m_switchButton	= null;
		private	AppUIButton		m_sortButton	= null;
		private	AppUIButton		m_filterButton	= null;
		
		
		/// <summary>
		/// These lists stay null until their setter is called. A null list leaves its tab button
		/// disabled when another tab is selected, and a null manager list also hides the manager
		/// tab.
		/// </summary>
		private List<PlayerInfo> 	m_fielderInfoList		= null;	// 野手一覧
		private List<PlayerInfo> 	m_pitcherInfoList		= null;	// 投手の情報
		private List<ManagerCard> 	m_managerInfoList 		= null;	// 監督一覧
		
		
		// 表示している一覧選手（野手　or　投手　or　監督）
		private	TabCategory	m_currentTabCategory = TabCategory.None;
		
		// 選択された一覧のカテゴリ
		private	TabCategory	m_selectedCategory	= TabCategory.None;
		private PlayerInfo	m_selectedPlayerInfo = null;	// 選択されているプレイヤー
		private ManagerCard	m_selectedManagerInfo	= null;	// 選択されている監督
		
		
		/// <summary>
		/// Each lookup is null-guarded, so a missing child leaves its field null and skips the
		/// wiring that depends on it. SelectTabCategory and OnAdditionInfoSet expect the panels,
		/// scroll views and tab buttons to have been found.
		/// </summary>
		public AppUIPlayerSelectList( AppUIScene parentScene, GameObject uiRoot, GameObject panelRoot, GameObject playerSelectListObject, SelectPlayerListPanel.ListType playerListType, GameObject playerListItemPrefab, bool useManagerTab = false )
		{
			GameObject	panelObj = null;
			GameObject	obj = null;
			
			// 選択用プレイヤーリストパネルの設定
			panelObj = UnityExtention.FindChild( playerSelectListObject, PANEL_SET_NAME_SELECT_PLAYER, true );
			if ( panelObj != null ) {
				m_panelSelectPlayerObject = UnityExtention.FindChild( panelObj, "Panel_Select_Player", true );
				if ( m_panelSelectPlayerObject != null ) {
					// AddChild moves the found panel out of the source hierarchy under panelRoot
					// and resets its local transform.
					AddChild( panelRoot, m_panelSelectPlayerObject );
					
					// 野手リスト/投手リストパネルを取得
					m_panelPlayerListTabObject = UnityExtention.FindChild( m_panelSelectPlayerObject, "Panel_Player_List", true );
					if ( m_panelPlayerListTabObject != null ) {
						m_selectPlayerListPanel = m_panelPlayerListTabObject.GetComponent<SelectPlayerListPanel>();
						if ( m_selectPlayerListPanel != null ) {
							m_selectPlayerListPanel.ListItemPrefab = playerListItemPrefab;
							m_selectPlayerListPanel.Type = playerListType;
							// The list panel's click and double-click callbacks come back into
							// this class, which turns them into the public events.
							m_selectPlayerListPanel.Callbacks.OnClick = OnClickPlayerMiniCard;
							m_selectPlayerListPanel.Callbacks.OnDoubleClick = OnDoubleClickPlayerMiniCard;
						}
					}
					
					// 監督リストパネルを取得
					m_panelManagerListTabObject = UnityExtention.FindChild( m_panelSelectPlayerObject, "Panel_List_Manager", true );
					if ( m_panelManagerListTabObject != null ) {
						m_selectManagerListPanel = m_panelManagerListTabObject.GetComponent<ManagerListPanel>();
						if ( m_selectManagerListPanel != null ) {
							m_selectManagerListPanel.Callbacks.OnClick = OnClickManagerMiniCard;
							m_selectManagerListPanel.Callbacks.OnDoubleClick = OnDoubleClickManagerMiniCard;
						}
					}
					
					// ScrollViewの取得
					obj = UnityExtention.FindChildPath( m_panelSelectPlayerObject, "Panel_Player_List/Scroll View" );
					if ( obj != null ) {
						m_playerListScrollView = obj.GetComponent<UIScrollView>();
					}
					obj = UnityExtention.FindChildPath( m_panelSelectPlayerObject, "Panel_List_Manager/Scroll View" );
					if ( obj != null ) {
						m_managerListScrollView = obj.GetComponent<UIScrollView>();
					}
					
					// 野手ボタン
					obj = UnityExtention.FindChildPath( m_panelSelectPlayerObject, "Panel_Toggle/Toggle_Player_Batter" );
					if ( obj != null ) {
						m_fielderTabButton = new AppUIButton( obj, AppUIButton.Type.None );
						m_fielderTabButton.onClick += OnClickFielderTabButton;
					}
					// 投手ボタン
					obj = UnityExtention.FindChildPath( m_panelSelectPlayerObject, "Panel_Toggle/Toggle_Player_Pitcher" );
					if ( obj != null ) {
						m_pictherTabButton = new AppUIButton( obj, AppUIButton.Type.None );
						m_pictherTabButton.onClick += OnClickPitcherTabButton;
					}
					// 監督ボタン
					obj = UnityExtention.FindChildPath( m_panelSelectPlayerObject, "Panel_Toggle/Toggle_Manager" );
					if ( obj != null ) {
						m_managerTabObject = obj;
						m_managerTabButton = new AppUIButton( obj, AppUIButton.Type.None );
						m_managerTabButton.onClick += OnClickManagerTabButton;
						
						// 監督一覧を使わない場合はタブを非表示にしておく
						if ( useManagerTab == false ) {
							m_managerTabObject.SetActive( false );
						}
					}
					// 切り替えボタン
					obj = UnityExtention.FindChildPath( m_panelSelectPlayerObject, "Panel_Player_List/Button_List" );
					if ( obj != null ) {
						m_switchButton = new AppUIButton( obj, AppUIButton.Type.None );
						m_switchButton.onClick += OnClickChangeButton;
					}
					// ソートボタン
					obj = UnityExtention.FindChildPath( m_panelSelectPlayerObject, "Panel_Player_List/Button_Sort" );
					if ( obj != null ) {
						m_sortButton = new AppUIButton( obj, AppUIButton.Type.None );
						m_sortButton.onClick += OnClickSortButton;
					}
					// 絞り込みボタン
					obj = UnityExtention.FindChildPath( m_panelSelectPlayerObject, "Panel_Player_List/Button_Refinement" );
					if ( obj != null ) {
						m_filterButton = new AppUIButton( obj, AppUIButton.Type.None );
						m_filterButton.onClick += OnClickFilterButton;
					}
				}
			}
			
			// 選択用ドラム（絞り込み）の設定
			obj = UnityExtention.FindChild( playerSelectListObject, PANEL_SET_NAME_DRUMROLL_FILTER, true );
			if ( obj != null ) {
				AddChild( uiRoot, obj );
				
				// The window wraps the whole set object. The inner panel's UIDrumrollWindow is
				// handed separately to the list panel as its refinement drumroll.
				m_filterSettingWindow = new AppUIPlayerListFilterSettingWindow( parentScene, obj );
				
				GameObject	panelObject = null;
				panelObject = UnityExtention.FindChild( obj, "Panel_Drumroll_Window_1", true );
				if ( panelObject != null ) {
					// パネルごと紐づける
					if ( m_selectPlayerListPanel != null ) {
						m_selectPlayerListPanel.Drumroll.Refinement = panelObject.GetComponent<UIDrumrollWindow>();
					}
					
					GameObject	buttonObject = null;
					// キャンセルボタン
					buttonObject = UnityExtention.FindChildPath( panelObject, "Button_Cancel" );
					if ( buttonObject != null ) {
						UIButton	uiButton = buttonObject.GetComponent<UIButton>();
						if ( uiButton != null ) {
							m_selectPlayerListPanel.Buttons.RefinementCancel = uiButton;
							EventDelegate.Add( uiButton.onClick, m_selectPlayerListPanel.OnButtonClick );
						}
					}
					// 決定ボタン
					buttonObject = UnityExtention.FindChildPath( panelObject, "Button_Decide" );
					if ( buttonObject != null ) {
						UIButton	uiButton = buttonObject.GetComponent<UIButton>();
						if ( uiButton != null ) {
							m_selectPlayerListPanel.Buttons.RefinementDecide = uiButton;
							EventDelegate.Add( uiButton.onClick, m_selectPlayerListPanel.OnButtonClick );
						}
					}
					// リセットボタン
					buttonObject = UnityExtention.FindChildPath( panelObject, "Button_Reset" );
					if ( buttonObject != null ) {
						UIButton	uiButton = buttonObject.GetComponent<UIButton>();
						if ( uiButton != null ) {
							m_selectPlayerListPanel.Buttons.RefinementReset = uiButton;
							EventDelegate.Add( uiButton.onClick, m_selectPlayerListPanel.OnButtonClick );
						}
					}
				}
			}
			
			// 選択用ドラム（ソート）の設定
			obj = UnityExtention.FindChild( playerSelectListObject, PANEL_SET_NAME_DRUMROLL_SORT, true );
			if ( obj != null ) {
				AddChild( uiRoot, obj );

				// Mirrors the filter setup above, but uses the sort set, whose inner
				// UIDrumrollWindow becomes the panel's sort drumroll.
				m_sortSettingWindow = new AppUIPlayerListSortSettingWindow( parentScene, obj );
				
				GameObject	panelObject = null;
				panelObject = UnityExtention.FindChild( obj, "Panel_Drumroll_Window_2", true );
				if ( panelObject != null ) {
					// パネルごと紐づける
					if ( m_selectPlayerListPanel != null ) {
						m_selectPlayerListPanel.Drumroll.Sort = panelObject.GetComponent<UIDrumrollWindow>();
					}
					
					GameObject buttonObject = null;
					// キャンセルボタン
					buttonObject = UnityExtention.FindChildPath( panelObject, "Button_Cancel" );
					if ( buttonObject != null ) {
						UIButton	uiButton = buttonObject.GetComponent<UIButton>();
						if ( uiButton != null ) {
							m_selectPlayerListPanel.Buttons.SortCancel = uiButton;
							EventDelegate.Add( uiButton.onClick, m_selectPlayerListPanel.OnButtonClick );
						}
					}
					// 決定ボタン
					buttonObject = UnityExtention.FindChildPath( panelObject, "Button_Decide" );
					if ( buttonObject != null ) {
						UIButton	uiButton = buttonObject.GetComponent<UIButton>();
						if ( uiButton != null ) {
							m_selectPlayerListPanel.Buttons.SortDecide = uiButton;
							EventDelegate.Add( uiButton.onClick, m_selectPlayerListPanel.OnButtonClick );
						}
					}
					// リセットボタン
					buttonObject = UnityExtention.FindChildPath( panelObject, "Button_Reset" );
					if ( buttonObject != null ) {
						UIButton	uiButton = buttonObject.GetComponent<UIButton>();
						if ( uiButton != null ) {
							EventDelegate.Add( uiButton.onClick, m_selectPlayerListPanel.OnButtonClick );
						}
					}
				}
			}
			
			// 既定値でソートにしておく
			if ( m_selectPlayerListPanel != null ) {
				// The list panel starts in sort mode for its drumroll.
				m_selectPlayerListPanel.drumrollShowType = SelectPlayerListPanel.DrumrollShowType.Sort;
			}

		}
		
		public SelectPlayerListPanel selectPlayerListPanel { get { return m_selectPlayerListPanel; } }
		public void Dispose()
		{
		}
		
		// 野手データの設定
		public void SetFielderInfoList( List<PlayerInfo> playerInfoList )
		{
			m_fielderInfoList = playerInfoList;
		}
		
		// 投手データの設定
		public void SetPitcherInfoList( List<PlayerInfo> pitcherInfoList )
		{
			m_pitcherInfoList = pitcherInfoList;
		}
		
		// 監督一覧のデータを設定
		public void SetManagerInfoList( List<ManagerCard> managerInfoList )
		{
			m_managerInfoList = managerInfoList;
		}
		
		// ドラムロールの種類を設定
		public void SetType( SelectPlayerListPanel.ListType type )
		{
			m_selectPlayerListPanel.Type = type;
		}
		
		/// <summary>
		/// Worked example: with fielder and pitcher lists set and the manager list null, choosing
		/// Pitcher first activates the player panel. It then disables the pitcher tab and toggles
		/// it on, enables the fielder tab, and disables the manager tab. Last, it hides the manager
		/// tab object. Passing sound as false skips only the slide-in sound.
		/// </summary>
		public void SelectTabCategory( TabCategory tabCategory, bool sound=true )
		{
			switch( tabCategory ) {
			case TabCategory.Fielder:	// 野手表示
				{
					m_currentTabCategory = TabCategory.Fielder;
					
					m_panelPlayerListTabObject.SetActive( true );
					m_panelManagerListTabObject.SetActive( false );
					
					if (sound)
					{
						// SEを再生
						SeHandler.Instance.Play( SystemSeID.WindowSlideIn );
					}
					
					// The scroll position is reset before the list contents are replaced.
					m_playerListScrollView.ResetPosition();
					// 選手一覧を表示・再生
					m_selectPlayerListPanel.SetPlayerList( m_fielderInfoList, true, true, true, false );
					m_selectPlayerListPanel.AnimateList();
					
					m_fielderTabButton.Enabled = false;
					m_pictherTabButton.Enabled = (m_pitcherInfoList != null);
					m_managerTabButton.Enabled = (m_managerInfoList != null);
					
					m_fielderTabButton.SetToggleState( true );
				}
				break;
			case TabCategory.Pitcher:	// 投手表示
				{
					m_currentTabCategory = TabCategory.Pitcher;
					
					m_panelPlayerListTabObject.SetActive( true );
					m_panelManagerListTabObject.SetActive( false );
					
					if (sound)
					{
						// SEを再生
						SeHandler.Instance.Play( SystemSeID.WindowSlideIn );
					}
					
					// When no pitcher list is set, nothing is pushed and the panel is left as it
					// was, though the tab state below still switches to Pitcher.
					if ( m_pitcherInfoList != null ) {
						m_playerListScrollView.ResetPosition();
						// 選手一覧を表示・再生
						m_selectPlayerListPanel.SetPlayerList( m_pitcherInfoList, false, true, true, false );
						m_selectPlayerListPanel.AnimateList();
					}
						
					m_fielderTabButton.Enabled = (m_fielderInfoList != null);
					m_pictherTabButton.Enabled = false;
					m_managerTabButton.Enabled = (m_managerInfoList != null);
					
					m_pictherTabButton.SetToggleState( true );
				}
				break;
			case TabCategory.Manager:	// 監督表示
				{
					m_currentTabCategory = TabCategory.Manager;
					
					m_panelPlayerListTabObject.SetActive( false );
					m_panelManagerListTabObject.SetActive( true );
					
					if (sound)
					{
						// SEを再生
						SeHandler.Instance.Play( SystemSeID.WindowSlideIn );
					}
					
					// The player panel is deactivated above, so only the manager panel and its
					// scroll view are reset and animated.
					m_managerListScrollView.ResetPosition();
					// 監督一覧を表示・再生
					m_selectManagerListPanel.SetManagerList( m_managerInfoList );
					m_selectManagerListPanel.AnimateList();
					
					m_fielderTabButton.Enabled = (m_fielderInfoList != null);
					m_pictherTabButton.Enabled = (m_pitcherInfoList != null);
					m_managerTabButton.Enabled = false;
					m_managerTabButton.SetToggleState( true );
				}
				break;
			default:
				{
				}
				break;
			}
			
			// This runs for every category, None included. Afterwards the manager tab is visible
			// exactly when a manager list is set.
			if ( m_managerTabObject != null ) {
				bool isValidManagerInfo = (m_managerInfoList != null);
				m_managerTabObject.SetActive( isValidManagerInfo );
			}
		}
		
		// 野手一覧の要求
		private void OnClickFielderTabButton( object sender, object args )
		{
			SelectTabCategory( TabCategory.Fielder );
		}
		
		// 投手一覧の要求
		private void OnClickPitcherTabButton( object sender, object args )
		{
			SelectTabCategory( TabCategory.Pitcher );
		}

		// 監督一覧の要求
		private void OnClickManagerTabButton( object sender, object args )
		{
			SelectTabCategory( TabCategory.Manager );
		}

		// 絞り込みドラム要求
		private void OnClickFilterButton( object sender, object args )
		{
			if ( m_filterSettingWindow != null ) {
				m_filterSettingWindow.Open();
			}
		}
		
		// ソートドラム要求
		private void OnClickSortButton( object sender, object args )
		{
			if ( m_sortSettingWindow != null ) {
				m_sortSettingWindow.Open();
			}
		}
		
		// 切り替えボタン要求
		private void OnClickChangeButton( object sender, object args )
		{
			if ( onOpenChangeListButton != null ) {
			}
		}
		
		// 選手ミニカードアイテムタップ
		private void OnClickPlayerMiniCard( GameObject obj, PlayerInfo playerInfo )
		{
			if ( onSelectPlayerMiniPanel != null ) {
				// The category is the tab shown at tap time, so receivers can tell a fielder tap
				// from a pitcher tap.
				object[]	args = new object[3] { m_currentTabCategory, obj, playerInfo };
				onSelectPlayerMiniPanel( this, args );
			}
		}
		
		// 選手ミニカード詳細表示要求
		private void OnDoubleClickPlayerMiniCard( GameObject obj, PlayerInfo playerInfo )
		{
			// Opens the big card for this player under the team id held by ApplicationModel. It
			// then plays the click sound and raises onOpenPlayerMiniPanel, in that order.
			BigCardSceneWorker.AddBigCardScene( MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId, playerInfo.playerId, true );

			// SEを再生
			SeHandler.Instance.Play( SystemSeID.Click );
			
			if ( onOpenPlayerMiniPanel != null ) {
				object[]	args = new object[3] { m_currentTabCategory, obj, playerInfo };
				onOpenPlayerMiniPanel( this, args );
			}
		}
		
		// 監督ミニカードアイテムシングルタップ
		private void OnClickManagerMiniCard( GameObject obj, ManagerCard managerInfo )
		{
			if ( onSelectManagerMiniPanel != null ) {
				// For manager cards the category is always Manager, whatever tab is current.
				object[]	args = new object[3] { TabCategory.Manager, obj, managerInfo };
				onSelectManagerMiniPanel( this, args );
			}
		}
		
		// 監督ミニカードアイテムダブルタップ
		private void OnDoubleClickManagerMiniCard( GameObject obj, ManagerCard managerInfo )
		{
			// The manager is stored on the ContractFreeSceneWorker before the BigCard scene is
			// added. That worker must exist when a manager card is double-tapped.
			ContractFreeSceneWorker	cfsWorker = SceneManager.FindWorker<ContractFreeSceneWorker>();
			cfsWorker.SetBigCardManagerInfo( managerInfo );
			SceneManager.AddScene( ScenePattern.BigCard );
			
			// SEを再生
			SeHandler.Instance.Play( SystemSeID.Click );
			
			if ( onOpenManagerMiniPanel != null ) {
				object[]	args = new object[3] { TabCategory.Manager, obj, managerInfo };
				onOpenManagerMiniPanel( this, args );
			}
		}
		
		public void OnAdditionInfoSet( object addInfo )
		{
			// Forwards the object to the list panel, so the panel must have been found in the
			// constructor.
			m_selectPlayerListPanel.additionInfo = addInfo;
		}
		
		// 子の追加
		private static void AddChild( GameObject parent, GameObject child )
		{
			// Assigning the parent alone keeps the child's world pose. The three local resets that
			// follow place the child at the parent's origin with identity rotation and scale 1.
			child.transform.parent			= parent.transform;
			child.transform.localPosition	= Vector3.zero;
			child.transform.localRotation	= Quaternion.identity;
			child.transform.localScale		= Vector3.one;
		}
	}
}
