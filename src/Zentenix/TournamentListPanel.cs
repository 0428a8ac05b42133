/*
 * Fills one tournament row in a list and routes its button clicks. SetTournamentData takes a
 * TournamentInfo and the shared panel references, hides every action button, then uses the
 * tournament's status to choose which buttons, which state marker and which caption text to show.
 * All four buttons share OnClickButton, which checks UIButton.current and, for entry, re-entry and
 * browse, stores the tournament in TournamentSceneWorker.currentTournamentInfo before opening a
 * panel. The info button opens an InfoTournamentSceneManager scene or a web view, depending on
 * detailOpenStatus. SetTournamentData must run before any click, because the handlers read the
 * tournamentInfo and Panels values it assigns.
 */
using UnityEngine;
using Zentenix.ProtocolService.Param;
using System.Collections.Generic;
using TournamentStatus = Zentenix.Define.CommonDefine.TournamentStatus;
using PresentType = Zentenix.Define.CommonDefine.PresentType;

namespace Zentenix
{
	public class TournamentListPanel : MonoBehaviourExtends
	{
		/// <summary>
		/// Button references are set in the inspector; NoEntry is a plain GameObject rather than a
		/// button, so it gets no click handler and only shows a label.
		/// </summary>
		[System.Serializable]
		public class ButtonGroup
		{
			public UIButton TournamentInfo;
			public UIButton Entry;
			public UIButton ReEntry;
			public GameObject NoEntry;
			public UIButton Browse;
		}
		
		/// <summary>
		/// SetTournamentData overwrites these panel references with the ones the caller passes in,
		/// so any inspector values are replaced.
		/// </summary>
		[System.Serializable]
		public class PanelGroup
		{
			public UIElement Tournament;
			public UIElement Outline;
			public UIElement ReEntry;
			public UIElement Caution;
			public UIElement Browse;
		}
		
		public ButtonGroup Buttons;
		public PanelGroup Panels;
		
		[SerializeField]
		private UITexture Banner;
		public TournamentInfo tournamentInfo;
		public GameObject entryIcon;							// エントリーアイコン
		
		public GameObject stateEntry;
		public GameObject stateQualifying;
		public GameObject stateFinal;
		
		/// <summary>
		/// While this is false, OnClickButton returns at once and ignores every click; it starts
		/// out true.
		/// </summary>
		bool		m_uiEnabled = true;
		public bool	isEnabled{ get{ return m_uiEnabled; } set{ m_uiEnabled = value; } }
		
		/// <summary>
		/// The same handler is added to all four buttons, and OnClickButton tells them apart
		/// through UIButton.current.
		/// </summary>
		void Start()
		{
			EventDelegate.Add( Buttons.TournamentInfo.onClick, OnClickButton );
			EventDelegate.Add( Buttons.Entry.onClick, OnClickButton );
			EventDelegate.Add( Buttons.ReEntry.onClick, OnClickButton );
			EventDelegate.Add( Buttons.Browse.onClick, OnClickButton );
		}
		
		/// <summary>
		/// Clears the inspector and panel references so the destroyed row keeps none of them.
		/// </summary>
		public void OnDestroy()
		{
			Buttons.Browse			= null;
			Buttons.Entry			= null;
			Buttons.NoEntry			= null;
			Buttons.ReEntry			= null;
			Buttons.TournamentInfo	= null;
			
			Panels.Browse			= null;
			Panels.Caution			= null;
			Panels.Outline			= null;
			Panels.ReEntry			= null;
			Panels.Tournament		= null;
			
			Banner = null;
			entryIcon = null;
		}
		
		void Update()
		{
		}
		
