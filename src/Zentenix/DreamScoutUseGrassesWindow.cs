/*
 * Asks how to pay for a DreamScout glasses use, showing one of three panels: use glasses items,
 * use balls when items are short, or buy balls when both are short. Open takes four counts and
 * Setup picks the panel and fills its texts. The two confirm buttons send
 * GetDreamScoutGameHiddenPlayerInfo with payType 0 or 1; a successful response is forwarded to the
 * HighAndLowGame window, and a ball-paid request also refreshes point info and the top bar. The
 * buy button closes this window and opens the shop, whose success callback reopens it with the new
 * ball balance.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix.ProtocolService;

namespace Zentenix
{
	public class DreamScoutUseGrassesWindow : AppUIWindow
	{
		private AppUIButton			m_useGrassesButton;
		private AppUIButton			m_useTsukuBallButton;
		private AppUIButton			m_buyButton;

		private AppUIButton			m_cancelButton;
		private AppUIButton			m_cancelTsukuBallButton;
		private AppUIButton			m_cancelBuyButton;

		private AppUILabel			m_useGrassesCaption;
		private AppUILabel			m_useTsukuBallCaption;
		private AppUILabel			m_useTsukuBallNeedCaption;
		private AppUILabel			m_buyTsukuBallCaption;
		private AppUILabel			m_buyTsukuBallNeedCaption;

		/// <summary>
		/// Counts from the last Setup, kept so the buy flow can reopen the window with the same
		/// item numbers.
		/// </summary>
		private int					currentItemNum;
		private int					currentNeedItemNum;
		private int					currentTsukuballNum;
		private int					currentNeedTsukuballNum;


		public DreamScoutUseGrassesWindow( AppUIControl parent, GameObject go ) : base( parent, go, AppUIWindow.Type.None, true, true )
		{
			InitializeUI();
		}

		public void InitializeUI()
		{
			// All three cancel buttons share OnClickCancel, which only closes the window.
			m_cancelButton = GetButton( "Panel_Common_DreamScout_Scout_Glasses/1/Button_Cancel" );
			if( m_cancelButton != null )
			{
				m_cancelButton.onClick += OnClickCancel;
			}
			m_cancelTsukuBallButton = GetButton( "Panel_Common_DreamScout_Scout_Glasses/2/Button_Cancel" );
			if( m_cancelTsukuBallButton != null )
			{
				m_cancelTsukuBallButton.onClick += OnClickCancel;
			}
			m_cancelBuyButton = GetButton( "Panel_Common_DreamScout_Scout_Glasses/3/Button_Cancel" );
			if( m_cancelBuyButton != null )
			{
				m_cancelBuyButton.onClick += OnClickCancel;
			}
			// Panel 1 confirms with payType 0, panel 2 with payType 1, and panel 3 leads to the
			// shop.
			m_useGrassesButton = GetButton( "Panel_Common_DreamScout_Scout_Glasses/1/Button_OK" );
			if( m_useGrassesButton != null )
			{
				m_useGrassesButton.onClick += OnClickUseGrasses;
			}
			m_useTsukuBallButton = GetButton( "Panel_Common_DreamScout_Scout_Glasses/2/Button_OK" );
			if( m_useTsukuBallButton != null )
			{
				m_useTsukuBallButton.onClick += OnClickUseTsukuBall;
			}
			m_buyButton = GetButton( "Panel_Common_DreamScout_Scout_Glasses/3/Button_Buy" );
			if( m_buyButton != null )
			{
				m_buyButton.onClick += OnClickBuyTsukuBall;
			}
			m_useGrassesCaption = GetLabel( "Panel_Common_DreamScout_Scout_Glasses/1/Label_Count" );
			m_useTsukuBallCaption = GetLabel( "Panel_Common_DreamScout_Scout_Glasses/2/Label_Count" );
			m_useTsukuBallNeedCaption = GetLabel( "Panel_Common_DreamScout_Scout_Glasses/2/Label_Caption" );
			m_buyTsukuBallCaption = GetLabel( "Panel_Common_DreamScout_Scout_Glasses/3/Label_Count" );
			m_buyTsukuBallNeedCaption = GetLabel( "Panel_Common_DreamScout_Scout_Glasses/3/Label_Caption" );
		}

		/// <summary>
		/// 開く
		/// </summary>
		public override void Open( System.Object args )
		{
			// args must be a List<int> of item count, needed items, ball count and needed balls;
			// if it does not hold exactly four values, Setup is skipped and the panels keep the
			// state of the last Setup.
			List<int> argList = ( List<int> )args;
			if( argList.IsNullOrEmpty() == false )
			{
				if( argList.Count == 4 )
				{
					Setup( argList[0], argList[1], argList[2], argList[3] );
				}
			}
			Open();
		}

		// 使用
		public void UseGlasses()
		{
			// Sends the payType 0 request without closing this window, unlike the panel 1 button.
			RequestGetDreamScoutGameHiddenPlayerInfo( 0 );
		}

		/// <summary>
		/// The three panel conditions exclude each other and cover every case, so one panel is
		/// active: e.g. 2 items needing 3 with 5 balls needing 5 shows panel 2, while 2 items and 4
		/// balls shows panel 3.
		/// </summary>
		private void Setup( int itemNum, int needItemNum, int ballNum, int needBallNum )
		{
			GameObject caption;

			caption = GetGameObjectFromPath( "Panel_Common_DreamScout_Scout_Glasses/1" );
			if( caption != null )
			{
				caption.SetActive( itemNum >= needItemNum );
			}
			caption = GetGameObjectFromPath( "Panel_Common_DreamScout_Scout_Glasses/2" );
			if( caption != null )
			{
				caption.SetActive( itemNum < needItemNum && ballNum >= needBallNum );
			}
			caption = GetGameObjectFromPath( "Panel_Common_DreamScout_Scout_Glasses/3" );
			if( caption != null )
			{
				caption.SetActive( itemNum < needItemNum && ballNum < needBallNum );
			}
			currentItemNum = itemNum;
			currentNeedItemNum = needItemNum;
			currentTsukuballNum = ballNum;
			currentNeedTsukuballNum = needBallNum;
			AppUILabel textLavel = GetLabel( "Panel_Common_DreamScout_Scout_Glasses/1/Label_Caption" );
			textLavel.Text = GetText( TextId.EVENT_DREAMSCOUT_H_AND_L_ITEM_DIALOG_1,
				new Dictionary<TextWildCard, string> { { TextWildCard.EVENT_DREAMSCOUT_USE_ITEM_COUNT, needItemNum.ToString() } } );

			// REST_COUNT is the items left after use, e.g. 5 held and 3 needed shows 2; it goes
			// negative when items are short, but panel 1 is hidden then.
			m_useGrassesCaption.Text = GetText( TextId.EVENT_DREAMSCOUT_H_AND_L_ITEM_DIALOG_2,
				new Dictionary<TextWildCard, string> {
					{ TextWildCard.EVENT_DREAMSCOUT_PRESENT_COUNT, currentItemNum.ToString() },
					{ TextWildCard.EVENT_DREAMSCOUT_REST_COUNT, ( currentItemNum - currentNeedItemNum ).ToString() } } );

			m_useTsukuBallCaption.Text = GetText( TextId.EVENT_DREAMSCOUT_H_AND_L_ITEM_DIALOG_TSUKUBALL_COUNT,
				new Dictionary<TextWildCard, string> {
					{ TextWildCard.EVENT_DREAMSCOUT_TSUKUBALL_PRESENT_COUNT, currentTsukuballNum.ToString() } } );

			m_useTsukuBallNeedCaption.Text = GetText( TextId.EVENT_DREAMSCOUT_H_AND_L_ITEM_DIALOG_TSUKUBALL_1,
				new Dictionary<TextWildCard, string> {
					{ TextWildCard.EVENT_DREAMSCOUT_TSUKUBALL_USE_COUNT, currentNeedTsukuballNum.ToString() } } );

			// Panels 2 and 3 each show the same ball count and needed-ball text in their own
			// labels.
			m_buyTsukuBallCaption.Text = GetText( TextId.EVENT_DREAMSCOUT_H_AND_L_ITEM_DIALOG_TSUKUBALL_COUNT,
				new Dictionary<TextWildCard, string> {
					{ TextWildCard.EVENT_DREAMSCOUT_TSUKUBALL_PRESENT_COUNT, currentTsukuballNum.ToString() } } );

			m_buyTsukuBallNeedCaption.Text = GetText( TextId.EVENT_DREAMSCOUT_H_AND_L_ITEM_DIALOG_TSUKUBALL_1,
				new Dictionary<TextWildCard, string> {
					{ TextWildCard.EVENT_DREAMSCOUT_TSUKUBALL_USE_COUNT, currentNeedTsukuballNum.ToString() } } );
		}

		// キャンセル.
		private void OnClickCancel( System.Object sender, System.Object args )
		{
			Close();
		}

		// グラス使用.
		private void OnClickUseGrasses( System.Object sender, System.Object args )
		{
			// The request is sent and the window closes at once; the response is handled after the
			// window is closed.
			RequestGetDreamScoutGameHiddenPlayerInfo( 0 );
			Close();
		}

		// つくボのつかいかた.
		private void OnClickUseTsukuBall( System.Object sender, System.Object args )
		{
			RequestGetDreamScoutGameHiddenPlayerInfo( 1 );
			Close();
		}

		// つくボをかう.
		private void OnClickBuyTsukuBall( System.Object sender, System.Object args )
		{
			// On a successful purchase the window reopens with the stored item numbers and
			// ApplicationModel's vm balance as the new ball count, so Setup picks the panel again;
			// on failure it stays closed.
			System.Action<bool> action = delegate( bool resultOk )
			{
				if( resultOk )
				{
					List<int> args2 = new List<int>() {
						currentItemNum,
						currentNeedItemNum,
						MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm,
						currentNeedTsukuballNum,
					};
					Open( args2 );
				}
			};

			// Closed before the shop opens; the purchase callback is the only path back to this
			// window from here.
			Close();
			MonoBehaviourSingleton<ShopTsukutamaHelper>.Instance.Open( action );
		}

		//グラスアイテムを使用.
		private void RequestGetDreamScoutGameHiddenPlayerInfo( int payType )
		{
			GetDreamScoutGameHiddenPlayerInfo protocol = new GetDreamScoutGameHiddenPlayerInfo();
			// The same payType is passed on to the response handler, where 1 also triggers the
			// point refresh.
			protocol.request.payType = payType;

			protocol.onReceiveResponse += delegate( Zentenix.ProtocolService.ProtocolServiceBase s )
			{
				GetDreamScoutGameHiddenPlayerInfo.Response response = ( GetDreamScoutGameHiddenPlayerInfo.Response )s.responseObject;
				// Status 0 is success; any other value releases the input guard and shows the
				// status error dialog.
				if( response.status == 0 )
				{
					OnReceiveGetDreamScoutGameHiddenPlayerInfo( ( GetDreamScoutGameHiddenPlayerInfo )s, payType );
				}
				else
				{
					WindowManager.InputGuard( false );
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog( ( Zentenix.Define.ErrorCode.StatusCode )response.status, ( SystemDialogManager.Button b ) =>
					{
						// On the event-closed status the parent scene goes back to main; any other
						// error just closes this window.
						if( response.status == (int)Zentenix.Define.ErrorCode.StatusCode.EDreamScoutEventClose )
						{
							// イベント終了
							DreamScoutSceneManager parentScene = ( DreamScoutSceneManager )ParentScene;
							if( parentScene != null )
							{
								parentScene.GoToMain();
							}
						}
						else
						{
							Close();
						}
					} );
				}
			};

			ProtocolManager.RequestSimple<GetDreamScoutGameHiddenPlayerInfo>( protocol );
		}

		private void OnReceiveGetDreamScoutGameHiddenPlayerInfo( GetDreamScoutGameHiddenPlayerInfo info, int payType )
		{
			// The parent must be a DreamScoutSceneManager whose HighAndLowGame window is a
			// DreamScoutHighAndLowGameWindow, or these casts throw.
			DreamScoutSceneManager parentScene = ( DreamScoutSceneManager )Parent;
			AppUIWindow window = parentScene.GetWindow( DreamScoutSceneManager.WindowType.HighAndLowGame );

			DreamScoutHighAndLowGameWindow hlWindow = ( DreamScoutHighAndLowGameWindow )window;
			// The game window's glasses button is refreshed with the response's item counts before
			// the player card is passed on.
			hlWindow.SetGrassesButton( info.response.itemNum, info.response.requireItemNum );
			hlWindow.UseGrasses( info.response.playerCard, info.response.itemNum, info.response.requireItemNum, false );

			// After a ball-paid request the point balances are fetched again.
			if( payType == 1 )
			{
				GetPointInfo();
			}
		}
		
		// 購入ポイント覚醒ポイントを取得.
		private GetPointInfo GetPointInfo( System.Action<GetPointInfo.Response> onAction = null )
		{
			var service = new Zentenix.ProtocolService.GetPointInfo();
			// 通信
			ProtocolManager.RequestUsual<GetPointInfo>( service, ( s ) =>
				{
					// The old point info is kept so the top bar can animate ap and vm from the old
					// values to the new ones.
					var opt = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo;
					
					// 取得した情報を割り当てる
					MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo = service.response.pointInfo;

					// TOPBARの表示更新
					TopBarSceneWorker topbar = SceneManager.FindWorker<TopBarSceneWorker>();
					// BarのUIアニメーション
					if( topbar != null )
					{
						topbar.ChangeYPAnimation( opt.ap, service.response.pointInfo.ap );
						topbar.ChangeYCAnimation( opt.vm, service.response.pointInfo.vm );
					}
					
					if( onAction != null )
					{
						onAction.Call( service.response );
					}
				}
			);
			
			return service;
		}		
	}
}
