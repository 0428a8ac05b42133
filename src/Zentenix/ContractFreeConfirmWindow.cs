/*
 * Confirms a free-agent contract in two steps and sends it to the server. SetParameter must run
 * first. It stores the selected players and managers, shows the Explanation_1 panel, fills one
 * scroll row per item with its three counts and writes the totals. The first OK swaps to the
 * Explanation_2 panel. The second OK sends every selected player id and manager planLineId in one
 * ExecuteFreeAgentList request. OnReceiveFreeAgentExec then either plays a secretary line on the
 * top window and refreshes its list, or shows an error dialog, and closes this window in both
 * cases.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService;
using Zentenix.Define;

namespace Zentenix
{
	/// <summary>
	/// フリーエージェント契約確認ウィンドウ
	/// </summary>
	public class ContractFreeConfirmWindow : AppUIWindow
	{
		/// <summary>
		/// InitializeUI assigns this field twice, so after construction it holds the Explanation_2
		/// OK button; the Explanation_1 button keeps its own OnClickOkButton subscription.
		/// </summary>
		private AppUIButton m_okButton = null;
		private AppUIButton m_cancelButton = null;

		private AppUILabel m_totalSpecialMaterialNumLabel = null;
		private AppUILabel m_totalSoulNumLabel = null;
		private AppUILabel m_totalSpSoulNumLabel = null;

		/// <summary>
		/// Set by SetParameter and read again by OnClickExecOkButton and the response handler; it
		/// is null until SetParameter runs, and the foreach over it would throw in that state.
		/// </summary>
		private List<ContractFreeTopWindow.ContractFreeItem> m_selectedList = null;
		/// <summary>
		/// Sum of specialMaterialNum over the selection, kept from SetParameter because the
		/// response handler fills the hidden-note wildcard from this value rather than from the
		/// response.
		/// </summary>
		private int gotHidenNoteNum = 0;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="parent">親</param>
		/// <param name="go">GameObject</param>
		public ContractFreeConfirmWindow(AppUIControl parent, GameObject go) : base(parent, go, AppUIWindow.Type.None, true, true)
		{
			InitializeUI(go);
		}

		public enum EventType : int
		{
			GotoMain = 0,
		}

		//ボタン
		private static readonly string UI_EXPLANATION_1_ROOT = "Panel_Confirmation_Window/Explanation_1";
		private static readonly string UI_BUTTON_NAME_BUTTON_OK = "Panel_Confirmation_Window/Explanation_1/Button_OK";
		private static readonly string UI_BUTTON_NAME_BUTTON_CANCEL = "Panel_Confirmation_Window/Explanation_1/Button_Cancel";
		private static readonly string UI_EXPLANATION_1_SCROLL_VIEW = "Panel_Confirmation_Window/Explanation_1/Scroll View";
		private static readonly string UI_EXPLANATION_1_SCROLL_BAR = "Panel_Confirmation_Window/Explanation_1/Scroll Bar";
		private static readonly string UI_EXPLANATION_2_ROOT = "Panel_Confirmation_Window/Explanation_2";
		private static readonly string UI_BUTTON_NAME_EXPLAIN2_BUTTON_OK = "Panel_Confirmation_Window/Explanation_2/Button_OK";
		private static readonly string UI_BUTTON_NAME_EXPLAIN2_BUTTON_CANCEL = "Panel_Confirmation_Window/Explanation_2/Button_Cancel";
		//演出プレイヤー
		private static readonly string UI_SIMPLE_EVENT_PLAYER = "Panel_Confirmation_Window/SimpleEventPlayer";

		//合計値
		private static readonly string TOTAL_SPECIAL_MATERIAL_NUM = "Panel_Confirmation_Window/Explanation_1/Label_Count_Hiden";
		private static readonly string TOTAL_SOUL_NUM = "Panel_Confirmation_Window/Explanation_1/Label_Count_Soul";
		private static readonly string TOTAL_SP_SOUL_NUM = "Panel_Confirmation_Window/Explanation_1/Label_Count_SPSoul";

		public override void Dispose()
		{
			base.Dispose();
		}

		/// <summary>
		/// UI初期化
		/// </summary>
		/// <param name="rootObject">rootオブジェクト</param>
		private void InitializeUI(GameObject rootObject)
		{
			// Each panel has its own OK and Cancel buttons; both Cancel buttons close the window,
			// while the two OK buttons lead to different steps.
			if ((m_okButton = GetButton(UI_BUTTON_NAME_BUTTON_OK)) != null) {
				m_okButton.onClick += OnClickOkButton;
			}
			if ((m_cancelButton = GetButton(UI_BUTTON_NAME_BUTTON_CANCEL)) != null) {
				m_cancelButton.onClick += OnClickCancelButton;
			}

			if ((m_okButton = GetButton(UI_BUTTON_NAME_EXPLAIN2_BUTTON_OK)) != null) {
				m_okButton.onClick += OnClickExecOkButton;
			}
			if ((m_cancelButton = GetButton(UI_BUTTON_NAME_EXPLAIN2_BUTTON_CANCEL)) != null) {
				m_cancelButton.onClick += OnClickCancelButton;
			}


			m_totalSpecialMaterialNumLabel = GetLabel(TOTAL_SPECIAL_MATERIAL_NUM);
			m_totalSoulNumLabel = GetLabel(TOTAL_SOUL_NUM);
			m_totalSpSoulNumLabel = GetLabel(TOTAL_SP_SOUL_NUM);
		}

		
		/// <summary>
		/// 確認ウィンドウにて[決定]ボタン押下時の処理
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="args">引数</param>
		private void OnClickOkButton(System.Object sender, System.Object args)
		{
			// 臨時ウィンドウ2枚構成対応
			GetGameObjectFromPath(UI_EXPLANATION_1_ROOT).SetActive(false);
			// Only swaps the visible panel; nothing is sent to the server at this step.
			GetGameObjectFromPath(UI_EXPLANATION_2_ROOT).SetActive(true);
			Open();
		}

		private void OnClickExecOkButton(System.Object sender, System.Object args)
		{
			// 臨時ウィンドウ2枚構成対応

			// 交渉成立
			ExecuteFreeAgentList req = new ExecuteFreeAgentList();
			// An item with a player adds its playerId and an item with a manager adds its
			// info.planLineId, so an item carrying both would add to both lists.
			List<long> playerList = new List<long>();
			List<int> managerList = new List<int> ();
			foreach (ContractFreeTopWindow.ContractFreeItem item in m_selectedList)
			{
				if (item.player != null) {
					playerList.Add (item.player.playerId);
				}
				if (item.manager != null) {
					managerList.Add (item.manager.info.planLineId);
				}
			}
			req.request.playerList = playerList;
			req.request.managerList = managerList;
			// OnReceiveFreeAgentExec handles the answer and also closes this window.
			req.onReceiveResponse += OnReceiveFreeAgentExec;
			ProtocolManager.Request(req);

			SeHandler.Instance.Play( SystemSeID.Click );
		}

		/// <summary>
		/// 確認ウィンドウにて[キャンセル]ボタン押下時の処理
		/// </summary>
		/// <param name="sender">sender</param>
		/// <param name="args">引数</param>
		private void OnClickCancelButton(System.Object sender, System.Object args)
		{
			Close();
		}

		/// <summary>
		/// 選択されたデータのセット
		/// </summary>
		/// <param name="selectList">選択された監督、選手データ</param>
		public void SetParameter(List<ContractFreeTopWindow.ContractFreeItem> selectList)
		{
			// The list is kept by reference, not copied, so later changes by the caller also reach
			// the request built from it.
			m_selectedList = selectList;

			// 臨時ウィンドウ2枚構成対応
			GetGameObjectFromPath(UI_EXPLANATION_1_ROOT).SetActive(true);
			GetGameObjectFromPath(UI_EXPLANATION_2_ROOT).SetActive(false);

			GameObject scrollViewObject = GetGameObjectFromPath(UI_EXPLANATION_1_SCROLL_VIEW);
			GameObject scrollBarObject = GetGameObjectFromPath(UI_EXPLANATION_1_SCROLL_BAR);
			GameObject dialogListPfb = SceneManager.FindWorker<ContractFreeSceneWorker>().DialogListItem;
			// A new scroll controller is built over the Explanation_1 scroll view on each call,
			// and one row is added per selected item from the DialogListItem prefab that
			// ContractFreeSceneWorker loaded.
			AppUIScrollViewController pfbTableController = new AppUIScrollViewController(scrollViewObject, scrollBarObject, false);

			int totalSoulNum = 0; // ソウル合計数
			int totalSpecialMaterialNum = 0; //書き込まれていない契約書合計数
			int totalSpSoulNum = 0; //プレミアムソウル合計数
			foreach (ContractFreeTopWindow.ContractFreeItem item in m_selectedList)
			{
				GameObject itemObj = pfbTableController.AddItem(dialogListPfb, false);

				// An item without a player is drawn as a manager, so each item needs at least one
				// of the two set.
				if (item.player != null) {
					itemObj.GetComponentInChildren<MiniCardDrawer>(true).SetPlayerInfo(item.player);
				} else {
					itemObj.GetComponentInChildren<MiniCardDrawer>(true).SetManagerInfo(item.manager, false);
				}

				// Row labels are found by child name and skipped when missing, unlike the three
				// total labels below.
				GameObject soulLabelObject = itemObj.FindChild("Label_Count_Soul", true);
				if (soulLabelObject != null)
				{
					UILabel soulLabel = soulLabelObject.GetComponent<UILabel>();
					if (soulLabel != null)
					{
						soulLabel.text = item.soulNum.ToString();
					}
				}
				GameObject specialMaterialLabelObject = itemObj.FindChild("Label_Count_Hiden", true);
				if (specialMaterialLabelObject != null)
				{
					UILabel specialMaterialLabel = specialMaterialLabelObject.GetComponent<UILabel>();
					if (specialMaterialLabel != null)
					{
						specialMaterialLabel.text = item.specialMaterialNum.ToString();
					}
				}
				GameObject spSoulLabelObject = itemObj.FindChild("Label_Count_SPSoul", true);
				if (spSoulLabelObject != null)
				{
					UILabel spSoulLabel= spSoulLabelObject.GetComponent<UILabel>();
					if (spSoulLabel != null)
					{
						spSoulLabel.text = item.spSoulNum.ToString();
					}
				}

				// 合計数カウント加算
				totalSoulNum += item.soulNum;
				totalSpecialMaterialNum += item.specialMaterialNum;
				totalSpSoulNum += item.spSoulNum;
			}

			// The total labels are used without a null check, so the three Label_Count_* children
			// of Explanation_1 must exist. Example: two items with soulNum 3 and 5 show 8.
			m_totalSoulNumLabel.Text = totalSoulNum.ToString();
			m_totalSpecialMaterialNumLabel.Text = totalSpecialMaterialNum.ToString();
			m_totalSpSoulNumLabel.Text = totalSpSoulNum.ToString();
			gotHidenNoteNum = totalSpecialMaterialNum;

			pfbTableController.ResetScrollPosition();
		}

		private void OnReceiveFreeAgentExec(ProtocolServiceBase res)
		{
			ExecuteFreeAgentList.Response response = res.responseObject as ExecuteFreeAgentList.Response;
			// On success the top window is found through the scene worker; if it is not found,
			// nothing is played or refreshed, but the window still closes.
			if (response.status == (int)Zentenix.Define.ErrorCode.StatusCode.OK) { 
				ContractFreeSceneWorker sceneWorker = SceneManager.FindWorker<ContractFreeSceneWorker>();
				ContractFreeTopWindow topWindow = sceneWorker.GetSceneManager().GetWindow(ContractFreeSceneManager.WINDOW_ROOT_NAME_TOP) as ContractFreeTopWindow;
				if (topWindow != null) {

					// The line id depends on the server's soul and premium soul counts and on
					// whether withPotencialReward is non-zero.
					int serifId = GetSecretarySerifId(response.soulNum, response.spSoulNum, response.withPotencialReward != 0);

					// 置き換えパラメータ
					MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.GET_SOUL_NAME, GetText(TextId.COMM_PARAMETER_SOUL));
					// detail=ソウル数
					MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.GET_SOUL_NUM, response.soulNum.ToString());
					// Soul counts come from the response, but the hidden-note count comes from the
					// total computed in SetParameter; every wildcard is set before PlaySecretary
					// is called.
					MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.GET_SOUL_NUM_2, response.soulNum.ToString());
					MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.GET_PREMIUM_SOUL_NUM, response.spSoulNum.ToString());
					MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(TextWildCard.GET_HIDE_NOTE_NUM, gotHidenNoteNum.ToString());
					topWindow.PlaySecretary(24003, GetText(TextId.FIRE_SECRETARY_TITLE), serifId);
					// The contracted items are handed back to the top window's list refresh.
					topWindow.RefleshContractFreeList(m_selectedList);
				}
			}
			else
			{
				SystemDialogManager.Instance.ShowStatusErrorDialog((Zentenix.Define.ErrorCode.StatusCode)response.status);
			}

			// Reached after both the success path and the error path.
			Close();
		}

		/// <summary>
		/// Chooses among six fixed line ids. With soulNum above zero: premium souls and hidden note
		/// give 24009, hidden note alone gives 24007, premium souls alone give 24008, and neither
		/// gives 24003. For example (5, 2, false) gives 24008. With no souls spSoulNum is ignored:
		/// (0, 3, true) gives 24006 and (0, 3, false) gives 24004.
		/// </summary>
		private int GetSecretarySerifId(int soulNum, int spSoulNum, bool hasHidenNote) {
			if (soulNum > 0) { // ソウルあり
				if (spSoulNum > 0 && hasHidenNote) {
					return 24009;
				}
				else if (hasHidenNote) {
					return 24007;
				}
				else if (spSoulNum > 0) {
					return 24008;
				}
				else {
					return 24003;
				}
			}
			else {
				if (hasHidenNote) {
					return 24006;
				}
				return 24004;
			}
		}
	}
}
