/*
 * Builds a panel that shows a team's first-team lineup, pitching staff and manager as mini cards.
 * Enable either asks the server for the mini first-team list or, once the panel is initialized or
 * the team is marked neglected, only toggles widgets and replays the slide-in tweens. The
 * first-team response places cards under fixed slot objects and fills the batting-order labels,
 * then requests manager info. The manager response adds the manager card, enables the buttons and
 * input, and sets isInitialized so later Enable calls skip the fetch. teamID and tournamentID are
 * shared by both requests, and a failed official-game fetch retries as a normal game with
 * tournamentID reset to 0.
 */
using System.Collections.Generic;
using Zentenix.Define;
using Zentenix.Define.BigCard;
using Zentenix.Define.Player;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using UnityEngine;
using StatusCode = Zentenix.Define.ErrorCode.StatusCode;

namespace Zentenix
{
	/// <summary>
	/// Slots are found by casting the FIELDERS and PITCHER enum values to list indices, so the
	/// inspector lists must be filled in the same order as those enums.
	/// </summary>
	public class OwnerInformationOrderPanel : UIElement
	{
		/// <summary>
		/// Serializable so Unity shows this group in the inspector and fills in the references
		/// there.
		/// </summary>
		[System.Serializable]
		public class WidgetCollection
		{
			public UIButton buttonPitcher;
			public UIButton buttonFielder;
			public UIButton buttonBench;
			public UIButton buttonOrder;
			public GameObject goBG;
			public GameObject goFielder;
			public GameObject goPitcher;
			public GameObject goLabelNeglect;
		}

		public WidgetCollection widgets;

		/// <summary>
		/// Indexed by FIELDERS, 16 entries from C (0) to Manager (15), with Bench1 to Bench5 at 10
		/// to 14 and the current-rotation starter slot at SP (9).
		/// </summary>
		public List<GameObject> listFielderCardPlace;
		/// <summary>
		/// Indexed by PITCHER, 11 entries; each entry is a parent whose child named Minicard_Dummy
		/// receives the card, and the SP entries also hold an Icon_Next child.
		/// </summary>
		public List<GameObject> listPitcherCardPlace;
		/// <summary>
		/// Indexed by batting order minus one, each entry holding Label_Position and Label_Name
		/// children.
		/// </summary>
		public List<GameObject> listOrder;
		public GameObject prefabMiniCard;

		/// <summary>
		/// Becomes true only after a successful manager-info response or when Enable is called with
		/// the neglect flag; while false, Enable sends a new request.
		/// </summary>
		private bool isInitialized = false;

		private bool isOwnteam = false;
		private long teamID = 0;
		/// <summary>
		/// A value above 0 selects the Official game type for both requests; 0 selects Normal.
		/// </summary>
		private int tournamentID = 0;
		private int teamLogo = 0;

		/// <summary>
		/// Only the enum order matters, because lookups go by name: CF, for example, is index 7
		/// even though it comes after RF.
		/// </summary>
		private enum FIELDERS
		{
			C,
			First,
			Second,
			Third,
			SS,
			LF,
			RF,
			CF,
			DH,
			SP,
			Bench1,
			Bench2,
			Bench3,
			Bench4,
			Bench5,
			Manager,
		}

		/// <summary>
		/// SP1 to SP6 are 0 to 5 and MR1 starts at 6, so middle reliever index i lands at 6 + i; SU
		/// is 9 and CL is 10.
		/// </summary>
		private enum PITCHER
		{
			SP1,
			SP2,
			SP3,
			SP4,
			SP5,
			SP6,
			MR1,
			MR2,
			MR3,
			SU,
			CL,
		}

		/// <summary>
		/// 初期化
		/// </summary>
		public void Start()
		{
			isInitialized = false;

			// The handlers added here only play the click sound effect.
			EventDelegate.Add(widgets.buttonPitcher.onClick, () =>
			{
				// SE再生
				SeHandler.Play(SystemSeID.Click);
			});
			EventDelegate.Add(widgets.buttonFielder.onClick, () =>
			{
				// SE再生
				SeHandler.Play(SystemSeID.Click);
			});
			EventDelegate.Add(widgets.buttonOrder.onClick, () =>
			{
				// SE再生
				SeHandler.Play(SystemSeID.Click);
			});
			EventDelegate.Add(widgets.buttonBench.onClick, () =>
			{
				// SE再生
				SeHandler.Play(SystemSeID.Click);
			});
		}

