/*
 * Builds a ranking popup from three server responses fetched together: the player's own standing,
 * the top list and the friend list. Open does not show the window at once. It runs
 * CoRequestRanking on the ApplicationCore coroutine host, which waits for the combined request and
 * checks the three statuses. It then fills the own-ranking labels, builds the list for
 * m_currentTab and only then calls the base Open. Later tab toggles rebuild the list from the
 * stored responses without a new request, so switching tabs stays local until the next open.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using StatusCode = Zentenix.Define.ErrorCode.StatusCode;

namespace Zentenix
{
	/// <summary>
	/// ドリームスカウトランキングウィンドウ.
	/// Shows the player's own ranking (rank, points, the next rank to pass) and one of two lists:
	/// the top ranking or the ranking among friends, switched by two tabs. Every open fetches the
	/// three rankings again, since points change after each game.
	/// </summary>
	public class DreamScoutRankingWindow : AppUIWindow
	{
		private enum Tab
		{
			Top,
			Friend,
		}

		private AppUIButton m_closeButton;
		private AppUIToggle m_topToggle;
		private AppUIToggle m_friendToggle;
		private AppUILabel m_rankLabel;
		private AppUILabel m_pointLabel;
		private AppUILabel m_nextRankLabel;
		private AppUILabel m_lastUpdateLabel;
		private GameObject m_noRankingObject;
		private AppUIScrollViewController m_scrollViewController;

		private GetDreamScoutRanking.Response m_rankingResponse;
		private GetDreamScoutRankingTop.Response m_rankingTopResponse;
		private GetDreamScoutRankingFriend.Response m_rankingFriendResponse;
		/// <summary>
		/// Starts on Top but is not reset on open, so a reopened window builds the list for the tab
		/// last chosen.
		/// </summary>
		private Tab m_currentTab = Tab.Top;

		public DreamScoutRankingWindow(AppUIControl parent, GameObject go)
			: base(parent, go, Type.None, true, true)
		{
			InitializeUI();
		}

		public void InitializeUI()
		{
			m_closeButton = GetButton("Panel_Ranking/Button_Close");
			if (m_closeButton != null)
			{
				m_closeButton.onClick += OnClickClose;
			}
			m_topToggle = CreateAppUIToggle("Panel_Ranking/Tab/Toggle_Top");
			if (m_topToggle != null)
			{
				m_topToggle.onChange += OnChangeTab;
			}
			m_friendToggle = CreateAppUIToggle("Panel_Ranking/Tab/Toggle_Friend");
			if (m_friendToggle != null)
			{
				m_friendToggle.onChange += OnChangeTab;
			}

			m_rankLabel = GetLabel("Panel_Ranking/Own/Label_Rank");
			m_pointLabel = GetLabel("Panel_Ranking/Own/Label_Point");
			m_nextRankLabel = GetLabel("Panel_Ranking/Own/Label_Next");
			m_lastUpdateLabel = GetLabel("Panel_Ranking/Label_Update");
			m_noRankingObject = GetGameObjectFromPath("Panel_Ranking/No_Ranking");

			GameObject scrollViewObject = GetGameObjectFromPath("Panel_Ranking/Scroll View");
			GameObject scrollBarObject = GetGameObjectFromPath("Panel_Ranking/Scroll Bar");
			// Built once here and reused by every SetupList, which empties it before adding rows;
			// Dispose releases it before the base dispose.
			m_scrollViewController = new AppUIScrollViewController(scrollViewObject, scrollBarObject, false);
		}

		public override void Dispose()
		{
			if (m_scrollViewController != null)
			{
				m_scrollViewController.Dispose();
				m_scrollViewController = null;
			}
			base.Dispose();
		}

		public override void Open(object args)
		{
			// Returns without opening; the window becomes visible only at the end of
			// CoRequestRanking, after all three responses have arrived with a success status.
			MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(CoRequestRanking());
		}

		private IEnumerator CoRequestRanking()
		{
			var serviceList = new ProtocolServiceList();
			serviceList.Add(new GetDreamScoutRanking());
			serviceList.Add(new GetDreamScoutRankingTop());
			serviceList.Add(new GetDreamScoutRankingFriend());
			// The three services go out as one multi-request, so the responses are read only after
			// WaitTask has finished for the whole list.
			var multiApi = ProtocolManager.RequestMulti(serviceList);
			yield return MonoBehaviourSingleton<ApplicationCore>.Instance.WaitTask(multiApi);

			m_rankingResponse = serviceList.GetServiceResponse<GetDreamScoutRanking>() as GetDreamScoutRanking.Response;
			m_rankingTopResponse = serviceList.GetServiceResponse<GetDreamScoutRankingTop>() as GetDreamScoutRankingTop.Response;
			m_rankingFriendResponse = serviceList.GetServiceResponse<GetDreamScoutRankingFriend>() as GetDreamScoutRankingFriend.Response;

			// The first failing status is shown; the window stays closed.
			foreach (int status in new int[] { m_rankingResponse.status, m_rankingTopResponse.status, m_rankingFriendResponse.status })
			{
				if (status != (int)StatusCode.Success)
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((StatusCode)status,
						(s) =>
						{
							// The dialog callback acts only on EVENT_END, sending the player back
							// to the main screen; any other error just dismisses the dialog.
							if (status == (int)StatusCode.EVENT_END)
							{
								DreamScoutSceneManager sceneManager = ParentScene as DreamScoutSceneManager;
								if (sceneManager != null)
								{
									sceneManager.GoToMain();
								}
							}
						});
					// Stops the coroutine so nothing is built from a failed response and the base
					// Open is never reached.
					yield break;
				}
			}

			SetupOwnRanking();
			SetupList();
			Open();
		}

		private void SetupOwnRanking()
		{
			if (m_rankLabel != null)
			{
				// Rank 0 means the team is not ranked yet.
				m_rankLabel.Text = (m_rankingResponse.rank > 0) ? m_rankingResponse.rank.ToString() : GetText(TextId.COMM_HYPHEN);
			}
			if (m_pointLabel != null)
			{
				m_pointLabel.Text = m_rankingResponse.totalPoint.ToString();
			}
			if (m_nextRankLabel != null)
			{
				// Points still needed to reach the next rank; none at the top.
				int need = m_rankingResponse.nextRankPoint - m_rankingResponse.totalPoint;
				// With nextRankPoint 1200 and totalPoint 950 the label shows 250; when nextRank is
				// 0 or the difference is 0 or less, it shows the hyphen text.
				m_nextRankLabel.Text = (m_rankingResponse.nextRank > 0 && need > 0) ? need.ToString() : GetText(TextId.COMM_HYPHEN);
			}
			if (m_lastUpdateLabel != null)
			{
				m_lastUpdateLabel.Text = m_rankingResponse.lastUpdateAt;
			}
		}

		private void SetupList()
		{
			// Clears the previous tab's rows and scroll offset, since this runs again on every tab
			// switch.
			m_scrollViewController.ResetScrollPosition();
			m_scrollViewController.RemoveAll();

			List<DreamScoutRank> ranking = (m_currentTab == Tab.Top) ? m_rankingTopResponse.ranking : m_rankingFriendResponse.ranking;
			bool hasRanking = ranking != null && ranking.Count > 0;
			if (m_noRankingObject != null)
			{
				// The notice shows when the chosen list is null or empty; the scroll view is still
				// opened below, just with no rows.
				m_noRankingObject.SetActive(!hasRanking);
			}

			EventDreamScoutSceneWorker worker = SceneManager.FindWorker<EventDreamScoutSceneWorker>();
			GameObject prefab = (worker != null) ? worker.GetRankingItemPrefab() : null;
			// Rows are added only when the scene's EventDreamScoutSceneWorker is found and
			// supplies a prefab; otherwise the list stays empty even when there is data.
			if (hasRanking && prefab != null)
			{
				long ownTeamId = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo.teamId;
				foreach (DreamScoutRank rank in ranking)
				{
					GameObject item = m_scrollViewController.AddItem(prefab, false);
					if (item == null)
					{
						continue;
					}
					SetLabel(item, "Label_Rank", (rank.rank > 0) ? rank.rank.ToString() : GetText(TextId.COMM_HYPHEN));
					SetLabel(item, "Label_Name", rank.name);
					SetLabel(item, "Label_Point", rank.point.ToString());
					GameObject own = item.FindChildPath("Own");
					if (own != null)
					{
						// Marks the player's own team by comparing each entry's teamId with the
						// team id held in ApplicationModel.
						own.SetActive(rank.teamId == ownTeamId);
					}
				}
			}
			m_scrollViewController.Open(true);
		}

		/// <summary>
		/// A missing child or UILabel component leaves that field as the prefab has it.
		/// </summary>
		private static void SetLabel(GameObject item, string path, string text)
		{
			GameObject labelObject = item.FindChildPath(path);
			if (labelObject == null)
			{
				return;
			}
			UILabel label = labelObject.GetComponent<UILabel>();
			if (label != null)
			{
				label.text = text;
			}
		}

		private void OnChangeTab(object sender, object args)
		{
			AppUIToggle toggle = sender as AppUIToggle;
			// Only the toggle being switched on changes the list.
			if (toggle == null || !toggle.GetToggleState())
			{
				return;
			}
			Tab tab = (toggle == m_friendToggle) ? Tab.Friend : Tab.Top;
			// Before the first fetch completes there is nothing to list, so only the chosen tab is
			// recorded and CoRequestRanking builds it later; choosing the current tab again needs
			// no rebuild.
			if (tab == m_currentTab || m_rankingTopResponse == null)
			{
				m_currentTab = tab;
				return;
			}
			m_currentTab = tab;
			SetupList();
		}

		private void OnClickClose(object sender, object args)
		{
			Close();
		}
	}
}
