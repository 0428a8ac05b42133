/*
 * Shows the player's special-effect players as a scrolling grid of mini cards, six to a row. On
 * the first Open it requests the list from the server, and the window appears only after a
 * successful response. The stored response is reused on later opens, so the list is rebuilt from
 * it without a new request. Entries with a zero playerId count as not owned: they get a mask and a
 * different card look, and are left out of the owned count. Double-clicking a card opens the scene
 * manager's big-card view.
 */
using System.Collections.Generic;
using Zentenix.Define.BigCard;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using UnityEngine;
using StatusCode = Zentenix.Define.ErrorCode.StatusCode;

namespace Zentenix
{
	public class DreamScoutSpecialEffectPlayerWindow : AppUIWindow
	{
		// １段に配置するミニカードの数
		private const int MiniCardHorizontalNum = 6;

		// ボタン
		private AppUIButton m_closeButton;
		// ミニカードスクロールビュー管理
		private AppUIScrollViewController m_scrollViewController;
		// 獲得ミニカード情報
		private GetDreamScoutSpecialEffectPlayers.Response m_getDreamScoutSpecialEffectPlayersResponse = null;

		public DreamScoutSpecialEffectPlayerWindow(AppUIControl parent, GameObject go)
			: base(parent, go, Type.None, true, true)
		{
			InitializeUI();
		}

		/// <summary>
		/// Runs from the constructor and clears the stored response, so the next Open sends a new
		/// request. If a path is missing, the close button gets no handler.
		/// </summary>
		public void InitializeUI()
		{
			m_closeButton = GetButton("Panel_Special_Effect_Player/Button_Close");
			if (m_closeButton != null)
			{
				m_closeButton.onClick += OnClickClose;
			}
			
			GameObject scrollViewObject	= GetGameObjectFromPath("Panel_Special_Effect_Player/Scroll View");
			GameObject scrollBarObject	= GetGameObjectFromPath("Panel_Special_Effect_Player/Scroll Bar");
			m_scrollViewController		= new AppUIScrollViewController(scrollViewObject, scrollBarObject, false);
			// 表示情報をクリアしておく
			m_getDreamScoutSpecialEffectPlayersResponse = null;
		}

		/// <summary>
		/// Disposes the scroll view controller and nulls it before the base window is disposed.
		/// </summary>
		public override void Dispose()
		{
			if (m_scrollViewController != null)
			{
				m_scrollViewController.Dispose();
				m_scrollViewController = null;
			}
			base.Dispose();
		}

		/// <summary>
		/// With no stored response, only the request is sent here, and OnReceiveResponse calls
		/// Setup and Open once the reply arrives. With a stored response, the grid is rebuilt and
		/// shown at once.
		/// </summary>
		public override void Open(object args)
		{
			// 表示情報が無い場合
			if (m_getDreamScoutSpecialEffectPlayersResponse == null)
			{
				var request = new GetDreamScoutSpecialEffectPlayers();
				request.request.npbTeamIds = new List<int>();

				request.request.paramType = 2;
				request.request.getType = 2;
				// イベントコールバック設定
				request.onReceiveResponse += OnReceiveResponse;
				// プロトコル発行
				ProtocolManager.Request(request);
			}
			else
			{
				Setup();
				Open();
			}
		}

		private void OnReceiveResponse(ProtocolServiceBase res)
		{
			// The response is stored before the status check. The error callback reads the status
			// from a local copy, and the field is cleared on error.
			m_getDreamScoutSpecialEffectPlayersResponse = (res.responseObject as GetDreamScoutSpecialEffectPlayers.Response);
			if (m_getDreamScoutSpecialEffectPlayersResponse.status == (int)StatusCode.Success)
			{
				Setup();
				// 表示
				Open();
			}
			else
			{
				GetDreamScoutSpecialEffectPlayers.Response errorResponse = m_getDreamScoutSpecialEffectPlayersResponse;
				m_getDreamScoutSpecialEffectPlayersResponse = null;
				// エラー表示
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog(
					(StatusCode)errorResponse.status,
					(s) =>
					{
						// Ignore sends the user back to the main scene through the scene manager.
						// Every other status just closes this window, and the response is already
						// cleared so the next Open asks again.
						if (errorResponse.status == (int)StatusCode.Ignore)
						{
							DreamScoutSceneManager sceneManager = (DreamScoutSceneManager)ParentScene;
							if (sceneManager != null)
							{
								sceneManager.GoToMain();
							}
						}
						else
						{
							Close();
						}
					});
			}
		}