		/// <summary>
		/// OnDestroy via MonoBehaviour
		/// </summary>
		override public void OnDestroy()
		{
			// Drops the references to the widgets, slot lists and prefab before the base OnDestroy
			// runs.
			widgets = null;

			if (listFielderCardPlace != null)
			{
				listFielderCardPlace.Clear();
				listFielderCardPlace = null;
			}

			if (listPitcherCardPlace != null)
			{
				listPitcherCardPlace.Clear();
				listPitcherCardPlace = null;
			}

			if (listOrder != null)
			{
				listOrder.Clear();
				listOrder = null;
			}

			prefabMiniCard = null;

			base.OnDestroy();
		}

		/// <summary>
		/// 開く
		/// </summary>
		public void Enable(long team_id, int tournament_id, bool is_ownteam, bool is_negrect, int team_logo)
		{
			// Stored before any request so that both response handlers can put this logo on
			// original cards.
			teamLogo = team_logo;

			// ヘルプ設定 (各シーンで適時書き換える)
			var worker = SceneManager.FindWorker<TopBarSceneWorker>();
			if (worker != null)
			{
				worker.HelpButton.SetSceneId(UnifiedUrl.Id.FIRST_TEAM_HELP);
			}
			isOwnteam = is_ownteam;
			var playTweens = GetComponents<UIPlayTween>();
			// A neglected team is treated as already initialized, so no server request is made and
			// the branch below shows only the neglect label.
			if (is_negrect == true)
			{
				isInitialized = true;
			}
			// Official fetches are sent without the retry flag because OnRecieveFirstTeamLIst
			// handles their failure itself by falling back to a Normal fetch.
			if (isInitialized == false)
			{
				teamID = team_id;
				tournamentID = tournament_id;
				if (tournamentID > 0)
				{
					ProtocolCommon.GetMiniFirstTeamList(GetMiniFirstTeamList.Request.GameType.Official, false, teamID, tournamentID, 0, OnRecieveFirstTeamLIst, false);
				}
				else
				{
					ProtocolCommon.GetMiniFirstTeamList(GetMiniFirstTeamList.Request.GameType.Normal, false, teamID, tournamentID, 0, OnRecieveFirstTeamLIst, true); // リトライFlag = ON
				}
			}
			else
			{
				// Visibility is switched only for another team's panel; for the own team the
				// widgets keep their current state.
				if (isOwnteam == false)
				{
					if (is_negrect == true)
					{
						widgets.buttonPitcher.gameObject.SetActive(false);
						widgets.buttonFielder.gameObject.SetActive(false);
						widgets.goBG.SetActive(false);
						widgets.goFielder.SetActive(false);
						widgets.goPitcher.SetActive(false);
						widgets.goLabelNeglect.SetActive(true);
					}
					else
					{
						widgets.buttonPitcher.gameObject.SetActive(true);
						widgets.buttonFielder.gameObject.SetActive(true);
						widgets.goBG.SetActive(true);
						widgets.goFielder.SetActive(true);
						widgets.goPitcher.SetActive(true);
						widgets.goLabelNeglect.SetActive(false);
					}
				}
				foreach (var w in playTweens)
				{
					w.Play(true);
				}
				// SE再生
				SeHandler.Play(SystemSeID.WindowSlideIn);
			}
		}