		/// <summary>
		/// Each branch compares UIButton.current with one button, plays the push sound and acts on
		/// this row's tournamentInfo.
		/// </summary>
		public void OnClickButton()
		{
			if ( isEnabled == false ) { return; }
			
			if ( UIButton.current == Buttons.TournamentInfo )
			{
				SeHandler.Instance.Play( SE_TYPE.PUSH );
				OpenInfoDialog();
			}
			
			if ( UIButton.current == Buttons.Entry )
			{
				SeHandler.Instance.Play( SE_TYPE.PUSH );
				
				TournamentSceneWorker.currentTournamentInfo = tournamentInfo;
				// The caution window is activated before CheckEntry runs; the cast requires
				// Panels.Caution to be a TournamentCautionWindow, because otherwise `as` yields
				// null and the call throws.
				Panels.Caution.gameObject.SetActive( true );
				(Panels.Caution as TournamentCautionWindow).CheckEntry( tournamentInfo );
			}
			
			if ( UIButton.current == Buttons.ReEntry )
			{
				SeHandler.Instance.Play( SE_TYPE.PUSH );
				
				TournamentSceneWorker.currentTournamentInfo = tournamentInfo;
				// The panel object is activated first so that Open runs on an active GameObject.
				Panels.ReEntry.gameObject.SetActive( true );
				Panels.ReEntry.Open( tournamentInfo );
			}
			
			if ( UIButton.current == Buttons.Browse )
			{
				SeHandler.Instance.Play( SE_TYPE.PUSH );
				
				TournamentSceneWorker.currentTournamentInfo = tournamentInfo;
				// Closes the whole tournament panel before the browse panel opens for this
				// tournament.
				Panels.Tournament.Close();
				Panels.Browse.Open( tournamentInfo );
			}
		}
		