		// ミニカード表示セットアップ
		private void Setup()
		{
			// Without a scene manager the rows and labels are not rebuilt. Otherwise the scroll
			// position is reset and all rows removed first, so reopening does not pile new rows
			// onto the old ones.
			DreamScoutSceneManager sceneManager = (DreamScoutSceneManager)ParentScene;
			if (sceneManager == null)
			{
				return;
			}

			// スクロールビューのリセット
			m_scrollViewController.ResetScrollPosition();
			// 現在の行を削除
			m_scrollViewController.RemoveAll();

			// 表示リスト総数
			int listMax = m_getDreamScoutSpecialEffectPlayersResponse.players.Count;
			// Counts only owned entries, while listMax counts every entry. For example, 8 entries
			// with 3 zero playerIds gives the label "5" owned out of "8".
			int displayCount = 0;
			// プレートプレハブ取得
			EventDreamScoutSceneWorker eventDreamScoutSceneWorker = SceneManager.FindWorker<EventDreamScoutSceneWorker>();
			if (eventDreamScoutSceneWorker != null)
			{
				GameObject platePrefab = eventDreamScoutSceneWorker.GetMiniCardItemPrefab();
				if (platePrefab != null)
				{
					GameObject createdMiniCardPlate = null;
					int cardCount = 0;
					foreach (MiniPlayerInfo info in m_getDreamScoutSpecialEffectPlayersResponse.players)
					{
						// A new plate is made at cardCount 0, 6, 12, and so on. Entries 0–5 go on
						// the first plate and 6–11 on the second.
						if (0 == (cardCount % MiniCardHorizontalNum))
						{
							// プレート作成
							createdMiniCardPlate = CreateMiniCardPlate(platePrefab);
							if (createdMiniCardPlate == null)
							{
								// Skips the increment below, so cardCount stays on the multiple of
								// six. The next entry tries to make the plate again, and the
								// current entry is not shown.
								continue;
							}
						}
						// プレートにミニカードを作成
						if (createdMiniCardPlate != null)
						{
							if (CreateMiniCard(createdMiniCardPlate, info, cardCount))
							{
								displayCount++;
							}
						}
				
						cardCount++;
					}
				}
			}

			// 獲得/リスト落ち枚数
			AppUILabel labelAcquire = GetLabel("Panel_Special_Effect_Player/Explanation/Label_Count");
			if (labelAcquire != null)
			{
				Dictionary<TextWildCard, string> wildcard = new Dictionary<TextWildCard, string>() { {TextWildCard.EVENT_DREAMSCOUT_SP_PLAYER_LIST_DIALOG_NUM_HAVE, displayCount.ToString()}
																									, {TextWildCard.EVENT_DREAMSCOUT_SP_PLAYER_LIST_DIALOG_NUM_ALL, listMax.ToString()} };
				labelAcquire.Text = GetText(TextId.EVENT_DREAMSCOUT_SP_PLAYER_LIST_DIALOG_NUM, wildcard);
			}
			// 倍率
			AppUILabel labelRate = GetLabel("Panel_Special_Effect_Player/Explanation/Label_Specil_Effect");
			if (labelRate != null)
			{
				Dictionary<TextWildCard, string> wildcard = new Dictionary<TextWildCard, string>() { {TextWildCard.EVENT_DREAMSCOUT_SP_PLAYER_LIST_DIALOG_EFFECT_BALL, sceneManager.GetSpecialEffectTotal()} };
				labelRate.Text = GetText(TextId.EVENT_DREAMSCOUT_SP_PLAYER_LIST_DIALOG_EFFECT, wildcard);
			}

			// スクロールビュー基点設定
			m_scrollViewController.Open(true);
		}

