/*
 * Shows the list of tournaments fetched from the server as scrollable panels, or a "none held"
 * caption when the list is empty. CoOpen drives the flow: it waits for app data, resets state in
 * Initialize, awaits GetTournamentLists, builds the panels in SetTournamentList, then opens and
 * may warn about requested ids that were not found. GetTournamentLists also publishes the list and
 * per-tournament entry flags to ApplicationModel and TournamentSceneWorker. The isEnabled flag
 * gates the back button and is pushed down to every built TournamentListPanel.
 * UpdateTournamentLisst repeats the fetch and rebuild while the panel stays open.
 */
namespace Zentenix
{
	using System.Linq;
	using System.Collections;
	using System.Collections.Generic;
	using UnityEngine;
	using ProtocolService;
	using ProtocolService.Param;

	// トーナメントイベントメインUI
	public class TournamentPanel : UIElement
	{
		// ボタン
		[System.Serializable]
		public class ButtonGroup
		{
			//！トーナメントトップに戻る
			public UIButton GoToMain;
		}

		[System.Serializable]
		public class PanelGroup
		{
			//第一階層Panel
			public UIElement This;

			//概要説明Panel
			public UIElement Outline;

			//再エントリーPanel
			public UIElement ReEntry;

			//勝敗確認Panel
			public UIElement Browse;

			//注意事項Panel
			public UIElement Caution;
		}

		// ボタン
		public ButtonGroup Buttons;
		// パネル
		public PanelGroup Panels;

		// 内部変数
		List<TournamentInfo> tournamentInfoList = new List<TournamentInfo>();	// トーナメント一覧
		[SerializeField] GameObject scrollBar = null;							// スライダ
		[SerializeField] GameObject scrollView = null;							// スクロールビュー
		[SerializeField] GameObject notTournamentCaption = null;				// 開催中のトーナメントがありませんのキャプション
		[SerializeField] GameObject tournamentListPanel = null;					// トーナメントリストのプレハブ
		List<TournamentListPanel> panelList = new List<TournamentListPanel>();	// トーナメントリストパネルのリスト
		AppUIScrollViewController m_scrollViewController = null;				// リストのスクロールビュー
		/// <summary>
		/// Tournament ids passed in through CoOpen's argument; the previous list is kept when the
		/// argument is null.
		/// </summary>
		List<int> selectTournamentIdList = new List<int>();

		public bool isEnabled
		{
			get	
			{
				return m_uiEnabled;
			}
			// Only panels in the current panelList receive the value, so panels built after a set
			// keep their own state until the next set.
			set
			{
				// 子要素にも反映
				for (int i = 0; i < panelList.Count; ++i)
				{
					if (panelList[i] != null)
					{
						panelList[i].isEnabled = value;
					}
				}
				m_uiEnabled = value;
			}
		}
		private bool m_uiEnabled = true;

		/// <summary>
		/// 開始処理
		/// </summary>
		private void Start()
		{
			// Clicks on GoToMain are routed through OnClickButton, which checks UIButton.current
			// to find the pressed button.
			EventDelegate.Add(Buttons.GoToMain.onClick, OnClickButton);
		}

		// 解放
		public override void OnDestroy()
		{
			scrollBar = null;
			scrollView = null;
			notTournamentCaption = null;
			tournamentListPanel = null;
			if(m_scrollViewController != null)
			{
				// The controller owns the scroll items, so it is disposed here before the base
				// teardown.
				m_scrollViewController.Dispose();
				m_scrollViewController = null;
			}
			base.OnDestroy();
		}

		// 毎Updateでの処理
		private void Update()
		{
		}

		// 初期化
		private void Initialize()
		{
			// Both lists are replaced rather than cleared, so a failed fetch later leaves an empty
			// list and the "none held" caption is shown.
			tournamentInfoList = new List<TournamentInfo>();	//トーナメント情報リスト
			panelList = new List<TournamentListPanel>();		//トーナメントリスト
			Buttons.GoToMain.isEnabled = true;					//トーナメントに戻るボタン
			notTournamentCaption.SetActive(false);				//トーナメントがありませんのキャプション

			//ヘルプボタンに値をセットする
			TournamentSceneWorker.SetSceneIdToHelpButton(TournamentSceneWorker.TournamentHelpType.Top);

			//スクロールviewのセットアップ
			m_scrollViewController = new AppUIScrollViewController(scrollView, scrollBar, false);
		}

