/*
 * Drives the popup where the player picks how much AP to spend on a match and which, once paid,
 * opens the high-and-low game. Open takes the event info response and a team number, fills the
 * labels from it in Setup, and the three select buttons pass the costs in gameCosts entries 0 to 2
 * to OpenHighAndLowWindow. When the player's AP is below the chosen cost, the AP recover window
 * opens instead, and its close handler either retries the spend, refreshes the labels or closes
 * this window. When AP is enough, a consumption request is sent and its response opens the game
 * window or shows an error dialog. The stored response is shared by every handler and is updated
 * in place after recovery.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define;

namespace Zentenix
{
	public class DreamScoutAPSelectWindow : AppUIWindow
	{
		private AppUIButton m_select1Button;
		private AppUIButton m_select2Button;
		private AppUIButton m_select3Button;
		private AppUIButton m_cancelButton;
		private AppUIButton m_comboDetailButton;
		private GameObject m_bonusTimeMask;
		private AppUILabel m_apRecoverTimerLabel;
		private UILabel m_bonusTimerLabel;
		private AppUIGaugeController m_gaugeController;
		/// <summary>
		/// Set only in Open; the handlers and the periodic update methods read it, so none of them
		/// work before the first Open.
		/// </summary>
		private ProtocolService.GetDreamScoutInfo.Response m_getDreamScoutInfoResponse;
		private int m_teamNo;
		/// <summary>
		/// Cost of the last chosen option, kept so the recover-close handler can retry the same
		/// spend and so GetUseAp can report it.
		/// </summary>
		private int m_useAp;

		public DreamScoutAPSelectWindow(AppUIControl parent, GameObject go) : base(parent, go, AppUIWindow.Type.None, true, true)
		{
			InitializeUI();
		}

		public void InitializeUI()
		{
			m_select1Button = GetButton("Panel_AP_Select/Button_Select_1");
			if (m_select1Button != null)
			{
				m_select1Button.onClick += new AppUIEventHandler(OnClickSelect1);
			}

			m_select2Button = GetButton("Panel_AP_Select/Button_Select_2");
			if (m_select2Button != null)
			{
				m_select2Button.onClick += new AppUIEventHandler(OnClickSelect2);
			}
			
			m_select3Button = GetButton("Panel_AP_Select/Button_Select_3");
			if (m_select3Button != null)
			{
				m_select3Button.onClick += new AppUIEventHandler(OnClickSelect3);
			}
			// The mask sits on the third button and is shown only while bonus time is off; see
			// SetBonusTimeActive.
			m_bonusTimeMask = GetGameObjectFromPath("Panel_AP_Select/Button_Select_3/Mask");

			m_cancelButton = GetButton("Panel_AP_Select/Button_Cancel");
			if (m_cancelButton != null)
			{
				m_cancelButton.onClick += new AppUIEventHandler(OnClickCancel);
			}

			m_comboDetailButton = GetButton("Panel_AP_Select/Button_Combo");
			if (m_comboDetailButton != null)
			{
				m_comboDetailButton.onClick += OnClickHowToCombo;
				UILabel ctrl = GetNGUILabel("Panel_AP_Select/Button_Combo/Label");
				if(ctrl != null) {
					// The text is set in code and NoLocalize is called so the label keeps this
					// guide text instead of localized text.
					ctrl.text = GetText(TextId.EVENT_DREAMSCOUT_COMBO_BONUS_GUIDE);
					ctrl.NoLocalize();
				}

			}

			m_apRecoverTimerLabel = GetLabel("Panel_AP_Select/Header/AP/Label_Time");
			m_bonusTimerLabel = GetNGUILabel("Panel_AP_Select/Header/Bonus_Time/Label");

			GameObject gaugeObject = GetGameObjectFromPath("Panel_AP_Select/Header/Bonus_Gauge/Progress Bar");
			if (gaugeObject != null)
			{
				m_gaugeController = new AppUIGaugeController(gaugeObject, true);
			}

			m_teamNo = 0;
			m_useAp = 0;
		}

		public override void Dispose()
		{
			// The gauge controller is created here, not by the base window, so it is disposed here
			// before base.Dispose.
			if (m_gaugeController != null)
			{
				m_gaugeController.Dispose();
				m_gaugeController = null;
			}
			base.Dispose();
		}

		public void UpdateAPRecoverInfo(int ap, float remainTime)
		{
			// Called on a timer by the owner, possibly before Open has stored a response, in which
			// case nothing is updated.
			if (m_getDreamScoutInfoResponse == null)
			{
				return;
			}

			AppUILabel label = GetLabel("Panel_AP_Select/Header/AP/Label_AP_Numerator");
			if (label != null)
			{
				label.Text = ap.ToString();

				// The colour comes from the stored summary AP, not from the ap argument, so it
				// reflects the values last stored by Open or the recover handler.
				if (m_getDreamScoutInfoResponse.summary.ap > m_getDreamScoutInfoResponse.summary.maxAp) {
					label.SetColor(DreamScoutSceneManager.m_colorApOver);
				} else {
					label.SetColor(DreamScoutSceneManager.m_colorApDefault);
				}
			}
			
			// The recovery countdown is shown only while time remains and AP is below the cap; for
			// example ap 10 with maxAp 10 hides it even if remainTime is positive.
			if (remainTime > 0 && ap < m_getDreamScoutInfoResponse.summary.maxAp)
			{
				if (m_apRecoverTimerLabel != null)
				{
					string time = TimeUtility.SecondToString((int)remainTime);
					Dictionary<TextWildCard, string> wildCardDict = new Dictionary<TextWildCard, string>
					{
						{TextWildCard.HeaderAPRecoverTimeRemain, time}
					};

					m_apRecoverTimerLabel.Text = GetText(TextId.EVENT_DREAMSCOUT_AP_RECOVER_TIME, wildCardDict);
				}
				m_apRecoverTimerLabel.gameObject.SetActive(true);
			}
			else
			{
				m_apRecoverTimerLabel.gameObject.SetActive(false);
			}
		}

		public void UpdateBonusTimeInfo(float remainTime)
		{
			// A remainTime of 0.5 still counts as active but is shown as 0 seconds after the int
			// cast.
			if (remainTime > 0)
			{
				if (m_bonusTimerLabel != null)
				{
					// Bonus time is switched on only when the bonus label exists, while the else
					// branch switches it off regardless.
					SetBonusTimeActive(true);
					string time = TimeUtility.SecondToString((int)remainTime);
					Dictionary<TextWildCard, string> wildCardDict = new Dictionary<TextWildCard, string>
					{
						{TextWildCard.HeaderBonusTimeActiveTime, time}
					};

					m_bonusTimerLabel.text = GetText(TextId.EVENT_DREAMSCOUT_BONUS_ACTIVE_TIME, wildCardDict);
				}
			}
			else
			{
				SetBonusTimeActive(false);
			}
		}
		
		public override void Open(object args)
		{
			// args must be an object array of the response followed by a boxed int team number; a
			// null array leaves the window closed.
			object[] param = (object[])args;
			if (param == null)
			{
				return;
			}

			m_getDreamScoutInfoResponse = param[0] as ProtocolService.GetDreamScoutInfo.Response;
			m_teamNo = (int)param[1];

			Setup();
			// PopUp is set only for the base Open call and put back to None straight after, so
			// later Close calls run with None.
			WindowType = AppUIWindow.Type.PopUp;
			base.Open();
			WindowType = AppUIWindow.Type.None;

			// The gauge is filled after the window opens, with the response's bonus gauge value
			// and 100 as the second argument.
			m_gaugeController.Set(m_getDreamScoutInfoResponse.bonusGauge, 100f);
		}

		/// <summary>
		/// Fills the option texts, the AP numerator and denominator and the bonus-effect text from
		/// the stored response; also called again after an AP recovery that still leaves AP too
		/// low.
		/// </summary>
		private void Setup()
		{
			AppUILabel label;

			UILabel ctrl;
			if ((ctrl = GetNGUILabel("Panel_AP_Select/Button_Select_2/Label")) != null)
			{
				// Reads gameCosts[1] here and gameCosts[2] below, so the response must carry at
				// least three cost entries.
				Dictionary<TextWildCard, string> wildCardDict = new Dictionary<TextWildCard, string>
				{
					{TextWildCard.EventDreamscoutWin, m_getDreamScoutInfoResponse.gameCosts[1].getWinBonus.ToString()},
					{TextWildCard.EventDreamscoutUpRate, m_getDreamScoutInfoResponse.gameCosts[1].getPointRate.ToString()}
				};

				ctrl.text = GetText(TextId.EVENT_DREAMSCOUT_USE_AP3_ABOUT, wildCardDict)+"\n"+GetText(TextId.EVENT_DREAMSCOUT_COMBO_BONUS_AP3);
			}
			
			if ((ctrl = GetNGUILabel("Panel_AP_Select/Button_Select_3/Label")) != null)
			{
				Dictionary<TextWildCard, string> wildCardDict1 = new Dictionary<TextWildCard, string>
				{
					{TextWildCard.EventDreamscoutWin, m_getDreamScoutInfoResponse.gameCosts[2].getWinBonus.ToString()},
					{TextWildCard.EventDreamscoutUpRate, m_getDreamScoutInfoResponse.gameCosts[2].getPointRate.ToString()}
				};
				Dictionary<TextWildCard, string> wildCardDict2 = new Dictionary<TextWildCard, string>
				{
					{TextWildCard.EventDreamscoutComboBonus, m_getDreamScoutInfoResponse.gameCosts[2].getComboBonus.ToString()}
				};

				ctrl.text = GetText(TextId.EVENT_DREAMSCOUT_USE_AP5_ABOUT, wildCardDict1)+"\n"+GetText(TextId.EVENT_DREAMSCOUT_COMBO_BONUS_AP5, wildCardDict2);
			}

			label = GetLabel("Panel_AP_Select/Header/AP/Label_AP_Numerator");
			if (label != null)
			{
				label.Text = m_getDreamScoutInfoResponse.summary.ap.ToString();

				if (m_getDreamScoutInfoResponse.summary.ap > m_getDreamScoutInfoResponse.summary.maxAp) {
					label.SetColor(DreamScoutSceneManager.m_colorApOver);
				} else {
					label.SetColor(DreamScoutSceneManager.m_colorApDefault);
				}
			}

			label = GetLabel("Panel_AP_Select/Header/AP/Label_AP_Denominator");
			if (label != null)
			{
				label.Text = m_getDreamScoutInfoResponse.summary.maxAp.ToString();
			}

			if ((ctrl = GetNGUILabel("Panel_AP_Select/Header/Bonus_Gauge/Label")) != null)
			{
				Dictionary<TextWildCard, string> wildCardDict = new Dictionary<TextWildCard, string>
				{
					{TextWildCard.EventDreamscoutUpRate, m_getDreamScoutInfoResponse.bonusTimeRate.ToString()}
				};

				ctrl.text = GetText(TextId.EVENT_DREAMSCOUT_BONUS_EFFECT, wildCardDict);
			}
		}

		/// <summary>
		/// During bonus time the third option is enabled and its mask hidden; outside it the option
		/// is disabled and masked, and the header's bonus-time object follows the same flag.
		/// </summary>
		private void SetBonusTimeActive(bool active)
		{
			m_bonusTimeMask.SetActive(!active);
			m_select3Button.Enabled = active;
			GameObject bonusTimeObject = GetGameObjectFromPath("Panel_AP_Select/Header/Bonus_Time");
			if (bonusTimeObject != null)
			{
				bonusTimeObject.SetActive(active);
			}
		}

		/// <summary>
		/// Example: a cost of 5 with 3 AP opens the recover window with the needed 5, the current 3
		/// and the max; with 7 AP the consumption request is sent straight away.
		/// </summary>
		private void OpenHighAndLowWindow(int ap)
		{
			m_useAp = ap;

			if (m_useAp > m_getDreamScoutInfoResponse.summary.ap)
			{
				DreamScoutSceneManager sceneManager = (DreamScoutSceneManager)ParentScene;
				if (sceneManager != null)
				{
					AppUIWindow window = sceneManager.GetWindow(DreamScoutSceneManager.WindowType.APRecover);
					if (window != null)
					{
						// Short mode with the needed AP, current and max AP, the ticket list and
						// the player's vm point value from the application model.
						DreamScoutAPRecoverWindow.OpenInfo openInfo = new DreamScoutAPRecoverWindow.OpenInfo(DreamScoutAPRecoverWindow.OpenMode.Short, m_useAp, m_getDreamScoutInfoResponse.summary.ap, m_getDreamScoutInfoResponse.summary.maxAp, m_getDreamScoutInfoResponse.recoverTicketInfos, MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm);

						// Removing before adding keeps only one subscription even when this path
						// runs several times.
						window.onClose -= new AppUIEventHandler(OnCloseAPRecover);
						window.onClose += new AppUIEventHandler(OnCloseAPRecover);
						window.Open(openInfo);
					}
				}
				return;
			}

			// The reply arrives in OnReceiveDreamScoutConsumption; this window stays open until
			// then.
			ProtocolService.DreamScoutConsumption request = new ProtocolService.DreamScoutConsumption();
			request.request.costAP = m_useAp;
			request.request.npbTeamId = m_teamNo;
			request.onReceiveResponse += new ProtocolService.ProtocolServiceBase.OnReceiveResponse(OnReceiveDreamScoutConsumption);
			ProtocolManager.Request(request, -1f);
		}

		/// <summary>
		/// args is an object array of the updated ticket list, the new AP and a retry flag; the
		/// handler is detached first so it fires once per recover window opening.
		/// </summary>
		private void OnCloseAPRecover(object sender, object args)
		{
			DreamScoutSceneManager sceneManager = (DreamScoutSceneManager)ParentScene;
			if (sceneManager != null)
			{
				AppUIWindow window = sceneManager.GetWindow(DreamScoutSceneManager.WindowType.APRecover);
				if (window != null)
				{
					window.onClose -= new AppUIEventHandler(OnCloseAPRecover);
				}
			}

			object[] args2 = (object[]) args;
			if(args2 != null) {
				// The response is patched in place so the next Setup or cost check sees the
				// recovered values.
				m_getDreamScoutInfoResponse.recoverTicketInfos = args2[0] as List<ProtocolService.Param.RecoverItemInfo>;
				m_getDreamScoutInfoResponse.summary.ap = (int)args2[1];

				bool retry = (bool)args2[2];
				// Retry set closes this window; otherwise, for example a needed 5 with 6 AP after
				// recovery, the spend is run again, and with 4 AP the labels are refreshed and the
				// player chooses again.
				if(retry) {
					Close();
				} else if(m_useAp <= m_getDreamScoutInfoResponse.summary.ap) {
					OpenHighAndLowWindow(m_useAp);
				}
				else {
					Setup();
				}
			}
		}

		private void OnReceiveDreamScoutConsumption(ProtocolService.ProtocolServiceBase res)
		{
			ProtocolService.DreamScoutConsumption.Response response = res.responseObject as ProtocolService.DreamScoutConsumption.Response;
			// On success the game window is opened first and this window closed afterwards.
			if (response.status == (int)ErrorCode.StatusCode.SUCCEED)
			{
				DreamScoutSceneManager sceneManager = (DreamScoutSceneManager)ParentScene;
				if (sceneManager != null)
				{
					AppUIWindow window = sceneManager.GetWindow(DreamScoutSceneManager.WindowType.HighAndLowGame);
					if (window != null)
					{
						window.Open(null);
					}
				}
				Close();
			}
			else
			{
				// The branch runs when the dialog button is pressed: a season-over status sends
				// the scene back to its main view, and any other error refreshes the top window
				// and closes this one.
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((ErrorCode.StatusCode)response.status, delegate(SystemDialogManager.Button s)
				{
					if (response.status == (int)ErrorCode.StatusCode.EVENT_3402_RANKING_SEASON_ALREADY_OVER)
					{
						DreamScoutSceneManager scene = (DreamScoutSceneManager)ParentScene;
						if(scene != null) {
							scene.GoToMain();
                        }

                    }
					else
					{
						DreamScoutSceneManager scene = (DreamScoutSceneManager)ParentScene;
						if(scene != null) {
							scene.UpdateTopWindow();
						}

						Close();
					}
				}
				);
			}
		}

		/// <summary>
		/// The three buttons map to gameCosts entries 0, 1 and 2 in order.
		/// </summary>
		private void OnClickSelect1(object sender, object args)
		{
			OpenHighAndLowWindow(m_getDreamScoutInfoResponse.gameCosts[0].cost);
		}

		private void OnClickSelect2(object sender, object args)
		{
			OpenHighAndLowWindow(m_getDreamScoutInfoResponse.gameCosts[1].cost);
		}
		
		private void OnClickSelect3(object sender, object args)
		{
			OpenHighAndLowWindow(m_getDreamScoutInfoResponse.gameCosts[2].cost);
		}

		private void OnClickCancel(object sender, object args)
		{
			Close();
		}

		/// <summary>
		/// 使用するAPを取得する
		/// </summary>
		public int GetUseAp()
		{
			// Holds the last chosen cost even when that choice led to the recover window rather
			// than a spend.
			return m_useAp;
		}

		private void OnClickHowToCombo(object sender, object args)
		{	
			// A status of 0 opens the in-app event info scene on the combo bonus tab; any other
			// value opens detailURL in a web view.
			if(m_getDreamScoutInfoResponse.detailOpenStatus == 0) {
				AppUISystem appUISystem = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
				if (appUISystem != null) {
					// Input stays blocked from scene creation until the scene reports it is
					// initialized, and is released there before the scene is fetched back from the
					// UI system and started.
					WindowManager.InputGuard(true);

					InfoEventDreamScoutSceneManager sceneManager = InfoEventDreamScoutSceneManager.CreateSceneManager(null,InfoEventDreamScoutTopWindow.ActiveInfoTab.Overview_ComboBonus);
					appUISystem.AddUIScene(sceneManager);

					sceneManager.onInitialized += delegate (object se, object ar)
					{
						WindowManager.InputGuard(false);

						InfoEventDreamScoutSceneManager nowSceneManager = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem().GetUIScene<InfoEventDreamScoutSceneManager>();
						nowSceneManager.Start(null);
					};

					sceneManager.onClosed += delegate (object se, object ar)
					{
					};

				}
			} else {
				WebViewHelper.Open(m_getDreamScoutInfoResponse.detailURL, true);
			}
		}


	}
}