		/// <summary>
		/// Resets the row, then sets buttons, state marker, caption, banner and join icon from
		/// info; the row is activated only at the end, after it is fully set up.
		/// </summary>
		public void SetTournamentData( TournamentInfo info, TournamentPanel.PanelGroup panels )
		{
			// Each Status_N child replaces its serialized field only if the child is found, and
			// every marker that is found is hidden, so the switch below can turn on just one.
			GameObject go;
			
			// あった場合のみ代入（targetGameObjects用）
			if( (go = UnityExtention.FindChildPath(this.gameObject,"Status_1")) != null ) { stateEntry = go;			NGUITools.SetActive(stateEntry, false); }
			if( (go = UnityExtention.FindChildPath(this.gameObject,"Status_2")) != null ) { stateQualifying = go;	NGUITools.SetActive(stateQualifying, false); }
			if( (go = UnityExtention.FindChildPath(this.gameObject,"Status_3")) != null ) { stateFinal = go;			NGUITools.SetActive(stateFinal, false); }
			
			tournamentInfo = info;
			Panels.Tournament	= panels.This;
			Panels.Outline		= panels.Outline;
			Panels.ReEntry		= panels.ReEntry;
			Panels.Browse		= panels.Browse;
			Panels.Caution		= panels.Caution;
			
			// とりあえずボタンは全てOFF
			Buttons.Entry.gameObject.SetActive( false );
			Buttons.ReEntry.gameObject.SetActive( false );
			Buttons.Browse.gameObject.SetActive( false );
			Buttons.NoEntry.SetActive( false );
			
			// If the status matches no case, status stays empty and the caption label is cleared.
			string status = string.Empty;
			
			switch ( (TournamentStatus)tournamentInfo.tournamentStatus )
			{
				// ①エントリー前
				case TournamentStatus.GROUPINGFUN :
				{
					// Before entry opens, the Entry button is visible but disabled, so it cannot
					// be pressed.
					Buttons.Entry.gameObject.SetActive( true );
					Buttons.Entry.isEnabled = false;
					status = GetText( TextId.TOURNAMENT_SCHEDULED,
										new Dictionary<TextWildCard,string>
										{
											{TextWildCard._305, info.entryStartDate},
											{TextWildCard._306, info.commonEndDate}
										});
					
					// チケット参加条件あり
					if ( tournamentInfo.requiredTicketNum > 0 )
					{
						// With a ticket condition, a second line adds the ticket name, the
						// required count and the held count; for example, requiredTicketNum 2 puts
						// 2 in the required slot and ticketNum in the held slot.
						status += System.Environment.NewLine;
						status += GetText( TextId.TOURNAMENT_HEADER_CONDITION_ENTRY_ITEM,
											new Dictionary<TextWildCard,string>
											{
												{TextWildCard._836, TextManager.Instance.GetRewardItemName( PresentType.TOURNAMENT_ENTRY_TICKET, tournamentInfo.ticketId, 0 )},
												{TextWildCard._837, tournamentInfo.requiredTicketNum.ToString()},
												{TextWildCard._67, tournamentInfo.ticketNum.ToString()}
											});
					}
					
					// チケット参加条件なし
					else
					{
						status += System.Environment.NewLine;
						status += GetText( TextId.TOURNAMENT_HEADER_CONDITION_NO_ENTRY_ITEM );
					}
					
					break;
				}
				
				// ②１次予選エントリー中
				case TournamentStatus.QUALIFIERS :
				{
					NGUITools.SetActive( stateEntry, true );
					
					// A player who has already entered gets ReEntry; anyone else gets Entry, and
					// both cases use the same date range.
					if ( info.entryStatus == (int)TournamentEntryState.ENTRY )
					{
						Buttons.ReEntry.gameObject.SetActive( true );
						// エントリー完了、エントリー期間【開始日時～終了日時】
						status = GetText( TextId.TOURNAMENT_ENTRY_ENDED,
							new Dictionary<TextWildCard,string>
							{
								{TextWildCard._305, info.commonStartDate},
								{TextWildCard._306, info.commonEndDate}
							});
					}
					else
					{
						Buttons.Entry.gameObject.SetActive( true );
						// エントリー受付中、エントリー期間【開始日時～終了日時】
						status = GetText( TextId.TOURNAMENT_ENTRY_NOW,
							new Dictionary<TextWildCard,string>
							{
								{TextWildCard._305, info.commonStartDate},
								{TextWildCard._306, info.commonEndDate}
							});
					}
					
					// チケット参加条件あり
					if ( tournamentInfo.requiredTicketNum > 0 )
					{
						status += System.Environment.NewLine;
						status += GetText( TextId.TOURNAMENT_HEADER_CONDITION_ENTRY_ITEM,
											new Dictionary<TextWildCard,string>
											{
												{TextWildCard._836, TextManager.Instance.GetRewardItemName( PresentType.TOURNAMENT_ENTRY_TICKET, tournamentInfo.ticketId, 0 )},
												{TextWildCard._837, tournamentInfo.requiredTicketNum.ToString()},
												{TextWildCard._67, tournamentInfo.ticketNum.ToString()}
											});
					}
					
					// チケット参加条件なし
					else
					{
						status += System.Environment.NewLine;
						status += GetText( TextId.TOURNAMENT_HEADER_CONDITION_NO_ENTRY_ITEM );
					}
					
					break;
				}
				
				// ③１次予選の組み合わせ作成中
				case TournamentStatus.MAKECOMBINATION :
				{
					NGUITools.SetActive( stateQualifying, true );
					
					// エントリーしていない人は見えない
					Buttons.NoEntry.SetActive( true );
					// Only a missing UILabel component is checked here; the label's text depends
					// on whether the player has entered.
					UILabel NoLabel = UnityExtention.FindChild( Buttons.NoEntry, "Label", true ).GetComponent<UILabel>();
					if (NoLabel != null)
					{
						if ( info.entryStatus == (int)TournamentEntryState.ENTRY )
						{
							NoLabel.text = GetText( TextId.TOURNAMENT_REGISTERED );
						}
						else
						{
							NoLabel.text = GetText( TextId.TOURNAMENT_NO_ENTRY );
						}
					}

					// エントリー期間終了！組み合わせ作成中です
					if ( string.IsNullOrEmpty( info.commonStartDate ) )
					{
						// An empty commonStartDate selects the matchmaking text; any other value
						// selects the entry-ended text.
						status = GetText(TextId.TOURNAMENT_MAKE_MATCH);
					}
					else
					{
						status = GetText(TextId.TOURNAMENT_ENTRY_END);
					}
					break;
				}
				
				// ④１次予選中
				case TournamentStatus.INPROGRESS :
				{
					NGUITools.SetActive( stateQualifying, true );
					Buttons.Browse.gameObject.SetActive( true );
					
					// When entryStatus is 0, the Browse button is visible but disabled.
					if ( info.entryStatus == 0 )
					{
						Buttons.Browse.isEnabled = false;
					}
					// 予選通過者決定戦中！【開始日時～終了日時】
					status = GetText( TextId.TOURNAMENT_FINALGAME_NOW,
							new Dictionary<TextWildCard,string>
							{
								{TextWildCard._305, info.commonStartDate},
								{TextWildCard._306, info.commonEndDate}
							});
					break;
				}
				
				// ⑤１次予選結果閲覧中、本戦開催中
				case TournamentStatus.BROWSE :
				{
					NGUITools.SetActive( stateFinal, true );
					// 【開始日時～終了日時】
					Buttons.Browse.gameObject.SetActive( true );
					// This case and TOURNAMENT_END use resultEndDate for the end of the range
					// instead of commonEndDate.
					status = GetText( TextId.TOURNAMENT_RESULT_NOW,
							new Dictionary<TextWildCard,string>
							{
								{TextWildCard._305, info.commonStartDate},
								{TextWildCard._306, info.resultEndDate}
							});
					break;
				}
				
				// 本戦終了表記
				case TournamentStatus.TOURNAMENT_END :
				{
					NGUITools.SetActive( stateFinal, true );
					Buttons.Browse.gameObject.SetActive( true );
					status = GetText( TextId.TOURNAMENT_RESULT_CONFIRM,
							new Dictionary<TextWildCard,string>
							{
								{TextWildCard._305, info.commonStartDate},
								{TextWildCard._306, info.resultEndDate}
							});
					break;
				}
			}
			
			// 詳細を見るボタンは常に出す
			Buttons.TournamentInfo.gameObject.SetActive( true );

			// If the caption child or its UILabel is missing, the status text is simply not shown.
			GameObject obj = UnityExtention.FindChild(this.gameObject, "Label_Caption", true);
			if ( obj != null )
			{
				UILabel label = obj.GetComponent<UILabel>();
				if ( label != null )
				{
					label.text = status;
				}
			}
            
			MonoBehaviourSingleton<BannerManager>.Instance.SetBanner(Banner, BannerManager.Scene.Tournament, info.bannerUrl);
			
			// entryIcon is looked up again on every call; it is shown only when entryStatus is 1.
			entryIcon = UnityExtention.FindChild( this.gameObject, "Icon_Join", true );
			if ( entryIcon != null )
			{
				if ( tournamentInfo.entryStatus == 1 )
				{
					entryIcon.SetActive(true);
				}
				else
				{
					entryIcon.SetActive(false);
				}
			}
			
			// アクティブにする
			this.gameObject.SetActive( true );
		}
		
