/*
 * Runs the title screen of the login flow. On Awake it saves the bottom buttons' positions and
 * wires the buttons to their handlers, and StartSequence fills the labels and hides or disables
 * widgets by platform and by the refunding-term flag. Pressing start disables the buttons and
 * plays the fade tweens; when a tween finishes, StartGame either sends a login request or first
 * chains login-type and terms dialogs through ConfirmPanel. The login response is either copied
 * into the model before a scene change, turned into an error dialog, or answered by calling
 * StartGame again with a forced create flag. Account succession runs as a coroutine state machine
 * over successionStatus, and the support button reuses a server session id for 30 seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Zentenix.ProtocolService;
using Zentenix.Define;
using Zentenix.ProtocolService.Param;
using com.dorbetor.Service;

namespace Zentenix.LoginNew.Sequence
{
	//------------------------------------------------------------------------
	/// <summary>
	/// タイトルシーケンス
	/// </summary>
	[Serializable]
	public class TitleSequence : SequenceBase
	{
		#region 引き継ぎ状態
		/// <summary>
		/// Steps of the succession coroutine. CoDataSuccession reads successionStatus on each loop
		/// pass, and the dialog callbacks write the next step into it.
		/// </summary>
		enum SuccessionStatus
		{
			/// <summary>
			/// Entry step. OnSuccession resets to it before each run, so every run starts at the
			/// selection dialog.
			/// </summary>
			StartSelect,
			NoticeConfirm,		//!< 手続き注意コーションメッセージ
			CodeInput,			//!< 引き継ぎコード入力
			SuccessionExec,		//!< 引き継ぎ実行
			ErrorMaintenance,	//!< メンテナンス中エラー
			ErrorInputCode,		//!< アカウントパスワード入力エラー
			ErrorBan,			//!< アカウントバンエラー
			ErrorAlready,		//!< 引き継ぎ済みエラー
			ErrorOther,			//!< その他のエラー
			OverWriteConfirm,	//!< 上書き前のコーションダイアログ
			OverWriteFinalConfirm,//!< 上書き最終確認ダイアログ
			SuccessionComplite, //!< 引き継ぎ正常完了
		};
		#endregion

		#region フィールド
		// タイトル開始SEのID
		private const int TitleStartSeId = 5;
		// タイトルBGMのID
		private const int TitleBgmId = 1;

		/// <summary>
		/// Scene-assigned widgets. Awake and StartSequence use them without null checks, so each
		/// must be set on the component.
		/// </summary>
		public UILabel CustomerCode;
		public UILabel ClientVersion;
		public UILabel AssetVersion;
		public UILabel LicenseNPB;
		public UILabel LicenseSamurai;
		public UIButtonCustom StartButton;
		public UIEventTrigger StartTapArea;
		public UIButtonCustom WebButton;
		public UIButtonCustom SupportButton;
		public UIButtonCustom PolicyButton;
		public UIButtonCustom ClearCacheButton;
		public UIButtonCustom SuccessionButton;
		public UIButtonCustom RecommendButton;
		public UIButtonCustom GraphicsSettingsButton;
		[SerializeField]
		private UIButtonCustom LicenseButton;
		[SerializeField]
		private UIButtonCustom PaybackButton;
		[SerializeField]
		private UISprite TitleBg;
		[SerializeField]
		private GameObject TitleEffect;
		[SerializeField]
		private GameObject TitleLogo;
		[SerializeField]
		private UIButtonCustom PrivacyPolicyButotn;

		/// <summary>
		/// Opens and closes the login-type, terms, succession, code-input and completion dialogs.
		/// Its onCloseFinish event is used to chain one dialog to the next step.
		/// </summary>
		public LoginConfirmationPanel ConfirmPanel;

		/// <summary>
		/// Found by child name in Awake and may stay null, so StartSequence checks both before
		/// hiding them.
		/// </summary>
		private GameObject CustomerCodeCaption = null;
		private GameObject CustomerCodeBg = null;
		/// <summary>
		/// Holds the five bottom buttons and each one's local position as it was at Awake, keyed by
		/// button. Dictionary.Add throws if the same button reference appears twice in the array.
		/// </summary>
		private UIButtonCustom[] bottomButtons;
		private Dictionary<UIButtonCustom, Vector3> bottomButtonInitialPositions;

		/// <summary>
		/// Button chosen in the login-type dialog and read by LoginTypeForm_onCloseFinish. -1 means
		/// no choice, and it is set back to -1 after each use.
		/// </summary>
		private int buttonId = -1;

		private SuccessionStatus successionStatus = SuccessionStatus.StartSelect;

		private bool isSuccessionApiLock;
		private bool isSuccessionApiWait;
		/// <summary>
		/// Last support session id and the time it arrived. The default DateTime is far in the
		/// past, so the first support press always requests a new id.
		/// </summary>
		private string cachedSessionId;
		private DateTime getSessionIDTimeStamp;
		#endregion

		#region メソッド
		// TweenCallBack時の処理
		public override void startPlayTween_onFinished()
		{

		}

		protected override void Awake()
		{
			Id = Sequences.Title;
			base.Awake();

			// @Fix 元のままだとダブルクリック時にシーン遷移がビッグリするため
			if ( startPlayTween != null )
			{
				// Detaches the base tween-finished handler. The start flow instead ends through
				// StartButton_PlayTween_onFinished, which EnableStartButton(false) attaches to the
				// start button's other tweens.
				EventDelegate.Remove( startPlayTween.onFinished, startPlayTween_onFinished );
			}

			bottomButtons = new[] { WebButton, SupportButton, PolicyButton, SuccessionButton, RecommendButton };
			bottomButtonInitialPositions = new Dictionary<UIButtonCustom, Vector3>();
			foreach( var button in bottomButtons )
			{
				// Each button's local position is saved before any StartSequence code hides or
				// moves widgets.
				bottomButtonInitialPositions.Add( button, button.gameObject.transform.localPosition );
			}

			// The start button and the tap area both call OnStart, so either one begins the start
			// transition.
			EventDelegate.Add( StartButton.onClick, OnStart );
			EventDelegate.Add( StartTapArea.onClick, OnStart );
			EventDelegate.Add( WebButton.onClick, OnWeb );
			EventDelegate.Add( SupportButton.onClick, OnSupport );
			EventDelegate.Add( PolicyButton.onClick, OnPolicy );
			EventDelegate.Add( ClearCacheButton.onClick, OnClearCache );
			EventDelegate.Add( SuccessionButton.onClick, OnSuccession );
			EventDelegate.Add( RecommendButton.onClick, OnRecommend );
			EventDelegate.Add( GraphicsSettingsButton.onClick, OnGraphicsSettings );
			EventDelegate.Add( LicenseButton.onClick, OnLicense );
			EventDelegate.Add( PaybackButton.onClick, OnPayback );
			EventDelegate.Add( PrivacyPolicyButotn.onClick, OnPrivacyPolicy );
			// Looked up by name under this object; a missing child leaves the field null rather
			// than failing here.
			CustomerCodeCaption = gameObject.FindChild( "Label_Caption", true );
			CustomerCodeBg = gameObject.FindChild( "User_Code", true );

			// 初期化
			buttonId = -1;
		}

		protected override void StartSequence()
		{
			base.StartSequence();

			// The labels are filled only when a TextManager instance exists; otherwise they keep
			// their scene text.
			TextManager textManager = MonoBehaviourSingleton<TextManager>.Instance;
			if ( textManager != null )
			{
				LicenseNPB.text = textManager.GetText( TextId.TITLE_LICENSE_CONTENT );
				LicenseSamurai.text = textManager.GetText( TextId.TITLE_LICENSE_CONTENT_SAMURAI );

				var customerCode = MonoBehaviourSingleton<ApplicationModel>.Instance.AccountInfo.CustomerCode;
				// With no customer code yet, for example before the first login, an info text is
				// shown in the code label instead.
				if ( string.IsNullOrEmpty( customerCode ) )
				{
					customerCode = textManager.GetText( TextId.TITLE_CODE_INFO );
				}
				CustomerCode.text = customerCode;

				var clientVersion =
					textManager.GetText( TextId.TITLE_VERSION_NUMBER, new Dictionary<TextWildCard, string>
					{
						{ TextWildCard.VesionNumber, SystemSetting.DisplayClientVersion }
					} );
				ClientVersion.text = clientVersion;

				// An asset version of 12 displays as "[ 12 ]".
				AssetVersion.text = string.Format( "[ {0} ]", MonoBehaviourSingleton<PrefsManager>.Instance.AssetVersion );
			}

			// In a CBT build the succession button stays visible but takes no input, and every
			// child sprite and label is tinted half grey so it looks disabled.
			if( SystemSetting.IsCBTVersion == true )
			{
				//check hide succession for CBT
				SuccessionButton.AllowInput = false;
				var color = new UnityEngine.Color( 0.5f, 0.5f, 0.5f );
				foreach( var sprite in SuccessionButton.GetComponentsInChildren<UISprite>() ) {
					sprite.color = color;
				}

				foreach( var label in SuccessionButton.GetComponentsInChildren<UILabel>() ) {
					label.color = color;
				}
			}

			// In an Apple build the customer code, its caption and background, and the recommend,
			// web and support buttons are hidden.
			if( SystemSetting.IsAppleVersion == true )
			{
				// Apple版UI非表示化
				CustomerCode.gameObject.SetActive( false );
				if ( CustomerCodeCaption != null ) {
					CustomerCodeCaption.SetActive( false );
				}
				if( CustomerCodeBg != null ) {
					CustomerCodeBg.SetActive( false );
				}
				RecommendButton.gameObject.SetActive( false );
				WebButton.gameObject.SetActive( false );
				SupportButton.gameObject.SetActive( false );
			}

			// Graphics settings appear only on mobile platforms outside the refunding term.
			// SetWidgetsStateInService applies the same rule again.
			GraphicsSettingsButton.gameObject.SetActive( Application.isMobilePlatform && ! MonoBehaviourSingleton<SystemSetting>.Instance.isRefundingTerm );
			// Hidden at start on every platform; Connect can turn it back on after a successful
			// Noah connection.
			RecommendButton.gameObject.SetActive( false );
			// During the refunding term this passes false, which switches the screen to its closed
			// layout.
			SetWidgetsStateInService( !MonoBehaviourSingleton<SystemSetting>.Instance.isRefundingTerm );

			AdjustButtonPosition();

			if ( NoahUnity.NoahHandler.CreateInstance( gameObject ) == false )
			{
				NoahUnity.NoahHandler.Reconnect();
			}
		}

		/// <summary>
		/// With serviceActive true, shows the normal background, logo, effect and start controls
		/// and hides payback and license. With false, swaps the background sprite, hides those
		/// widgets, shows payback and license, and forces recommend and graphics settings off.
		/// </summary>
		private void SetWidgetsStateInService(bool serviceActive)
		{
			TitleBg.spriteName = serviceActive ? "UIParts_BG" : "UIParts_BG_final";

			PaybackButton.gameObject.SetActive( !serviceActive );

			LicenseButton.gameObject.SetActive( !serviceActive );
			TitleLogo.SetActive( serviceActive );
			TitleEffect.SetActive( serviceActive );
			StartButton.gameObject.SetActive( serviceActive );
			StartTapArea.gameObject.SetActive( serviceActive );
			if( !serviceActive ) {
				RecommendButton.gameObject.SetActive( false );
			}
			GraphicsSettingsButton.gameObject.SetActive( Application.isMobilePlatform && serviceActive );
		}

		private void AdjustButtonPosition()
		{
		}

		/// <summary>
		/// Stops the start sound effect so it does not keep playing after the sequence resets.
		/// </summary>
		public override void Reset()
		{
			base.Reset();

			CriSeHandler seHandler = SeHandler.Instance;
			if ( seHandler != null )
			{
				seHandler.Stop( TitleStartSeId );
			}
		}

		protected override void PlayStartSound()
		{
			base.PlayStartSound();
			// The title BGM starts together with the sequence's start sound and is stopped in
			// ResetStartSound.
			BGMHandler.DownloadAndPlayBgm( TitleBgmId );
		}

		protected override void ResetStartSound()
		{
			base.ResetStartSound();
			BGMHandler.StopBGM();
		}

		/// <summary>
		/// Empties Unity's cache, deletes the saved home-town data, then shows a one-button dialog
		/// whose OK reloads the Login scene. Without a TextManager no dialog appears and the scene
		/// is not reset.
		/// </summary>
		private void ClearCache()
		{
			Caching.CleanCache();
			MonoBehaviourSingleton<PrefsManager>.Instance.DeleteHomeTown();

			TextManager textManager = MonoBehaviourSingleton<TextManager>.Instance;
			if ( textManager != null )
			{
				Coroutine dialog = SystemDialogManager.Instance.ShowDialog_OneButton(
					textManager.GetText( TextId.TITLE_LAUNCHER ),
					textManager.GetText( TextId.TITLE_CACHE_CLEARED ),
					textManager.GetText( TextId.COMM_OK ), button =>
					{
						SceneManager.ResetScene( ScenePattern.Login );
					} );
			}
		}

		/// <summary>
		/// Compares against StartButton.isEnabled, so a second call with the same value does
		/// nothing. This relies on the other buttons matching the start button's state. The
		/// graphics, license, payback and privacy buttons are not touched.
		/// </summary>
		private void EnableButtons( bool enable )
		{
			if ( enable != StartButton.isEnabled )
			{
				StartTapArea.gameObject.SetActive( enable );
				StartButton.isEnabled = enable;
				WebButton.isEnabled = enable;
				SupportButton.isEnabled = enable;
				PolicyButton.isEnabled = enable;
				ClearCacheButton.isEnabled = enable;
				SuccessionButton.isEnabled = enable;
				RecommendButton.isEnabled = enable;
			}
		}

		/// <summary>
		/// Mirrors the start-press animation. Tweens in startPlayTween's group restart on enable
		/// and jump to their end on disable. Other tweens, on enable, are snapped to their end and
		/// disabled if ping-pong, or reset to the beginning if not. On disable they get the finish
		/// handler and play forward, so the end of that fade calls StartGame.
		/// </summary>
		private void EnableStartButton( bool enable )
		{
			EnableButtons( enable );

			// OnStartButtonPressedのロジックを再現する。
			// @see TitleCaptionController.OnStartButtonPressed
			//
			var tweenAlphas = StartButton.gameObject.GetComponentsInChildren<TweenAlpha>();
			foreach ( var tweenAlpha in tweenAlphas )
			{
				if ( tweenAlpha.tweenGroup == startPlayTween.tweenGroup )
				{
					if ( enable )
					{
						tweenAlpha.ResetToBeginning();
						tweenAlpha.PlayForward();
					}
					else
					{
						tweenAlpha.ResetToEnding();
					}
				}
				else
				{
					if ( enable )
					{
						if ( tweenAlpha.style == UITweener.Style.PingPong )
						{
							tweenAlpha.ResetToEnding();
							tweenAlpha.enabled = false;
						}
						else
						{
							tweenAlpha.ResetToBeginning();
						}
					}
					else
					{
					// 遷移に入る場合は、UITweenerの値を細工する。
						EventDelegate.Add( tweenAlpha.onFinished, StartButton_PlayTween_onFinished );
						tweenAlpha.PlayForward();
					}
				}
			}
		}

		// webボタンを押したとき
		private void OnWeb()
		{
			WebViewHelper.Open( UnifiedUrl.Id.WEB_BUTTON );
		}

		// supportボタンを押したとき
		private void OnSupport()
		{
			// When support is active, the page opens with a server session id; otherwise the plain
			// support URL opens.
			if( SystemSetting.IsSupportActive == true ) {
				GetWebSessionIdWithLogin();
			} else {
				WebViewHelper.Open( UnifiedUrl.Id.SUPPORT_BUTTON );
			}
		}

		/// <summary>
		/// Reuses the cached id when the last successful fetch was at most 30 seconds ago. For
		/// example, a fetch at 10:00:00 and a press at 10:00:20 (20 s) reuse the id, while a press
		/// at 10:00:45 sends a new request. The closed API is used during the refunding term.
		/// </summary>
		private void GetWebSessionIdWithLogin()
		{
			DateTime now = System.DateTime.Now;
			TimeSpan timeSpan = now - getSessionIDTimeStamp;
			if( timeSpan.TotalSeconds > 30 ) {
				if( MonoBehaviourSingleton<SystemSetting>.Instance.isRefundingTerm == true ) {
					var req = new ClosedGetWebSessionIdWithLogin();
					AccountInfo accountInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.AccountInfo;
					req.request.type = ( int )accountInfo.Type;
					req.request.key = accountInfo.Key;
					req.onReceiveResponse += OnReceiveClosedResponse;
					req.onReceiveResponseError += OnReceiveResponseError;
					ProtocolManager.Request( req );
				} else {
					var req = new Zentenix.ProtocolService.GetWebSessionIdWithLogin();
					AccountInfo accountInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.AccountInfo;
					req.request.type = ( int )accountInfo.Type;
					req.request.key = accountInfo.Key;
					req.onReceiveResponse += OnReceiveResponse;
					req.onReceiveResponseError += OnReceiveResponseError;
					ProtocolManager.Request( req );
				}
			} else {
				OpenSupportWeb( cachedSessionId );
			}
		}

		/// <summary>
		/// Status 0 stores the id and timestamp and opens the session page. Any other status opens
		/// the plain page without updating the timestamp, so the next press asks the server again.
		/// </summary>
		private void OnReceiveResponse( ProtocolServiceBase response )
		{
			Zentenix.ProtocolService.GetWebSessionIdWithLogin.Response _response = response.responseObject as Zentenix.ProtocolService.GetWebSessionIdWithLogin.Response;
			if( _response.status == 0 ) {
				getSessionIDTimeStamp = System.DateTime.Now;
				cachedSessionId = _response.sessionId;
				OpenSupportWeb( cachedSessionId );
			} else {
				WebViewHelper.Open( UnifiedUrl.Id.SUPPORT_BUTTON );
			}
		}

		/// <summary>
		/// Same handling as OnReceiveResponse, for the refunding-term API's response type.
		/// </summary>
		private void OnReceiveClosedResponse( ProtocolServiceBase response )
		{
			ClosedGetWebSessionIdWithLogin.Response _response = response.responseObject as ClosedGetWebSessionIdWithLogin.Response;
			if( _response.status == 0 ) {
				getSessionIDTimeStamp = System.DateTime.Now;
				cachedSessionId = _response.sessionId;
				OpenSupportWeb( cachedSessionId );
			} else {
				WebViewHelper.Open( UnifiedUrl.Id.SUPPORT_BUTTON );
			}
		}

		/// <summary>
		/// A failed request falls back to the plain support page, just as a non-zero status does.
		/// </summary>
		private void OnReceiveResponseError( ProtocolServiceBase response )
		{
			WebViewHelper.Open( UnifiedUrl.Id.SUPPORT_BUTTON );
		}

		private void OpenSupportWeb( string sessionId )
		{
			// An empty or null id opens the plain support URL instead of the session URL.
			if( !string.IsNullOrEmpty( sessionId ) ) {
				WebViewHelper.OpenWithSessionId( UnifiedUrl.Id.SUPPORT_BUTTON_WITH_SESSIONID, sessionId );
			} else {
				WebViewHelper.Open( UnifiedUrl.Id.SUPPORT_BUTTON );
			}
		}

		// policyボタンを押したとき
		private void OnPolicy()
		{
			WebViewHelper.Open( UnifiedUrl.Id.POLICY_BUTTON );
		}

		// キャッシュクリアボタンを押したとき
		private void OnClearCache()
		{
			// The cache is cleared only after the user presses the left (OK) button and the
			// progress dialog has finished opening.
			TextManager textManager = MonoBehaviourSingleton<TextManager>.Instance;
			if ( textManager != null )
			{
				Coroutine dialog = SystemDialogManager.Instance.ShowDialog_TwoButton(
					textManager.GetText( TextId.TITLE_LAUNCHER ),
					textManager.GetText( TextId.TITLE_REDOWNLOAD_CONFIRM ),
					textManager.GetText( TextId.COMM_OK ),
					textManager.GetText( TextId.COMM_CANCEL ), button =>
					{
						if ( button == SystemDialogManager.Button.Left )
						{
							var dialogWheel = SystemDialogManager.Instance.ShowButtonlessDialog(
								textManager.GetText( TextId.TITLE_CACHE_CLEARING ), textManager.GetText( TextId.TITLE_LAUNCHER ) );
							// ClearCache is deferred to the dialog's open-finish event so the
							// "clearing" message is on screen before the work starts.
							dialogWheel.onOpenFinish += ButtonlessDialog_onOpenFinish;
						}
					} );
			}
		}

		private void ButtonlessDialog_onOpenFinish( UIElement element, object arg )
		{
			// ダイアログを閉じる
			element.Close();

			// The progress dialog is closed first, then the cache is cleared and the result dialog
			// is shown.
			ClearCache();
		}

		// 引き継ぎボタン
		private void OnSuccession()
		{
			// Reset so each press starts at the selection dialog, even if the previous run ended
			// in another step.
			successionStatus = SuccessionStatus.StartSelect;
			StartCoroutine( CoDataSuccession() );
		}

		// おすすめアプリボタン
		private void OnRecommend()
		{
			// Works only when Noah's offer flag is set and the account has both a customer code
			// and a key. The GUID passed to Offer is built from the platform, that code and that
			// key.
			if ( IsNoahReady() )
			{
				var guid = GetNoahGUID();
				if ( string.IsNullOrEmpty( guid ) )
				{
					// GUIDが準備できていない。
					// この状況にマッチしているAPIがあれば利用すべきだが・・・。
					return;
				}

				NoahUnity.Noah noah = NoahUnity.Noah.Instance;
				noah.Offer( guid, NoahUnity.Noah.Orientation.NONE );
			}
		}

		private void OnGraphicsSettings()
		{
			SceneManager.AddScene(ScenePattern.GraphicsSettings);
		}

		private void OnLicense()
		{
			SeHandler.Play( SystemSeID.Click );

			AppUISystem systemUI = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
			if ( systemUI != null )
			{
				// Opens the license screen as a UI scene on top of the title. Nothing happens when
				// there is no app UI system.
				var license = LicenseSceneManager.CreateSceneManager( null );
				systemUI.AddUIScene( license );
			}
		}

		private void OnPayback()
		{
			SeHandler.Play( SystemSeID.Click );

			// Asks the server for the refund page URL, sending the account type, key and device
			// details with create fixed at 0. The reply is handled in
			// OnReceiveClosedGetRefundPageUrlServiceResponse.
			AccountInfo accountInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.AccountInfo;
			ClosedGetRefundPageUrl req = new ClosedGetRefundPageUrl();
			req.request.type = ( int )accountInfo.Type;
			req.request.key = accountInfo.Key;
			req.request.create = 0;
			ApplicationCore core = MonoBehaviourSingleton<ApplicationCore>.Instance;
			// A null device token is sent as an empty string.
			req.request.deviceToken = core.PlatformUtility.GetDeviceToken() ?? string.Empty;
			req.request.os = core.GetOperatingSystem();
			req.request.device = core.GetDeviceName();
			req.request.macAddress = string.Empty;
			req.request.line = core.GetNetworkConnectionType();

			req.onReceiveResponse += OnReceiveClosedGetRefundPageUrlServiceResponse;
			ProtocolManager.Request( req );
		}

		private void OnPrivacyPolicy()
		{
			WebViewHelper.Open( UnifiedUrl.Id.PRIVACY_POLICY );
		}

		// startボタンを押したとき
		public void OnStart()
		{
			// Only disables the buttons and starts the fades; the game start itself happens when a
			// fade finishes, in StartButton_PlayTween_onFinished.
			EnableStartButton( false );

			var seHandler = SeHandler.Instance;
			if ( seHandler != null )
			{
				seHandler.Play( TitleStartSeId );
			}
		}

		/// <summary>
		/// The new modifier hides a base member with the same name, so the base version is not the
		/// one attached in EnableStartButton.
		/// </summary>
		private new void StartButton_PlayTween_onFinished()
		{
			// UITweener.current is the tweener whose onFinished is firing, so this detaches the
			// handler from exactly that tween.
			EventDelegate.Remove( UITweener.current.onFinished, StartButton_PlayTween_onFinished );
			StartGame();
		}

		// 年齢認証FormのfinishCloseID
		private void LoginTypeForm_onCloseFinish(UIElement element, object arg)
		{
			// 登録を解除
			ConfirmPanel.onCloseFinish -= LoginTypeForm_onCloseFinish;

			// Handles the terms dialog's buttons. Button 0 opens the policy page and leaves the
			// dialog open. Button 1 closes the dialog and sends a login with create set. Button 2
			// or any other id closes the dialog and, through TermsForm_onCloseFinish, re-enables
			// the start controls.
			Action<int> onSelect = ( int id ) =>
			{
				switch ( id )
				{
				case 0:
					// 使用許諾確認(ユーザー登録前)
					WebViewHelper.Open( UnifiedUrl.Id.POLICY_BUTTON );
					break;

				case 1:
					// 使用許諾確認(ユーザー登録前)
					StartCoroutine( ConfirmPanel.CloseDialog( LoginConfirmationPanel.DialogType.TermsOfUse ));
					SendLoginRequest( true );
					break;

				case 2:
				default:
					// ボタンを元の状態に戻しておく
					ConfirmPanel.onCloseFinish += TermsForm_onCloseFinish;
					StartCoroutine( ConfirmPanel.CloseDialog( LoginConfirmationPanel.DialogType.TermsOfUse ));
					break;
				}
			};

			// buttonId comes from the login-type dialog: 0 opens the terms dialog, 1 runs account
			// succession, and any other value restores the start controls. It is reset to -1
			// afterwards.
			switch ( buttonId )
			{
			case 0:
				// 使用許諾確認(ユーザー登録前)
				StartCoroutine( ConfirmPanel.OpenDialog( LoginConfirmationPanel.DialogType.TermsOfUse, onSelect ));
				break;

			case 1:
				// 引継ぎシーケンス
				OnSuccession();
				break;

			case 2:
			default:
				// ボタンを元の状態に戻しておく
				EnableStartButton( true );
				break;
			}

			buttonId = -1;
		}

		// 使用許諾確認キャンセル時のfinishClose
		private void TermsForm_onCloseFinish( UIElement element, object arg )
		{
			// Unsubscribes first so this runs once per close of the terms dialog, then brings the
			// title controls back.
			ConfirmPanel.onCloseFinish -= TermsForm_onCloseFinish;
			EnableStartButton( true );
		}

		// 画面遷移
		private void StartGame(bool? create = null)
		{
			// With create null, KeyGenerated decides. true leads to the dialog path, and false
			// sends a login with create 0. The response handler passes true after LOGIN_NOT_REGIST
			// to force the dialog path, and false after regenerating the key.
			var accountInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.AccountInfo;
			var needCreate = create.HasValue ? create.Value : accountInfo.KeyGenerated;

			// ユーザー登録前に遷移する場合
			if ( needCreate )
			{
				if ( SystemSetting.IsAppleVersion == true )
				{
					// 強制的にPhone認証
					buttonId = 0;
					// Apple builds skip the login-type dialog: calling the close handler directly
					// with buttonId 0 opens the terms dialog at once.
					LoginTypeForm_onCloseFinish( null, null );
				}
				else
				{
					// The callback stores the pressed id and subscribes
					// LoginTypeForm_onCloseFinish before closing, so the choice is acted on only
					// after the close animation ends.
					StartCoroutine( ConfirmPanel.OpenDialog( LoginConfirmationPanel.DialogType.LoginType, id =>
					{
						buttonId = id;

						ConfirmPanel.onCloseFinish += LoginTypeForm_onCloseFinish;
						StartCoroutine( ConfirmPanel.CloseDialog( LoginConfirmationPanel.DialogType.LoginType ) );
					} ) );
				}
			}
			else
			{
				// needCreate is false on this branch, so the request is sent with create 0.
				SendLoginRequest( needCreate );
			}
		}

		// ログインリクエスト
		private void SendLoginRequest( bool create )
		{
			// The id and pw fields are sent empty; the account is identified by type and key.
			// Saved HTTP errors are attached to the request.
			var applicationCore = MonoBehaviourSingleton<ApplicationCore>.Instance;
			var accountInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.AccountInfo;
			var service = new LoginService();
			service.request.type = (int)accountInfo.Type;
			service.request.key = accountInfo.Key;
			service.request.create = create ? 1 : 0;
			service.request.id = string.Empty;
			service.request.pw = string.Empty;
			service.request.deviceToken = applicationCore.PlatformUtility.GetDeviceToken() ?? string.Empty;
			service.request.os = applicationCore.GetOperatingSystem();
			service.request.device = applicationCore.GetDeviceName();
			service.request.macAddress = string.Empty;
			service.request.line = applicationCore.GetNetworkConnectionType();
			service.request.httpError = MonoBehaviourSingleton<PrefsManager>.Instance.LoadAllHttpError();

			service.onReceiveResponse += OnReceiveLoginServiceResponse;
			// On retry, the saved HTTP errors are read again before the resend, so the repeated
			// request carries them as they are at retry time.
			ProtocolManager.RegistCallBackOnRetry( service, OnRetryLoginService );
			ProtocolManager.Request( service );
		}

		// リトライ時の処理
		public void OnRetryLoginService( ProtocolServiceBase service )
		{
			LoginService loginService = service as LoginService;
			if ( loginService != null )
			{
				loginService.request.httpError = MonoBehaviourSingleton<PrefsManager>.Instance.LoadAllHttpError();
			}
		}

		// ログインレスポンス
		public void OnReceiveLoginServiceResponse( ProtocolServiceBase service )
		{
			// On success, the saved HTTP errors are removed, since this request delivered them,
			// and the main transition starts.
			var response = (LoginService.Response)service.responseObject;
			if ( response.status == 0 )
			{
				// テキストフィールドのIMEモードをサンプルに合わせて変更
				Input.imeCompositionMode = IMECompositionMode.Auto;

				MonoBehaviourSingleton<PrefsManager>.Instance.RemoveAllHttpError();

				StartCoroutine( CoGoToMain( response ) );
			}
			else
			{
				// Stays Unknown for any status not listed below.
				var errorCode = ErrorCode.StatusCode.Unknown;

				switch ( ( ProtocolStatusCode )response.status )
				{
				case ProtocolStatusCode.LOGIN_ALREADY_IN_USE:
					errorCode = ErrorCode.StatusCode.Login_Already_In_Use;
					break;
				case ProtocolStatusCode.LOGIN_INVALID_PARAMETER:
				case ProtocolStatusCode.LOGIN_MAINTENANCE:
				case ProtocolStatusCode.LOGIN_GAME_CLOSED:
					errorCode = ErrorCode.StatusCode.Common_Close;
					break;
				case ProtocolStatusCode.LOGIN_NOT_REGIST:
					// Not registered with create 0: the flow starts over through StartGame(true),
					// so the registration dialogs open. If create was already 1, the error dialog
					// is shown instead, which keeps this from looping.
					var req = ( ( LoginService.Request )service.requestObject );
					if ( req.create == 0 )
					{
						StartGame( true );
						return;
					}
					errorCode = ErrorCode.StatusCode.Login_Not_Regist;
					break;
				case ProtocolStatusCode.LOGIN_ALREADY_REGIST:
					// Already registered with create 1: a locally generated key is regenerated,
					// and login is retried with create 0.
					var register = ( ( LoginService.Request )service.requestObject );
					if ( register.create == 1 )
					{
						// Keyを作り直し
						AccountInfo accountInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.AccountInfo;
						if ( accountInfo.KeyGenerated )
						{
							accountInfo.GenerateKey();
						}
						StartGame( false );
						return;
					}
					errorCode = ErrorCode.StatusCode.Login_Already_Regist;
					break;
				case ProtocolStatusCode.LOGIN_BAN:
					errorCode = ErrorCode.StatusCode.Login_BAN;
					break;
				case ProtocolStatusCode.LOGIN_FATAL_ERROR:
					errorCode = ErrorCode.StatusCode.Login_Fatal_Error;
					break;
				case ProtocolStatusCode.LOGIN_BANUPDATE:
					errorCode = ErrorCode.StatusCode.Login_BanUpdate;
					break;
				}

				// エラーダイアログ表示
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog( errorCode, null, false );
			}
		}

		// ログイン共通遷移
		private IEnumerator CoGoToMain( LoginService.Response response )
		{
			// Waits frame by frame for the game date-time reply; the loop ends only when its
			// callback runs. Then it waits for ApplicationCore.OnLogin, copies the response into
			// the model, and changes scene last, so the Top scene sees a filled model.
			bool isFinished = false;
			GetGameDateTime request = ProtocolCommon.RequestGetGameDateTime( ( GetGameDateTime.Response res ) =>
			{
				isFinished = true;
			} );

			while ( !isFinished )
			{
				yield return null;
			}// while

			yield return MonoBehaviourSingleton<ApplicationCore>.Instance.OnLogin();

			MonoBehaviourSingleton<ApplicationModel>.Instance.LoadDateTime = true;

			ImportLoginServiceResponce( response );

			// Pnote初期化
			InitializePnote();

			AppAdUtility.SendEvent( AppAdUtility.Event.Login );

			SceneManager.ChangeScene( ScenePattern.Top );
		}

		// レスポンスデータの内部反映
		public static void ImportLoginServiceResponce( LoginService.Response response )
		{
			// The customer code uses a custom numeric format: 123456789012 becomes
			// "1234-5678-9012", and 42 becomes "0000-0000-0042". An empty item code keeps the
			// stored one.
			ApplicationModel applicationModel = MonoBehaviourSingleton<ApplicationModel>.Instance;
			// 顧客ID
			applicationModel.AccountInfo.CustomerCode = response.customerCode.ToString( "0000-0000-0000" );
			// アイテムコード
			if ( !string.IsNullOrEmpty( response.itemCode ) )
			{
				applicationModel.AccountInfo.Code = response.itemCode;
			}

			// ユーザー情報
			applicationModel.userInfo = response.userInfo;
			// チーム情報
			applicationModel.teamInfo = response.teamInfo;
			// ポイント情報
			applicationModel.pointInfo = response.pointInfo;
			// マップ情報
			applicationModel.mapInfo = response.mapInfo;
			// 道情報
			applicationModel.roadInfo = response.roadInfo;
			// 設備情報
			applicationModel.facilityInfo = response.facilityInfo;
			// エフェクト情報
			applicationModel.effectInfo = response.effectInfo;
			// タスク情報
			applicationModel.taskInfo = response.taskInfo;
			// イベント情報
			applicationModel.eventGroupInfo = response.eventGroupInfo;
			// スカウトボーナス情報
			applicationModel.scoutBonusInfo = response.scoutBonusInfo;
			// 次回開催試合情報
			applicationModel.nextGameInfo = response.nextGameInfo;
			// メインアイコン情報
			applicationModel.mainIconInfo = response.mainIconInfo;

			// The remaining fields are copied from the response as they are; the tutorial block
			// below may overwrite some of them.
			applicationModel.preOwnerLevel = response.preownerlevel;

			applicationModel.tutorialInfo = response.tutorialInfo;

			applicationModel.MainMenu.IsImmediatelyAfterLogin = true;

			// モニュメント
			applicationModel.monumentStatus = response.monument;
			applicationModel.hideSecretary = response.hideSecretary == 1;

			applicationModel.exciteEventEndTime = response.exciteMatchEventRemaingSec;
			applicationModel.beginnersLeagueState = response.beginnersLeagueState;

			// オーナーレベルアップ
			if ( !response.ownerLevelUpInfoList.IsNullOrEmpty() )
			{
				// The first list entry is the current level and the second the next. With one
				// entry, next is null; when the list is null or empty, both are null.
				applicationModel.currentLevelInfo = response.ownerLevelUpInfoList[0];
				if ( response.ownerLevelUpInfoList.Count > 1 )
				{
					applicationModel.nextLevelInfo = response.ownerLevelUpInfoList[1];
				}
				else
				{
					applicationModel.nextLevelInfo = null;
				}
			}
			else
			{
				applicationModel.currentLevelInfo = null;
				applicationModel.nextLevelInfo = null;
			}

			// Applies the team's time magnification; teamInfo must be present in the response,
			// since it is used without a check.
			VariableSpeedTime.ChangeHomeTownTimer( applicationModel.teamInfo.magnification );

			// イベント情報のすみわけ
			if ( applicationModel.eventGroupInfo != null )
			{
				// Drops event groups whose eventInfoList IsNullOrEmpty reports as empty.
				applicationModel.eventGroupInfo.RemoveAll( x => x.eventInfoList.IsNullOrEmpty() );
			}

			// チュートリアル開始フラグが設定されていれば、「現在のポイント情報」を退避して、パーフェクトゲームの
			// ように扱う。
			if ( applicationModel.tutorialInfo.checkPoint >= 1 &&
				applicationModel.tutorialInfo.checkPoint <= 2 )
			{
				// For checkPoint 1 or 2, the real ap and vm are saved into tutorialRealYp and
				// tutorialRealYc, then zeroed, with owner level 1, preOwnerLevel 0 and cost 0. Any
				// other checkPoint, such as 0 or 3, leaves them as received.
				applicationModel.tutorialRealYp = applicationModel.pointInfo.ap;
				applicationModel.tutorialRealYc = applicationModel.pointInfo.vm;
				applicationModel.pointInfo.ap = 0;
				applicationModel.pointInfo.vm = 0;
				applicationModel.userInfo.ownerLevel = 1;
				applicationModel.preOwnerLevel = 0;
				applicationModel.teamInfo.cost = 0;
			}
			// For checkPoint above 0 with no owner name yet, the team icon is set to -1.
			if ( applicationModel.tutorialInfo.checkPoint > 0 &&
				string.IsNullOrEmpty( applicationModel.userInfo.ownerName ) )
			{
				// name設定前はteamIconの設定を無視する
				applicationModel.teamInfo.teamIcon = -1;
			}

			// フラグが立っていたら、リークログを出力する
			MonoBehaviourSingleton<AssetBundleManager>.Instance.OutputLeakLog = response.output_log.HasBit( 0 );
		}

		// Pnote初期化
		private void InitializePnote()
		{
			// Builds settings from the account key, owner id, Noah id and client version. It then
			// adds a PnoteUnity component on a new GameObject parented under ApplicationCore. Each
			// call creates another such object.
			var model = MonoBehaviourSingleton<ApplicationModel>.Instance;

			var settings = new Pnote.PnoteSettings();
			settings.Project.AppID = "YOUR_APP_ID";
			settings.Project.SecretKey = "YOUR_SECRET_KEY";
			settings.DeviceID = model.AccountInfo.Key;
			settings.GUID = model.userInfo.ownerId.ToString();
			settings.NoahID = NoahUnity.Noah.Instance.GetNoahID();
			settings.ClientVersion = SystemSetting.DisplayClientVersion;

			var applicationCore = MonoBehaviourSingleton<ApplicationCore>.Instance;

			var gameObject = new GameObject();
			var pnote = gameObject.AddComponent<Pnote.PnoteUnity>();
			pnote.Settings = settings;
			pnote.PlatformUtility = applicationCore.PlatformUtility;

			gameObject.transform.parent = applicationCore.transform;
		}

		#region データ引き継ぎ Sequence
		/// <summary>
		/// Each loop pass runs one step. A step shows a dialog, waits frame by frame until its
		/// callback sets a non-negative id, closes the dialog and sets the next step. The run ends
		/// when isFinished is set, and the start controls are restored. The buttonId locals in the
		/// cases are separate from the field.
		/// </summary>
		private IEnumerator CoDataSuccession()
		{
			TextManager tm = MonoBehaviourSingleton<TextManager>.Instance;
			int status = 0;
			bool isOverWrite = false;
			bool isFinished = false;

			while ( true )
			{
				switch ( successionStatus )
				{
				case SuccessionStatus.StartSelect:
					{
						int buttonId = -1;
						// Button 1 opens the official succession page and sets buttonId back to
						// -1, so the wait continues with the dialog still open. Button 0 goes on
						// to the notice step; any other id ends the flow.
						StartCoroutine( ConfirmPanel.OpenDialog( LoginConfirmationPanel.DialogType.Succession, id =>
						{
							buttonId = id;
							if ( buttonId == 1 )
							{
								// ユーザー引継ぎ公式ページを開く
								WebViewHelper.Open( UnifiedUrl.Id.TITLE_SUCCESSION );
								buttonId = -1;
							}
						} ) );

						while ( buttonId < 0 )
						{
							yield return null;
						}
						yield return StartCoroutine( ConfirmPanel.CloseDialog( LoginConfirmationPanel.DialogType.Succession ) );

						if ( buttonId == 0 )
						{
							// 注意事項の確認へ
							successionStatus = SuccessionStatus.NoticeConfirm;
						}
						else
						{
							isFinished = true;
						}
					}
					break;

				case SuccessionStatus.NoticeConfirm:
					{
						// The notice step moves to code input whichever button was pressed.
						LoginConfirmationPanel.DialogType dialogType = LoginConfirmationPanel.DialogType.CautionMobile;
						int buttonId = -1;
						StartCoroutine( ConfirmPanel.OpenDialog( dialogType, id =>
						{
							buttonId = id;
						} ) );

						while ( buttonId < 0 )
						{
							yield return null;
						}
						yield return StartCoroutine( ConfirmPanel.CloseDialog( dialogType ) );

						// コード入力へ
						successionStatus = SuccessionStatus.CodeInput;
					}
					break;

				case SuccessionStatus.CodeInput:
					{
						// コードを入力パネルの表示待ち
						int buttonId = -1;
						StartCoroutine( ConfirmPanel.OpenCodeDialog( ( id ) =>
						{
							buttonId = id;
						} ) );

						while ( buttonId < 0 )
						{
							yield return null;
						}
						yield return StartCoroutine( ConfirmPanel.CloseDialog( LoginConfirmationPanel.DialogType.InputCode ) );

						// Button 0 submits the code; any other id ends the flow.
						if ( buttonId == 0 )
						{
							// 引き継ぎ実行へ
							successionStatus = SuccessionStatus.SuccessionExec;
						}
						else
						{
							isFinished = true;
						}
					}
					break;

				case SuccessionStatus.SuccessionExec:
					{
						// 引き継ぎID取得
						var regex = new Regex( "[^0-9]" );
						long id;
						var result = long.TryParse( regex.Replace( ConfirmPanel.CustomerCode.input.value, string.Empty ), out id );

						// パスワードを取得
						string password = ConfirmPanel.DataPassword.input.value;

						bool responseFlag = false;
						// レスポンス処理
						Action<int> onCallback = (int _status) =>
						{
							status = _status;
							responseFlag = true;
						};
						// 引き継ぎ情報更新API実行
						RequestAssociateAccountToUser( id, password, isOverWrite, onCallback );
						while ( !responseFlag )
						{
							yield return null;
						}

						// Cleared after every request, so force applies only to the one request
						// sent right after the final overwrite confirmation.
						isOverWrite = false;
						// NONE stores the formatted code and completes the flow.
						// TAKEOVER_RECEIVE_ALREADY goes to the overwrite confirmation. Any other
						// status goes to ErrorOther, which shows a dialog for that status.
						switch ( ( ProtocolStatusCode ) status )
						{
						case ProtocolStatusCode.NONE:
							ApplicationModel applicationModel = MonoBehaviourSingleton<ApplicationModel>.Instance;
							applicationModel.AccountInfo.CustomerCode = id.ToString( "0000-0000-0000" );
							// 引継ぎ処理正常完了
							successionStatus = SuccessionStatus.SuccessionComplite;
							break;

						// オーナー引き継ぎ済み
						case ProtocolStatusCode.TAKEOVER_RECEIVE_ALREADY:
							// 上書きコーションに移行
							successionStatus = SuccessionStatus.OverWriteConfirm;
							break;

						default:
							// 正常でない場合
							successionStatus = SuccessionStatus.ErrorOther;
							break;
						}
					}
					break;

				case SuccessionStatus.ErrorMaintenance:
					// メンテナンス中エラー
					string maintenanceTextId = TextId.TITLE_MAINTENANCE_NOW;
					// After OK, each of these error steps returns to code input.
					yield return StartCoroutine( CoOneButtonErrorDialog( TextId.TITLE_ERROR_TITLE, maintenanceTextId, ( button ) =>
					{
						// コードを入力しなおす
						successionStatus = SuccessionStatus.CodeInput;
					} ) );
					break;

				case SuccessionStatus.ErrorInputCode:
					// アカウント認証エラー
					yield return StartCoroutine( CoOneButtonErrorDialog( TextId.TITLE_ERROR_TITLE, TextId.TITLE_INCORRECT_PW, ( button ) =>
					{
						// コードを入力しなおす
						successionStatus = SuccessionStatus.CodeInput;
					} ) );
					break;

				case SuccessionStatus.ErrorBan:
					// アカウントロックエラー
					yield return StartCoroutine( CoOneButtonErrorDialog( TextId.TITLE_ERROR_TITLE, TextId.TITLE_ID_BAN, ( button ) =>
					{
						// コードを入力しなおす
						successionStatus = SuccessionStatus.CodeInput;
					} ) );
					break;

				case SuccessionStatus.ErrorAlready:
					// 引継ぎ済みエラー
					string titleText = ( MonoBehaviourSingleton<ApplicationModel>.Instance.AccountInfo.Type == AccountTypes.DORBETOR ) ?
						TextId.TITLE_NOT_TAKE_OVER_SEGAID : TextId.TITLE_NOT_TAKE_OVER_YAHOOID;
					yield return StartCoroutine( CoOneButtonErrorDialog( TextId.TITLE_ERROR_TITLE, titleText, ( button ) =>
					{
						// コードを入力しなおす
						successionStatus = SuccessionStatus.CodeInput;
					} ) );
					break;

				// Overwriting takes two left-button confirmations before the request is sent again
				// with force set; cancelling either one returns to code input.
				case SuccessionStatus.OverWriteConfirm:
					// 上書きコーション
					yield return MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowErrorDialog_TwoButton( tm.GetText( TextId.TITLE_PLAYDATA_OVERWRITE ), tm.GetText( TextId.TITLE_PLAYDATA_OVERWRITE_CAUTION ), tm.GetText( TextId.COMM_OK ), tm.GetText( TextId.COMM_CANCEL ), button =>
					{
						if ( button == SystemDialogManager.Button.Left )
						{
							// OKが押された場合
							successionStatus = SuccessionStatus.OverWriteFinalConfirm;
						}
						else
						{
							// キャンセルされた場合
							successionStatus = SuccessionStatus.CodeInput;
						}
					} );
					break;

				case SuccessionStatus.OverWriteFinalConfirm:
					// 最終上書きコーション
					yield return MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowErrorDialog_TwoButton( tm.GetText( TextId.TITLE_FINAL_CONFIRM ), tm.GetText( TextId.TITLE_FINAL_CONFIRM_TEXT ), tm.GetText( TextId.COMM_OK ), tm.GetText( TextId.COMM_CANCEL ), button =>
					{
						if ( button == SystemDialogManager.Button.Left )
						{
							// OKが押された場合
							isOverWrite = true;
							successionStatus = SuccessionStatus.SuccessionExec;
						}
						else
						{
							// キャンセルされた場合
							successionStatus = SuccessionStatus.CodeInput;
						}
					} );
					break;

				// The raw response status is cast to a StatusCode to pick the message.
				case SuccessionStatus.ErrorOther:
					// その他のエラー
					yield return MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog( ( Zentenix.Define.ErrorCode.StatusCode ) status, ( res ) =>
					{
						// コードを入力しなおす
						successionStatus = SuccessionStatus.CodeInput;
					}, false );
					break;

				case SuccessionStatus.SuccessionComplite:
					{
						// 引き継ぎが正常完了
						int buttonId = -1;
						// Here the open itself is awaited before polling for the pressed id.
						yield return StartCoroutine( ConfirmPanel.OpenDialog( LoginConfirmationPanel.DialogType.SuccessionComplite, id =>
						{
							buttonId = id;
						} ) );

						while ( buttonId < 0 )
						{
							yield return null;
						}
						yield return StartCoroutine( ConfirmPanel.CloseDialog( LoginConfirmationPanel.DialogType.SuccessionComplite ) );
						isFinished = true;
					}
					break;
				}// switch

				// The break inside the switch only leaves the switch; this one ends the while
				// loop.
				if ( isFinished )
				{
					break;
				}
			}// while

			// タイトル画面に戻しておく
			EnableStartButton( true );
		}
		#endregion

		#region RequestAssociateAccountToUser
		/// <summary>
		/// Uses the closed API during the refunding term and the normal one otherwise, sending
		/// force 1 when overwriting. onAction receives the response status; CoDataSuccession waits
		/// on that call.
		/// </summary>
		private void RequestAssociateAccountToUser( long code, string pass, bool isOverwrite, Action<int> onAction )
		{
			if ( MonoBehaviourSingleton<SystemSetting>.Instance.isRefundingTerm == true ) {
				ClosedAssociateAccountToUser req = new ClosedAssociateAccountToUser();
				req.request.type = ( int )MonoBehaviourSingleton<ApplicationModel>.Instance.AccountInfo.Type;
				req.request.key = MonoBehaviourSingleton<ApplicationModel>.Instance.AccountInfo.Key;
				req.request.customerCode = code;
				req.request.password = pass;
				req.request.force = isOverwrite ? 1 : 0;
				ProtocolManager.Request( req );
				req.onReceiveResponse += ( ProtocolServiceBase s ) =>
				{
					ClosedAssociateAccountToUser.Response response = s.responseObject as ClosedAssociateAccountToUser.Response;
					onAction.Call( response.status );
				};
			} else {
				AssociateAccountToUser req = new AssociateAccountToUser();
				req.request.type = ( int )MonoBehaviourSingleton<ApplicationModel>.Instance.AccountInfo.Type;
				req.request.key = MonoBehaviourSingleton<ApplicationModel>.Instance.AccountInfo.Key;
				req.request.customerCode = code;
				req.request.password = pass;
				req.request.force = isOverwrite ? 1 : 0;
				ProtocolManager.Request( req );
				req.onReceiveResponse += ( ProtocolServiceBase s ) =>
				{
					AssociateAccountToUser.Response response = s.responseObject as AssociateAccountToUser.Response;
					onAction.Call( response.status );
				};
			}
		}
		#endregion

		#region 1ボタンエラーダイアログ
		/// <summary>
		/// title and caption are text ids resolved here. The callback runs onAction before setting
		/// isDialogEnd, so a step change is in place before the caller resumes.
		/// </summary>
		private IEnumerator CoOneButtonErrorDialog( string title, string caption, Action<SystemDialogManager.Button> onAction = null )
		{
			TextManager tm = MonoBehaviourSingleton<TextManager>.Instance;
			bool isDialogEnd = false;
			Coroutine dialog = SystemDialogManager.Instance.ShowErrorDialog_OneButton(
				tm.GetText( title ),
				tm.GetText( caption ),
				tm.GetText( TextId.COMM_OK ), ( button ) =>
			{
				if ( onAction != null )
				{
					onAction( button );
				}
				isDialogEnd = true;
			}
				, false, false );
			while ( isDialogEnd == false )
			{
				yield return null;
			}

		}
		#endregion

		private void OnReceiveClosedGetRefundPageUrlServiceResponse( ProtocolServiceBase service )
		{
			var response = ( ClosedGetRefundPageUrl.Response )service.responseObject;
			// On success, the returned URL opens in the web view; any other status shows a server
			// error dialog.
			if ( response.status == ( int )ProtocolStatusCode.NONE )
			{
				WebViewHelper.Open( response.url, false, null, false );
			}
			else
			{
				SystemDialogManager.Instance.ShowServerError( response.status );
			}
		}
		/// <summary>
		/// Reads the "result" entry as an integer. In progress and failure hide the recommend
		/// button. Success shows it only when Noah is ready outside the refunding term, and passes
		/// the GUID to Noah when code and key exist. Other results change nothing.
		/// </summary>
		private void Connect( System.Collections.Hashtable hashTable )
		{
			if ( hashTable == null ) {
				return;
			}

			string resultValue = hashTable[ "result" ].ToString();
			NoahUnity.Noah.ResultState result = NoahUnity.Noah.ConvertResultState( int.Parse( resultValue ) );
			switch( result ) {
				case NoahUnity.Noah.ResultState.CONNECT_IN_PROGRESS:
					RecommendButton.gameObject.SetActive( false );
					AdjustButtonPosition();
					break;
				case NoahUnity.Noah.ResultState.CONNECT_FAILURE:
					RecommendButton.gameObject.SetActive( false );
					AdjustButtonPosition();
					break;
				case NoahUnity.Noah.ResultState.CONNECT_SUCCESS:
					{
						bool isNoahReady = IsNoahReady();
						// 課金停止中は非表示
						RecommendButton.gameObject.SetActive( isNoahReady && MonoBehaviourSingleton<SystemSetting>.Instance.isRefundingTerm == false );
						AdjustButtonPosition();

						if ( HasNoahGUID() ) {
							var guid = GetNoahGUID();
							if ( !string.IsNullOrEmpty( guid ) ) {
								NoahUnity.Noah.Instance.SetGUID( guid );
							}
						}
					}
					break;
			}
		}

		private void ApplicationPause( bool flag )
		{
			// Hides the recommend button whatever the flag value.
			RecommendButton.gameObject.SetActive( false );
			AdjustButtonPosition();
		}

		/// <summary>
		/// Requires both Noah's offer flag and an account customer code and key.
		/// </summary>
		private bool IsNoahReady()
		{
			if ( !NoahUnity.Noah.Instance.GetOfferFlag() ) {
				return false;
			}

			return HasNoahGUID();
		}

		private bool HasNoahGUID()
		{
			if ( MonoBehaviourSingleton<ApplicationModel>.Instance != null ) {
				// 顧客ID or キー が作られていない状況ではNoahが準備できていない。
				var customerCode = MonoBehaviourSingleton<ApplicationModel>.Instance.AccountInfo.CustomerCode;
				var accountKey = MonoBehaviourSingleton<ApplicationModel>.Instance.AccountInfo.Key;
				return !string.IsNullOrEmpty( customerCode ) && !string.IsNullOrEmpty( accountKey );
			} else {
				return false;
			}
		}

		/// <summary>
		/// platformId is 1 on iPhone, 2 on Android and 0 elsewhere. On Android with code
		/// "1234-5678-9012" and key "abc", this returns "2_1234-5678-9012_abc".
		/// </summary>
		private string GetNoahGUID()
		{
			if ( MonoBehaviourSingleton<ApplicationModel>.Instance != null ) {
				// 内部のキーを付与ルールに従って組み立てるだけ。
				int platformId = 0;

				if ( Application.platform == RuntimePlatform.IPhonePlayer ) {
					platformId = 1;
				} else if ( Application.platform == RuntimePlatform.Android ) {
					platformId = 2;
				}

				var customerCode = MonoBehaviourSingleton<ApplicationModel>.Instance.AccountInfo.CustomerCode;
				var accountKey = MonoBehaviourSingleton<ApplicationModel>.Instance.AccountInfo.Key;
				return string.Format( "{0}_{1}_{2}", platformId, customerCode, accountKey );
			} else {
				return string.Empty;
			}
		}
		#endregion
	}
}