		/// <summary>
		/// 先発メンバー一覧取得 受信
		/// </summary>
		public void OnRecieveFirstTeamLIst(GetMiniFirstTeamList.Response response)
		{
			// The game type cast to int is used as the index into the per-game-type arrays
			// cardinfo.position and cardinfo.battingOrder.
			int gametype = (int)GetMiniFirstTeamList.Request.GameType.Normal;
			if (tournamentID > 0)
			{
				gametype = (int)GetMiniFirstTeamList.Request.GameType.Official;
			}
			if (response.status == (int)StatusCode.Success)
			{
				foreach (var dat in response.fieldPlayers)
				{
					MiniCardInfo info = new MiniCardInfo(dat);
					PlayerInfo cardinfo = info.ToPlayerInfo(false);
					// The position goes through GetFielderMiniCardPlace; a position it does not
					// know gives a null slot, and then the player gets neither a card nor a
					// batting-order row.
					int posNo = cardinfo.position[gametype];
					GameObject place = GetFielderMiniCardPlace(posNo);
					if (place != null)
					{
						GameObject obj = AddChild(place, prefabMiniCard);
						MiniCardDrawer minicard = obj.GetComponent<MiniCardDrawer>();
						if (minicard != null)
						{
							minicard.SetPlayerInfo(cardinfo);
							minicard.OnDoubleClickAction = OnDoubleClickMiniCard;
							if (isOwnteam == false)
							{
								// OF選手は他人のミニカード屋規定外なのでバグるから分ける
								minicard.SetOthersCard();
							}
							if (cardinfo.IsOriginal())
							{
								minicard.SetOriginalTeamLogo(teamLogo);
							}
						}

						// オーダー
						int order = cardinfo.battingOrder[gametype];
						// Batting order is 1-based, and 0 or less means the player is not in the
						// order; for example, order 3 becomes index 2 of listOrder.
						if (order > 0)
						{
							order--;
							GameObject order_place = listOrder[order];
							UILabel label_position = order_place.FindChild("Label_Position").GetComponent<UILabel>();
							UILabel label_name = order_place.FindChild("Label_Name").GetComponent<UILabel>();
							if (label_position != null)
							{
								label_position.text = GetFielderPositionString(cardinfo.position[gametype]);
							}
							if (label_name != null)
							{
								// Non-original cards take their name from the spec looked up by
								// cardId; original cards use the spec already held by the mini
								// card drawer.
								if (cardinfo.IsOriginal() == false)
								{
									PlayerSpec spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetPlayerSpec(cardinfo.cardId);
									if (spec != null)
									{
										label_name.text = spec.GetLastNameShort(isOwnteam);
									}
								}
								else if (minicard.Spec != null)
								{
									label_name.text = minicard.Spec.GetLastNameShort(isOwnteam);
								}
							}
						}
					}
				}

				// Bench players fill the slots one after another from Bench1, so the third bench
				// player (index 2) goes to slot 12.
				int index = 0;
				foreach (var dat in response.benchPlayers)
				{
					MiniCardInfo info = new MiniCardInfo(dat);
					PlayerInfo cardinfo = info.ToPlayerInfo(false);
					GameObject place = GetBenchMiniCardPlace(index);
					if (place != null)
					{
						GameObject obj = AddChild(place, prefabMiniCard);
						MiniCardDrawer minicard = obj.GetComponent<MiniCardDrawer>();
						if (minicard != null)
						{
							minicard.SetPlayerInfo(cardinfo);
							minicard.OnDoubleClickAction = OnDoubleClickMiniCard;
							if (isOwnteam == false)
							{
								// OF選手は他人のミニカード屋規定外なのでバグるから分ける
								minicard.SetOthersCard();
							}
							if (cardinfo.IsOriginal())
							{
								minicard.SetOriginalTeamLogo(teamLogo);
							}
						}
					}

					index++;
				}

				// 投手
				index = 0;
				foreach (var dat in response.pitchers)
				{
					MiniCardInfo info = new MiniCardInfo(dat);
					PlayerInfo cardinfo = info.ToPlayerInfo(false);
					GameObject place = GetSPMiniCardPlace(index);
					if (place != null)
					{
						GameObject obj = AddChild(place, prefabMiniCard);
						MiniCardDrawer minicard = obj.GetComponent<MiniCardDrawer>();
						if (minicard != null)
						{
							minicard.SetPlayerInfo(cardinfo);
							minicard.OnDoubleClickAction = OnDoubleClickMiniCard;
							if (isOwnteam == false)
							{
								// OF選手は他人のミニカード屋規定外なのでバグるから分ける
								minicard.SetOthersCard();
							}
							if (cardinfo.IsOriginal())
							{
								minicard.SetOriginalTeamLogo(teamLogo);
							}
						}
					}
					GameObject nextIcon = GetSPIcon(index);
					// currentRotation is 1-based; with a value of 3, the pitcher at index 2 shows
					// Icon_Next and is also copied into the FIELDERS.SP slot, while every other
					// starter's icon is hidden.
					if ((response.currentRotation - 1) == index)
					{
						place = GetSPMiniCardPlace();
						if (place)
						{
							GameObject obj = AddChild(place, prefabMiniCard);
							MiniCardDrawer minicard = obj.GetComponent<MiniCardDrawer>();
							if (minicard != null)
							{
								minicard.SetPlayerInfo(cardinfo);
								minicard.OnDoubleClickAction = OnDoubleClickMiniCard;
								if (isOwnteam == false)
								{
									// OF選手は他人のミニカード屋規定外なのでバグるから分ける
									minicard.SetOthersCard();
								}
							}
							if (cardinfo.IsOriginal())
							{
								minicard.SetOriginalTeamLogo(teamLogo);
							}
						}
						nextIcon.SetActive(true);
					}
					else
					{
						nextIcon.SetActive(false);
					}
					index++;
				}

				// 中継ぎ
				index = 0;
				foreach (var dat in response.middleRelievers)
				{
					MiniCardInfo info = new MiniCardInfo(dat);
					PlayerInfo cardinfo = info.ToPlayerInfo(false);
					// Index 0 maps to PITCHER.MR1, which is list entry 6.
					GameObject place = GetMRMiniCardPlace(index);
					if (place != null)
					{
						GameObject obj = AddChild(place, prefabMiniCard);
						MiniCardDrawer minicard = obj.GetComponent<MiniCardDrawer>();
						if (minicard != null)
						{
							minicard.SetPlayerInfo(cardinfo);
							minicard.OnDoubleClickAction = OnDoubleClickMiniCard;
							if (isOwnteam == false)
							{
								// OF選手は他人のミニカード屋規定外なのでバグるから分ける
								minicard.SetOthersCard();
							}
							if (cardinfo.IsOriginal())
							{
								minicard.SetOriginalTeamLogo(teamLogo);
							}
						}
					}
					index++;
				}

				// セットアッパー
				{
					GameObject place = GetSUMiniCardPlace();
					if (place != null)
					{
						// The setup pitcher's card is built only when its slot exists.
						PlayerInfo cardinfo = new MiniCardInfo(response.setupper).ToPlayerInfo(false);
						GameObject obj = AddChild(place, prefabMiniCard);
						MiniCardDrawer minicard = obj.GetComponent<MiniCardDrawer>();
						if (minicard != null)
						{
							minicard.SetPlayerInfo(cardinfo);
							minicard.OnDoubleClickAction = OnDoubleClickMiniCard;
							if (isOwnteam == false)
							{
								// OF選手は他人のミニカード屋規定外なのでバグるから分ける
								minicard.SetOthersCard();
							}
							if (cardinfo.IsOriginal())
							{
								minicard.SetOriginalTeamLogo(teamLogo);
							}
						}
					}
				}
				// クローザー
				{
					GameObject place = GetCLMiniCardPlace();
					if (place != null)
					{
						// The closer slot is filled from response.prevention.
						PlayerInfo cardinfo = new MiniCardInfo(response.prevention).ToPlayerInfo(false);
						GameObject obj = AddChild(place, prefabMiniCard);
						MiniCardDrawer minicard = obj.GetComponent<MiniCardDrawer>();
						if (minicard != null)
						{
							minicard.SetPlayerInfo(cardinfo);
							minicard.OnDoubleClickAction = OnDoubleClickMiniCard;
							if (isOwnteam == false)
							{
								// OF選手は他人のミニカード屋規定外なのでバグるから分ける
								minicard.SetOthersCard();
							}
						}
						if (cardinfo.IsOriginal())
						{
							minicard.SetOriginalTeamLogo(teamLogo);
						}
					}
				}

				// Manager info is requested only after the first-team list succeeds, and its
				// handler completes initialization.
				var request = new GetManagerInfo();

				// tournamentID may already have been reset to 0 by the fallback below, so this
				// request uses the same game type as the lineup that was actually loaded.
				if (tournamentID > 0)
				{
					request.request.gameType = (int)GetManagerInfo.Request.GameType.Official;
					request.request.tournamentId = tournamentID;
				}
				else
				{
					request.request.gameType = (int)GetManagerInfo.Request.GameType.Normal;
					request.request.tournamentId = 0;
				}
				request.request.teamId = teamID;

				ProtocolManager.Request(request);
				request.onReceiveResponse += OnRecieveManagerInfo;
			}
			else
			{
				// 団内戦で失敗したら、通常戦でリトライ
				if (tournamentID > 0)
				{
					// Resetting tournamentID makes the retry, the gametype index in the next
					// response and the manager request all use Normal.
					tournamentID = 0;
					ProtocolCommon.GetMiniFirstTeamList(GetMiniFirstTeamList.Request.GameType.Normal, false, teamID, tournamentID, 0, OnRecieveFirstTeamLIst, true); // リトライFlag = ON
				}
				else
				{
					// A failed Normal fetch only shows the server error; isInitialized stays
					// false, so the next Enable requests the list again.
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
				}
				return;
			}
		}