		/// <summary>
		/// Releases the input guard set in OpenInfoDialog, then starts the info scene with this
		/// row's tournament.
		/// </summary>
		private void OnInitializedInfo( object sender, object args )
		{
			WindowManager.InputGuard(false);
			InfoTournamentSceneManager infoTournamentScene = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem().GetUIScene<InfoTournamentSceneManager>();
			infoTournamentScene.Start( tournamentInfo );
		}
		
		private void OnClosedInfo( object sender, object args )
		{
			
		}
		
		/// <summary>
		/// When detailOpenStatus is 2, an in-app info scene is created and registered, and input
		/// stays blocked until its onInitialized event fires. Any other value opens bonusUrl in a
		/// web view. If no AppUISystem exists, nothing happens.
		/// </summary>
		public void OpenInfoDialog()
		{
			if ( tournamentInfo.detailOpenStatus == 2 )
			{
				AppUISystem appUISystem = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
				if ( appUISystem != null )
				{
					WindowManager.InputGuard(true);
		            InfoTournamentSceneManager infoTournamentScene = InfoTournamentSceneManager.CreateSceneManager(null);
		            appUISystem.AddUIScene( infoTournamentScene );
					
		            // The handlers are attached after AddUIScene; OnClosedInfo does nothing.
		            infoTournamentScene.onInitialized += OnInitializedInfo;
					infoTournamentScene.onClosed += OnClosedInfo;
				}
			}
			else
			{
				WebViewHelper.Open( tournamentInfo.bonusUrl, true );
			}
		}
	}
}
