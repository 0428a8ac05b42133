/*
 * Shows the owner's album of player cards, four to a row in a scroll view, filtered by a team
 * picker and by a fielder or pitcher tab. Enable builds the team drumroll first, since that
 * assigns the extra category indices that SetCount and SetList compare against. On the first
 * Enable the album is requested from the server; the response handler stores the owned entries,
 * fills both count labels and builds the list. Later Enables rebuild from the stored album. Owned
 * cards appear as mini cards, and double-clicking one opens a big card view, with each card's
 * detailed info fetched once and then cached.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define;
using Zentenix.Define.Player;

namespace Zentenix
{
	public class OwnerInformationAlbumPanel : UIElement
	{
		const int CardListNumInScrollView = 5;
		/// <summary>
		/// Cards per row; viewCount divided by this gives the row, and the remainder gives the slot
		/// within it.
		/// </summary>
		const int CardItemNumInCardListPanel = 4;
		/// <summary>
		/// Slot x positions are CardOffsetX + CardWidth * slot, so slots 0 to 3 sit at -288, -96,
		/// 96 and 288.
		/// </summary>
		const int CardOffsetX = -288;
		const int CardWidth = 192;

		/// <summary>
		/// Group ids matched against UIPlayTween.tweenGroup in CoOpen; the window group is played
		/// only when the panel opens, while the list group is also replayed on every list rebuild.
		/// </summary>
		const int TweenGroupWindowIn = 1;
		const int TweenGroupListIn = 2;

		[System.Serializable]
		public class WidgetCollection
		{
			public UIButton buttonFielder;
			public UIButton buttonPitcher;
			public UIButton buttonTeam;
			public UIButton buttonDecideTeam;
			public UIButton buttonCancelTeam;
			public UIDrumrollWindow drumroll;
			public UILabel labelTeamName;
			public UIScrollView scrollView;
			public UILabel labelCountAll;
			public UILabel labelCountTeam;
		}
		public WidgetCollection widgets;

		/// <summary>
		/// Owned cards use the mini card prefab and unowned ones the card item prefab; both are
		/// parented under a card list row.
		/// </summary>
		public GameObject prefabMiniCard;
		public GameObject prefabCardList;
		public GameObject prefabCardItem;

		/// <summary>
		/// Set true only after a successful album response; Enable reads it to choose between
		/// requesting the album and rebuilding from the stored one.
		/// </summary>
		bool isInitialized = false;
		bool isOwnteam = false;
		/// <summary>
		/// Holds either a TeamNo value or one of the teamIndex fields below, and is compared
		/// against both in SetCount and SetList.
		/// </summary>
		int drumrollSelectIndex = 0;
		Tab selectTab;

		/// <summary>
		/// Null until the album response arrives; SearchAlbumPlayer iterates it, so SetCount and
		/// SetList must not run before then.
		/// </summary>
		List<ProtocolService.Param.AlbumPlayer> albumPlayer;
		/// <summary>
		/// Detailed info keyed by card id, filled by OnRecieveAlbumPlayerInfo so a second
		/// double-click skips the server request.
		/// </summary>
		Dictionary<int, ProtocolService.Param.PlayerInfo> dicPlayerInfo = new Dictionary<int, Zentenix.ProtocolService.Param.PlayerInfo>();

		/// <summary>
		/// Assigned in SetDrumRoll, counting up from the highest team number found: if that is 11,
		/// revival is 12, legend 13 and special 14, and in the CBT build revival is -1 with legend
		/// 12 and special 13.
		/// </summary>
		int teamIndexRevival;
		int teamIndexLegend;
		int teamIndexSpecial;

		AppUIScrollViewController scrollViewController;

		GameObject DebugObject;
		bool isDebugCaptureMode;
		UIButton checkButton;
		bool rarityPrintFlag;

		enum Tab
		{
			Fielder = 0,
			Pitcher = 1,
		};

		public void Start()
		{
			// NPBのチームIDを見て表示する
			List<Zentenix.Define.Player.TeamNo> npOrder = MonoBehaviourSingleton<ApplicationModel>.Instance.GetNPBSortingOrder();
			if (npOrder != null)
			{
				// The first team in the NPB order is selected by default, and 0 is used when no
				// order is available.
				drumrollSelectIndex = (int)npOrder[0];
			}
			else
			{
				drumrollSelectIndex = 0;
			}
			selectTab = Tab.Fielder;

			isInitialized = false;

			if (widgets.buttonFielder != null)
			{
				EventDelegate.Add(widgets.buttonFielder.onClick, OnClick);
			}
			if (widgets.buttonPitcher != null)
			{
				EventDelegate.Add(widgets.buttonPitcher.onClick, OnClick);
			}
			if (widgets.buttonTeam != null)
			{
				EventDelegate.Add(widgets.buttonTeam.onClick, OnClick);
			}

			// SetList clears and fills this controller, and OnDestroy disposes it.
			scrollViewController = new AppUIScrollViewController (widgets.scrollView.gameObject, widgets.scrollView.verticalScrollBar.gameObject, false);
			DebugObject = UnityExtention.FindChild(gameObject, "DebugObject", true);
			if (DebugObject != null)
			{
				Destroy(DebugObject);
			}
			isDebugCaptureMode = false;
		}

		public override void OnDestroy()
		{
			widgets = null;
			if( scrollViewController != null ) {
				scrollViewController.Dispose();
				scrollViewController = null;
			}
			prefabMiniCard = null;
			prefabCardList = null;
			prefabCardItem = null;

			base.OnDestroy();
		}

		/// <summary>
		/// Rebuilding the drumroll here reassigns the teamIndex fields before any counting or list
		/// building can compare against them.
		/// </summary>
		public void Enable( )
		{
			// フッタ制御.
			TopBarSceneWorker top_bar = SceneManager.FindWorker<TopBarSceneWorker>();
			if( top_bar != null ) {
				top_bar.HelpButton.SetSceneId( UnifiedUrl.Id.Player_Album );
			}

			SetDrumRoll();

			// The decide and cancel handlers are added here and removed in Disable, so they
			// respond only between these two calls.
			if (widgets.buttonDecideTeam != null)
			{
				EventDelegate.Add(widgets.buttonDecideTeam.onClick, OnClick);
			}

			if (widgets.buttonCancelTeam != null)
			{
				EventDelegate.Add(widgets.buttonCancelTeam.onClick, OnClick);
			}

			UIPlayTween[] uiPlayTweens = GetComponents<UIPlayTween>();
			if (!isInitialized)
			{
				// Only the first Enable reaches the server; OnRecievePlayerAlbum then builds the
				// list and plays the opening tweens.
				ProtocolService.GetPlayerAlbum protocol = new ProtocolService.GetPlayerAlbum();
				ProtocolManager.Request(protocol, -1);
				protocol.onReceiveResponse += OnRecievePlayerAlbum;
			}
			else
			{
				// On later Enables the current tab and team are redrawn from the stored album,
				// with both tween groups replayed.
				SetList(selectTab);
				int[] groups = new int[] { TweenGroupWindowIn, TweenGroupListIn };
				OpenTween(groups);
				SeHandler.Play(SystemSeID.WindowSlideIn);
			}
		}

		public void Disable()
		{
			if (widgets.buttonDecideTeam != null)
			{
				EventDelegate.Remove(widgets.buttonDecideTeam.onClick, OnClick);
			}

			if (widgets.buttonCancelTeam != null)
			{
				EventDelegate.Remove(widgets.buttonCancelTeam.onClick, OnClick);
			}
		}

		/// <summary>
		/// プレイヤーのコレクション情報取得
		/// </summary>
		public void OnRecievePlayerAlbum(Zentenix.ProtocolService.ProtocolServiceBase service)
		{
			Zentenix.ProtocolService.GetPlayerAlbum.Response protocol = (Zentenix.ProtocolService.GetPlayerAlbum.Response)service.responseObject;
			// A status of 0 is success; any other value shows a server error dialog, and
			// isInitialized stays false.
			if (protocol.status == 0)
			{
				albumPlayer = protocol.albumPlayers;
				isInitialized = true;
				widgets.buttonFielder.isEnabled = true;
				widgets.buttonPitcher.isEnabled = true;
				widgets.buttonTeam.isEnabled = true;

				// 野手リストを最初に開く
				UIToggle fielderButtonToggle = widgets.buttonFielder.gameObject.GetComponent<UIToggle>();
				// Sets the fielder toggle on to match the Tab.Fielder list built just below.
				fielderButtonToggle.Set(true);
				SetCount();
				SetList(Tab.Fielder);
				MonoBehaviourSingleton<ApplicationModel>.Instance.AllowInput = true;
				int[] groups = new int[] { TweenGroupWindowIn, TweenGroupListIn };
				OpenTween(groups);
				SeHandler.Play(SystemSeID.WindowSlideIn);
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(protocol.status);
			}
		}

		/// <summary>
		/// Builds the player info from the local spec and the owned rarity, applies the server
		/// parameters, caches it and opens the big card scene. It returns silently if either the
		/// spec or the album entry is missing.
		/// </summary>
		public void OnRecieveAlbumPlayerInfo(Zentenix.ProtocolService.ProtocolServiceBase service)
		{
			Zentenix.ProtocolService.GetAlbumPlayerInfo.Response protocol = (Zentenix.ProtocolService.GetAlbumPlayerInfo.Response)service.responseObject;
			if ( protocol.status == 0 )
			{
				// データベースから、カテゴリとか戦力とか特殊能力を読む
				PlayerSpec playerSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerSpec(protocol.cardId);
				if (playerSpec == null)
				{
					return;
				}
				ProtocolService.Param.AlbumPlayer albumPlayer = SearchAlbumPlayer(protocol.cardId);
				if (albumPlayer == null)
				{
					return;
				}
				ProtocolService.Param.PlayerInfo playerInfo = new ProtocolService.Param.PlayerInfo();
				playerInfo = Zentenix.Define.Player.PlayerDefines.CreatePlayerInfo(playerSpec.CardId, (CommonDefine.Rarity)albumPlayer.rarity);
				PlayerDefines.UpdatePlayerInfo(playerInfo, protocol.param);
				dicPlayerInfo.Add(protocol.cardId, playerInfo);

				SceneManager.AddScene(ScenePattern.BigCard, new object[] {playerInfo, Zentenix.Define.BigCard.BigCardDispType.Base});

			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(protocol.status);
			}
		}

		/// <summary>
		/// Runs once per album response, so the all-cards label reflects the team selection at that
		/// moment. When drumrollSelectIndex is a team number, none of the three category checks
		/// applies and every supplied card with a nonzero id is counted.
		/// </summary>
		void SetCount()
		{
			List<PlayerSpec> playerSpecs = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerSpecList();
			if (playerSpecs == null)
			{
				return;
			}
			int count = 0;
			int countAll = 0;
			foreach (PlayerSpec playerSpec in playerSpecs)
			{
				if (playerSpec.CardId == 0)
				{
					continue;
				}
				if (!playerSpec.IsSupply())
				{
					continue;
				}
				
				// 伝説か、復刻か、期間限定か、それ以外によって分ける
				// 旧タイプはDeposit.Type越しに見ているので、Type!=伝説とやると
				// チームのものも全部入ってしまう。そこで、それぞれ1回チェックをする
				if (drumrollSelectIndex == teamIndexRevival && playerSpec.Type != Zentenix.Define.Player.PlayerType.REVIVAL)
				{
					continue;
				}
				if (drumrollSelectIndex == teamIndexLegend && playerSpec.Type != Zentenix.Define.Player.PlayerType.LEGEND)
				{
					continue;
				}
				if (drumrollSelectIndex == teamIndexSpecial && playerSpec.Type != Zentenix.Define.Player.PlayerType.SPECIAL)
				{
					continue;
				}
				countAll++;

				ProtocolService.Param.AlbumPlayer albumPlayer = SearchAlbumPlayer(playerSpec.CardId);
				if (albumPlayer != null)
				{
					count++;
				}

				
			}

			// Fills the owned count and the total count into the text's two wildcards.
			Dictionary<TextWildCard, string> wildCards = new Dictionary<TextWildCard, string>() { { TextWildCard.OwnerAlbumCardNum, count.ToString() }, {TextWildCard.OwnerAlbumCardNum2, countAll.ToString() } };
			widgets.labelCountAll.text = GetText(TextId.OWNER_ALBUM_PLAYERCARD_NUM, wildCards);
		}

		/// <summary>
		/// Filters the sorted specs by the drumroll selection, then by tab, and lays the cards out
		/// row by row. Both counts are taken before the tab filter, so the team label covers
		/// fielders and pitchers together.
		/// </summary>
		void SetList(Tab select)
		{
			selectTab = select;
			List<PlayerSpec> playerSpecs = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerSpecList();
			if (playerSpecs == null)
			{
				return;
			}
			// Revival and legend are ordered by card id, and special by display order, then NPB
			// team position, then card id.
			if (drumrollSelectIndex == teamIndexRevival || drumrollSelectIndex == teamIndexLegend)
			{
				// The sort works on the list returned by GetPlayerSpecList and reorders it in
				// place.
				playerSpecs.Sort((PlayerSpec a, PlayerSpec b) => a.CardId - b.CardId);
			}
			else if(drumrollSelectIndex == teamIndexSpecial)
			{
				List<Zentenix.Define.Player.TeamNo> order = MonoBehaviourSingleton<ApplicationModel>.Instance.GetNPBSortingOrder();
				playerSpecs.Sort((PlayerSpec a, PlayerSpec b) => {
					int ai = order.IndexOf(a.TeamNumber);
					int bi = order.IndexOf(b.TeamNumber);
					if (a.DisplayOreder != b.DisplayOreder) {
						return a.DisplayOreder - b.DisplayOreder;
					}
					if (ai != bi) {
						return ai - bi;
					}
					return a.CardId - b.CardId;
				});
			}
			else
			{
				// Team lists are ordered by jersey number; a value that does not parse as an
				// integer is treated as 0 by TryParse.
				playerSpecs.Sort((PlayerSpec a, PlayerSpec b) => {
					int ai = 0;
					int bi = 0;
					int.TryParse(a.JerseyNumber, out ai);
					int.TryParse(b.JerseyNumber, out bi);
					return ai - bi;
				});
			}
			if (playerSpecs == null)
			{
				return;
			}

			// Counts placed cards across the owned and unowned branches, so both kinds share the
			// same row and slot sequence.
			int viewCount = 0;
			scrollViewController.RemoveAll();
			GameObject cardList = null;
			List<GameObject> cardLists = new List<GameObject>();
			int countTeam = 0;
			int countTeamAll = 0;
			// Starting at -1 makes the first placed card create the first row.
			int cardListIndex = -1;
			foreach (PlayerSpec playerSpec in playerSpecs)
			{
				if (playerSpec.CardId == 0)
				{
					continue;
				}
				bool isSupply = playerSpec.IsSupply();
				if (!isSupply)
				{
					continue;
				}

				// A category selection keeps only cards of that type. A team selection keeps that
				// team's cards minus the three category types, and any other card is skipped.
				if (drumrollSelectIndex == teamIndexRevival)
				{
					if (playerSpec.Type != Zentenix.Define.Player.PlayerType.REVIVAL)
					{
						continue;
					}
				}
				else if (drumrollSelectIndex == teamIndexLegend)
				{
					if (playerSpec.Type != Zentenix.Define.Player.PlayerType.LEGEND)
					{
						continue;
					}
				}
				else if (drumrollSelectIndex == teamIndexSpecial)
				{
					if (playerSpec.Type != Zentenix.Define.Player.PlayerType.SPECIAL)
					{
						continue;
					}
				}
				else if (drumrollSelectIndex == (int)playerSpec.TeamNumber)
				{
					if (playerSpec.Type == Zentenix.Define.Player.PlayerType.LEGEND || playerSpec.Type == Zentenix.Define.Player.PlayerType.REVIVAL || playerSpec.Type == Zentenix.Define.Player.PlayerType.SPECIAL)
					{
						continue;
					}
				}
				else
				{
					continue;
				}
				countTeamAll++;
				ProtocolService.Param.AlbumPlayer albumPlayer = SearchAlbumPlayer(playerSpec.CardId);

				// For example, viewCount 5 gives row 1 and slot 1, so the card sits at x = -288 +
				// 192 = -96.
				int cardListIndexTmp = viewCount / CardItemNumInCardListPanel;
				if (albumPlayer == null)
				{
					// Unowned legend, revival and special cards are still counted in countTeamAll
					// but are never drawn.
					if (playerSpec.Type == Zentenix.Define.Player.PlayerType.LEGEND || playerSpec.Type == Zentenix.Define.Player.PlayerType.REVIVAL || playerSpec.Type == Zentenix.Define.Player.PlayerType.SPECIAL)
					{
						continue;
					}

					// 野手だけ選択の時は、投手が来たらContinue
					// 投手だけ選択の時は、野手が来たらContinue
					if ((selectTab == Tab.Fielder && playerSpec.IsPitcher()) ||
						(selectTab == Tab.Pitcher && !playerSpec.IsPitcher()))
					{
						continue;
					}
					// A new row is added only at slot 0 and only for a row index past the last one
					// created.
					if ((viewCount % CardItemNumInCardListPanel == 0) && cardListIndexTmp > cardListIndex)
					{
						cardList = scrollViewController.AddItem(prefabCardList);
						cardLists.Add(cardList);
						BoxCollider boxCollider = cardList.GetComponent<BoxCollider>();
						if (boxCollider != null)
						{
							boxCollider.enabled = true;
						}
						cardListIndex = cardListIndexTmp;
					}
					// If no row object exists, the method returns before setting the team label
					// and opening the scroll view.
					if (cardList == null)
					{
						return;
					}
					GameObject card = AddChild(cardList, prefabCardItem);

					// 苗字のみ入れて配置する
					card.transform.localPosition = new Vector3(CardOffsetX + (CardWidth * (viewCount % CardItemNumInCardListPanel)), 0);
					UILabel labelName = card.GetComponentInChildren<UILabel>();
					if (labelName != null)
					{
						labelName.text = playerSpec.LastName;
					}
					++viewCount;
				}
				else
				{
					countTeam++;

					// 野手だけ選択の時は、投手が来たらContinue
					// 投手だけ選択の時は、野手が来たらContinue
					if ((selectTab == Tab.Fielder && playerSpec.IsPitcher()) ||
						(selectTab == Tab.Pitcher && !playerSpec.IsPitcher()))
					{
						continue;
					}
					if ((viewCount % CardItemNumInCardListPanel == 0) && cardListIndexTmp > cardListIndex)
					{
						cardList = scrollViewController.AddItem(prefabCardList);
						cardLists.Add(cardList);
						BoxCollider boxCollider = cardList.GetComponent<BoxCollider>();
						if (boxCollider != null)
						{
							boxCollider.enabled = true;
						}
						cardListIndex = cardListIndexTmp;
					}
					if (cardList == null)
					{
						return;
					}
					// Owned cards can be dragged to scroll the view and can be double-clicked to
					// open the big card view.
					GameObject card = AddChild(cardList, prefabMiniCard);
					card.AddComponent<UIDragScrollView>();
					MiniCardDrawer minicard = card.GetComponent<MiniCardDrawer>();
					if (minicard != null)
					{
						ProtocolService.Param.PlayerInfo playerInfo = new ProtocolService.Param.PlayerInfo();
						playerInfo = Zentenix.Define.Player.PlayerDefines.CreatePlayerInfo(playerSpec.CardId, (CommonDefine.Rarity)albumPlayer.rarity);
						minicard.SetPlayerInfo(playerInfo);
						minicard.OnDoubleClickAction = OnDoubleClickMiniCard;
						minicard.SetOthersCard();
						BoxCollider boxCollider = card.GetComponent<BoxCollider>();
						if (boxCollider != null)
						{
							boxCollider.enabled = true;
						}
					}
					card.transform.localPosition = new Vector3(CardOffsetX + (CardWidth * (viewCount % CardItemNumInCardListPanel)), 0);

					++viewCount;
				}
			}
			// countTeam counts owned cards, and countTeamAll counts all cards in this selection.
			Dictionary<TextWildCard, string> wildCards = new Dictionary<TextWildCard, string>() { { TextWildCard.OwnerAlbumCardNum, countTeam.ToString() }, { TextWildCard.OwnerAlbumCardNum2, countTeamAll.ToString() } };
			widgets.labelCountTeam.text = GetText(TextId.OWNER_ALBUM_PLAYERCARD_NUM, wildCards);
			scrollViewController.Open();
		}

		/// <summary>
		/// Linear search that returns the first album entry with the given card id, or null if
		/// there is none.
		/// </summary>
		ProtocolService.Param.AlbumPlayer SearchAlbumPlayer(int card_id)
		{
			foreach (ProtocolService.Param.AlbumPlayer player in albumPlayer)
			{
				if (player.cardId == card_id)
				{
					return player;
				}
			}
			return null;
		}

		void OpenTween(int[] groups)
		{
			StartCoroutine(CoOpen(groups));
		}
		/// <summary>
		/// Yields two frames, then restarts every tween on this object whose group is listed. A
		/// tween that is still playing gets only one more frame before it is reset.
		/// </summary>
		IEnumerator CoOpen(int[] groups)
		{
			yield return null;

			yield return null;

			UIPlayTween[] tweens = GetComponents<UIPlayTween>();
			// 複数グループが同時に動くようにして入るけど、これでラグが出ることはなさそうなのでよしとする。
			foreach (UIPlayTween tween in tweens)
			{
				foreach (int group in groups)
				{
					if (tween.tweenGroup == group)
					{
						if (tween.IsPlaying())
						{
							yield return null;
						}
						tween.ResetToBeginning();
						tween.Play(true);
					}
				}
			}
		}

		/// <summary>
		/// Dispatches on UIButton.current. Tab buttons rebuild only when the tab actually changes,
		/// and deciding a team stores the chosen element's id as the new selection before
		/// rebuilding.
		/// </summary>
		void OnClick()
		{
			if (UIButton.current == widgets.buttonFielder)
			{
				if (selectTab != Tab.Fielder)
				{
					SeHandler.Play(SystemSeID.Click);
					SetList(Tab.Fielder);
					int[] groups = new int[] { TweenGroupListIn };
					OpenTween(groups);
				}
			}
			else if (UIButton.current == widgets.buttonPitcher)
			{
				if (selectTab != Tab.Pitcher)
				{
					SeHandler.Play(SystemSeID.Click);
					SetList(Tab.Pitcher);
					int[] groups = new int[] { TweenGroupListIn };
					OpenTween(groups);
				}
			}
			else if (UIButton.current == widgets.buttonTeam)
			{
				SeHandler.Play(SystemSeID.Click);
				SeHandler.Play(SystemSeID.DialogOpen);
				widgets.drumroll.SetTitle(GetText(TextId.OWNER_ALBUM_TEAM_SELECT));
			}
			else if (UIButton.current == widgets.buttonDecideTeam)
			{
				SeHandler.Play(SystemSeID.Click);
				widgets.labelTeamName.text = widgets.drumroll.GetSelectedElement(0).label;
				drumrollSelectIndex = (int)widgets.drumroll.GetSelectedElement(0).id;

				SetList(selectTab);
				int[] groups = new int[] { TweenGroupListIn };
				OpenTween(groups);
			}
			else if (UIButton.current == widgets.buttonCancelTeam)
			{
				SeHandler.Play(SystemSeID.Cancel);
				// Moves the drumroll back to the committed selection so an abandoned choice is not
				// shown the next time it opens.
				widgets.drumroll.SetTarget(drumrollSelectIndex, 0);
			}
		}

		/// <summary>
		/// Shows cached info at once; otherwise it requests the card's details, and the response
		/// handler caches them and opens the big card view.
		/// </summary>
		void OnDoubleClickMiniCard(GameObject minicard)
		{
			SeHandler.Play(SystemSeID.Click);
			MiniCardDrawer card = minicard.GetComponent<MiniCardDrawer>();
			ProtocolService.GetAlbumPlayerInfo protocol = new ProtocolService.GetAlbumPlayerInfo();
			protocol.request.cardId = card.Info.cardId;
			ProtocolService.Param.PlayerInfo playerInfo;
			if( dicPlayerInfo.TryGetValue(protocol.request.cardId, out playerInfo ) == true )
			{
				SceneManager.AddScene(ScenePattern.BigCard, new object[] {playerInfo, Zentenix.Define.BigCard.BigCardDispType.Base});
			}
			else
			{
				ProtocolManager.Request(protocol, -1);
				protocol.onReceiveResponse += OnRecieveAlbumPlayerInfo;				
			}
		}

		/// <summary>
		/// Adds one entry per team in NPB order, using its id as the value, then appends the
		/// category entries numbered after the highest team included.
		/// </summary>
		void SetDrumRoll()
		{
			if (widgets.drumroll != null)
			{
				widgets.drumroll.SetTitle(GetText(TextId.OWNER_ALBUM_TEAM_SELECT));
				List<DrumrollElementInfo> elements = new List<DrumrollElementInfo>();
				List<Zentenix.Define.Player.TeamNo> order = MonoBehaviourSingleton<ApplicationModel>.Instance.GetNPBSortingOrder();
				int lastIndex = 0;
				foreach (var t in order)
				{
					// Team specs are looked up at the team number plus one, and teams with no spec
					// are left out of the drumroll.
					var input = MonoBehaviourSingleton<ApplicationModel>.Instance.GetExciteMatchNpcTeamSpecList((int)t + 1);
					if (input != null)
					{
						elements.Add(new DrumrollElementInfo((int)t, input.TeamName));
						if ((int)t > lastIndex)
						{
							lastIndex = (int)t;
						}
					}
				}

				if (!SystemSetting.IsCBTVersion) {
					// 復刻追加
					teamIndexRevival = lastIndex = lastIndex + 1;
				} else {
					teamIndexRevival = -1;
				}

				// 伝説追加
				teamIndexLegend	=	lastIndex = lastIndex + 1;
				teamIndexSpecial =  lastIndex = lastIndex + 1;

				if (!SystemSetting.IsCBTVersion) {
					elements.Add(new DrumrollElementInfo(teamIndexRevival, GetText(TextId.COMM_RARITY_REVIVAL)));
				}
				elements.Add(new DrumrollElementInfo(teamIndexLegend, GetText(TextId.COMM_LEGEND)));
				elements.Add(new DrumrollElementInfo(teamIndexSpecial, GetText(TextId.COMM_SPECIAL_CARD)));

				widgets.drumroll.SetDrumrollList(elements, 0, UIDrumrollWindow.Pos1st);
				// Reselects the current index so the picker and the team name label match
				// drumrollSelectIndex.
				widgets.drumroll.SetTarget(drumrollSelectIndex, 0);
				widgets.labelTeamName.text = widgets.drumroll.GetSelectedElement(0).label;
			}
		}
	}
} // Zentenix