		/// <summary>
		/// マネージャー情報取得 受信
		/// </summary>
		public void OnRecieveManagerInfo(ProtocolServiceBase service)
		{
			// The service's response object is cast to the GetManagerInfo response type.
			var response = (GetManagerInfo.Response)service.responseObject;

			if (response.status == (int)StatusCode.Success)
			{
				// マネージャー
				{
					GameObject place = GetManagerMiniCardPlace();
					if (place != null)
					{
						GameObject obj = AddChild(place, prefabMiniCard);
						MiniCardDrawer minicard = obj.GetComponent<MiniCardDrawer>();
						if (minicard != null)
						{
							ManagerStatus stat = new ManagerStatus();
							// rarity = 0 は最初から持っているカードなので無しのステータス情報として使う。
							stat.rare = response.rarity == 0 ? (int)Rarity.S : response.rarity;
							// The remaining status fields are copied straight from the response
							// into the ManagerStatus used to build the card.
							stat.orverlapCount = response.orverlapCount;
							stat.remaining = response.remaining;
							stat.contractFlag = response.contractFlag;
							stat.powerupCount = response.powerupCount;
							ManagerCard card = new ManagerCard(response.managerId, stat, MonoBehaviourSingleton<ApplicationModel>.Instance.GetManagerSpec(response.managerId));
							minicard.SetManagerInfo(card, false);

							// rarity = 0 は最初から持っているカードなので無しのステータス情報として使う。
							if (response.rarity != 0)
							{
								// Only a manager with a non-zero rarity gets a double-click
								// handler, so a rarity-0 card never opens a big card.
								minicard.OnDoubleClickAction = OnDoubleClickManagerMiniCard;
							}

							if (isOwnteam == false)
							{
								minicard.SetOthersCard();
							}
						}
					}
				}
				// Input and the panel buttons are enabled only at this point, after both responses
				// have succeeded and every card has been placed.
				widgets.buttonFielder.isEnabled = true;
				widgets.buttonPitcher.isEnabled = true;
				Basic.AllowInput = true;
				// SE再生
				SeHandler.Play(SystemSeID.WindowSlideIn);
				var playTweens = GetComponents<UIPlayTween>();
				foreach (var w in playTweens)
				{
					w.Play(true);
				}
				// Set last, so later Enable calls only replay the tweens instead of fetching
				// again.
				isInitialized = true;
			}
			else
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowServerError(response.status);
				return;
			}

		}


