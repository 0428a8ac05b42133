/*
 * Drives one confirmation window with several pages for a guild event: guild point (GP) recovery
 * by ticket or SC, an SC purchase prompt, boost use, a single-ticket boost caution page, yell, and
 * a success page. Open takes an OpenStatus, and Setup copies the cached server responses held by
 * the top window, shows one page and then calls base.Open. Select and Max buttons open the shared
 * drum roll window, or compute a cap, and write the chosen count back through the Setup*UseNum
 * methods. OK buttons send protocol requests built from those stored counts. Responses close the
 * window with a bool or an array, and callers can read GetUseBoostItemNum afterwards.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	//---------------------------------------------------
	// 確認ウィンドウ
	//---------------------------------------------------
	public class EventAllStarsConfirmWindow : AppUIWindow
	{
		/// <summary>
		/// Open unboxes its argument into this enum, so callers must pass an OpenStatus value, or
		/// an int of the same underlying type, or the cast throws. The status also decides which
		/// branch SetupSuccessObject takes.
		/// </summary>
		public enum OpenStatus
		{
			GPRecover = 0,			// GPリカバー
			GPRecoverSuccess = 1,	// GPリカバー完了
			UseBoost = 2,			// 応援ブースト使用
			ExecYell = 3,           // Yell実行
			ExecYellSuccess = 4,    // Yell実行完了
		}

		/// <summary>
		/// Widgets of panel 5, the GP recovery page. The ticket mode and the SC mode share these
		/// widgets; the mode changes only their texts.
		/// </summary>
		private GameObject m_useGPRecoverObject;				// GPリカバー確認（チケット有り）
		private AppUILabel m_useGPRecoverMessageLabel;
		private AppUILabel m_useGPRecoverCountLabel;
		private AppUILabel m_useGPRecoverGPLabel;
		private AppUILabel m_useGPRecoverUseNumLabel;
		private AppUIButton m_useGPRecoverSelectButton;
		private AppUIButton m_useGPRecoverMaxButton;
		private AppUIButton m_useGPRecoverOKButton;
		private AppUIButton m_useGPRecoverCancelButton;
		/// <summary>
		/// Caps on how many entries the drum roll offers and on what Max selects. TICKET_USE_MAX
		/// also caps boosts in both the boost ticket mode and the boost SC mode.
		/// </summary>
		private const int TICKET_USE_MAX = 10;					// チケット使用最大数
		private const int TSUKURO_TAMA_USE_MAX = 10;			// つくろたま(SC)使用最大数

		/// <summary>
		/// Widgets of panel 3, shown only when the player holds neither a recovery ticket nor any
		/// SC.
		/// </summary>
		private GameObject m_useGPRecoverNoTsukutamaObject;		// GPリカバー確認（チケット無し）
		private AppUILabel m_useGPRecoverNoTsukutamaMessageLabel;
		private AppUILabel m_useGPRecoverNoTsukutamaCountLabel;
		private AppUIButton m_useGPRecoverNoTsukutamaOKButton;
		private AppUIButton m_useGPRecoverNoTsukutamaCancelButton;

		/// <summary>
		/// Widgets of panel 6, the boost page. Ticket mode and SC mode share it; the SC mode
		/// rewrites the message label on each pick.
		/// </summary>
		private GameObject m_useBoostObject;					// 応援ブースト使用確認
		private AppUILabel m_useBoostMessageLabel;
		private AppUILabel m_useBoostCountLabel;
		private AppUILabel m_useBoostUseNumLabel;
		private AppUIButton m_useBoostSelectButton;
		private AppUIButton m_useBoostMaxButton;
		private AppUIButton m_useBoostOKButton;
		private AppUIButton m_useBoostCancelButton;
		private GameObject m_useBoostTextArea;

		/// <summary>
		/// Widgets of panel 7, a boost page without a picker that always sends one ticket.
		/// </summary>
		private GameObject m_useBoostCautionObject;				// 応援ブースト使用確認（注意）
		private AppUILabel m_useBoostCautinMessageLabel;
		private AppUIButton m_useBoostCautionOKButton;
		private AppUIButton m_useBoostCautionCancelButton;

		private GameObject m_execYellObject;					// Yell実行
		private AppUILabel m_execYellMessageLabel;
		private AppUIButton m_execYellOKButton;
		private AppUIButton m_execYellCancelButton;

		/// <summary>
		/// Widgets of panel 9, the success page shared by GPRecoverSuccess and ExecYellSuccess.
		/// </summary>
		private GameObject m_successObject;						// 実行完了　
		private AppUILabel m_successTitleLabel;
		private AppUILabel m_successMessageLabel;
		private AppUIButton m_successOKButton;

		/// <summary>
		/// Treasure gauge row inside panel 9, shown only after a yell that reports a positive gauge
		/// gain.
		/// </summary>
		private GameObject m_successTreasureBoxGaugeObject;		// 行完了（共通報酬付き)
		private AppUILabel m_successTreasureBoxGaugeLabel;
		/// <summary>
		/// Keeps its value between opens. Only SetTreasureGauge writes it, so a later yell success
		/// shows the last value set.
		/// </summary>
		private int addTreasureGauge;

		/// <summary>
		/// Looked up in each Setup call. It stays null if the scene has no such window, and the
		/// Select buttons then do nothing.
		/// </summary>
		private OwnerGuildDrumRollWindow m_drumRollWindow;
		private OpenStatus m_openStatus;
		/// <summary>
		/// Holds the chosen GP recovery count for whichever mode is active. It is reset to 1 every
		/// time the GP page is set up.
		/// </summary>
		private int m_selectGPIndex;
		/// <summary>
		/// Holds the chosen boost amount: tickets in ticket mode, or SC in SC mode.
		/// </summary>
		private int m_selectBoostItemIndex;

		// GPリカバー情報
		private ProtocolService.GetGvgEventInfo.Response m_getGvgEventInfoResponse;
		/// <summary>
		/// These response fields hold whatever objects the top window returns during Setup. They
		/// are not fetched again while the window is open.
		/// </summary>
		private ProtocolService.GetGuildPointInfo.Response m_getGuilddPointInfoResponse;
		private ProtocolService.GetGvgGuildPointRecoverInfo.Response m_getGuildPointRecoverInfoResponse;
		/// <summary>
		/// Position in recoveryItems chosen by SetupGPRecoverObject. Every GP handler reads it to
		/// decide between ticket mode and SC mode.
		/// </summary>
		int m_gpRecoverItemIndex;

		// 応援ブースト使用情報
		private ProtocolService.GetGvgBoostTimeInfo.Response m_getGvgBoostTimeInfoResponse;
		private ProtocolService.GetGvgBoostItemNum.Response m_getGvgBoostItemNumResponse;
		private ProtocolService.GetGvgBoostTimeRemainingSec.Response m_getGvgBoostTimeRemainingSecResponse;
		private double m_boostTimeRemainSec;
		/// <summary>
		/// Boost count last sent to the server. Setup resets it to 0 for UseBoost, so a cancelled
		/// dialog reports 0.
		/// </summary>
		private int m_useBoostNum;

		//---------------------------------------------------
		// 初期化
		//---------------------------------------------------
		public EventAllStarsConfirmWindow(AppUIControl parent, GameObject go) : base(parent, go, AppUIWindow.Type.None, true, true)
		{
			// Resolves every widget and handler once, at construction. Each later Open only
			// changes texts and which page is active.
			InitializeUI();
		}

		/// <summary>
		/// Write-only input for the yell success page. It must be set before Open(ExecYellSuccess)
		/// so that SetupSuccessObject can read it.
		/// </summary>
		public int SetTreasureGauge
		{
			set { addTreasureGauge = value; }
		}

		//---------------------------------------------------
		// UI初期化
		//---------------------------------------------------
		public void InitializeUI()
		{
			// 読み込んだものはいったん全部非表示
			GameObject tmp;
			// Panels 1 to 4 start hidden. Panel 3 is bound below as the no-SC page and becomes
			// visible again only through SetupGPRecoverNoTsukutamaObject.
			if ((tmp = GetGameObjectFromPath("Panel_Common_Confirmation/1")) != null) {
				tmp.SetActive(false);
			}
			if ((tmp = GetGameObjectFromPath("Panel_Common_Confirmation/2")) != null) {
				tmp.SetActive(false);
			}
			if ((tmp = GetGameObjectFromPath("Panel_Common_Confirmation/3")) != null) {
				tmp.SetActive(false);
			}
			if ((tmp = GetGameObjectFromPath("Panel_Common_Confirmation/4")) != null) {
				tmp.SetActive(false);
			}

			// GPリカバー確認（チケット有り）
			m_useGPRecoverObject = GetGameObjectFromPath("Panel_Common_Confirmation/5");
			m_useGPRecoverMessageLabel = GetLabel("Panel_Common_Confirmation/5/Label_Caption");
			m_useGPRecoverCountLabel = GetLabel("Panel_Common_Confirmation/5/Label_Count");
			m_useGPRecoverGPLabel = GetLabel("Panel_Common_Confirmation/5/Label_GP");
			m_useGPRecoverUseNumLabel = GetLabel("Panel_Common_Confirmation/5/Text_Area/Label_Count");
			m_useGPRecoverSelectButton = GetButton("Panel_Common_Confirmation/5/Text_Area/Button_Select");
			if (m_useGPRecoverSelectButton != null) {
				m_useGPRecoverSelectButton.onClick += OnClickSelectGPRecover;
			}
			m_useGPRecoverMaxButton = GetButton("Panel_Common_Confirmation/5/Text_Area/Button_Max");
			if (m_useGPRecoverMaxButton != null) {
				m_useGPRecoverMaxButton.onClick += OnClickMaxGPRecover;
			}
			m_useGPRecoverOKButton = GetButton("Panel_Common_Confirmation/5/Button_OK");
			if (m_useGPRecoverOKButton != null) {
				m_useGPRecoverOKButton.onClick += OnClickOKGPRecover;
				// The UIPlayTween result is used without a null check, so the OK and Cancel
				// objects of panel 5 must carry that component. The tween group is changed only on
				// these two buttons.
				m_useGPRecoverOKButton.gameObject.GetComponent<UIPlayTween>().tweenGroup = 100;
			}
			m_useGPRecoverCancelButton = GetButton("Panel_Common_Confirmation/5/Button_Cancel");
			if (m_useGPRecoverCancelButton != null) {
				m_useGPRecoverCancelButton.onClick += OnClickCancel;
				m_useGPRecoverCancelButton.gameObject.GetComponent<UIPlayTween>().tweenGroup = 100;
			}

			// GPリカバー確認（チケット無し）
			m_useGPRecoverNoTsukutamaObject = GetGameObjectFromPath("Panel_Common_Confirmation/3");
			m_useGPRecoverNoTsukutamaMessageLabel = GetLabel("Panel_Common_Confirmation/3/Label_Caption");
			m_useGPRecoverNoTsukutamaCountLabel = GetLabel("Panel_Common_Confirmation/3/Label_Count");
			m_useGPRecoverNoTsukutamaOKButton = GetButton("Panel_Common_Confirmation/3/Button_Buy");
			if (m_useGPRecoverNoTsukutamaOKButton != null) {
				// The Buy button reuses the GP OK handler. With no tickets and no SC, that handler
				// falls through to the shop branch.
				m_useGPRecoverNoTsukutamaOKButton.onClick += OnClickOKGPRecover;
			}
			m_useGPRecoverNoTsukutamaCancelButton = GetButton("Panel_Common_Confirmation/3/Button_Cancel");
			if (m_useGPRecoverNoTsukutamaCancelButton != null) {
				m_useGPRecoverNoTsukutamaCancelButton.onClick += OnClickCancel;
			}

			// 応援ブースト使用確認
			m_useBoostObject = GetGameObjectFromPath("Panel_Common_Confirmation/6");
			m_useBoostMessageLabel = GetLabel("Panel_Common_Confirmation/6/Label_Caption_2");
			m_useBoostCountLabel = GetLabel("Panel_Common_Confirmation/6/Label_Count");
			m_useBoostUseNumLabel = GetLabel("Panel_Common_Confirmation/6/Text_Area/Label_Count");
			m_useBoostSelectButton = GetButton("Panel_Common_Confirmation/6/Text_Area/Button_Select");
			if (m_useBoostSelectButton != null) {
				m_useBoostSelectButton.onClick += OnClickSelectUseBoost;
			}
			m_useBoostMaxButton = GetButton("Panel_Common_Confirmation/6/Text_Area/Button_Max");
			if (m_useBoostMaxButton != null) {
				m_useBoostMaxButton.onClick += OnClickMaxUseBoost;
			}
			m_useBoostOKButton = GetButton("Panel_Common_Confirmation/6/Button_OK");
			if (m_useBoostOKButton != null) {
				m_useBoostOKButton.onClick += OnClickOKUseBoost;
			}
			m_useBoostCancelButton = GetButton("Panel_Common_Confirmation/6/Button_Cancel");
			if (m_useBoostCancelButton != null) {
				m_useBoostCancelButton.onClick += OnClickCancel;
			}
			// SetupUseBoostObject hides this area when the player lacks the SC for even one boost,
			// so the picker and the Max button cannot be used.
			m_useBoostTextArea = GetGameObjectFromPath("Panel_Common_Confirmation/6/Text_Area");

			// 応援ブースト使用確認（時間短縮省略）
			m_useBoostCautionObject = GetGameObjectFromPath("Panel_Common_Confirmation/7");
			m_useBoostCautinMessageLabel = GetLabel("Panel_Common_Confirmation/7/Label_Caption_2");
			m_useBoostCautionOKButton = GetButton("Panel_Common_Confirmation/7/Button_OK");
			if (m_useBoostCautionOKButton != null) {
				m_useBoostCautionOKButton.onClick += OnClickOKUseBoostCaution;
			}
			m_useBoostCautionCancelButton = GetButton("Panel_Common_Confirmation/7/Button_Cancel");
			if (m_useBoostCautionCancelButton != null) {
				m_useBoostCautionCancelButton.onClick += OnClickCancel;
			}

			// Yell実行確認
			m_execYellObject = GetGameObjectFromPath("Panel_Common_Confirmation/8");
			m_execYellMessageLabel = GetLabel("Panel_Common_Confirmation/8/Label_Caption_1");
			m_execYellOKButton = GetButton("Panel_Common_Confirmation/8/Button_OK");
			if (m_execYellOKButton != null) {
				m_execYellOKButton.onClick += OnClickOKYell;
			}
			m_execYellCancelButton = GetButton("Panel_Common_Confirmation/8/Button_Cancel");
			if (m_execYellCancelButton != null) {
				m_execYellCancelButton.onClick += OnClickCancel;
			}
			var labelTitle = GetLabel("Panel_Common_Confirmation/8/Label_Title");
			if (labelTitle != null) {
				// The yell title does not depend on server data, so it is set once here rather
				// than on each open.
				labelTitle.Text = GetText(TextId.EVENT_GVG_YELL_CAPTION);
				labelTitle.NoLocalize();
			}

			// Yell実行完了（報酬、共通報酬ゲージなし）
			m_successObject = GetGameObjectFromPath("Panel_Common_Confirmation/9");
			m_successTitleLabel = GetLabel("Panel_Common_Confirmation/9/Label_Title");
			m_successMessageLabel = GetLabel("Panel_Common_Confirmation/9/Label_Caption_1");
			m_successOKButton = GetButton("Panel_Common_Confirmation/9/Button_OK");
			if (m_successOKButton != null) {
				// OK on the success page uses the cancel path, so it closes with false.
				m_successOKButton.onClick += OnClickCancel;
			}
			// 共通報酬
			labelTitle = GetLabel("Panel_Common_Confirmation/9/TreasureBox/Label_Caption");
			if (labelTitle != null) {
				labelTitle.Text = GetText(TextId.EVENT_GVG_YELL_GUILD_TREASURE_UP);
				labelTitle.NoLocalize();
			}

			// Yell実行完了（報酬、共通報酬ゲージあり）
			m_successTreasureBoxGaugeObject = GetGameObjectFromPath("Panel_Common_Confirmation/9/TreasureBox");
			// The gauge label sits inside the TreasureBox object. SetupSuccessObject toggles that
			// object with NGUITools rather than through AllHide.
			m_successTreasureBoxGaugeLabel = GetLabel("Panel_Common_Confirmation/9/TreasureBox/Count/Label_Caption");
		}

		//---------------------------------------------------
		// ブースト残り時間セット
		//---------------------------------------------------
		public void SetBoostTimeRemainSec(double sec)
		{
			// Only stores the value. No other method in this class reads it.
			m_boostTimeRemainSec = sec;
		}

		//---------------------------------------------------
		// ウィンドウ開く
		//---------------------------------------------------
		public override void Open(System.Object args)
		{
			// The status must be set before Setup, because both Setup and SetupSuccessObject
			// branch on m_openStatus.
			m_openStatus = (OpenStatus)args;
			Setup();
		}

		//---------------------------------------------------
		// セットアップ
		//---------------------------------------------------
		private void Setup()
		{
			// Without the expected scene manager, Setup returns before base.Open, so the window is
			// never shown.
			EventAllStarsSceneManager parentScene = this.ParentScene as EventAllStarsSceneManager;
			if (parentScene == null) {
				return;
			}

			// topWindow is not null-checked, and every case below calls it, so the Top window must
			// exist whenever a status is opened.
			EventAllStarsTopWindow topWindow = parentScene.GetWindow(EventAllStarsSceneManager.WindowType.Top) as EventAllStarsTopWindow;
			m_drumRollWindow = parentScene.GetWindow(EventAllStarsSceneManager.WindowType.Drumroll) as OwnerGuildDrumRollWindow;

			switch (m_openStatus) {
			case OpenStatus.GPRecover:			// GPリカバー確認
				// These are the top window's current responses. After a recovery the caller has to
				// refresh them before opening GPRecoverSuccess, or the page shows old GP values.
				m_getGvgEventInfoResponse = topWindow.GetEventInfo();						// 所属ギルド情報
				m_getGuilddPointInfoResponse = topWindow.GetGuildPointInfo();				// ギルドポイント情報
				m_getGuildPointRecoverInfoResponse = topWindow.GetGuildPointRecoverInfo();	// ギルドポイント リカバー情報
				SetupGPRecoverObject();
				break;
			case OpenStatus.UseBoost:			// 応援ブースト使用確認
				// Cleared before the page is built, so GetUseBoostItemNum returns 0 unless OK
				// actually sends a request.
				m_useBoostNum = 0;
				m_getGvgEventInfoResponse = topWindow.GetEventInfo();						// 所属ギルド情報
				m_getGvgBoostTimeInfoResponse = topWindow.GetBoostTimeInfo();				// 応援ブースト使用情報
				m_getGvgBoostItemNumResponse = topWindow.GetBoostItemNum();					// 応援ブースト残り回数情報
				m_getGuildPointRecoverInfoResponse = topWindow.GetGuildPointRecoverInfo();	// ギルドポイント リカバー情報
				SetupUseBoostObject();
				break;
			case OpenStatus.ExecYell:			// Yell実行確認
				m_getGvgEventInfoResponse = topWindow.GetEventInfo();                       // 所属ギルド情報
				m_getGuilddPointInfoResponse = topWindow.GetGuildPointInfo();               // ギルドポイント情報
				SetupExecYellObject();
				// If yelling is not allowed, SetupExecYellObject has already closed the window
				// with false. Returning here keeps base.Open from showing it again.
				if (m_getGuilddPointInfoResponse.isYell != 1) {
					return;
				}
				break;
			case OpenStatus.GPRecoverSuccess:	// GPリカバー実行完了
			// Both success statuses share one setup; SetupSuccessObject then branches on
			// m_openStatus for titles and texts.
			case OpenStatus.ExecYellSuccess:	// Yell実行完了
				m_getGvgEventInfoResponse = topWindow.GetEventInfo();						// 所属ギルド情報
				m_getGuilddPointInfoResponse = topWindow.GetGuildPointInfo();				// ギルドポイント情報
				SetupSuccessObject();
				break;
			}

			// 表示
			base.Open();
		}

		//---------------------------------------------------
		// 表示するページを全OFFにする
		//---------------------------------------------------
		private void AllHide()
		{
			// Hides only the six page roots that Setup can show. The treasure gauge row is handled
			// inside SetupSuccessObject.
			m_useGPRecoverObject.SetActive(false);
			m_useGPRecoverNoTsukutamaObject.SetActive(false);
			m_useBoostObject.SetActive(false);
			m_useBoostCautionObject.SetActive(false);
			m_execYellObject.SetActive(false);
			m_successObject.SetActive(false);
		}

		//---------------------------------------------------
		// GPリカバー確認
		//---------------------------------------------------
		private void SetupGPRecoverObject()
		{
			// Each page setup starts from AllHide, so only one page is visible even when the
			// window is reopened with another status.
			AllHide();
			m_useGPRecoverObject.SetActive(true);

			// チケット所持チェック
			m_gpRecoverItemIndex = 0;
			// Counts positions in recoveryItems so that the matching entry can be stored in
			// m_gpRecoverItemIndex.
			int index = 0;
			// The last recovery item with itemNum > 0 wins; when none is held the index stays 0,
			// so item 0 is used to decide the ticket-versus-SC branch below. An empty
			// recoveryItems list makes the indexing below throw.
			foreach (var item in m_getGuildPointRecoverInfoResponse.recoveryItems) {
				if (item.itemInfo.itemNum > 0) {
					m_gpRecoverItemIndex = index;
				}
				index++;
			}

			// Tickets take priority over SC: SC is offered only when the chosen recovery item has
			// none left.
			if (m_getGuildPointRecoverInfoResponse.recoveryItems[m_gpRecoverItemIndex].itemInfo.itemNum > 0) {
				// チケット所持している
				m_useGPRecoverMessageLabel.Text = GetText(TextId.EVENT_GVG_GP_USE_TICKET_FULL_DIALOG_MES);		// 文章
				Dictionary<TextWildCard, string> wildCard = new Dictionary<TextWildCard, string>(){
					{TextWildCard.MasterRewardVal9,m_getGuildPointRecoverInfoResponse.recoveryItems[m_gpRecoverItemIndex].itemInfo.itemNum.ToString()},	// 所持数
				};
				// Ticket mode writes the message label once. The picker methods change only the GP
				// and use-count labels.
				m_useGPRecoverCountLabel.Text = GetText(TextId.EVENT_GVG_GP_USE_TICKET_FULL_DIALOG_NUM,wildCard);	// 所持

				// The picker always starts at 1 each time this page is set up, not at the last
				// choice.
				SetupGPRecoverTicketUseNum(1);

				// 表示変更
				m_useGPRecoverOKButton.Text = GetText(TextId.COMM_OK);
				// Both buttons are enabled again here and in the SC branch, so the page opens
				// ready for input in either mode.
				m_useGPRecoverSelectButton.Enabled = true;
				m_useGPRecoverMaxButton.Enabled = true;

			} else if (MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm > 0) {
				// チケットは所持していないがつくろたま(SC)は所持している
				Dictionary<TextWildCard, string> wildCard = new Dictionary<TextWildCard, string>(){
					{TextWildCard.RequiredVal382,MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm.ToString()},					// 所持数
				};
				// In SC mode the message label is written by SetupGPRecoverTsukuroTamaUseNum,
				// because that text depends on the count chosen.
				m_useGPRecoverCountLabel.Text = GetText(TextId.EVENT_GVG_GP_RECOVER_DIALOG_YC_NUM,wildCard);					// 所持

				SetupGPRecoverTsukuroTamaUseNum(1);
				
				// 表示変更
				m_useGPRecoverOKButton.Text = GetText(TextId.COMM_OK);
				m_useGPRecoverSelectButton.Enabled = true;
				m_useGPRecoverMaxButton.Enabled = true;
			} else {
				// チケットもつくろたま(SC)も所持していない
				SetupGPRecoverNoTsukutamaObject();
			}
		}

		//---------------------------------------------------
		// GPリカバーチケット使用枚数表示
		//---------------------------------------------------
		private void SetupGPRecoverTicketUseNum(int useNum)
		{
			// m_selectGPIndex holds a count, not an index. OnClickOKGPRecover sends it as useNum,
			// so it has to be updated on every change of the picker.
			m_selectGPIndex = useNum;

			// The projected GP is gp plus recoverPoint times useNum, and it is not clamped to
			// maxGp. For example gp 50, recoverPoint 20 and useNum 3 show 110.
			Dictionary<TextWildCard, string> wildCard = new Dictionary<TextWildCard, string>(){
				{TextWildCard.RecoverVal4,m_getGuilddPointInfoResponse.gp.ToString()},													// 現在のギルドポイント
				{TextWildCard.RecoverVal5,m_getGuilddPointInfoResponse.maxGp.ToString()},												// 最大ギルドポイント
				{TextWildCard.TransitionVal2,(m_getGuilddPointInfoResponse.gp + m_getGuildPointRecoverInfoResponse.recoveryItems[m_gpRecoverItemIndex].recoverPoint * useNum).ToString()},		// リカバー後のギルドポイント
				{TextWildCard.TransitionVal1,m_getGuilddPointInfoResponse.maxGp.ToString()},												// 最大ギルドポイント
			};
			// Both the current and the projected GP are shown against maxGp, so one text ID serves
			// ticket mode and SC mode.
			m_useGPRecoverGPLabel.Text = GetText(TextId.EVENT_GVG_GP_GP_RECOVER_DIALOG_GP_CHANGE, wildCard);		// 変動ギルドポイント表示

			// A new dictionary is built because the use-count text fills a different wildcard than
			// the GP text.
			wildCard = new Dictionary<TextWildCard, string>() {
				{TextWildCard.ComparisonVal2, useNum.ToString()},	// 使用する枚数
			};
			m_useGPRecoverUseNumLabel.Text = GetText(TextId.EVENT_GVG_GP_USE_TICKET_FULL_DIALOG_USE_NUM, wildCard);		// ●枚 使用
		}

		//---------------------------------------------------
		// GPリカバーつくろたま(SC)使用枚数表示
		//---------------------------------------------------
		private void SetupGPRecoverTsukuroTamaUseNum(int useNum)
		{
			// Shares the count field with ticket mode. OnClickOKGPRecover sends it as useNum to
			// the SC request.
			m_selectGPIndex = useNum;

			// Recovered GP is ycRecoveryAmount times useNum. For example 30 per SC with useNum 2
			// gives 60.
			Dictionary<TextWildCard, string> wildCard = new Dictionary<TextWildCard, string>(){
				{TextWildCard.RequiredVal382,useNum.ToString()},																// 使用するつくろたま(SC)の個数
				{TextWildCard.TransitionVal1,(m_getGuildPointRecoverInfoResponse.ycRecoveryAmount * useNum).ToString()},		// 回復するギルドポイント
			};
			// Unlike ticket mode, the message is rebuilt on every pick because it quotes the SC
			// count and the GP gained.
			m_useGPRecoverMessageLabel.Text = GetText(TextId.EVENT_GVG_GP_RECOVER_DIALOG_YC_MES, wildCard);					// 文章

			wildCard = new Dictionary<TextWildCard, string>() {
				{TextWildCard.RecoverVal4,m_getGuilddPointInfoResponse.gp.ToString()},											// 現在のギルドポイント
				{TextWildCard.RecoverVal5,m_getGuilddPointInfoResponse.maxGp.ToString()},										// 最大ギルドポイント
				{TextWildCard.TransitionVal2,(m_getGuilddPointInfoResponse.gp + m_getGuildPointRecoverInfoResponse.ycRecoveryAmount * useNum).ToString()},	// リカバー後ギルドポイント
				{TextWildCard.TransitionVal1,m_getGuilddPointInfoResponse.maxGp.ToString()},									// 最大ギルドポイント
			};
			m_useGPRecoverGPLabel.Text = GetText(TextId.EVENT_GVG_GP_GP_RECOVER_DIALOG_GP_CHANGE, wildCard);					// 変動ギルドポイント表示

			wildCard = new Dictionary<TextWildCard, string>() {
				{TextWildCard.ComparisonVal2, useNum.ToString()},								// 使用する枚数
			};
			m_useGPRecoverUseNumLabel.Text = GetText(TextId.EVENT_GVG_GP_USE_TICKET_FULL_DIALOG_USE_NUM, wildCard);				// ●枚 使用
		}

		//---------------------------------------------------
		// GPリカバーつくろたま(SC)購入確認
		//---------------------------------------------------
		private void SetupGPRecoverNoTsukutamaObject()
		{
			AllHide();
			m_useGPRecoverNoTsukutamaObject.SetActive(true);

			// This page always quotes the cost and gain of one SC, because the player holds none
			// and picks nothing.
			Dictionary<TextWildCard, string> wildCard = new Dictionary<TextWildCard, string>(){
				{TextWildCard.RequiredVal382,"1"},																		// 必要枚数
				{TextWildCard.TransitionVal1,m_getGuildPointRecoverInfoResponse.ycRecoveryAmount.ToString()},				// ギルドポイント変動数
			};
			m_useGPRecoverNoTsukutamaMessageLabel.Text = GetText(TextId.EVENT_GVG_GP_RECOVER_DIALOG_YC_MES, wildCard);		// ギルドポイント変動文

			// Shows the live SC balance, which the branch in SetupGPRecoverObject has found to be
			// 0 or less.
			wildCard = new Dictionary<TextWildCard, string>() {
				{TextWildCard.RequiredVal382,(MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm).ToString()},		// つくろたま(SC)所有数
			};
			m_useGPRecoverNoTsukutamaCountLabel.Text = GetText(TextId.EVENT_GVG_GP_RECOVER_DIALOG_YC_NUM, wildCard);		// つくろたま(SC)所有数使用所表示
		}

		//---------------------------------------------------
		// 応援ブースト使用確認
		//---------------------------------------------------
		private void SetupUseBoostObject()
		{
			// Hides the other pages and shows panel 6. Ticket mode and SC mode differ only in the
			// texts set below.
			AllHide();
			m_useBoostObject.SetActive(true);

			// 所持チケット数
			if (m_getGvgBoostItemNumResponse.count > 0) {
				// チケット所持している
				Dictionary<TextWildCard, string> wildCard = new Dictionary<TextWildCard, string>(){
					{TextWildCard.PanelVal1,(m_getGvgBoostTimeInfoResponse.maxSec / 60).ToString()},					// ブースト加算上限時間
					{TextWildCard.PanelVal2,(m_getGvgBoostTimeInfoResponse.maxExtensionSec / 60).ToString()},			// ブースト延長上限時間
				};
				m_useBoostMessageLabel.Text = GetText(TextId.EVENT_GVG_GUILD_BONUS_TIME_CONFIRM_EFFECT, wildCard);		// 確認文章
				
				wildCard = new Dictionary<TextWildCard, string>() {
					{TextWildCard.MasterRewardVal9,m_getGvgBoostItemNumResponse.count.ToString()},							// 所持数
				};
				m_useBoostCountLabel.Text = GetText(TextId.EVENT_GVG_GUILD_BONUS_TIME_CONFIRM_NUM, wildCard);		// 所持

				// Re-enabled here because the SC-short branch may have hidden the area on an
				// earlier open.
				m_useBoostTextArea.SetActive(true);

				// Ticket mode starts at one ticket each time the page is set up.
				SetupBoostTicketUseNum(1);

				// 表示変更
				m_useBoostOKButton.Text = GetText(TextId.COMM_OK);
			} else {
				// チケットは所持していない
				Dictionary<TextWildCard, string> wildCard = new Dictionary<TextWildCard, string>(){
					{TextWildCard.MasterRewardVal9,MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm.ToString()},	// 所持数
				};
				// In SC mode the holdings label shows the SC balance, using the same text ID as
				// the ticket count.
				m_useBoostCountLabel.Text = GetText(TextId.EVENT_GVG_GUILD_BONUS_TIME_CONFIRM_NUM, wildCard);		// 所持

				// With no tickets, the page still opens when SC is short. The picker area is then
				// hidden and OK becomes a shop button, which matches the branch in
				// OnClickOKUseBoost.
				if (m_getGvgBoostTimeInfoResponse.useSc <= MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm) {
					// 必要なつくろたま(SC)を持っているので使用可能
					m_useBoostTextArea.SetActive(true);

					// 表示変更
					m_useBoostOKButton.Text = GetText(TextId.COMM_OK);
				} else {
					// つくろたま(SC)が足りない
					m_useBoostTextArea.SetActive(false);

					// 表示変更
					m_useBoostOKButton.Text = GetText(TextId.EVENT_GVG_BUY_TSUKUBALL);
				}

				// In SC mode the selected value is a number of SC that is a multiple of useSc, not
				// a number of boosts. The first step is one boost's cost.
				SetupBoostTicketUseNum(m_getGvgBoostTimeInfoResponse.useSc);
			}
		}

		//---------------------------------------------------
		// 応援ブーストチケット使用枚数表示
		//---------------------------------------------------
		private void SetupBoostTicketUseNum(int useNum)
		{
			// m_selectBoostItemIndex holds the selected amount: a ticket count in ticket mode, an
			// SC count in SC mode. OnClickOKUseBoost converts SC back to boosts.
			m_selectBoostItemIndex = useNum;

			// The use-count label quotes the raw stored amount, which is tickets in ticket mode
			// and SC in SC mode.
			Dictionary<TextWildCard, string> wildCard = new Dictionary<TextWildCard, string>(){
				{TextWildCard.MasterRewardVal9,useNum.ToString()},	// 使用枚数数
			};
			m_useBoostUseNumLabel.Text = GetText(TextId.EVENT_GVG_GUILD_BONUS_TIME_CONFIRM_NUM_DRUMROLL_TEXT, wildCard);		// ●枚 使用(ルーレット下テキスト)

			// つくろたま(SC)を使用する場合は選択合計時間に変更
			if (m_getGvgBoostItemNumResponse.count <= 0) {
				wildCard = new Dictionary<TextWildCard, string>() {
					{TextWildCard.PanelVal1,(m_getGvgBoostTimeInfoResponse.maxSec / 60).ToString()},					// ブースト加算上限時間
					{TextWildCard.PanelVal2,(m_getGvgBoostTimeInfoResponse.maxExtensionSec / 60).ToString()},			// ブースト延長上限時間
					{ TextWildCard.RequiredVal382, useNum.ToString() },													// 使用するつくろたま(SC)の個数
				};
				m_useBoostMessageLabel.Text = GetText(TextId.EVENT_GVG_GUILD_BONUS_TIME_TSUKUBALL, wildCard);			// ●分延長できます。 / ◎分加算でき●分延長できます。(ルーレット上テキスト)
			}
		}

		//---------------------------------------------------
		// 応援ブースト使用確認（操作説明省略）
		//---------------------------------------------------
		private void SetupUseBoostCautionObject()
		{
			// Builds the single-ticket boost page. It shows only the extension limit and offers no
			// count to choose.
			AllHide();
			m_useBoostCautionObject.SetActive(true);

			Dictionary<TextWildCard, string> wildCard = new Dictionary<TextWildCard, string>(){
				{TextWildCard.PanelVal2,(m_getGvgBoostTimeInfoResponse.maxExtensionSec / 60).ToString()},		// ブースト延長上限時間
			};
			m_useBoostCautinMessageLabel.Text = GetText(TextId.EVENT_GVG_GUILD_BONUS_TIME_CONFIRM_ITEM_EFFECT, wildCard);	// ●分延長できます。
		}

		//---------------------------------------------------
		// GP選択枚数選択ボタン
		//---------------------------------------------------
		private void OnClickSelectGPRecover(System.Object sender, System.Object args)
		{
			// Without the drum roll window the button does nothing, and the stored count keeps its
			// value.
			if (m_drumRollWindow == null) {
				return;
			}

			// The mode is decided again from the stored item, so the roller lists tickets or SC to
			// match the page that Setup built.
			if (m_getGuildPointRecoverInfoResponse.recoveryItems[m_gpRecoverItemIndex].itemInfo.itemNum > 0) {
				// The roller never offers more than TICKET_USE_MAX, even when more tickets are
				// held.
				int maxNum = Math.Min(m_getGuildPointRecoverInfoResponse.recoveryItems[m_gpRecoverItemIndex].itemInfo.itemNum, TICKET_USE_MAX);

				// Keys and labels are the counts 1 to maxNum. For example 25 tickets give entries
				// 1 to 10.
				OwnerGuildDrumRollWindow.Parameter param = new OwnerGuildDrumRollWindow.Parameter();
				param.m_titleString = GetText(TextId.EVENT_GVG_GP_USE_TICKET_NUM);
				param.m_itemDic = new Dictionary<int, string>();
				for (int index = 1; index <= maxNum; index++) {
					param.m_itemDic.Add(index, index.ToString());
				}
				// Starts the roller at the current choice, which is 1 after setup or whatever was
				// picked last.
				param.m_selectIndex = m_selectGPIndex;
				param.m_useTextManager = false;
				// The handler is added on each open and never removed here, so repeated opens can
				// stack it unless the roller clears onClose itself.
				m_drumRollWindow.onClose += OnCloseDrumRollGPRecover;
				m_drumRollWindow.Open(param);
			} else {
				// SC mode: entries run from 1 up to the SC balance, capped at
				// TSUKURO_TAMA_USE_MAX.
				OwnerGuildDrumRollWindow.Parameter param = new OwnerGuildDrumRollWindow.Parameter();
				param.m_titleString = GetText(TextId.EVENT_GVG_GP_USE_TSUKUBALL_NUM);
				// With 0 SC, maxNum is 0 and the roller opens with no entries.
				int maxNum = Math.Min(MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm, TSUKURO_TAMA_USE_MAX);
				param.m_itemDic = new Dictionary<int, string>();
				for (int index = 1; index <= maxNum; index++) {
					param.m_itemDic.Add(index, index.ToString());
				}
				param.m_selectIndex = m_selectGPIndex;
				param.m_useTextManager = false;
				m_drumRollWindow.onClose += OnCloseDrumRollGPRecover;
				m_drumRollWindow.Open(param);
			}
		}
		
		//---------------------------------------------------
		// ドラムロールリザルト
		//---------------------------------------------------
		void OnCloseDrumRollGPRecover(System.Object sender, System.Object args)
		{
			// Roller result: array[0] is the close status as an int, and array[1] is the chosen
			// key. Only OK applies the choice.
			object[] array = (object[])args;
			// The close status arrives as a boxed int and is cast to the roller's enum. Any status
			// other than OK keeps the current choice.
			OwnerGuildDrumRollWindow.CloseStatus status = (OwnerGuildDrumRollWindow.CloseStatus)(int)array[0];

			if (status == OwnerGuildDrumRollWindow.CloseStatus.OK) {
				// The chosen dictionary key is unboxed as an int, so it is the count itself.
				int useNum = (int)array[1];
				
				// Re-checks tickets so the choice goes to the same mode that Setup picked.
				if (m_getGuildPointRecoverInfoResponse.recoveryItems[m_gpRecoverItemIndex].itemInfo.itemNum > 0) {
					SetupGPRecoverTicketUseNum(useNum);
				} else {
					SetupGPRecoverTsukuroTamaUseNum(useNum);
				}
			}
		}

		//---------------------------------------------------
		// GP選択MAXボタン
		//---------------------------------------------------
		private void OnClickMaxGPRecover(System.Object sender, System.Object args)
		{
			// Max chooses the cap directly without opening the roller. For example 4 tickets give
			// 4, and 25 give 10.
			if (m_getGuildPointRecoverInfoResponse.recoveryItems[m_gpRecoverItemIndex].itemInfo.itemNum > 0) {
				int maxNum = Math.Min(m_getGuildPointRecoverInfoResponse.recoveryItems[m_gpRecoverItemIndex].itemInfo.itemNum, TICKET_USE_MAX);
				SetupGPRecoverTicketUseNum(maxNum);
			} else {
				// In SC mode Max chooses the SC balance capped at 10. For example a balance of 7
				// gives 7.
				int maxNum = Math.Min(MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm, TSUKURO_TAMA_USE_MAX);
				SetupGPRecoverTsukuroTamaUseNum(maxNum);
			}
		}

		//---------------------------------------------------
		// GPリカバー決定ボタン
		//---------------------------------------------------
		private void OnClickOKGPRecover(System.Object sender, System.Object args)
		{
			// Mirrors the order in SetupGPRecoverObject: tickets first, then SC, then the shop.
			// The SC test reads the live balance at click time.
			if (m_getGuildPointRecoverInfoResponse.recoveryItems[m_gpRecoverItemIndex].itemInfo.itemNum > 0) {
				// チケットでリカバー代行
				var recoverGuildPointByItemReq = new ProtocolService.RecoverGuildPointByItem();
				recoverGuildPointByItemReq.request.eventId = m_getGvgEventInfoResponse.eventId;
				recoverGuildPointByItemReq.request.itemId = m_getGuildPointRecoverInfoResponse.recoveryItems[m_gpRecoverItemIndex].itemInfo.itemId;
				// Sends the picked ticket count. The server is told which item to spend through
				// itemId above.
				recoverGuildPointByItemReq.request.useNum = m_selectGPIndex;
				recoverGuildPointByItemReq.onReceiveResponse += OnReceiveRecoverGuildPointByItem;
				ProtocolManager.Request(recoverGuildPointByItemReq);

			} else if (MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm >= 1) {
				// Sc(赤つくろたま)でリカバー代行
				var recoverGuildPointBySCReq = new ProtocolService.RecoverGuildPointBySC();
				recoverGuildPointBySCReq.request.eventId = m_getGvgEventInfoResponse.eventId;
				// The SC request carries no item ID, only the event and the count of SC to spend.
				recoverGuildPointBySCReq.request.useNum = m_selectGPIndex;
				recoverGuildPointBySCReq.onReceiveResponse += OnReceiveRecoverGuildPointBySC;
				ProtocolManager.Request(recoverGuildPointBySCReq);

			} else {
				// The dialog closes only after a successful purchase, so the player reopens it
				// with fresh counts.
				MonoBehaviourSingleton<ShopTsukutamaHelper>.Instance.Open((resultOk) =>
				{
					if (resultOk) {
						Close(false);
					}
				});
			}
		}

		//---------------------------------------------------
		// GP選択枚数「リカバー代行アイテム」のレス
		//---------------------------------------------------
		private void OnReceiveRecoverGuildPointByItem(ProtocolService.ProtocolServiceBase response)
		{
			// Status 0 means success. Any other value is treated as an error code for the status
			// dialog.
			var res = response.responseObject as ProtocolService.RecoverGuildPointByItem.Response;

			if (res.status == 0) {
				// Close(true) signals success. The caller appears to reload state and reopen with
				// GPRecoverSuccess.
				Close(true);
			} else {
				// The error dialog gets no callback, so the window stays open and the player can
				// retry or cancel.
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Define.ErrorCode.StatusCode)res.status, null);
			}
		}

		//---------------------------------------------------
		// GP選択枚数「つくろたま(SC)」のレス
		//---------------------------------------------------
		private void OnReceiveRecoverGuildPointBySC(ProtocolService.ProtocolServiceBase response)
		{
			// Same status handling as the ticket response, plus a currency update on success.
			var res = response.responseObject as ProtocolService.RecoverGuildPointBySC.Response;

			if (res.status == 0) {
				// SC spending changes the player's currency, so the top bar gets the new
				// pointInfo. Ticket use needs no such update.
				MonoBehaviourSingleton<CueManager>.Instance.Post(
					new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdatePoint).With(res.pointInfo)
				);
				Close(true);
			} else {
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Define.ErrorCode.StatusCode)res.status, null);
			}
		}

		//---------------------------------------------------
		// 応援ブーストチケット選択ボタン
		//---------------------------------------------------
		private void OnClickSelectUseBoost(System.Object sender, System.Object args)
		{
			// Same guard as the GP picker: without the drum roll the Select button does nothing.
			if (m_drumRollWindow == null) {
				return;
			}

			OwnerGuildDrumRollWindow.Parameter param = new OwnerGuildDrumRollWindow.Parameter();

			// The title names tickets or SC. The ticket count chooses the mode, just as it does in
			// SetupUseBoostObject.
			if (m_getGvgBoostItemNumResponse.count > 0) {
				param.m_titleString = GetText(TextId.EVENT_GVG_GP_USE_MEGAPHONE_NUM);
			} else {
				param.m_titleString = GetText(TextId.EVENT_GVG_GP_USE_TSUKUBALL_NUM);
			}

			param.m_itemDic = new Dictionary<int, string>();
			if (m_getGvgBoostItemNumResponse.count > 0) {
				// Ticket mode always starts the roller at 1, unlike the GP picker, which restores
				// the last choice.
				int maxNum = Math.Min(m_getGvgBoostItemNumResponse.count, TICKET_USE_MAX);
				for (int index = 1; index <= maxNum; index++) {
					param.m_itemDic.Add(index, index.ToString());
				}
				param.m_selectIndex = 1;
			} else {
				// SC entries run useSc, 2·useSc, … up to the held SC, capped at TICKET_USE_MAX
				// boosts. For example useSc 3 and vm 10 give 3, 6, 9. A useSc of 0 or less would
				// never end the loop.
				int maxNum = Math.Min(MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm, TICKET_USE_MAX * m_getGvgBoostTimeInfoResponse.useSc);
				for (int index = m_getGvgBoostTimeInfoResponse.useSc; index <= maxNum; index+=m_getGvgBoostTimeInfoResponse.useSc) {
					param.m_itemDic.Add(index, index.ToString());
				}
				// Starts on the first entry, the cost of one boost, whatever amount was chosen
				// before.
				param.m_selectIndex = m_getGvgBoostTimeInfoResponse.useSc;
			}
			param.m_useTextManager = false;
			m_drumRollWindow.onClose += OnCloseDrumRollUseBoost;
			m_drumRollWindow.Open(param);
		}

		//---------------------------------------------------
		// 応援ブースト使用ドラムリザルト
		//---------------------------------------------------
		void OnCloseDrumRollUseBoost(System.Object sender, System.Object args)
		{
			object[] array = (object[])args;
			// Same array layout as the GP roller: a boxed int status, then the chosen key.
			OwnerGuildDrumRollWindow.CloseStatus status = (OwnerGuildDrumRollWindow.CloseStatus)(int)array[0];
			if (status == OwnerGuildDrumRollWindow.CloseStatus.OK) {
				int useNum = (int)array[1];
				// One method serves both modes, so in SC mode the message text also updates to the
				// SC amount chosen.
				SetupBoostTicketUseNum(useNum);
			}
		}

		//---------------------------------------------------
		// 応援ブーストMAXボタン
		//---------------------------------------------------
		private void OnClickMaxUseBoost(System.Object sender, System.Object args)
		{
			if (m_getGvgBoostItemNumResponse.count > 0) {
				// Ticket Max picks the held count capped at 10. For example 3 tickets give 3.
				int maxNum = Math.Min(m_getGvgBoostItemNumResponse.count, TICKET_USE_MAX);
				SetupBoostTicketUseNum(maxNum);
			} else {
				// Rounds the held SC down to whole boosts. For example vm 10 and useSc 3 give 9.
				// If vm is below useSc this gives 0. A useSc of 0 throws DivideByZeroException.
				int maxNum = MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm / m_getGvgBoostTimeInfoResponse.useSc * m_getGvgBoostTimeInfoResponse.useSc;
				// Caps the result at ten boosts' worth of SC. For example useSc 3 caps it at 30.
				maxNum = Math.Min(maxNum, TICKET_USE_MAX * m_getGvgBoostTimeInfoResponse.useSc);
				SetupBoostTicketUseNum(maxNum);
			}
		}

		//---------------------------------------------------
		// 応援ブースト使用決定ボタン
		//---------------------------------------------------
		private void OnClickOKUseBoost(System.Object sender, System.Object args)
		{
			// Mode is chosen by the ticket count, the same test used in SetupUseBoostObject and
			// OnClickSelectUseBoost.
			if (m_getGvgBoostItemNumResponse.count > 0) {
				// メガホン使用代行
				var useGvgBoostItemReq = new ProtocolService.UseGvgBoostItem();
				useGvgBoostItemReq.request.eventId = m_getGvgEventInfoResponse.eventId;
				// Sends the picked ticket count unchanged, because ticket mode stores tickets,
				// which equal boosts.
				useGvgBoostItemReq.request.useNum = m_selectBoostItemIndex;
				useGvgBoostItemReq.onReceiveResponse += OnReceiveUseBoostItem;
				ProtocolManager.Request(useGvgBoostItemReq);
				// Stored at send time so GetUseBoostItemNum can report it after Close. The failure
				// path resets it to 0.
				m_useBoostNum = useGvgBoostItemReq.request.useNum;
			} else {
				// The same affordability test that made SetupUseBoostObject show OK rather than
				// the shop button.
				if (m_getGvgBoostTimeInfoResponse.useSc <= MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.vm) {
					// 赤つくろたま(SC）使用代行
					var extendGvgBoostTimeBySCReq = new ProtocolService.ExtendGvgBoostTimeBySC();
					extendGvgBoostTimeBySCReq.request.eventId = m_getGvgEventInfoResponse.eventId;
					// The server expects a boost count, so SC are divided back. For example 9 SC
					// at useSc 3 sends 3.
					extendGvgBoostTimeBySCReq.request.useNum = m_selectBoostItemIndex / m_getGvgBoostTimeInfoResponse.useSc;
					extendGvgBoostTimeBySCReq.onReceiveResponse += OnReceiveExtendGvgBoostTimeBySC;
					ProtocolManager.Request(extendGvgBoostTimeBySCReq);
					// Records boosts rather than SC, so GetUseBoostItemNum returns the same unit
					// in both modes.
					m_useBoostNum = extendGvgBoostTimeBySCReq.request.useNum;
				} else {
					MonoBehaviourSingleton<ShopTsukutamaHelper>.Instance.Open((resultOk) =>
					{
						if (resultOk) {
							Close(false);
						}
					});
				}
			}
		}

		//---------------------------------------------------
		// 応援ブースト使用決定ボタン（説明文省略する確認ウィンドウ）
		//---------------------------------------------------
		private void OnClickOKUseBoostCaution(System.Object sender, System.Object args)
		{
			// The caution page always uses exactly one ticket and has no picker.
			m_selectBoostItemIndex = 1;

			// メガホン使用代行
			var useGvgBoostItemReq = new ProtocolService.UseGvgBoostItem();
			useGvgBoostItemReq.request.eventId = m_getGvgEventInfoResponse.eventId;
			useGvgBoostItemReq.request.useNum = m_selectBoostItemIndex;
			useGvgBoostItemReq.onReceiveResponse += OnReceiveUseBoostItem;
			// This path does not update m_useBoostNum, unlike OnClickOKUseBoost, so
			// GetUseBoostItemNum keeps its earlier value.
			ProtocolManager.Request(useGvgBoostItemReq);
		}

		//---------------------------------------------------
		// ブースト使用用「メガホン」のレス
		//---------------------------------------------------
		private void OnReceiveUseBoostItem(ProtocolService.ProtocolServiceBase response)
		{
			// Shared by the normal boost page and the caution page, because both send
			// UseGvgBoostItem.
			var res = response.responseObject as ProtocolService.UseGvgBoostItem.Response;

			if (res.status == 0) {
				Close(true);
			} else {
				// The callback runs when the error dialog is dismissed. Only EGvgBoostLimitOver
				// closes the window; other errors leave it open.
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Define.ErrorCode.StatusCode)res.status,
					(s) => {
						// 購入が同時などでメガホン不足時は使用数を0にして更新させる
						if (res.status == (int)Define.ErrorCode.StatusCode.EGvgBoostLimitOver) {
							m_selectBoostItemIndex = 0;
							m_useBoostNum = 0;
							Close(true);
						}
					}
				);
			}
		}

		//---------------------------------------------------
		// ブースト使用用「つくろたま(SC)」のレス
		//---------------------------------------------------
		private void OnReceiveExtendGvgBoostTimeBySC(ProtocolService.ProtocolServiceBase response)
		{
			// Same flow as the ticket response, except that success also refreshes the top bar's
			// currency.
			var res = response.responseObject as ProtocolService.ExtendGvgBoostTimeBySC.Response;

			if (res.status == 0) {
				MonoBehaviourSingleton<CueManager>.Instance.Post(
					new TopBarCue(Cue.Category.Data, TopBarCue.Id.UpdatePoint).With(res.pointInfo)
				);
				Close(true);
			} else {
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Define.ErrorCode.StatusCode)res.status,
					(s) => {
						// 購入が同時などでつくろたま(SC)不足時は使用数を0にして更新させる
						if(res.status == (int)Define.ErrorCode.StatusCode.EGvgBoostLimitOver) {
							// On the limit-over error both counters are cleared before closing
							// with true, so the caller reads 0 boosts used.
							m_selectBoostItemIndex = 0;
							m_useBoostNum = 0;
							Close(true);
						}
					}
				);
			}
		}

		//---------------------------------------------------
		// ブースト使用数取得
		//---------------------------------------------------
		public int GetUseBoostItemNum()
		{
			// Read by the caller after Close. It is 0 if nothing was sent or a limit-over error
			// cleared it; otherwise it holds the count requested.
			return m_useBoostNum;
		}

		//---------------------------------------------------
		// Yell実行
		//---------------------------------------------------
		private void SetupExecYellObject()
		{
			// Hides every page before the yell check, so nothing is left visible if the window
			// closes right away.
			AllHide();

			// Yell可否チェック
			if (m_getGuilddPointInfoResponse.isYell != 1) {
				this.Close(false);
				return;
			}

			// Yell実行確認
			m_execYellObject.SetActive(true);
			if (m_execYellMessageLabel != null) {
				Dictionary<TextWildCard, string> wildCard = new Dictionary<TextWildCard, string>() {
					{ TextWildCard.EventGvgYellGp, m_getGuilddPointInfoResponse.addYellGp.ToString() },						// 獲得できるギルドポイント数
					{ TextWildCard.EventGvgGuildPoint, m_getGuilddPointInfoResponse.yellGp.ToString() },					// 現在のギルドポイント数
					{ TextWildCard.EventGvgGuildPointMax, m_getGuilddPointInfoResponse.maxYellGp.ToString() },				// 最大ギルドポイント数
					{ TextWildCard.EventGvgYellPreviewGuildPoint, Mathf.Min(m_getGuilddPointInfoResponse.yellGp + m_getGuilddPointInfoResponse.addYellGp, m_getGuilddPointInfoResponse.maxYellGp).ToString() }			// YELL実行後のギルドポイント数
				};
				m_execYellMessageLabel.Text = GetText(TextId.EVENT_GVG_YELL_TEXT, wildCard);       // YELL実行してギルドポイントを獲得しますか？
				// As with the other labels here, NoLocalize follows text built from GetText and
				// wildcards.
				m_execYellMessageLabel.NoLocalize();
			}
		}

		//---------------------------------------------------
		// Yell実行OKボタン
		//---------------------------------------------------
		private void OnClickOKYell(System.Object sender, System.Object args)
		{
			// Yell実行
			var executeGvgYellReq = new ProtocolService.ExecuteGvgYell();
			// Only the event ID is sent; the server works out the yell's GP itself.
			executeGvgYellReq.request.eventId = m_getGvgEventInfoResponse.eventId;
			// RequestUsual handles failures itself. The callback runs on success and closes with
			// {true, treasureBoxGauge} for the caller.
			ProtocolManager.RequestUsual<ProtocolService.ExecuteGvgYell>(executeGvgYellReq, (s) => {
				var res = s.responseObject as ProtocolService.ExecuteGvgYell.Response;
				// The close argument here is an array, while every other path passes a bool, so
				// the caller has to handle both shapes.
				object[] array = { true, res.treasureBoxGauge };
				this.Close(array);
			});
		}

		//---------------------------------------------------
		// 実行完了
		//---------------------------------------------------
		private void SetupSuccessObject()
		{
			// The treasure row is not a page root, so the switch below sets its visibility in both
			// cases.
			AllHide();

			// 実行完了
			m_successObject.SetActive(true);
			// This guards on the yell message label, not the success labels, so if it is missing
			// the success page shows without text.
			if (m_execYellMessageLabel != null) {
				switch (m_openStatus) {
				case OpenStatus.GPRecoverSuccess:
					// GP recovery success shows the GP and maxGp from the guild point response
					// that Setup just copied.
					m_successTitleLabel.Text = GetText(TextId.EVENT_GVG_GP_RECOVER_DIALOG_TITLE);
					
					Dictionary<TextWildCard, string> wildCard = new Dictionary<TextWildCard, string>() {
						{ TextWildCard.TransitionVal2, m_getGuilddPointInfoResponse.gp.ToString() },
						{ TextWildCard.TransitionVal1, m_getGuilddPointInfoResponse.maxGp.ToString() }
					};
					m_successMessageLabel.Text = GetText(TextId.EVENT_GVG_GP_RECOVER_TEXT, wildCard);
					// The treasure row belongs only to a yell, so it is hidden on GP recovery
					// success.
					NGUITools.SetActive(m_successTreasureBoxGaugeObject, false);
					break;
				case OpenStatus.ExecYellSuccess:
					m_successTitleLabel.Text = GetText(TextId.EVENT_GVG_YELL_CAPTION);
					// wildCard is declared in the first case and reassigned here, because a switch
					// shares one scope across its sections.
					wildCard = new Dictionary<TextWildCard, string>() {
						{ TextWildCard.EventGvgYellPreviewGuildPoint, m_getGuilddPointInfoResponse.yellGp.ToString() },
						{ TextWildCard.EventGvgGuildPointMax, m_getGuilddPointInfoResponse.maxYellGp.ToString() }
					};
					m_successMessageLabel.Text = GetText(TextId.EVENT_GVG_YELL_RESULT_TEXT, wildCard);

					// addTreasureGauge is set by the caller through SetTreasureGauge before
					// opening. Zero or a negative value hides the gauge row.
					if (addTreasureGauge <= 0) {
						NGUITools.SetActive(m_successTreasureBoxGaugeObject, false);
					} else {
						// For example a value of 5 shows the row with 5 in its caption.
						NGUITools.SetActive(m_successTreasureBoxGaugeObject, true);
						wildCard = new Dictionary<TextWildCard, string>() {
							{ TextWildCard.EventGvgYellResultGuildPoint, addTreasureGauge.ToString() }
						};
						m_successTreasureBoxGaugeLabel.Text = GetText(TextId.EVENT_GVG_YELL_GUILD_TREASURE_UP_NUM, wildCard);
					}
					break;
				}
				// Runs for both success statuses after their texts have been set.
				m_successTitleLabel.NoLocalize();
				m_successMessageLabel.NoLocalize();
			}
		}

		//---------------------------------------------------
		// キャンセルボタン
		//---------------------------------------------------
		private void OnClickCancel(System.Object sender, System.Object args)
		{
			// Every cancel button and the success OK button close through here with false.
			Close(false);
		}
	}
}
