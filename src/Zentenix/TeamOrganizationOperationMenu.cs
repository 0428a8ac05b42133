/*
 * Runs a team-organization menu whose buttons post TeamOrganizationCue messages to open other
 * views, or simply close it. Team color and manager clicks do not act at once: the click handler
 * stores a State, and Update carries out that step on a later frame and then returns to Idle. If
 * the scene worker's team reports isChanged, the click queues a warning dialog instead, closes the
 * menu and stays in Sleep until the dialog's center button sets Idle again. Start wires the
 * handlers and builds the tween controllers that OnDestroy disposes.
 */
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// 各種編成のメインウィンドウ
	/// </summary>
	public class TeamOrganizationOperationMenu : UIElement
	{
		/// <summary>
		/// 遷移先ボタン郡
		/// </summary>
		[System.Serializable]
		public class ButtonGroup
		{
			/// <summary>
			/// Start reads TeamColor and Manager directly (onClick and gameObject), so at least
			/// those two must be assigned.
			/// </summary>
			public UIButton TeamColor;
			public UIButton Manager;
			public UIButton Analysis;
			public UIButton Recommended;
			public UIButton MySet;
			public UIButton Close;
		}

		/// <summary>
		/// 遷移先ボタン郡
		/// </summary>
		public ButtonGroup Buttons;

		/// <summary>
		/// 背景Collider
		/// </summary>
		public BoxCollider BackCollider;

		/// <summary>
		/// 左サイドバー
		/// </summary>
		TeamOrganizationSideBar sideBar;

		/// <summary>
		/// Only Idle accepts clicks. The three Open states are requests that Update consumes, and
		/// Sleep blocks input while the warning dialog is shown.
		/// </summary>
		private enum State
		{
			/// <summary>
			/// 待機
			/// </summary>
			Idle,

			/// <summary>
			/// 待機(スリープ)
			/// </summary>
			Sleep,

			/// <summary>
			/// オーダー変更の警告ダイアログ表示処理
			/// </summary>
			OpenOrderChangeWarningDialog,

			/// <summary>
			/// チームカラー表示処理
			/// </summary>
			OpenTeamColorWindow,

			/// <summary>
			/// マネージャー表示処理
			/// </summary>
			OpenManagerWindow,
		}

		/// <summary>
		/// 状態
		/// </summary>
		private State m_state;

		/// <summary>
		/// Buttonアニメーションコントローラー
		/// </summary>
		AppUIPlayTweenController m_teamColorButtonTweenPlayController;

		/// <summary>
		/// Buttonアニメーションコントローラー
		/// </summary>
		AppUIPlayTweenController m_managerButtonTweenPlayController;

		UIButton m_clickButton;

		AppUIButton m_teamColorButton;

		AppUIButton m_managerButton;

		AppUIButton m_analysisButton;

		AppUIButton m_recommendButton;

		AppUIButton m_mySetButton;

		private void Start()
		{
			// Close is in this array so that the shared OnClick handler can react to it; it has no
			// dedicated handler of its own.
			UIButton[ ] btns = {
				Buttons.TeamColor,
				Buttons.Manager,
				Buttons.Analysis,
				Buttons.Recommended,
				Buttons.MySet,
				Buttons.Close,
			};

			// クリック切り替えイベントを登録
			UIButtonDelegater.DelegateAddAll(OnClick, btns);

			EventDelegate.Add(
				Buttons.TeamColor.onClick, OnClickTeamColorButton );
			EventDelegate.Add(
				Buttons.Manager.onClick, OnClickManagerButton );

			GameObject o = null;
			if( ( o = UnityExtention.FindChild( gameObject, "Button_Teamcolor", true ) ) != null ) {
			}
			if( ( o = UnityExtention.FindChild( gameObject, "Button_Manager", true ) ) != null ) {
			}
			// These buttons are found by child name. If a child is missing, its wrapper stays null
			// and that button gets no handler.
			if( ( o = UnityExtention.FindChild( gameObject, "Button_Analysis", true ) ) != null ) {
				m_analysisButton = new AppUIButton( o, AppUIButton.Type.Positive );
				m_analysisButton.onClick += OnClickAnalysisButton;
			}
			if( ( o = UnityExtention.FindChild( gameObject, "Button_Random", true ) ) != null ) {
				m_recommendButton = new AppUIButton( o, AppUIButton.Type.Positive );
				m_recommendButton.onClick += OnClickRecommendButton;
			}
			if( ( o = UnityExtention.FindChild( gameObject, "Button_Myset", true ) ) != null ) {
				m_mySetButton = new AppUIButton( o, AppUIButton.Type.Positive );
				m_mySetButton.onClick += OnClickMySetButton;
			}

			// Buttonアニメーションコントローラーを生成
			m_teamColorButtonTweenPlayController = new AppUIPlayTweenController( Buttons.TeamColor.gameObject,
				AnimationOrTween.Trigger.OnClick );
			m_teamColorButtonTweenPlayController.onPlayFinished += OnPlayFinisedOpenTeamColorWindow;

			m_managerButtonTweenPlayController = new AppUIPlayTweenController( Buttons.Manager.gameObject,
				AnimationOrTween.Trigger.OnClick );

			// OpenTeamColorWindow and OpenManagerWindow dereference sideBar, so this lookup has to
			// succeed before either request runs.
			sideBar = FindElement<TeamOrganizationSideBar>();
		}

		public override void OnDestroy()
		{
			// Buttonアニメーションコントローラーを破棄
			if( m_teamColorButtonTweenPlayController != null ) {
				m_teamColorButtonTweenPlayController.Dispose();
				m_teamColorButtonTweenPlayController = null;
			}
			// Buttonアニメーションコントローラーを破棄
			if( m_managerButtonTweenPlayController != null ) {
				m_managerButtonTweenPlayController.Dispose();
				m_managerButtonTweenPlayController = null;
			}

			base.OnDestroy();
		}

		/// <summary>
		/// Each frame, Update runs the step queued by a click handler. Idle and Sleep fall through
		/// to default and do nothing.
		/// </summary>
		private void Update()
		{
			switch( m_state ) {
			case State.OpenOrderChangeWarningDialog:
				OpenOrderChangeWarningDialog();
				break;
			case State.OpenTeamColorWindow:
				OpenTeamColorWindow();
				break;
			case State.OpenManagerWindow:
				OpenManagerWindow();
				break;
			default:
				break;
			}
		}

		/// <summary>
		/// The dialog text comes from TextManager. The dialog shows only the OK label, and its
		/// result arrives later through OnClickWarningDialogButton.
		/// </summary>
		private void OpenOrderChangeWarningDialog()
		{
			string title = MonoBehaviourSingleton<TextManager>.Instance.GetText( TextId.COMM_CAUTION );
			string okText = MonoBehaviourSingleton<TextManager>.Instance.GetText( TextId.COMM_OK );
			string cancelText = MonoBehaviourSingleton<TextManager>.Instance.GetText( TextId.COMM_CANCEL );
			string text = MonoBehaviourSingleton<TextManager>.Instance.GetText( TextId.ORGANIZATION_CAUTION_CHANGE_ORDER );

			MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowErrorDialog_OneButton( title, text, okText, OnClickWarningDialogButton );

			// Sleep rather than Idle, so the Idle guards reject clicks until the dialog reports
			// its center button. The destination the user picked is not kept, so after OK they
			// must click again.
			m_state = State.Sleep;

			Close();
		}

		/// <summary>
		/// Disables the side bar's Decide button, posts the team color cue, plays the button tween
		/// and closes the menu, all within the frame Update calls it.
		/// </summary>
		private void OpenTeamColorWindow()
		{
			// 左サイドバーの戻るボタンを無効にする
			sideBar.Buttons.Decide.isEnabled = false;

			PostCue(new TeamOrganizationCue( Cue.Category.UI, TeamOrganizationCue.Id.SideBarMenuButton )
				.With( TeamOrganizationCue.SideBarButtonId.TeamColor ) );

			// ボタンを再生
			m_teamColorButtonTweenPlayController.Play();

			Close();

			// Reset last so the request runs once; the next Update finds Idle and does nothing.
			m_state = State.Idle;
		}

		private void OpenManagerWindow()
		{
			// 左サイドバーの戻るボタンを無効にする
			sideBar.Buttons.Decide.isEnabled = false;

			PostCue(new TeamOrganizationCue( Cue.Category.UI, TeamOrganizationCue.Id.SideBarMenuButton )
				.With( TeamOrganizationCue.SideBarButtonId.Manager ) );

			// ボタンを再生
			m_managerButtonTweenPlayController.Play();

			Close();

			m_state = State.Idle;
		}
		
		private void OnClickWarningDialogButton( SystemDialogManager.Button button )
		{
			// Any button other than Center leaves the state at Sleep, so the guarded handlers keep
			// ignoring clicks.
			switch( button ) {
			// okボタンを押したら
			case SystemDialogManager.Button.Center:
				// ウィンドウを再度表示できるようにする
				m_state = State.Idle;
				break;
			}
		}

		private void OnPlayFinisedOpenTeamColorWindow( object sender, object args )
		{
		}

		private void OnClickTeamColorButton()
		{
			// The guard drops repeated clicks while a request or the dialog is pending, so only
			// the first click in a frame queues a state.
			if (m_state != State.Idle) {
				return;
			}
	
			SeHandler.Play( SystemSeID.Click );

			TeamOrganizationSceneWorker worker = SceneManager.FindWorker<TeamOrganizationSceneWorker>();
			// For example, if isChanged is true, the state becomes OpenOrderChangeWarningDialog
			// and the team color window is not opened by this click.
			bool isChanged = worker.Team.isChanged;

			// オーダー変更の可能性があるなら警告ダイアログを表示するため
			// それまでに遷移先を決めないようにする
			if (isChanged) {
				m_state = State.OpenOrderChangeWarningDialog;
			} else {
				m_state = State.OpenTeamColorWindow;
			}
		}

		private void OnClickManagerButton()
		{
			if( m_state != State.Idle ) {
				return;
			}

			SeHandler.Play( SystemSeID.Click );

			TeamOrganizationSceneWorker worker = SceneManager.FindWorker<TeamOrganizationSceneWorker>();
			bool isChanged = worker.Team.isChanged;

			// オーダー変更の可能性があるなら警告ダイアログを表示するため
			// それまでに遷移先を決めないようにする
			if( isChanged ) {
				m_state = State.OpenOrderChangeWarningDialog;
			} else {
				m_state = State.OpenManagerWindow;
			}
		}

		private void OnClickAnalysisButton( object sender, object args )
		{
			// The cue carries the worker's current Team, so the analysis view receives the team as
			// it is at click time, unsaved changes included.
			TeamOrganizationSceneWorker worker = SceneManager.FindWorker<TeamOrganizationSceneWorker>();

			PostCue(new TeamOrganizationCue( Cue.Category.UI, TeamOrganizationCue.Id.OpenPowerAnalysis )
				.With( worker.Team ) );

			Close();
		}

		private void OnClickRecommendButton( object sender, object args )
		{
			SeHandler.Play( SystemSeID.Click );

			// Recommended and MySet skip the isChanged check and the State machine: they post
			// their cue and close in the same call.
			PostCue(new TeamOrganizationCue( Cue.Category.UI, TeamOrganizationCue.Id.SideBarMenuButton )
				.With( TeamOrganizationCue.SideBarButtonId.Recommended ) );

			Close();
		}

		private void OnClickMySetButton( object sender, object args )
		{
			SeHandler.Play( SystemSeID.Click );

			PostCue(new TeamOrganizationCue( Cue.Category.UI, TeamOrganizationCue.Id.SideBarMenuButton )
				.With( TeamOrganizationCue.SideBarButtonId.MySet ) );

			Close();
		}
		
		/// <summary>
		/// Registered on every button. In the branches shown, only Close acts: it plays the cancel
		/// sound and closes, and only while the state is Idle.
		/// </summary>
		void OnClick()
		{
			if( m_state != State.Idle ) {
				return;
			}

			var worker = SceneManager.FindWorker<TeamOrganizationSceneWorker>();
			bool isChanged = worker.Team.isChanged;

			if( UIButton.current == Buttons.TeamColor ) {
			}
			else if( UIButton.current == Buttons.Manager ) {
			}
			else if( UIButton.current == Buttons.Analysis ) {
			}
			else if( UIButton.current == Buttons.MySet ) {
			}
			else if( UIButton.current == Buttons.Recommended ) {
			}
			else if( UIButton.current == Buttons.Close ) {
				SeHandler.Play( SystemSeID.Cancel );
				Close();
			}
		}

		/// <summary>
		/// Activates BackCollider's GameObject and plays the slide-in sound. UIECloseFinished
		/// deactivates it again, so the collider is active only between these two calls.
		/// </summary>
		void UIEOpen()
		{
			NGUITools.SetActive( BackCollider.gameObject, true );

			SeHandler.Play( SystemSeID.WindowSlideIn );
		}

		void UIECloseFinished()
		{
			NGUITools.SetActive( BackCollider.gameObject, false );
		}
	}
}
