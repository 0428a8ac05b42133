/*
 * A window that lets the player choose how many GP to spend against one opponent team: 1, 3 or 5.
 * Open takes the opponent's member info, copies cached responses from the Top window, and Setup
 * fills the header, the opponent panel and the boost descriptions before showing the window.
 * SetGPInfo and SetBonusTimeInfo are public and refresh the GP counters and the bonus-time state;
 * the bonus-time state also decides whether the 5 GP button can be pressed. A GP button either
 * closes the window with the chosen amount or first opens the shared confirm window when GP plus
 * yell GP is too low. The confirm button opens a team-order child window, and cancel closes with
 * 0.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	// GPの状態
	public class EventAllStarsGpSelectWindow : AppUIWindow
	{
		//=========================================================================
		// コンポーネントラベル
		//=========================================================================
		// 対戦
		private AppUIButton			m_gp1Button;
		/// <summary>
		/// OnClickGP handles all three buttons and tells them apart by reference, mapping them to
		/// 1, 3 and 5 GP.
		/// </summary>
		private AppUIButton			m_gp2Button;
		private AppUIButton			m_gp3Button;
		private AppUIButton			m_confirmButton;
		private AppUIButton			m_cancelButton;

		private AppUILabel			m_gpLabel;
		private AppUILabel			m_gpMaxLabel;
		private AppUILabel			m_gpTimeLabel;
		private AppUILabel			m_yellGPLabel;
		private AppUILabel			m_teamPowerLabel;

		private UILabel				m_bonusTimeLabel;			// ボーナス回復時間
		private UILabel				m_bonusTimeBonusLabel;		// ボーナス倍率
		private UITeamName			m_teamNameLabel;
		/// <summary>
		/// Created as a child of this window in InitializeUI and opened from OnClickConfirm;
		/// m_orderWindowPanel is its panel, whose depth is adjusted before each opening.
		/// </summary>
		private EventAllStarsTeamOrderWindow	m_orderWindow;
		private UIPanel				m_orderWindowPanel;
		private UITexture			m_teamLogoTexture;
		private UISprite			m_conditionSprite;			// 状態表示
		private AppUIGaugeController m_bounusGaugeController;

		private GameObject			m_bonusTimeObject;
		/// <summary>
		/// Shown over the third GP button while bonus time is inactive and hidden while it is
		/// active, in step with that button's Enabled state.
		/// </summary>
		private GameObject			m_gp3ButtonMaskObject;


		//=========================================================================
		// その他ﾒﾝﾊﾞ変数
		//=========================================================================
		private ProtocolService.Param.OpponentGuildMemberInfo m_opponentGuildMemberInfo = null;
		/// <summary>
		/// These responses are set by Open from the Top window's cached data, and Setup reads the
		/// bonus rate, the gauge and the boost settings from them.
		/// </summary>
		private ProtocolService.GetGvgEventInfo.Response m_getGvgEventInfoResponse = null;
		/// <summary>
		/// Reloaded in OnClickGP so the GP check uses the Top window's latest data and not the copy
		/// taken at Open.
		/// </summary>
		private ProtocolService.GetGuildPointInfo.Response m_getGuilddPointInfoResponse = null;
		private ProtocolService.GetGvgGuildPointRecoverInfo.Response m_getGuildPointRecoverInfoResponse = null;
		private ProtocolService.GetGvgBonusTimeInfo.Response m_getGvgBonusTimeInfoResponse = null;
		private ProtocolService.GetGvgBonusTimeGauge.Response m_getGvgBonusTimeGaugeResponse = null;
		private ProtocolService.GetGuildPointBoostSetting.Response m_getGuildPointBoostSettingResponse = null;
		private EventAllStarsConfirmWindow m_confirmWindow = null;

		/// <summary>
		/// Chosen GP amount: 1, 3, 5, or 0 when no button matched; it is kept between OnClickGP and
		/// OnCloseConfirmWindow so the confirm result can close with it.
		/// </summary>
		private int m_selectGP = 0;

		//-----------------------------------------------------
		// パブリック関数
		//-----------------------------------------------------
		public EventAllStarsGpSelectWindow(AppUIControl parant, GameObject go)
			: base(parant, go, AppUIWindow.Type.None, true, true)
		{
			// InitializeUI casts ParentScene to EventAllStarsSceneManager without a check, so the
			// parent must already be that scene manager when this constructor runs.
			InitializeUI();
		}


		//=========================================================================
		// コンポーネント初期化
		//=========================================================================
		public void InitializeUI()
		{
			// objectから取る
			m_cancelButton = GetButton("Panel_GP_Select/Button_Cancel");
			// A button missing from the prefab is left unwired, but SetBonusTimeInfo and Setup
			// still use the GP buttons without null checks.
			if (m_cancelButton != null) {
				m_cancelButton.onClick += OnClickCancel;
			}
			m_confirmButton = GetButton("Panel_GP_Select/Enemy/Button_Comfirm");
			if (m_confirmButton != null) {
				m_confirmButton.onClick += OnClickConfirm;
			}

			m_gp1Button = GetButton("Panel_GP_Select/Button_Select_1");
			if (m_gp1Button != null) {
				m_gp1Button.onClick += OnClickGP;
			}

			m_gp2Button = GetButton("Panel_GP_Select/Button_Select_2");
			if (m_gp2Button != null) {
				m_gp2Button.onClick += OnClickGP;
			}

			m_gp3Button = GetButton("Panel_GP_Select/Button_Select_3");
			if (m_gp3Button != null) {
				m_gp3Button.onClick += OnClickGP;
			}

			m_gpLabel = GetLabel("Panel_GP_Select/Header/GP/Label_GP_Numerator");
			m_gpMaxLabel = GetLabel("Panel_GP_Select/Header/GP/Label_GP_Denominator");
			m_gpTimeLabel = GetLabel("Panel_GP_Select/Header/GP/Label_Time");
			m_teamPowerLabel = GetLabel("Panel_GP_Select/Enemy/Label_Strength_Value");
			m_yellGPLabel = GetLabel("Panel_GP_Select/Header/GP/Label_Yell_GP");

			GameObject o;
			if ((o = GetGameObjectFromPath("Panel_GP_Select/Enemy/Team_Logo")) != null) {
				m_teamLogoTexture = o.GetComponent<UITexture>();
			}
			if ((o = GetGameObjectFromPath("Panel_GP_Select/Enemy/Label_TeamName")) != null) {
				// A new UITeamName is added to the label object, and Setup fills it through its
				// Set method.
				m_teamNameLabel = o.AddComponent<UITeamName>();
			}
			m_bonusTimeObject = GetGameObjectFromPath("Panel_GP_Select/Header/Bonus_Time/Text");
			if ((o = GetGameObjectFromPath("Panel_GP_Select/Header/Bonus_Time/Label")) != null) {
				m_bonusTimeLabel = o.GetComponent<UILabel>();
				// Both bonus labels get their text only from code, through GetText in
				// SetBonusTimeInfo and Setup.
				m_bonusTimeLabel.NoLocalize();
			}
			if ((o = GetGameObjectFromPath("Panel_GP_Select/Header/Bonus_Gauge/Label")) != null) {
				m_bonusTimeBonusLabel = o.GetComponent<UILabel>();
				m_bonusTimeBonusLabel.NoLocalize();
			}
			if ((o = GetGameObjectFromPath("Panel_GP_Select/Header/Bonus_Gauge/Progress Bar")) != null) {
				m_bounusGaugeController = new AppUIGaugeController(o, false);
			}
			if ((o = GetGameObjectFromPath("Panel_GP_Select/Enemy/Condition")) != null) {
				m_conditionSprite = o.GetComponent<UISprite>();
			}
			m_gp3ButtonMaskObject = GetGameObjectFromPath("Panel_GP_Select/Button_Select_3/Mask");

			var tmpParentScene = ParentScene as EventAllStarsSceneManager;

			// チーム選択ウィンドウ
			var co = tmpParentScene.GetPrefabFromName("panel_team_order");
			// Instantiates the team-order prefab under this window's GameObject, so it becomes
			// part of this window's hierarchy.
			o = NGUITools.AddChild( this.gameObject, co );
			o.name = "Panel_Team_Order";
			m_orderWindow = new EventAllStarsTeamOrderWindow(this, o);
			m_orderWindowPanel = o.GetComponent<UIPanel>();

			// Reuses the UILayeredWindow on the prefab if there is one and adds one if not, so the
			// tracking mode below is always set.
			var orderWindowLayeredWindow = o.GetComponent<UILayeredWindow>();
			if (orderWindowLayeredWindow == null)
			{
				orderWindowLayeredWindow = o.AddComponent<UILayeredWindow>();
			}
			orderWindowLayeredWindow.Mode = UILayeredWindow.TrackingMode.TrackingAlphaScale;
		}

		//=========================================================================
		// 状態の更新
		//=========================================================================
		/**
		 * ガッツの更新
		 */
		public void SetGPInfo(int gp, int gpMax, int yellGp, int maxYellGp, TimeSpan recoveryRemain)
		{
			// ガッツ変更
			m_gpLabel.Text = gp.ToString();
			// Only a value strictly above the maximum gets the over colour: gp 12 with gpMax 10 is
			// coloured as over, while gp 10 with gpMax 10 keeps the default colour.
			if (gp > gpMax)
			{
				m_gpLabel.SetColor(EventAllStarsSceneManager.m_colorGpOver);
			}
			else
			{
				m_gpLabel.SetColor(EventAllStarsSceneManager.m_colorGpDefault);
			}

			m_gpMaxLabel.Text = gpMax.ToString();

			// A negative remaining time hides the recovery label, and zero or more shows it
			// formatted into the EVENT_GVG_GP_RECOVER_TIME text.
			if(recoveryRemain.TotalSeconds >= 0)
			{
				// ガッツ回復までの時間
				if (m_gpTimeLabel != null)
				{
					string textTime = TimeUtility.TimeSpanToStr(recoveryRemain, false, false, false);
					Dictionary<TextWildCard, string> wildcardList = new Dictionary<TextWildCard, string>() {
						{ TextWildCard.GpRecoverTime, textTime }
					};
					m_gpTimeLabel.Text = GetText(TextId.EVENT_GVG_GP_RECOVER_TIME, wildcardList, false);
					m_gpTimeLabel.gameObject.SetActive(true);
				}
			}
			else
			{
				m_gpTimeLabel.gameObject.SetActive(false);
			}

			if( m_yellGPLabel != null )
			{
				// The current and maximum yell GP are passed as two separate wildcards into one
				// text.
				Dictionary<TextWildCard, string> wildcardList = new Dictionary<TextWildCard, string>() {
					{ TextWildCard.YellGP, yellGp.ToString() },
					{ TextWildCard.YellGPMax, maxYellGp.ToString() },
				};
				m_yellGPLabel.Text = GetText(TextId.EVENT_GVG_YELL_GP, wildcardList, false);
			}
		}

		//=========================================================================
		// ボーナスタイム時間の表示
		//=========================================================================
		public void SetBonusTimeInfo(int bonus, int bonusMax, TimeSpan recoveryRemain)
		{
			// A remaining time of zero or more means bonus time is active: the timer is shown and
			// the 5 GP button is enabled with its mask hidden. A negative time hides the timer,
			// disables that button and shows the mask.
			if (recoveryRemain.TotalSeconds >= 0)
			{
				if (m_bonusTimeLabel != null)
				{
					string textTime = TimeUtility.TimeSpanToStr(recoveryRemain, false, false, false);
					Dictionary<TextWildCard, string> wildcardList = new Dictionary<TextWildCard, string>() {
						{ TextWildCard.Time, textTime }
					};

					m_bonusTimeObject.SetActive(true);
					m_bonusTimeLabel.gameObject.SetActive(true);
					m_bonusTimeLabel.text = GetText(TextId.EVENT_GVG_BONUS_ACTIVE_TIME, wildcardList, false);

					m_gp3Button.Enabled = true;
					m_gp3ButtonMaskObject.SetActive(false);
				}
			}
			else
			{
				m_bonusTimeObject.SetActive(false);
				m_bonusTimeLabel.gameObject.SetActive(false);

				m_gp3Button.Enabled = false;
				m_gp3ButtonMaskObject.SetActive(true);
			}
		}

		//=========================================================================
		// ウィンドウオープン
		//=========================================================================
		public override void Open(object args)
		{
			// If the parent is not the scene manager, nothing is loaded and the window does not
			// open, because base.Open is only reached through Setup.
			var tmpParentScene = ParentScene as EventAllStarsSceneManager;
			if (tmpParentScene == null)
			{
				return;
			}
			var win = tmpParentScene.GetWindow(EventAllStarsSceneManager.WindowType.Top) as EventAllStarsTopWindow;

			// Setup reads member and condition from this value, so args must be an
			// OpponentGuildMemberInfo.
			m_opponentGuildMemberInfo = args as ProtocolService.Param.OpponentGuildMemberInfo;
			m_getGvgEventInfoResponse = win.GetEventInfo();
			m_getGuilddPointInfoResponse = win.GetGuildPointInfo();
			m_getGuildPointRecoverInfoResponse = win.GetGuildPointRecoverInfo();
			m_getGvgBonusTimeInfoResponse = win.GetBonusTimeInfo();
			m_getGvgBonusTimeGaugeResponse = win.GetBonusTimeGauge();
			m_getGuildPointBoostSettingResponse = win.GetGuildPointSetting();

			Setup();
		}

		//=========================================================================
		// ウィンドウセットアップ
		//=========================================================================
		private void Setup()
		{
			var tmpParentScene = ParentScene as EventAllStarsSceneManager;
			// The confirm window is looked up again at each setup and is used by OnClickGP when GP
			// is short.
			m_confirmWindow = tmpParentScene.GetWindow(EventAllStarsSceneManager.WindowType.Confirm) as EventAllStarsConfirmWindow;

			{
				Dictionary<TextWildCard, string> wildcardList = new Dictionary<TextWildCard, string>() {
						{ TextWildCard.GvgBonusTimeRate, m_getGvgBonusTimeInfoResponse.rate.ToString() }
					};
				m_bonusTimeBonusLabel.text = GetText(TextId.EVENT_GVG_BONUS_EFFECT, wildcardList, false);
			}


			MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(m_teamLogoTexture, m_opponentGuildMemberInfo.member.teamLogo, false, null);
			m_teamNameLabel.Set(m_opponentGuildMemberInfo.member.teamName, m_opponentGuildMemberInfo.member.teamId, false, 0);
			m_teamPowerLabel.Text = m_opponentGuildMemberInfo.member.teamPower.ToString();
			// The raw condition value is cast to TeamCondition and mapped to a sprite name by the
			// scene manager.
			m_conditionSprite.spriteName = tmpParentScene.GetConditionSpriteName((Zentenix.Define.CommonDefine.TeamCondition)m_opponentGuildMemberInfo.condition);

			// gp3時の説明の変更
			foreach (var setting in m_getGuildPointBoostSettingResponse.settings)
			{
				GameObject tmpTarget = null;
				if (setting.useGuildPoint == 1)
				{
					// そのままなので特になにもない
					continue;
				}
				else if (setting.useGuildPoint == 3) {
					tmpTarget = m_gp2Button.gameObject;
				}
				else if (setting.useGuildPoint == 5) {
					tmpTarget = m_gp3Button.gameObject;
				}
				if (tmpTarget == null)
				{
					continue;
				}
				//=========================================================================
				//倍率説明を更新する
				//=========================================================================
				{
					GameObject o;
					// Each effect label is optional; a missing child object or a missing UILabel
					// component leaves that text unchanged.
					if ((o = UnityExtention.FindChildPath(tmpTarget, "Label_Effect_1")) != null)
					{
						UILabel uiLabel = o.GetComponent<UILabel>();
						if (uiLabel != null)
						{
							Dictionary<TextWildCard, string> wildList = new Dictionary<TextWildCard, string>() {
							{ TextWildCard.EventPointBonus, setting.eventPointRate.ToString() }
							};
							uiLabel.text = GetText(TextId.EVENT_GVG_USE_GP3_ABOUT_EVENT_POINT_BONUS, wildList, false);
						}
					}

					if ((o = UnityExtention.FindChildPath(tmpTarget, "Label_Effect_2")) != null)
					{
						UILabel uiLabel = o.GetComponent<UILabel>();
						if (uiLabel != null)
						{
							Dictionary<TextWildCard, string> wildList = new Dictionary<TextWildCard, string>() {
							{ TextWildCard.AttackBonus, setting.parameterRate.ToString() }
							};
							uiLabel.text = GetText(TextId.EVENT_GVG_USE_GP3_ABOUT_ATTACK_BONUS, wildList, false);
						}
					}
				}
			}

			// The window is shown only after every label above is filled, and the gauge is set
			// after that.
			base.Open();

			m_bounusGaugeController.Set(m_getGvgBonusTimeGaugeResponse.gauge, m_getGvgBonusTimeGaugeResponse.gaugeMax);
		}

		//=========================================================================
		// キャンセル
		//=========================================================================
		private void OnClickCancel(object sender, object args)
		{
			// Cancel closes with 0, a value no GP button produces, so it is distinct from 1, 3 and
			// 5.
			Close(0);
		}

		//=========================================================================
		// 決定
		//=========================================================================
		private void OnClickConfirm(object sender, object args)
		{
			// 深度調整
			var parentUIPanel = PanelRoot.GetComponent<UIPanel>();
			// Setting the order window's panel depth to one above this window's panel depth draws
			// it on top of this window.
			if (parentUIPanel != null)
			{
				m_orderWindowPanel.depth = parentUIPanel.depth + 1;
			}

			// The order window opens for the same opponent team whose details Setup displayed.
			m_orderWindow.Open(m_opponentGuildMemberInfo.member.teamId);
			SeHandler.Play(3);
		}

		//=========================================================================
		// GPを選択
		//=========================================================================
		private void OnClickGP(object sender, object args)
		{
			var btn = (AppUIButton)sender;

			// Reset first so an unknown sender leaves 0 and returns without closing.
			m_selectGP = 0;

			if (btn.Equals(m_gp1Button))
			{
				m_selectGP = 1;
			}
			else if (btn.Equals(m_gp2Button))
			{
				m_selectGP = 3;
			}
			else if(btn.Equals(m_gp3Button))
			{
				m_selectGP = 5;
			}
			else
			{
				return;
			}

			// 現在持っているGP情報などを取得
			var tmpParentScene = ParentScene as EventAllStarsSceneManager;
			if( tmpParentScene == null )
			{
				return;
			}
			var win = tmpParentScene.GetWindow(EventAllStarsSceneManager.WindowType.Top) as EventAllStarsTopWindow;
			// Read again so the check below uses the Top window's current data and not the copy
			// taken at Open.
			m_getGuilddPointInfoResponse = win.GetGuildPointInfo();

			// 必要なガッツポイントがなければ確認画面を出す
			if (m_getGuilddPointInfoResponse.gp + m_getGuilddPointInfoResponse.yellGp < m_selectGP)
			{
				// The handler is removed again in OnCloseConfirmWindow, so each opening of the
				// confirm window calls it once.
				m_confirmWindow.onClose += OnCloseConfirmWindow;
				m_confirmWindow.Open(EventAllStarsConfirmWindow.OpenStatus.GPRecover);
			}
			else
			{
				Close(m_selectGP);
			}
		}

		private void OnCloseConfirmWindow(object sender, object args)
		{
			m_confirmWindow.onClose -= OnCloseConfirmWindow;

			// args must be a bool; true closes this window with the stored m_selectGP, and false
			// leaves it open so the player can choose again.
			bool isOK = (bool)args;
			if (isOK)
			{
				Close(m_selectGP);
			}
		}

	}
}
