/*
 * Shows a popup with the player's current event rank, the rank rewards and the top-ranking list,
 * all filled from a server ranking response. Open takes an event id and a reload flag. When
 * nothing is loaded yet, or a reload is asked for, it sends the ranking and event-info requests
 * together, and the ranking response runs Setup to fill the labels and both scroll views before
 * the window opens. The event-info response is only kept for the reward button, which opens either
 * a web page or an in-app info scene. The close button passes the latest rank info to the onClose
 * listeners.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace Zentenix
{
	public class GekitoJapanRankingWindow : AppUIWindow
	{
		AppUIButton m_closeButton;
		AppUIButton m_rewardButton;

		AppUIScrollViewController m_rewardScrollView;
		AppUIScrollViewController m_rankingScrollView;

		/// <summary>
		/// Set by OnReceiveResponse. SetNowRank, both scroll-view builders and the close button all
		/// read it, so they assume a ranking response has already arrived.
		/// </summary>
		private Zentenix.ProtocolService.GetExciteMatchEventRanking.Response m_responseRanking = null;
		/// <summary>
		/// Stays null until the event-info response arrives, and OnClickRewardButton returns early
		/// while it is null.
		/// </summary>
		private Zentenix.ProtocolService.GetExciteMatchEventInfo.Response gekitoJapanInfoResponse;

		/// <summary>
		/// False until Setup has filled the lists. While it is true, Open reopens the window with
		/// the lists already built instead of asking the server again.
		/// </summary>
		private bool isInitialized = false;

		public GekitoJapanRankingWindow(AppUIControl parent, GameObject go)
			: base(parent, go, AppUIWindow.Type.None, true, true)
		{
			InitializeUI();
		}

		/// <summary>
		/// A button whose path is not found stays null, and Dispose allows for that. Each list gets
		/// its own scroll controller, built from its panel's Scroll View and Scroll Bar children.
		/// </summary>
		public void InitializeUI()
		{
			// ×ボタン.
			if ((m_closeButton = GetButton("Panel_Ranking/Side/Button_Close")) != null)
			{
				// タッチイベントハンドラを登録.
				m_closeButton.onClick += OnClickCloseButton;
			}

			if ((m_rewardButton = GetButton("Panel_Ranking/Ranking_Now/Button_Reward")) != null)
			{
				// タッチイベントハンドラを登録.
				m_rewardButton.onClick += OnClickRewardButton;
			}

			GameObject scrollView;
			GameObject scrollBar;

			scrollView = UnityExtention.FindChildPath(gameObject, "Panel_Ranking/Ranking_Now/Scroll View");
			scrollBar = UnityExtention.FindChildPath(gameObject, "Panel_Ranking/Ranking_Now/Scroll Bar");
			m_rewardScrollView = new AppUIScrollViewController(scrollView, scrollBar);

			scrollView = UnityExtention.FindChildPath(gameObject, "Panel_Ranking/Ranking_Top100/Scroll View");
			scrollBar = UnityExtention.FindChildPath(gameObject, "Panel_Ranking/Ranking_Top100/Scroll Bar");
			m_rankingScrollView = new AppUIScrollViewController(scrollView, scrollBar);

			// ランキングリストは次回オープン時に初期化する
			isInitialized = false;
			 
			WindowType = AppUIWindow.Type.PopUp;
		}

		/// <summary>
		/// Each field is nulled after release, so a second call does nothing more.
		/// </summary>
		public override void Dispose()
		{
			if (m_closeButton != null)
			{
				AppUIButton.Destroy(m_closeButton);
				m_closeButton = null;
			}

			if (m_rewardButton != null)
			{
				AppUIButton.Destroy(m_rewardButton);
				m_rewardButton = null;
			}

			if (m_rewardScrollView != null)
			{
				m_rewardScrollView.Dispose();
				m_rewardScrollView = null;
			}

			if (m_rankingScrollView != null)
			{
				m_rankingScrollView.Dispose();
				m_rankingScrollView = null;
			}
		}

		public override void Open(object args)
		{
			// Expects exactly two elements: an int event id and a bool that forces a reload. A
			// null array or any other length returns without opening. After a successful load,
			// {eventId, false} just shows the cached lists, while {eventId, true} always fetches
			// again.
			var objects = (object[])args;
			if (objects == null || objects.Length != 2)
			{
				return;
			}
			var eventId = (int)objects[0];
			var isPlaceCheck = (bool)objects[1];
			if (isPlaceCheck)
			{
				// 放置チェックの場合はランキングリストを初期化する
				isInitialized = false;
			}

			// Only the ranking response opens the window. The event-info response is stored for
			// the reward button, or it closes the window on an error status.
			if (!isInitialized)
			{
				// ランキング情報取得を要求.
				Zentenix.ProtocolService.GetExciteMatchEventRanking exciteMatchEventRankingProtocol = new Zentenix.ProtocolService.GetExciteMatchEventRanking();
				exciteMatchEventRankingProtocol.request.eventId = eventId;
				exciteMatchEventRankingProtocol.onReceiveResponse += OnReceiveResponse;
				ProtocolManager.Request(exciteMatchEventRankingProtocol);

				// DetailURLを取得するためにイベント情報取得を要求
				Zentenix.ProtocolService.GetExciteMatchEventInfo exciteMatchEventInfo = new Zentenix.ProtocolService.GetExciteMatchEventInfo();
				exciteMatchEventInfo.onReceiveResponse += OnReceiveResponseEventInfo;
				ProtocolManager.Request(exciteMatchEventInfo);
			}
			else
			{
				Open();
			}
		}

		void OnReceiveResponse(Zentenix.ProtocolService.ProtocolServiceBase res)
		{
			this.m_responseRanking = res.responseObject as Zentenix.ProtocolService.GetExciteMatchEventRanking.Response;
			
			// Status 0 is the only success case. Any other status shows the server error and
			// closes the window, and isInitialized stays false so the next Open asks again.
			if (m_responseRanking.status == 0)
			{
				// UI表示.
				Setup();
				Open();
			}
			else
			{
				// エラー.
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(m_responseRanking.status);

				// ランキングウィンドウを閉じる
				Close();
			}
		}

		void OnReceiveResponseEventInfo(Zentenix.ProtocolService.ProtocolServiceBase res)
		{
			gekitoJapanInfoResponse = res.responseObject as Zentenix.ProtocolService.GetExciteMatchEventInfo.Response;

			// A result of another type gives null and is ignored. A non-zero status shows the
			// error and closes the ranking window, even if the ranking response has already opened
			// it.
			if (gekitoJapanInfoResponse != null)
			{
				if (gekitoJapanInfoResponse.status != 0)
				{
					// エラー.
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(gekitoJapanInfoResponse.status);

					// ランキングウィンドウを閉じる
					Close();
				}
			}
		}

		/// <summary>
		/// The banner is only set when the response has a non-empty URL and a Banner child with a
		/// UITexture exists. Otherwise the texture keeps what it showed before.
		/// </summary>
		void Setup()
		{
			{
				// バナー
				if (!String.IsNullOrEmpty(m_responseRanking.bannerUrl))
				{
					GameObject bannerGameObject;
					if ((bannerGameObject = UnityExtention.FindChildPath(this.gameObject, "Panel_Ranking/Banner")) != null)
					{
						UITexture bannerTexture = bannerGameObject.GetComponent<UITexture>();
						if (bannerTexture != null)
						{
							MonoBehaviourSingleton<BannerManager>.Instance.SetBanner(bannerTexture, BannerManager.Scene.GekitoJapan, m_responseRanking.bannerUrl);
						}
					}
				}
			}

			// ランキング情報設定.
			SetNowRank();
			SetTopRanking();

			// 初期化完了フラグ
			isInitialized = true;
		}

		private void SetNowRank()
		{
			UILabel	epLabel;

			// The parent scene must be a GekitoJapanSceneManager whose EventInfo is already
			// loaded, because this method reads its event status and its ranking limit through
			// IsRankIn.
			GekitoJapanSceneManager gekitoJapanSceneManager = (GekitoJapanSceneManager)this.ParentScene;

			// 自分の現在のランキング
			if ((epLabel = GetNGUILabel("Panel_Ranking/Ranking_Now/Label_Ranking")) != null)
			{
				// 100位圏内かどうかでメッセージ変更
				bool isWinningRank = false;
				// A rank of 0 or less counts as unranked. With a ranking limit of 101, rank 57
				// shows the ranked text with its standing, while rank 0 or rank 101 shows the
				// out-of-ranking text.
				isWinningRank = m_responseRanking.rankInfo.eventRank > 0 && gekitoJapanSceneManager.IsRankIn(m_responseRanking.rankInfo.eventRank);
				if (isWinningRank)
				{
					var replaceDictionary = new Dictionary<TextWildCard, string>
					{
						{ TextWildCard.EventFightingRankingRank, MonoBehaviourSingleton<TextManager>.Instance.GetWildcardTextStanding(m_responseRanking.rankInfo.eventRank, TextManager.LangType.Japanese) },
					};
					epLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.EVENT_FIGHTING_RANKING_RANKING, replaceDictionary);
				}
				else
				{
					epLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.EVENT_FIGHTING_TOP_RANKING_OUT);
				}
			}
			if ((epLabel = GetNGUILabel("Panel_Ranking/Ranking_Now/Label_Current_Time")) != null)
			{
				// 大会終了の場合はランキング更新時刻を表示しない
				if (gekitoJapanSceneManager.EventInfo.response.eventInfo.status == 3)
				{
					epLabel.text = String.Empty;
				} 
				else
				{
					var replaceDictionary = new Dictionary<TextWildCard, string>
					{
						{ TextWildCard.EventFightingRankingDate, m_responseRanking.rankInfo.lastUpdateAt},
					};
					epLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.EVENT_FIGHTING_RANKING_NOW_TIME, replaceDictionary);
				}
			}
			if ((epLabel = GetNGUILabel("Panel_Ranking/Ranking_Now/Label_Total_Point")) != null)
			{
				var replaceDictionary = new Dictionary<TextWildCard, string>
				{
					{ TextWildCard.EventFightingRankingTotalPoint, m_responseRanking.rankInfo.eventPoint.ToString()},
				};
				epLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.EVENT_FIGHTING_RANKING_NOW_POINT, replaceDictionary);
			}
			if ((epLabel = GetNGUILabel("Panel_Ranking/Ranking_Now/Label_Next_Ranking")) != null)
			{
				// A next league rank of 0 hides the label. Otherwise the label shows that standing
				// and the points still needed, taken from requireEventPoint.
				if (m_responseRanking.rankInfo.nextLeagueRank == 0)
				{
					epLabel.gameObject.SetActive(false);
				}
				else
				{
					epLabel.gameObject.SetActive(true);
					var replaceDictionary = new Dictionary<TextWildCard, string>
					{
						{ TextWildCard.EventFightingRankingStanding, MonoBehaviourSingleton<TextManager>.Instance.GetWildcardTextStanding(m_responseRanking.rankInfo.nextLeagueRank, TextManager.LangType.Japanese) },
						{ TextWildCard.EventFightingRankingAchievePoint, m_responseRanking.rankInfo.requireEventPoint.ToString()},
					};
					epLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.EVENT_FIGHTING_RANKING_NEXT_POINT, replaceDictionary);
				}
			}
			// 順位報酬リストを作成.
			SetRewardScrollView();
		}

		private void SetRewardScrollView()
		{
			// Clearing first keeps a reload from stacking new rows on the old ones. With no
			// rewards the list stays empty and the scroll view is not opened.
			m_rewardScrollView.RemoveAll();
			if (m_responseRanking.rankInfo.rankedRewards == null || m_responseRanking.rankInfo.rankedRewards.Count == 0){
				return;
			}

			EventGekitoJapanSceneWorker eventGekitoJapanWorker = SceneManager.FindWorker<EventGekitoJapanSceneWorker>();
			if (eventGekitoJapanWorker != null)
			{
				GameObject rankNameItemPrefab = eventGekitoJapanWorker.GetNowRankingListItemPrefab();
				if (rankNameItemPrefab != null)
				{
					// Each reward becomes one row built from the worker's prefab, labelled from
					// the reward's type, id and count. If the worker or the prefab is missing, no
					// rows are added but the scroll view still opens.
					foreach (var rankedReward in m_responseRanking.rankInfo.rankedRewards)
					{
						GameObject rankNameItem = m_rewardScrollView.AddItem(rankNameItemPrefab);
						if (rankNameItem == null) continue;

						UILabel itemLabel = rankNameItem.GetComponent<UILabel>();
						if (itemLabel != null)
						{
							itemLabel.enabled = true;
							itemLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetRewardItemName((Zentenix.Define.CommonDefine.PresentType)rankedReward.type, rankedReward.id, rankedReward.num);
						}
					}
				}
			}

			// スクロールView表示.
			m_rewardScrollView.Open();
		}

		private void SetTopRanking()
		{
			// 上位100位リスト.
			SetTopRankingScrollView();
		}

		private void SetTopRankingScrollView()
		{
			m_rankingScrollView.RemoveAll();

			EventGekitoJapanSceneWorker eventGekitoJapanWorker = SceneManager.FindWorker<EventGekitoJapanSceneWorker>();
			if (eventGekitoJapanWorker != null)
			{
				GameObject ownRankNameItemPrefab = eventGekitoJapanWorker.GetTop100RankingListItemPrefab();
				if (ownRankNameItemPrefab != null)
				{
					foreach (Zentenix.ProtocolService.Param.ExciteMatchRank data in m_responseRanking.ranking)
					{
						GameObject rankNameItem = m_rankingScrollView.AddItem(ownRankNameItemPrefab);
						if (rankNameItem == null) continue;

						UILabel rankNameItemLabel;
						// This local hides the window's own gameObject inside the loop, so here it
						// always refers to the child label being filled.
						GameObject gameObject;
						if ((gameObject = UnityExtention.FindChildPath(rankNameItem, "Label_Ranking")) != null)
						{
							if ((rankNameItemLabel = gameObject.GetComponent<UILabel>()) != null)
							{
								rankNameItemLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetWildcardTextStanding(data.rank, TextManager.LangType.Japanese);
								rankNameItemLabel.enabled = true;

								// The player's own team row is coloured with
								// UITeamName.colorOwnDefault, both here and on the points label
								// below.
								if (MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.teamId == data.teamId)
								{
									rankNameItemLabel.color = UITeamName.colorOwnDefault;
								}
							}
						}

						if ((gameObject = UnityExtention.FindChildPath(rankNameItem, "Label_Owner_Name")) != null)
						{
							if ((rankNameItemLabel = gameObject.GetComponent<UILabel>()) != null)
							{
								rankNameItemLabel.text = data.teamName;
								rankNameItemLabel.enabled = true;
								rankNameItemLabel.depth++;
							}

							// Each new row gets a UITeamName component on its owner-name object,
							// set up with that row's team name and id.
							UITeamName uITeamName = gameObject.AddComponent<UITeamName>();
							if (uITeamName != null) 
							{
								uITeamName.SetWithDragScroll(data.teamName, data.teamId, true);
							}
						}

						if ((gameObject = UnityExtention.FindChildPath(rankNameItem, "Label_Pt")) != null)
						{
							if ((rankNameItemLabel = gameObject.GetComponent<UILabel>()) != null)
							{
								// The points column shows the team's winNum through the top-100
								// point text.
								var replaceDictionary = new Dictionary<TextWildCard, string>
								{
									{ TextWildCard.EventFightingRankingPoint, data.winNum.ToString()},
								};
								rankNameItemLabel.text = GetText(TextId.EVENT_FIGHTING_RANKING_TOP100_POINT, replaceDictionary);

								if (MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.teamId == data.teamId)
								{
									rankNameItemLabel.color = UITeamName.colorOwnDefault;
								}

								rankNameItemLabel.enabled = true;
							}
						}

					}
				}
			}

			// スクロールView表示.
			m_rankingScrollView.Open();
		}


		private void OnClickCloseButton(object sender, object args)
		{
			// GekitoJapanSceneManager.OnCloseRankingWindow takes this rank info, stores it in its
			// event info and refreshes the top window.
			Close(m_responseRanking.rankInfo);
		}

		private void OnClickRewardButton(object sender, object args)
		{
			if (gekitoJapanInfoResponse == null)
			{
				return;
			}
			// A detailOpenStatus of 1 opens webUrl in a web view and 2 opens the in-app info
			// scene. Any other value does nothing.
			if(gekitoJapanInfoResponse.eventInfo.detailOpenStatus == 1)
			{
				// DetailURLをWebViewで表示
				WebViewHelper.Open(gekitoJapanInfoResponse.eventInfo.webUrl);
			} else if(gekitoJapanInfoResponse.eventInfo.detailOpenStatus == 2) {
				// アプリ内の情報画面を開く
				var uiSystem = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem();
				if (uiSystem != null)
				{
					// 中間発表が設定済みで、現在時刻が中間発表前だったら中間発表タブを表示する、それ以外は「最終順位」を表示する
					bool isMiddleIsValid 
						= gekitoJapanInfoResponse.eventInfo.middleAt != gekitoJapanInfoResponse.eventInfo.endAt
							&& RealServerTime.GetCurrentRealTime() < DateTime.ParseExact(gekitoJapanInfoResponse.eventInfo.middleAt, 
							"yyyy/MM/dd HH:mm:ss",
							System.Globalization.CultureInfo.InvariantCulture);

					var activeInfoTab = isMiddleIsValid
						? InfoEventGekitoJapanTopWindow.ActiveInfoTab.Middle
						: InfoEventGekitoJapanTopWindow.ActiveInfoTab.Last;

					var infoEventScene = InfoEventGekitoJapanSceneManager.CreateSceneManager(parentObject: null
						, activeTab: activeInfoTab);
					uiSystem.AddUIScene(infoEventScene);

					// The handler looks the scene up again through the UI system and starts it
					// with the stored event info, which is read when the handler runs.
					infoEventScene.onInitialized += (object s, object a) =>
					{
						InfoEventGekitoJapanSceneManager manager = MonoBehaviourSingleton<ApplicationCore>.Instance.GetAppUISystem().GetUIScene<InfoEventGekitoJapanSceneManager>();

						manager.Start(gekitoJapanInfoResponse);
					};
				}
			}
		}
	}
}