		// 自身のボタン押下処理
		public void OnClickButton()
		{
			// Clicks are ignored while CoOpen is still loading, because isEnabled is false from
			// its start until the end of opening.
			if (!m_uiEnabled)
			{
				return;
			}
			
			// トーナメントトップに戻る
			if (UIButton.current == Buttons.GoToMain)
			{
				SeHandler.Instance.Play((int)Zentenix.Resource.SE.CANCEL);
				// Input is blocked before closing, and the scene worker, if one exists, then ends
				// the tournament scene.
				Basic.AllowInput = false;
				Close();
				TournamentSceneWorker worker = SceneManager.FindWorker<TournamentSceneWorker>();
				if (worker != null)
				{
					worker.TerminateTournament();
				}
			}
		}

		/// <summary>
		/// オープン
		/// </summary>
		/// <returns></returns>
		protected override IEnumerator CoOpen(object o)
		{
			// Disabled first so no click is handled while data is loading and the list is rebuilt.
			isEnabled = false;

			while (!ApplicationCore.dataReady)
			{
				yield return null;
			}

			// The argument must be a List<int> when it is not null.
			if (o != null)
				selectTournamentIdList = (List<int>)o;

			Initialize();

			// トーナメント一覧要求
			yield return StartCoroutine(GetTournamentLists());

			SetTournamentList(tournamentInfoList);

			// .依頼中のトーナメントがあります
			UILabel labelCaption = UnityExtention.FindChildPath(gameObject, "Tournament_Top/Caption/Label_Caption").GetComponent<UILabel>();
			if (labelCaption != null)
			{
				// The count includes every fetched tournament, including any with a status below 1
				// that SetTournamentList does not show.
				labelCaption.text = GetText(TextId.TOURNAMENT_OPERATION_GAME_LIST, new Dictionary<TextWildCard, string>() { { TextWildCard.COUNT, tournamentInfoList.Count.ToString() } });
				labelCaption.NoLocalize();
			}

			AllowInput = false;
			// Input is blocked, and the base opening runs only after the list and caption are
			// filled.
			yield return StartCoroutine(base.CoOpen(o));

			// Warns when at least one id in selectTournamentIdList has no matching listed tournament;
			// the 0 sent when no banner names a tournament selects nothing.
			if (selectTournamentIdList.Any(id => id > 0 && !tournamentInfoList.Any(info => info.tournamentId == id)) && tournamentInfoList.Count > 0)
			{
				// The warning is skipped when no tournament came back, because the empty caption
				// already covers that case.
				yield return MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowErrorDialog_OneButton(GetText(TextId.TOURNAMENT_ERROR), GetText(TextId.TOURNAMENT_ERROR_NOTFOUND), GetText(TextId.COMM_OK), null);
			}

			isEnabled = true;

			TournamentSceneWorker.ShowFirstDescription();
		}

		// 指定IDのトーナメント情報を返す
		private TournamentInfo GetTournamentInfo(int tournamentId)
		{
			// Ids of zero or below never match, and the first entry with an equal id is returned.
			if (tournamentId <= 0)
			{
				return null;
			}

			if (tournamentInfoList != null && tournamentInfoList.Count > 0)
			{
				foreach (var info in tournamentInfoList)
				{
					if (info.tournamentId == tournamentId)
					{
						return info;
					}
				}
			}

			return null;
		}

		// トーナメント一覧要求
		private IEnumerator GetTournamentLists()
		{
			// 開催中・依頼中のトーナメント一覧を取得
			GetTournamentList tournamentConfirm = new GetTournamentList();
			// The listType value is sent as given.
			tournamentConfirm.request.listType = 1;
			ProtocolManager.Request(tournamentConfirm);

			// 一覧情報を取得
			tournamentConfirm.onReceiveResponse += (s) =>
			{
				GetTournamentList.Response rs = tournamentConfirm.response;
				// Only status 0 replaces the list; any other status leaves what Initialize or an
				// earlier fetch set.
				if (rs.status == 0)
				{
					tournamentInfoList = rs.tournamentInfoList;
					//募集中のトーナメントにエントリーしているか保存しておく
					List<ApplicationModel.TournamentStatus> statusList = new List<ApplicationModel.TournamentStatus>();
					foreach (TournamentInfo info in tournamentInfoList)
					{
						ApplicationModel.TournamentStatus status = new ApplicationModel.TournamentStatus();
						status.status = info.tournamentStatus;
						// isEntry is true only when entryStatus is exactly 1; statusList follows
						// the server's order, not the display order.
						status.isEntry = (info.entryStatus == 1);
						statusList.Add(status);
					}

					MonoBehaviourSingleton<ApplicationModel>.Instance.tournamentStatusList = statusList;
					TournamentSceneWorker.currentTournamentInfoList = tournamentInfoList;

				}
				else
				{

				}
			};

			// The coroutine continues only after WaitTask on the request finishes, so callers that
			// yield on this see the updated list.
			yield return WaitTask(tournamentConfirm);
		}