		/// <summary>
		/// Adds one row to the scroll view and makes it draggable, with a collider fitted to its
		/// widgets and a sprite at depth 1. All six slots start hidden, so on a partial last row
		/// the slots past the final entry stay empty. With 8 entries, slots 3–6 of the second row
		/// stay hidden.
		/// </summary>
		private GameObject CreateMiniCardPlate(GameObject platePrefab)
		{
			// プレートプレハブ生成
			GameObject createdPlate = m_scrollViewController.AddItem(platePrefab, false);
			if (createdPlate == null)
			{
				return null;
			}

			createdPlate.AddComponent<UIDragScrollView>();
			BoxCollider boxCollider = createdPlate.AddComponent<BoxCollider>();
			if (boxCollider != null)
			{
				NGUITools.UpdateWidgetCollider(createdPlate, true);
			}

			UISprite sprite = createdPlate.AddComponent<UISprite>();
			if (sprite != null)
			{
				sprite.depth = 1;
			}

			// 配下の子をすべて非表示
			for (int i = 0; i < MiniCardHorizontalNum; i++)
			{
				string childName = "Mini_Card_Area_" + (i + 1) + "/";

				GameObject targetObject = createdPlate.FindChildPath(childName + "Mask");
				if (targetObject != null)
				{
					targetObject.SetActive(false);
				}
				targetObject = createdPlate.FindChildPath(childName + "MiniCard");
				if (targetObject != null)
				{
					targetObject.SetActive(false);
				}
			}

			createdPlate.SetActive(true);

			return createdPlate;
		}

		/// <summary>
		/// The slot is index modulo six, so index 7 lands in "Mini_Card_Area_2". The return value
		/// tells Setup whether the entry counts as owned.
		/// </summary>
		private bool CreateMiniCard(GameObject plate, MiniPlayerInfo miniPlayerInfo, int index)
		{
			// 配置場所
			int cardCount = index % MiniCardHorizontalNum;

			string childName = "Mini_Card_Area_" + (cardCount + 1) + "/";

			GameObject targetObject;

			// A zero playerId marks a card that is not owned. It shows the mask and is drawn with
			// SetOthersCard.
			bool hasCard = (miniPlayerInfo.playerId == 0) ? false : true;

			// マスク
			targetObject = plate.FindChildPath(childName + "Mask");
			if (targetObject != null)
			{
				if (!hasCard)
				{
					targetObject.SetActive(true);
				}
				else
				{
					targetObject.SetActive(false);
				}
			}

			targetObject = plate.FindChildPath(childName + "MiniCard");
			if (targetObject != null)
			{
				// ミニカード
				targetObject.SetActive(true);
				MiniCardDrawer miniCardDrawer = targetObject.GetComponent<MiniCardDrawer>();
				if (miniCardDrawer != null)
				{
					miniCardDrawer.SetPlayerInfo(MiniCardInfo.ToPlayerInfo(miniPlayerInfo, true));
					miniCardDrawer.OnDoubleClickAction = OnDoubleClickMiniCard;
					if (!hasCard)
					{
						miniCardDrawer.SetOthersCard();
					}
					// The card's collider is enabled only when a MiniCardDrawer was found. That is
					// what makes the double-click handler reachable.
					BoxCollider boxCollider = targetObject.GetComponent<BoxCollider>();
					if (boxCollider != null)
					{
						boxCollider.enabled = true;
					}
				}
			}

			return hasCard;
		}

		/// <summary>
		/// ミニカードダブルタップイベント
		/// </summary>
		/// <param name="minicard">ミニカード</param>
		private void OnDoubleClickMiniCard(GameObject minicard)
		{
			SeHandler.Play(SystemSeID.Click);

			// 大画面表示
			MiniCardDrawer miniCardDrawer = minicard.GetComponent<MiniCardDrawer>();
			if (miniCardDrawer == null)
			{
				return;
			}
			DreamScoutSceneManager sceneManager = (DreamScoutSceneManager)ParentScene;
			if (sceneManager == null)
			{
				return;
			}
			// The choice follows the drawer's Info.playerId. Zero opens the big card in Base
			// display, and anything else opens it in Full.
			if (miniCardDrawer.Info.playerId == 0)
			{
				// 未獲得
				sceneManager.AddBigCardScene(miniCardDrawer.Info.cardId, BigCardDispType.Base);
			}
			else
			{
				// 獲得済み
				sceneManager.AddBigCardScene(miniCardDrawer.Info.cardId, BigCardDispType.Full);
			}
		}

		/// <summary>
		/// Close
		/// </summary>
		/// <param name="sender">送信オブジェクト</param>
		/// <param name="args">引数オブジェクト</param>
		private void OnClickClose(object sender, object args)
		{
			// Closes the window but keeps the stored response, so reopening shows the same list
			// without a new request.
			Close();
		}
	}
}