		/// <summary>
		/// ポジション文字列の取得
		/// </summary>
		private string GetFielderPositionString(int position)
		{
			// Left, center and right fielders all share one short label.
			switch ((FielderPositionPattern)position)
			{
				case FielderPositionPattern.Catcher:
					return GetText(TextId.OWNER_ALBUM_SHORTNAME_CATCHER);
				case FielderPositionPattern.FirstBaseman:
					return GetText(TextId.OWNER_ALBUM_SHORTNAME_1st);
				case FielderPositionPattern.SecondBaseman:
					return GetText(TextId.OWNER_ALBUM_SHORTNAME_2nd);
				case FielderPositionPattern.ThirdBaseman:
					return GetText(TextId.OWNER_ALBUM_SHORTNAME_3rd);
				case FielderPositionPattern.ShortBaseman:
					return GetText(TextId.OWNER_ALBUM_SHORTNAME_SS);
				case FielderPositionPattern.LeftFielder:
					return GetText(TextId.OWNER_ALBUM_SHORTNAME_FIELDER);
				case FielderPositionPattern.CenterFielder:
					return GetText(TextId.OWNER_ALBUM_SHORTNAME_FIELDER);
				case FielderPositionPattern.RightFielder:
					return GetText(TextId.OWNER_ALBUM_SHORTNAME_FIELDER);
				case FielderPositionPattern.DH:
					return GetText(TextId.OWNER_ALBUM_SHORTNAME_DH);
				default:
					break;
			}

			// An unknown position gives an empty label.
			return string.Empty;
		}