		// トーナメントリストを表示する
		private void SetTournamentList(List<TournamentInfo> tournamentInfoList)
		{
			// トーナメントリストがなかったら、開催中トーナメントがありませんメッセージを表示
			if (tournamentInfoList == null || tournamentInfoList.Count == 0)
			{
				notTournamentCaption.SetActive(true);
				scrollBar.SetActive(false);
				scrollView.SetActive(false);
			}
			else
			{
				notTournamentCaption.SetActive(false);
				scrollBar.SetActive(true);
				scrollView.SetActive(true);
				// Old items are removed before rebuilding, so repeated refreshes do not duplicate
				// panels.
				m_scrollViewController.RemoveAll();
				var bannerList = new List<string>();				// バナー管理リスト
				panelList = new List<TournamentListPanel>();		// リストパネルリスト

				// This reorders only the local argument; the tournamentInfoList field and the
				// published lists keep the server's order.
				TournamentInfoListOrder(ref tournamentInfoList);

				foreach (var info in tournamentInfoList)
				{
					// Entries with status 0 or below get no panel and no banner.
					if (info.tournamentStatus >= 1)
					{
						var panel = m_scrollViewController.AddItem(tournamentListPanel);
						TournamentListPanel listPanel = panel.GetComponent<TournamentListPanel>();
						if (listPanel != null)
						{
							listPanel.SetTournamentData(info, Panels);

							// リスト別のバナー情報生成
							// バナーリスト
							bannerList.Add(info.bannerUrl);
							// トーナメントリスト
							panelList.Add(listPanel);

							// パネルの高さに合わせてサイズを調整する
							var bounds = NGUIMath.CalculateRelativeWidgetBounds(panel.transform, panel.transform);
							// Each item's slot height is set from the measured widget bounds, so
							// panels of differing height do not overlap.
							m_scrollViewController.AdjustItemSize(panel, bounds.size.y, false);
						}
					}
				}

				// バナー制御
				MonoBehaviourSingleton<BannerManager>.Instance.DeleteBannerNotInList(BannerManager.Scene.Tournament, bannerList);
				m_scrollViewController.Open();
			}
		}

		/// <summary>
		/// Builds the display order in five passes, and each later pass adds only what earlier
		/// passes did not take. For example, C(9, entry 1), E(9, entry 0), B(2, entry 1), D(2,
		/// entry 0) and A(5, entry 0) come out as C, D, B, A, E. Status 2 is sorted by ascending
		/// entryStatus, statuses 3 to 8 by descending entryStatus, and E falls into the final
		/// catch-all.
		/// </summary>
		private void TournamentInfoListOrder(ref List<TournamentInfo> tournamentInfoList)
		{
			var orderTournamentList = new List<TournamentInfo>();
			orderTournamentList.AddRange(tournamentInfoList.Where(t => t.tournamentStatus == 9 && t.entryStatus == 1));
			orderTournamentList.AddRange(tournamentInfoList.Where(t => t.tournamentStatus == 2).OrderBy(o => o.entryStatus));
			orderTournamentList.AddRange(tournamentInfoList.Where(t => t.tournamentStatus == 10 && t.entryStatus == 1));
			orderTournamentList.AddRange(tournamentInfoList.Where(t => t.tournamentStatus >= 3 && t.tournamentStatus <= 8).OrderByDescending(o => o.entryStatus));
			// The final pass keeps every leftover tournament in its original order, so none is
			// dropped from the display.
			orderTournamentList.AddRange(tournamentInfoList.Where(t => !orderTournamentList.Contains(t)));
			tournamentInfoList = orderTournamentList;
		}

		/// <summary>
		/// Refetches and rebuilds the list in place without reinitializing or reopening the panel.
		/// </summary>
		public IEnumerator UpdateTournamentLisst()
		{
			// トーナメント一覧要求
			yield return StartCoroutine(GetTournamentLists());
			// トーナメントリスト表示
			SetTournamentList(tournamentInfoList);
		}
	}
}
