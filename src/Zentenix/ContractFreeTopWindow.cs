/*
 * Runs the window where the user picks batters, pitchers and managers for a free-agent contract
 * and sees the totals those picks yield. Widgets are looked up by fixed hierarchy paths at
 * construction. The scene worker then supplies the three source lists through the OnReceive
 * methods, and each of these enables its category tab. Clicking a mini card asks the server for
 * that card's figures, wraps the reply in a ContractFreeItem and appends it to the shared
 * selection list, which drives the picked-items scroll view, the totals labels and the exclusion
 * marks in the source lists. Decide hands the list to the confirm window, and
 * RefleshContractFreeList clears it and removes the contracted cards from the source lists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ProtocolService=Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	public class ContractFreeTopWindow : AppUIWindow
	{
		public enum EventType
		{
			GotoMain,
		}

		/// <summary>
		/// One picked entry: exactly one of player or manager is set, depending on which
		/// constructor built it, plus the amounts the server reported for that card.
		/// </summary>
		public class ContractFreeItem
		{
			public ProtocolService.Param.PlayerInfo player = null;
			public ManagerCard manager = null;
			public int soulNum;
			public int spSoulNum;
			public int specialMaterialNum;
			
			public ContractFreeItem(ProtocolService.Param.PlayerInfo p,ProtocolService.GetFreeAgentPlayerInfo.Response response)
			{
				// The stored card comes from DeepCopyUtils.DeepCopy, cast back to PlayerInfo,
				// rather than being the list entry that was passed in.
				player = (ProtocolService.Param.PlayerInfo)DeepCopyUtils.DeepCopy(p);
				soulNum = response.soulNum;
				spSoulNum = response.spSoulNum;
				CalcItemNum(response.itemInfos);
			}
			public ContractFreeItem(ManagerCard m,ProtocolService.GetFreeAgentManagerInfo.Response response)
			{
				manager = (ManagerCard)DeepCopyUtils.DeepCopy(m);
				soulNum = response.soulNum;
				// Manager responses are read for soulNum only; spSoulNum is fixed at zero, so a
				// manager adds nothing to the SP soul total.
				spSoulNum = 0;
				CalcItemNum(response.itemInfos);
			}
			/// <summary>
			/// Sums itemNum over every entry whose itemId is 3001; other ids are ignored. Example:
			/// entries (3001, 2), (500, 7), (3001, 3) give specialMaterialNum 5, and an empty list
			/// gives 0.
			/// </summary>
			void CalcItemNum(List<ProtocolService.Param.SimpleItemInfo> list)
			{
				int specialNum = 0;
				foreach(var item in list)
				{
					if(item.itemId == 3001)
						specialNum += item.itemNum;
				}
				specialMaterialNum = specialNum;
			}
			
		}

		private UILabel m_soulCounter = null;
		private UILabel m_spSoulNumLabel = null;
		private AppUIButton m_mainButton = null;
		private AppUIButton m_exchangeButton = null;
		private AppUIButton m_revivalButton = null;
		private AppUIButton m_categoryBatter = null;
		private AppUIButton m_categoryPitcher = null;
		private AppUIButton m_categoryManager = null;
		private AppUIButton m_decideButton = null;
		private SelectPlayerListPanel m_playerListPanel = null;
		private UIScrollViewCustom m_playerListScrollView = null;
		private ManagerListPanel m_managerListPanel = null;
		private UIScrollViewCustom m_managerListScrollView = null;
		private AppUIScrollViewController m_selectedListScrollView = null;
		private GameObject m_emptySelectListText = null;

		private List<ProtocolService.Param.PlayerInfo> batterList = null;
		private List<ProtocolService.Param.PlayerInfo> pitcherList = null;
		private List<ManagerCard> managerList = null;
		/// <summary>
		/// Which source list is on screen: 0 batters, 1 pitchers, and any other value (set to 2)
		/// managers. RefleshContractFreeList and CoCancelItem branch on it.
		/// </summary>
		private int currentTag = 0;
		/// <summary>
		/// Supplied by the worker in OnReceiveManagers and passed through to SetManagerList; -1
		/// until then.
		/// </summary>
		private int currentManagerId = -1;
		/// <summary>
		/// Shared selection list that every add, cancel and total reads. It stays null until
		/// SetParameter or RefleshContractFreeList creates it.
		/// </summary>
		private List<ContractFreeItem> contractFreeSelectList = null;
		private UILabel m_totalSpecialMaterialNumLabel = null;
		private UILabel m_totalSoulNumLabel = null;
		private UILabel m_totalSpSoulNumLabel = null;

		public ContractFreeTopWindow(AppUIControl parent, GameObject go) : base(parent, go, AppUIWindow.Type.None, true, true)
		{
			InitializeUI(go);
		}
		/// <summary>
		/// Releases the buttons and scroll controller held here and nulls each field, so the null
		/// checks skip them on a second call before base.Dispose runs.
		/// </summary>
		public override void Dispose()
		{
			if(m_mainButton != null)
			{
				m_mainButton.Dispose();
				m_mainButton = null;
			}
			if(m_categoryBatter != null)
			{
				m_categoryBatter.Dispose();
				m_categoryBatter = null;
			}
			if(m_categoryPitcher != null)
			{
				m_categoryPitcher.Dispose();
				m_categoryPitcher = null;
			}
			if(m_categoryManager != null)
			{
				m_categoryManager.Dispose();
				m_categoryManager = null;
			}
			if(m_decideButton != null)
			{
				m_decideButton.Dispose();
				m_decideButton = null;
			}
			if(m_selectedListScrollView != null)
			{
				m_selectedListScrollView.Dispose();
				m_selectedListScrollView = null;
			}

			base.Dispose();
		}

		/// <summary>
		/// Resolves every widget from its path under Panel_ContractFree and subscribes the click
		/// handlers. The three category tabs and Decide start disabled; the tabs are enabled only
		/// as the OnReceive methods deliver their lists.
		/// </summary>
		private void InitializeUI(GameObject rootObject)
		{
			var worker = SceneManager.FindWorker<ContractFreeSceneWorker>();

			if((m_mainButton = GetButton("Panel_ContractFree/ContractFree/Sidebar/Button_Main")) != null)
				m_mainButton.onClick += OnClickMainButton;

			if((m_exchangeButton = GetButton("Panel_ContractFree/ContractFree/Sidebar/Button_Exchange")) != null)
				m_exchangeButton.onClick += OnClickExchangeButton;

			if((m_revivalButton = GetButton("Panel_ContractFree/ContractFree/Sidebar/Button_Revival")) != null)
				m_revivalButton.onClick += OnClickRevivalButton;

			if((m_soulCounter = GetNGUILabel("Panel_ContractFree/ContractFree/Sidebar/Soul/Label_Count")) != null)
			{
				// Removes the UILocalizeCustom component from the soul counter label before
				// UpdateSoulNum writes its text.
				NGUITools.Destroy(m_soulCounter.gameObject.GetComponent<UILocalizeCustom>());
			}

			m_spSoulNumLabel = GetNGUILabel("Panel_ContractFree/ContractFree/Sidebar/SPSoul/Label_Count");

			UpdateSoulNum();

			if((m_categoryBatter = GetButton("Panel_ContractFree/Sidebar_Right/Toggle_Player_Batter")) != null)
			{
				m_categoryBatter.onClick += OnClickBatterCategory;
				m_categoryBatter.Enabled = false;
				m_categoryBatter.SetType(AppUIButton.Type.None);
			}

			if((m_categoryPitcher = GetButton("Panel_ContractFree/Sidebar_Right/Toggle_Player_Pitcher")) != null)
			{
				m_categoryPitcher.onClick += OnClickPitcherCategory;
				m_categoryPitcher.Enabled = false;
				m_categoryPitcher.SetType(AppUIButton.Type.None);
			}

			if((m_categoryManager = GetButton("Panel_ContractFree/Sidebar_Right/Toggle_Player_Manager")) != null)
			{
				m_categoryManager.onClick += OnClickManagerCategory;
				m_categoryManager.Enabled = false;
				m_categoryManager.SetType(AppUIButton.Type.None);
			}

			if((m_decideButton = GetButton("Panel_ContractFree/ContractFree/Player_Drop_Area/Drop_Area_Parts/Button_Decide")) != null)
			{
				m_decideButton.onClick += OnClickDecide;
				m_decideButton.Enabled = false;
			}
			m_playerListScrollView = GetGameObjectFromPath("Panel_ContractFree/Sidebar_Right/Panel_Player_List/List_Player/Scroll_View").GetComponent<UIScrollViewCustom>();
			m_playerListPanel = GetGameObjectFromPath("Panel_ContractFree/Sidebar_Right/Panel_Player_List").GetComponent<SelectPlayerListPanel>();
			m_managerListScrollView = GetGameObjectFromPath("Panel_ContractFree/Sidebar_Right/Panel_Manager_List/List_Manager/Scroll_View").GetComponent<UIScrollViewCustom>();
			m_managerListPanel = GetGameObjectFromPath("Panel_ContractFree/Sidebar_Right/Panel_Manager_List").GetComponent<ManagerListPanel>();

			// The manager list's UIPanel stays disabled until SetParameter, which deactivates the
			// manager list object first and then enables the panel again.
			UIPanel managerListPanel = m_managerListPanel.GetComponent<UIPanel>();
			if(managerListPanel != null)
			{
				managerListPanel.enabled = false;
			}

			m_emptySelectListText = GetGameObjectFromPath("Panel_ContractFree/ContractFree/Player_Drop_Area/Drop_Area_Parts/Drop_Area/Label_Explanation");
			var selectSlider = GetGameObjectFromPath("Panel_ContractFree/ContractFree/Player_Drop_Area/Drop_Area_Parts/Drop_Area/Scroll Bar");
			var selectScroll = GetGameObjectFromPath("Panel_ContractFree/ContractFree/Player_Drop_Area/Drop_Area_Parts/Drop_Area/Scroll View");
			m_selectedListScrollView = new AppUIScrollViewController(selectScroll, selectSlider, false);
			// The true argument makes GetComponentInChildren also search inactive children, so
			// these totals labels are found even when hidden.
			m_totalSpecialMaterialNumLabel = GetGameObjectFromPath("Panel_ContractFree/ContractFree/Player_Drop_Area/Drop_Area_Parts/Label_Count_Hiden").GetComponentInChildren<UILabel>(true);
			m_totalSoulNumLabel = GetGameObjectFromPath("Panel_ContractFree/ContractFree/Player_Drop_Area/Drop_Area_Parts/Label_Count_Soul").GetComponentInChildren<UILabel>(true);
			m_totalSpSoulNumLabel = GetGameObjectFromPath("Panel_ContractFree/ContractFree/Player_Drop_Area/Drop_Area_Parts/Label_Count_SPSoul").GetComponentInChildren<UILabel>(true);
			// The totals start at "0" to match an empty selection; UpdateTotalNum overwrites them
			// afterwards.
			m_totalSpecialMaterialNumLabel.text = "0";
			m_totalSoulNumLabel.text = "0";
			m_totalSpSoulNumLabel.text = "0";
		}

		/// <summary>
		/// args is not used; the slide-in sound plays and then the base window opens.
		/// </summary>
		public void Open(object args)
		{
			SeHandler.Play(SystemSeID.WindowSlideIn);
			base.Open();
		}

		/// <summary>
		/// Called only from OnReceiveFieldPlayers(true). It shows the batter list first, sets
		/// currentTag to 0 to match, wires the card callbacks of both panels and starts a new,
		/// empty selection.
		/// </summary>
		private void SetParameter()
		{
			m_playerListPanel.SetPlayerList(batterList,true,true,true,false);
			m_playerListPanel.Callbacks.OnClick = OnClickPlayerMiniCard;
			m_playerListPanel.Callbacks.OnDoubleClick = OnDoubleClickPlayerMiniCard;
			m_playerListPanel.AnimateList();
			currentTag = 0;

			m_managerListPanel.Callbacks.OnClick = OnClickManagerMiniCard;
			m_managerListPanel.Callbacks.OnDoubleClick = OnDoubleClickManagerMiniCard;
			m_managerListPanel.gameObject.SetActive(false);
			UIPanel managerListPanel = m_managerListPanel.GetComponent<UIPanel>();
			if(managerListPanel != null)
			{
				managerListPanel.enabled = true;
			}

			contractFreeSelectList = new List<ContractFreeItem>();
			m_selectedListScrollView.RemoveAll();
			m_emptySelectListText.SetActive(true);

		}
		/// <summary>
		/// Instantiates the worker's SimpleEventPlayer prefab as a child of this window, sets its
		/// image and title, and passes it the serif set looked up by number in TextSecretaryTable
		/// for the worker to play. Nothing happens when no worker is found.
		/// </summary>
		public void PlaySecretary(int imangeId,string caption,int serifSet)
		{
			var worker = SceneManager.FindWorker<ContractFreeSceneWorker>();
			if(worker != null)
			{
				GameObject eventObject = NGUITools.AddChild(gameObject,worker.SimpleEventPlayer);
				var eventPlayer = eventObject.GetComponentInChildren<SimpleEventPlayer>();
				eventPlayer.SetImageId(imangeId);
				eventPlayer.SetEventTitle(caption);


				SecretarySerifSet[] Seriflist = TextSecretaryTable.GetSerifSet(serifSet);
				worker.PlaySecretary(eventPlayer,Seriflist);

			}
		}

		/// <summary>
		/// Empties the selection and zeroes the totals. The selecteds argument is used only to
		/// prune the source lists and is not added back. Each picked player's card is removed from
		/// both the batter and pitcher lists by cardId, and each picked manager's entry has hasFlag
		/// set to 0. The tab given by currentTag is then redrawn.
		/// </summary>
		public void RefleshContractFreeList(List<ContractFreeItem> selecteds)
		{

			contractFreeSelectList = new List<ContractFreeItem>();
			m_selectedListScrollView.RemoveAll();
			m_emptySelectListText.SetActive(true);
			m_decideButton.Enabled = false;
			UpdateTotalNum();
			foreach(var s in selecteds)
			{
				if(s.player != null)
				{
					ProtocolService.Param.PlayerInfo delPlayer = null;
					// The whole list is scanned and the last entry with a matching cardId is kept,
					// so at most one entry per list is removed for each selected player.
					foreach(var info in batterList)
					{
						if(info.cardId == s.player.cardId)
						{
							delPlayer = info;
						}
					}
					if(delPlayer != null)
						batterList.Remove(delPlayer);

					delPlayer = null;
					foreach(var info in pitcherList)
					{
						if(info.cardId == s.player.cardId)
						{
							delPlayer = info;
						}
					}
					if(delPlayer != null)
						pitcherList.Remove(delPlayer);
				}

				if(s.manager != null)
				{
					foreach(var m in managerList)
					{
						if(m.info.planLineId == s.manager.info.planLineId)
						{
							m.info.hasFlag = 0;
						}
					}
				}
			}
			if(currentTag == 0)
			{
				m_playerListScrollView.ResetPosition();
				m_playerListPanel.SetPlayerList(batterList,true,true,true,false);
				m_playerListPanel.AnimateList();
			}
			else if(currentTag == 1)
			{
				m_playerListScrollView.ResetPosition();
				m_playerListPanel.SetPlayerList(pitcherList,false,true,true,false);
				m_playerListPanel.AnimateList();
			}
			else
			{
				m_managerListScrollView.ResetPosition();
				m_managerListPanel.SetManagerList(managerList,currentManagerId,false);
				m_managerListPanel.AnimateList();
			}
		}
		/// <summary>
		/// Closes with GotoMain before asking the worker to change scene; the revival handler
		/// follows the same order.
		/// </summary>
		private void OnClickMainButton(object sender, object args)
		{
			Close(EventType.GotoMain);
			var worker = SceneManager.FindWorker<ContractFreeSceneWorker>();
			if(worker != null)
			{
				worker.GoToMain();
			}
		}
		/// <summary>
		/// Opens the pennant medal scene on top of this one and subscribes ClosePennantMedal so
		/// this window reacts when that scene closes.
		/// </summary>
		private void OnClickExchangeButton(object sender, object args)
		{
			AppUISystem appUISystem = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
			if(appUISystem != null)
			{
				var pennantMedalSceneManager = PennantMedalSceneManager.CreateSceneManager(null);
				appUISystem.AddUIScene(pennantMedalSceneManager);
				pennantMedalSceneManager.closeHandler += ClosePennantMedal;
			}
		}

		private void OnClickRevivalButton(object sender, object args)
		{
			Close(EventType.GotoMain);
			var worker = SceneManager.FindWorker<ContractFreeSceneWorker>();
			if(worker != null)
			{
				worker.GoToRevival();
			}
		}
		/// <summary>
		/// A non-null args from the pennant medal scene closes this window and sends the worker to
		/// the shop. Null means the user came back, so the soul counters are refreshed instead.
		/// </summary>
		private void ClosePennantMedal(object sender, object args)
		{
			if(args != null)
			{
				Close(EventType.GotoMain);
				var worker = SceneManager.FindWorker<ContractFreeSceneWorker>();
				if(worker != null)
				{
					worker.GoToShop();
				}
			}
			else
			{
				UpdateSoulNum();
			}
		}

		/// <summary>
		/// Each category handler shows the matching panel, redraws it from the start, records
		/// currentTag and disables its own tab. The other tabs are enabled only if their list has
		/// arrived; the batter tab is simply enabled from the other two tabs.
		/// </summary>
		private void OnClickBatterCategory(object sender, object args)
		{
			m_playerListPanel.gameObject.SetActive(true);
			m_managerListPanel.gameObject.SetActive(false);
			SeHandler.Instance.Play(SystemSeID.Click);
			SeHandler.Instance.Play(SystemSeID.WindowSlideIn);
			m_playerListScrollView.ResetPosition();
			m_playerListPanel.SetPlayerList(batterList,true,true,true,false);
			m_playerListPanel.AnimateList();
			currentTag = 0;
			m_categoryBatter.Enabled = false;
			// pitcherList and managerList stay null until OnReceivePitchPlayers or
			// OnReceiveManagers runs, so their tabs remain disabled until then.
			m_categoryPitcher.Enabled = pitcherList != null;
			m_categoryManager.Enabled = managerList != null;
		}
		private void OnClickPitcherCategory(object sender, object args)
		{
			m_playerListPanel.gameObject.SetActive(true);
			m_managerListPanel.gameObject.SetActive(false);
			SeHandler.Instance.Play(SystemSeID.Click);
			SeHandler.Instance.Play(SystemSeID.WindowSlideIn);
			m_playerListScrollView.ResetPosition();
			m_playerListPanel.SetPlayerList(pitcherList,false,true,true,false);
			m_playerListPanel.AnimateList();
			currentTag = 1;
			m_categoryBatter.Enabled = true;
			m_categoryPitcher.Enabled = false;
			m_categoryManager.Enabled = managerList != null;
		}
		private void OnClickManagerCategory(object sender, object args)
		{
			m_playerListPanel.gameObject.SetActive(false);
			m_managerListPanel.gameObject.SetActive(true);
			SeHandler.Instance.Play(SystemSeID.Click);
			SeHandler.Instance.Play(SystemSeID.WindowSlideIn);
			m_managerListScrollView.ResetPosition();
			m_managerListPanel.SetManagerList(managerList,currentManagerId,false);
			m_managerListPanel.AnimateList();
			currentTag = 2;
			m_categoryBatter.Enabled = true;
			m_categoryPitcher.Enabled = pitcherList != null;
			m_categoryManager.Enabled = false;
		}
		/// <summary>
		/// Gives the confirm window the shared selection list itself, not a copy, and then opens
		/// it. Nothing happens if the scene manager has no confirm window.
		/// </summary>
		private void OnClickDecide(object sender, object args)
		{
			AppUIWindow uiWindow = SceneManager.FindWorker<ContractFreeSceneWorker>().GetSceneManager().GetWindow(ContractFreeSceneManager.WINDOW_ROOT_NAME_CONFIRM);
			if(uiWindow != null)
			{
				var confirmWindow = (uiWindow as ContractFreeConfirmWindow);
				confirmWindow.SetParameter(contractFreeSelectList);
				uiWindow.Open();
				SeHandler.Instance.Play(SystemSeID.Click);
			}
		}

		/// <summary>
		/// Stores the worker's batter list and enables the batter tab. Only when isListIn is true
		/// does it also call SetParameter to fill the panel and reset the selection.
		/// </summary>
		public void OnReceiveFieldPlayers(bool isListIn = false)
		{
			var worker = SceneManager.FindWorker<ContractFreeSceneWorker>();
			if(worker != null)
			{
				batterList = worker.BatterList;
				m_categoryBatter.Enabled = true;
				if(isListIn)
					SetParameter();
			}
		}
		public void OnReceivePitchPlayers()
		{
			var worker = SceneManager.FindWorker<ContractFreeSceneWorker>();
			if(worker != null)
			{
				pitcherList = worker.PitcherList;
				m_categoryPitcher.Enabled = true;
			}
		}
		public void OnReceiveManagers()
		{
			var worker = SceneManager.FindWorker<ContractFreeSceneWorker>();
			if(worker != null)
			{
				managerList = worker.ManagerList;
				currentManagerId = worker.CurrentManagerId;
				m_categoryManager.Enabled = true;
			}
		}

//Player

		private void OnClickPlayerMiniCard(GameObject obj,ProtocolService.Param.PlayerInfo playerInfo)
		{
			// A player counts as already picked when the cardId matches, or when the picked player
			// IsOriginal() and shares originalPlayerId with the clicked one. Example: picked card
			// 10 is original with originalPlayerId 7; clicking card 22 with originalPlayerId 7 is
			// ignored.
			foreach( var item in contractFreeSelectList )
			{
				if( item.player != null && (item.player.cardId == playerInfo.cardId ||
					(item.player.IsOriginal() && item.player.originalPlayerId == playerInfo.originalPlayerId)))
				{
					return;
				}
			}

			// The item is added only after the server answers with status 0; the duplicate check
			// above runs before the request, so two quick clicks on the same card can both pass
			// it, and CoAddPlayer checks again before adding.
			RequestGetFreeAgentPlayerInfo(playerInfo.playerId,response=>
			{
				if(response.status == 0)
				{
					MonoBehaviourSingleton<ApplicationModel>.Instance.StartCoroutine(CoAddPlayer(playerInfo,response));
				}
			});
		}

		/// <summary>
		/// Adds the item and its row right away, enables Decide and updates the exclusion marks one
		/// frame later, and sets the scroll position on the frame after that. With 5 or more items
		/// the list jumps to the bottom, so the new row is visible; with fewer it returns to the
		/// top.
		/// </summary>
		IEnumerator CoAddPlayer(ProtocolService.Param.PlayerInfo playerInfo,ProtocolService.GetFreeAgentPlayerInfo.Response response)
		{
			foreach( var selected in contractFreeSelectList )
			{
				if( selected.player != null && (selected.player.cardId == playerInfo.cardId ||
					(selected.player.IsOriginal() && selected.player.originalPlayerId == playerInfo.originalPlayerId)))
				{
					yield break;
				}
			}
			var item = new ContractFreeItem(playerInfo,response);
			contractFreeSelectList.Add(item);
			UpdateTotalNum();

			var prefab = SceneManager.FindWorker<ContractFreeSceneWorker>().SelectListItem;
			var go = m_selectedListScrollView.AddItem(prefab,false);

			go.GetComponent<ContractFreeSelectItem>().SetParameter(item);
			go.GetComponent<ContractFreeSelectItem>().OnCancelClick = OnCancelAction;
			SeHandler.Instance.Play(SystemSeID.Set);

			yield return null;
			m_decideButton.Enabled = true;
			m_emptySelectListText.SetActive(false);
			UpdateSelectPlayerList();

			yield return null;
			if(contractFreeSelectList.Count >= 5)
			{
				m_selectedListScrollView.BottomScrollPosition();

				m_selectedListScrollView.AdjustScrollPosition();
			}
			else
			{
				m_selectedListScrollView.ResetScrollPosition();
				m_selectedListScrollView.AdjustScrollPosition();
			}

		}

		/// <summary>
		/// Collects the playerId of every picked player (managers are skipped) and passes them to
		/// the panel as its exclusion list, passing withOutPut through unchanged, then refreshes
		/// the scroll view.
		/// </summary>
		void UpdateSelectPlayerList(bool withOutPut = true)
		{
			var selectedList = new List<long>();

			foreach(var item in contractFreeSelectList)
			{
				if(item.player != null)
					selectedList.Add(item.player.playerId);
			}
			m_playerListPanel.SetExclusionList(selectedList,withOutPut);
			m_playerListPanel.ScrollView.UpdatePosition();
		}

		private void OnDoubleClickPlayerMiniCard(GameObject obj,ProtocolService.Param.PlayerInfo playerInfo)
		{
			BigCardSceneWorker.AddBigCardScene(MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId,playerInfo.playerId,true,Define.BigCard.BigCardDispType.Full,0);
			SeHandler.Instance.Play(SystemSeID.Click);
		}

		//Manager
		private void OnClickManagerMiniCard(GameObject obj,ManagerCard managerInfo)
		{
			// A manager counts as already picked when its planLineId matches a selected manager's
			// planLineId.
			foreach( var item in contractFreeSelectList )
			{
				if( item.manager != null && item.manager.info.planLineId == managerInfo.info.planLineId )
				{
					return;
				}
			}

			RequestGetFreeAgentManagerInfo(managerInfo.info.planLineId,response=>
			{
				if(response.status == 0)
				{
					MonoBehaviourSingleton<ApplicationModel>.Instance.StartCoroutine(CoAddManager(managerInfo,response));
				}
			});
		}

		/// <summary>
		/// Follows the same frame order as CoAddPlayer, except that the totals are recomputed after
		/// the row is added and a Click sound plays instead of Set.
		/// </summary>
		IEnumerator CoAddManager(ManagerCard managerInfo,ProtocolService.GetFreeAgentManagerInfo.Response response)
		{
			foreach( var selected in contractFreeSelectList )
			{
				if( selected.manager != null && selected.manager.info.planLineId == managerInfo.info.planLineId )
				{
					yield break;
				}
			}
			var item = new ContractFreeItem(managerInfo,response);
			contractFreeSelectList.Add(item);

			var prefab = SceneManager.FindWorker<ContractFreeSceneWorker>().SelectListItem;
			var go = m_selectedListScrollView.AddItem(prefab,false);

			UpdateTotalNum();
			go.GetComponent<ContractFreeSelectItem>().SetParameter(item);
			go.GetComponent<ContractFreeSelectItem>().OnCancelClick = OnCancelAction;
			SeHandler.Instance.Play(SystemSeID.Click);

			yield return null;
			m_decideButton.Enabled = true;
			m_emptySelectListText.SetActive(false);
			UpdateSelectManagerList();

			yield return null;
			if(contractFreeSelectList.Count >= 5)
			{
				m_selectedListScrollView.BottomScrollPosition();
				m_selectedListScrollView.AdjustScrollPosition();
			}
			else
			{
				m_selectedListScrollView.ResetScrollPosition();
				m_selectedListScrollView.AdjustScrollPosition();
			}
		}

		/// <summary>
		/// Builds the exclusion list from the planLineId of each picked manager.
		/// </summary>
		void UpdateSelectManagerList()
		{
			var selectedList = new List<int>();

			foreach(var item in contractFreeSelectList)
			{
				if(item.manager != null)
					selectedList.Add(item.manager.info.planLineId);
			}
			m_managerListPanel.SetExclusionList(selectedList);
			m_managerListPanel.ScrollView.UpdatePosition();
		}

		/// <summary>
		/// The manager is stored on the worker before the BigCard scene is added, so the card is
		/// set when that scene starts.
		/// </summary>
		private void OnDoubleClickManagerMiniCard(GameObject obj,ManagerCard managerInfo)
		{
			var worker = SceneManager.FindWorker<ContractFreeSceneWorker>();
			worker.SetBigCardManagerInfo(managerInfo);
			SceneManager.AddScene(Zentenix.ScenePattern.BigCard);
			SeHandler.Instance.Play(SystemSeID.Click);
		}

		//selectitem
		void OnCancelAction(GameObject obj,ContractFreeItem info)
		{
			MonoBehaviourSingleton<ApplicationModel>.Instance.StartCoroutine(CoCancelItem(obj,info));
			UpdateTotalNum();
		}

		/// <summary>
		/// After removing the item and its row, waits one frame, then sets Decide and the
		/// empty-list text from the remaining count and refreshes the exclusion marks for the tab
		/// on screen.
		/// </summary>
		IEnumerator CoCancelItem(GameObject obj,ContractFreeItem info)
		{
			contractFreeSelectList.Remove(info);
			m_selectedListScrollView.RemoveItem(obj);
			SeHandler.Instance.Play(SystemSeID.Click);

			yield return null;
			m_decideButton.Enabled = contractFreeSelectList.Count > 0;
			m_emptySelectListText.SetActive(contractFreeSelectList.Count == 0);

			if(currentTag == 0)
			{
				// Passes true only when the cancelled entry belongs to the visible list: a
				// non-pitcher on the batter tab, or a pitcher on the pitcher tab. A cancelled
				// manager or an off-tab player passes false.
				if(info.player != null && !info.player.IsPitcher())
					UpdateSelectPlayerList();
				else
					UpdateSelectPlayerList(false);

			}else if(currentTag == 1)
			{
				if(info.player != null && info.player.IsPitcher())
					UpdateSelectPlayerList();
				else
					UpdateSelectPlayerList(false);
			}else
			{
				UpdateSelectManagerList();
			}
			yield return null;
			// With 5 or more items left the scroll position is not changed; with fewer it returns
			// to the top.
			if(contractFreeSelectList.Count >= 5)
			{

			}
			else
			{
				m_selectedListScrollView.ResetScrollPosition();
				m_selectedListScrollView.AdjustScrollPosition();
			}
		}

		/// <summary>
		/// Sends the request first and then subscribes the reply handler. A nonzero status shows
		/// the error dialog, but onAction still receives the response, so callers check status == 0
		/// themselves; RequestGetFreeAgentManagerInfo works the same way.
		/// </summary>
		private void RequestGetFreeAgentPlayerInfo(long playerId, Action<ProtocolService.GetFreeAgentPlayerInfo.Response> onAction = null)
		{
			var req = new ProtocolService.GetFreeAgentPlayerInfo();
			req.request.playerId = playerId;
			ProtocolManager.Request(req);
			req.onReceiveResponse += s =>
			{
				var res = s.responseObject as ProtocolService.GetFreeAgentPlayerInfo.Response;
				if(res.status != 0)
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Define.ErrorCode.StatusCode)res.status);
				}

                if(onAction != null)
                    onAction(res);
			};
		}
		private void RequestGetFreeAgentManagerInfo(int managerId, Action<ProtocolService.GetFreeAgentManagerInfo.Response> onAction = null)
		{
			var req = new ProtocolService.GetFreeAgentManagerInfo();
			req.request.managerId = managerId;
			ProtocolManager.Request(req);
			req.onReceiveResponse += s =>
			{
				var res = s.responseObject as ProtocolService.GetFreeAgentManagerInfo.Response;
				if(res.status != 0)
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((Define.ErrorCode.StatusCode)res.status);
				}

				if(onAction != null)
					onAction(res);
			};
		}

		/// <summary>
		/// Recomputes all three totals from the selection list on every call instead of adjusting
		/// them by one item. Example: items with soulNum 10 and 20 and specialMaterialNum 0 and 3
		/// show "30" and "3".
		/// </summary>
		private void UpdateTotalNum()
		{
			int totalSoulNum = 0;
			int totalSpSoulNum = 0;
			int totalSpecialNum= 0;
			foreach(var item in contractFreeSelectList)
			{
				totalSoulNum+=item.soulNum;
				totalSpecialNum+=item.specialMaterialNum;
				totalSpSoulNum+=item.spSoulNum;
			}
			m_totalSoulNumLabel.text = totalSoulNum.ToString();
			m_totalSpecialMaterialNumLabel.text = totalSpecialNum.ToString();
			m_totalSpSoulNumLabel.text = totalSpSoulNum.ToString();
		}
		/// <summary>
		/// Writes the model's baseballsoul and spbaseballsoul values capped at 999999 before
		/// formatting them with StringConversion.CommaStyle. Example: 1250000 is shown as the
		/// formatted 999999. Labels that were not found are skipped.
		/// </summary>
		private void UpdateSoulNum()
		{
			if(m_soulCounter != null)
			{
				m_soulCounter.text = StringConversion.CommaStyle(Math.Min(MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.baseballsoul, 999999));
			}

			if(m_spSoulNumLabel != null)
			{
				m_spSoulNumLabel.text = StringConversion.CommaStyle(Math.Min(MonoBehaviourSingleton<ApplicationModel>.Instance.pointInfo.spbaseballsoul, 999999));
			}
		}

	}
}
