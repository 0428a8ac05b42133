/*
 * Shows a rental player's contribution result in one scroll-view item. InitializeUI finds the
 * buttons, scroll view and tween triggers; it must run before Open, because SettingUI uses all of
 * them. Open stores the server response, then SettingUI fills the point, member and caption labels
 * and plays the open tween.
 */
using UnityEngine;
using System;
using Zentenix.ProtocolService;

namespace Zentenix {
	public class EventAllStarsRentalResultWindow : AppUIWindow {

		#region Member
		/// <summary>
		/// Set by Open and read only by SettingUI, so it always holds the response from the latest
		/// Open.
		/// </summary>
		private GetGvgEventPointByRentablePlayer.Response m_resultInfoResponse;
		// 戦闘結果
		private AppUIButton m_closeButton;
		private UILabel m_pointLabel;
		private UILabel m_memberLabel;
		private UILabel m_captionLabel;
		private AppUIScrollViewController m_scrollViewController;

		// 開閉用
		private AppUIButton m_openTweenController;
		private AppUIButton m_closeTweenController;

		#endregion // Member
		#region Monobehaviour

		public EventAllStarsRentalResultWindow( AppUIControl parent, GameObject go ) 
			: base( parent, go, AppUIWindow.Type.None, true, true ) 
		{
			InitializeUI();

		}
	
		/// <summary>
		/// 初期設定
		/// </summary>
		public void InitializeUI() {
			
			// 閉じるボタン登録
			m_closeButton = GetButton( "Panel_Point_Get/Button_Close" );
			if( m_closeButton != null ) {
				m_closeButton.onClick += OnClickClose;
			}

			// スクロールビューコントロール作成
			GameObject scrollViewGo = GetGameObjectFromPath( "Panel_Point_Get/Scroll View" );
			GameObject scrollBarGo = GetGameObjectFromPath( "Panel_Point_Get/Scroll Bar" );
			m_scrollViewController = new AppUIScrollViewController(scrollViewGo, scrollBarGo, false);
			m_scrollViewController.ResetScrollPosition();

			// 開閉用のトリガー
			m_openTweenController = GetButton( "Control/Button_Open" );
			m_openTweenController.onPlayAnimationFinished += OnOpen;
			m_closeTweenController = GetButton( "Control/Button_Close" );
			m_closeTweenController.onPlayAnimationFinished += OnCloseTweenFinished;
		}


		void Start () {
		
		}
		
		void Update () {
		
		}

		public override void Open(System.Object args) {
			base.Open();
			// The args must be this Response type; any other type makes the cast throw an
			// InvalidCastException.
			var typeArgs = (ProtocolService.GetGvgEventPointByRentablePlayer.Response)args;
			m_resultInfoResponse = typeArgs;
			SettingUI();
		}
		private void SettingUI() {
			// 受け取ったデータからUIの設定をする
			m_scrollViewController.RemoveAll();
			{
				// With "as", scene is null if the parent scene is a different manager type.
				var scene = ParentScene as EventAllStarsSceneManager;
				var guildStateArea = scene.GetPrefabFromName("drag_area");
				// RemoveAll above empties the view first, so repeated opens still leave exactly
				// one item.
				var parent = m_scrollViewController.AddItem(guildStateArea,false);
				// アクティブかどうかは判定せず全部設定する
				var labelChild = UnityExtention.FindChild(parent, "Label_Pt");
				m_pointLabel = labelChild.GetComponent<UILabel>();
				// The localize component is switched off on each label, so the text assigned in
				// code below is what the label shows.
				if(m_pointLabel != null && m_pointLabel.gameObject.GetComponent<UILocalizeCustom>() != null) {
					m_pointLabel.gameObject.GetComponent<UILocalizeCustom>().enabled = false;
				}
				labelChild = UnityExtention.FindChild(parent, "Label_Member");
				m_memberLabel = labelChild.GetComponent<UILabel>();
				if(m_memberLabel != null && m_memberLabel.gameObject.GetComponent<UILocalizeCustom>() != null) {
					m_memberLabel.gameObject.GetComponent<UILocalizeCustom>().enabled = false;
				}
				labelChild = UnityExtention.FindChild(parent, "Label_Caption_1");
				m_captionLabel = labelChild.GetComponent<UILabel>();
				if(m_captionLabel != null && m_captionLabel.gameObject.GetComponent<UILocalizeCustom>() != null) {
					m_captionLabel.gameObject.GetComponent<UILocalizeCustom>().enabled = false;
				}

				// 文言設定
				m_captionLabel.text = GetText ( TextId.EVENT_GVG_RENTAL_PLAYER_KOUKEN_TEXT_1 );
				m_pointLabel.text = m_resultInfoResponse.jointStrugglePoint.ToString();
				string textMemberName = GetText ( TextId.EVENT_GVG_RENTAL_PLAYER_KOUKEN_TEXT_2 );
				// SetWildCard must come before each GetText call, because GetText fills the Name
				// placeholder from the current wildcard. With two team names, the label gets the
				// header and then two lines, one for each name.
				foreach( string guildName in  m_resultInfoResponse.useTeamNames ){
					MonoBehaviourSingleton<TextManager>.Instance.SetWildCard( TextWildCard.Name, guildName );
					textMemberName += "\n" + GetText ( TextId.EVENT_GVG_RENTAL_PLAYER_KOUKEN_GUILD_MEMBER );
				}
				m_memberLabel.text	= textMemberName;
				// Reset again after the text is set, so the view starts at the top of the new
				// content.
				m_scrollViewController.ResetScrollPosition();
			}

			// The open animation starts only after the labels hold their final values.
			m_openTweenController.PlayAnimation( AnimationOrTween.Trigger.OnClick );
		}
		/// <summary>
		/// Unlike OnClickClose, this also plays the close tween after the base close.
		/// </summary>
		public void CloseWindow() {
			// 消しておく
			base.Close();
			// 実際消えるのは次のやつの処理
			m_closeTweenController.PlayAnimation( AnimationOrTween.Trigger.OnClick );
		}
		#endregion // Monobehaviour

		#region UI Event

		private void OnClickClose(object sender, object args) {
			Close();
		}

		private void OnOpen(object sender, object args) {
		}

		private void OnCloseTweenFinished( object sender, object args ) {
		}

		#endregion


	}
}