		/// <summary>
		/// 野手設置部取得
		/// </summary>
		private GameObject GetFielderMiniCardPlace(int position)
		{
			// Maps a server position code to its fielder slot and returns null for any value not
			// listed here.
			switch ((FielderPositionPattern)position)
			{
				case FielderPositionPattern.Catcher:
					return listFielderCardPlace[(int)FIELDERS.C];
				case FielderPositionPattern.FirstBaseman:
					return listFielderCardPlace[(int)FIELDERS.First];
				case FielderPositionPattern.SecondBaseman:
					return listFielderCardPlace[(int)FIELDERS.Second];
				case FielderPositionPattern.ThirdBaseman:
					return listFielderCardPlace[(int)FIELDERS.Third];
				case FielderPositionPattern.ShortBaseman:
					return listFielderCardPlace[(int)FIELDERS.SS];
				case FielderPositionPattern.LeftFielder:
					return listFielderCardPlace[(int)FIELDERS.LF];
				case FielderPositionPattern.CenterFielder:
					return listFielderCardPlace[(int)FIELDERS.CF];
				case FielderPositionPattern.RightFielder:
					return listFielderCardPlace[(int)FIELDERS.RF];
				case FielderPositionPattern.DH:
					return listFielderCardPlace[(int)FIELDERS.DH];
				default:
					break;
			}

			return null;
		}

		/// <summary>
		/// 先発設置部取得
		/// </summary>
		private GameObject GetSPMiniCardPlace()
		{
			// This slot on the fielder view holds a copy of the pitcher whose turn is next in the
			// rotation.
			return listFielderCardPlace[(int)FIELDERS.SP];
		}

		/// <summary>
		/// マネージャー設置部取得
		/// </summary>
		private GameObject GetManagerMiniCardPlace()
		{
			return listFielderCardPlace[(int)FIELDERS.Manager];
		}

		/// <summary>
		/// ベンチ設置部取得
		/// </summary>
		private GameObject GetBenchMiniCardPlace(int index)
		{
			// Indexes 0 to 4 map to Bench1 through Bench5, list entries 10 to 14.
			return listFielderCardPlace[(int)FIELDERS.Bench1 + index];
		}

		/// <summary>
		/// 先発設置部取得
		/// </summary>
		private GameObject GetSPMiniCardPlace(int index)
		{
			// Returns the Minicard_Dummy child of the starter entry rather than the entry itself.
			return listPitcherCardPlace[(int)PITCHER.SP1 + index].FindChild("Minicard_Dummy");
		}

		private GameObject GetSPIcon(int index)
		{
			// Returns the Icon_Next child of the same starter entry that GetSPMiniCardPlace uses.
			return listPitcherCardPlace[(int)PITCHER.SP1 + index].FindChild("Icon_Next");
		}

		/// <summary>
		/// 中継ぎ設置部取得
		/// </summary>
		private GameObject GetMRMiniCardPlace(int index)
		{
			return listPitcherCardPlace[(int)PITCHER.MR1 + index].FindChild("Minicard_Dummy");
		}

		/// <summary>
		/// セットアッパー設置部取得
		/// </summary>
		private GameObject GetSUMiniCardPlace()
		{
			return listPitcherCardPlace[(int)PITCHER.SU].FindChild("Minicard_Dummy");
		}

		/// <summary>
		/// クローザー設置部取得
		/// </summary>
		private GameObject GetCLMiniCardPlace()
		{
			return listPitcherCardPlace[(int)PITCHER.CL].FindChild("Minicard_Dummy");
		}

		/// <summary>
		/// ミニカードダブルクリック時
		/// </summary>
		public void OnDoubleClickMiniCard(GameObject minicard)
		{
			// SE再生
			SeHandler.Play(SystemSeID.Click);
			MiniCardDrawer info = minicard.GetComponent<MiniCardDrawer>();
			int logo = 0;
			// The team logo is passed only for Original-rarity cards; for all others it stays 0.
			if (info.Param.Rarity == Rarity.Original)
			{
				logo = info.Param.TeamLogoId;
			}
			BigCardDispType disp_type = (isOwnteam) ? BigCardDispType.WithoutCommandOtherTeam : BigCardDispType.WithoutCommand;
			// The big card scene is opened with this panel's teamID and the player id held by the
			// clicked drawer.
			BigCardSceneWorker.AddBigCardScene(teamID, info.Info.playerId, true, disp_type, logo);
		}

		/// <summary>
		/// ミニカードダブルクリック時
		/// </summary>
		public void OnDoubleClickManagerMiniCard(GameObject minicard)
		{
			// SE再生
			SeHandler.Play(SystemSeID.Click);
			MiniCardDrawer info = minicard.GetComponent<MiniCardDrawer>();

			BigCardDispType disp_type = (isOwnteam) ? BigCardDispType.WithoutCommandOtherTeam : BigCardDispType.WithoutCommand;

			// The manager big card scene is opened with the ManagerCard held in the clicked
			// drawer's mCard.
			SceneManager.AddScene(ScenePattern.BigCard, info.mCard, disp_type);
		}
	}
}
