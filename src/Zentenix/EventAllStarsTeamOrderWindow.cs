/*
 * Shows a side-by-side view of two team orders for an All Stars event: the player's own team on
 * the visitor panel and a chosen opponent on the home panel. Opening the window starts a coroutine
 * that sends three requests in one batch: the opponent's order, the player's own order and the
 * player's team power. If any player entries need it, it then fetches original player info and
 * fills both panels. The three toggle buttons redraw both player lists from the stored responses,
 * so they depend on CoOpen having succeeded first. Tween group 3 plays when the window opens and
 * group 4 when it closes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Zentenix.Define.Player;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;
using StatusCode = Zentenix.Define.ErrorCode.StatusCode;

namespace Zentenix
{
	public class EventAllStarsTeamOrderWindow : AppUIWindow
	{
		/// <summary>
		/// Holds the widgets of one team header panel. The window creates one for each side.
		/// </summary>
		class TeamInfoObjects
		{
			public UILabel OwnerNameLabel;
			public UILabel TeamNameLabel;
			public UILabel ClassNameLabel;
			public UILabel ManagerNameLabel;
			public UILabel CostLabel;
			public GameObject CostCaption;
			public UILabel TeamPowerLabel;
			public UITexture TeamLogo;
			public GameObject WinIconObject;

			public TeamInfoObjects()
			{
			}

			/// <summary>
			/// Looks up each header widget under the given panel root. Except for the win icon,
			/// each lookup is followed at once by GetComponent.
			/// </summary>
			public void InitializeUI(GameObject parent)
			{
				this.OwnerNameLabel = UnityExtention.FindChild(parent, "Label_Owner_Name", true).GetComponent<UILabel>();
				this.TeamNameLabel = UnityExtention.FindChild(parent, "Label_Team_Name", true).GetComponent<UILabel>();
				this.ClassNameLabel = UnityExtention.FindChild(parent, "Label_Class", true).GetComponent<UILabel>();
				this.ManagerNameLabel = UnityExtention.FindChild(parent, "Label_Manager_Name", true).GetComponent<UILabel>();
				this.CostLabel = UnityExtention.FindChild(parent, "Label_Total_Cost", true).GetComponent<UILabel>();
				this.CostCaption = UnityExtention.FindChild(parent, "Label_Total_Cost_Caption", true);
				this.TeamPowerLabel = UnityExtention.FindChild(parent, "Label_Power", true).GetComponent<UILabel>();
				this.TeamLogo = UnityExtention.FindChild(parent, "Team_Logo", true).GetComponent<UITexture>();
				this.WinIconObject = UnityExtention.FindChild(parent, "Win_Icon", true);
				// The win icon is hidden at setup, and nothing later in this class shows it again.
				if (this.WinIconObject != null)
				{
					this.WinIconObject.SetActive(false);
				}
			}
		}

		/// <summary>
		/// Holds the widgets of one row in a player list. CaptionObject is the row root, and it is
		/// switched on or off to show or hide the whole row.
		/// </summary>
		class PlayerInfoObject
		{
			public GameObject CaptionObject;
			public UILabel BattingNumberLabel;
			public UILabel PositionLabel;
			public UILabel NameLabel;
			public UISprite SpecialEffect;
			public UILabel CostLabel;
			public UILabel RarityLabel;

			public PlayerInfoObject()
			{
			}

			public void InitializeUI(GameObject parent)
			{
				this.CaptionObject = parent;
				// Renaming the row is what lets the window's while loops move on: the next search
				// for "OrderListItem" no longer matches a row that has already been set up, so
				// each row is wrapped once and the loop ends when none are left.
				parent.name = "PlayerInfo";
				this.BattingNumberLabel = UnityExtention.FindChild(parent, "Label_Number", true).GetComponent<UILabel>();
				this.PositionLabel = UnityExtention.FindChild(parent, "Label_Position", true).GetComponent<UILabel>();
				this.NameLabel = UnityExtention.FindChild(parent, "Label_Player_Name", true).GetComponent<UILabel>();
				this.CostLabel = UnityExtention.FindChild(parent, "Label_Cost", true).GetComponent<UILabel>();
				this.RarityLabel = UnityExtention.FindChild(parent, "Label_Rarity", true).GetComponent<UILabel>();
				this.SpecialEffect = UnityExtention.FindChild(parent, "Special_Effect_Icon", true).GetComponent<UISprite>();
				this.SpecialEffect.gameObject.SetActive(false);
			}

			/// <summary>
			/// Fills one row from an order entry. A batting number from 1 to 9 shows the number
			/// with a batter position. Any other value, including the default -1, clears the number
			/// and chooses between pitcher and batter labels based on the position code.
			/// </summary>
			public void SetPlayerInfo(ExciteMatchPlayerOrder info, bool starting, int battingNum = -1)
			{
				if (battingNum > 0 && battingNum <= 9)
				{
					this.BattingNumberLabel.text = battingNum.ToString();
					this.PositionLabel.text = this.SetBatterPosition(info.position, starting);
				}
				else
				{
					this.BattingNumberLabel.text = string.Empty;
					// Codes above 13 are read as pitcher roles. For example, a bench entry with
					// position 6 and battingNum -1 goes to SetBatterPosition, while a pitcher
					// entry with position 24 goes to SetPitcherPosition.
					if (info.position > 13)
					{
						this.PositionLabel.text = this.SetPitcherPosition(info.position);
					}
					else
					{
						this.PositionLabel.text = this.SetBatterPosition(info.position, starting);
					}
				}
				// The name, cost and rarity come from the spec looked up by card id and original
				// player id. The name is built with the entry's team id.
				PlayerSpec playerSpec = PlayerInfoExtends.GetPlayerSpec(info.playerCardId, info.originalPlayerId);
				this.NameLabel.text = PlayerSpecExtension.GetFullName(playerSpec, info.teamId);
				this.CostLabel.text = playerSpec.Cost.ToString();
				this.RarityLabel.text = PlayerDefines.GetRarityString((Define.CommonDefine.Rarity)info.rarity);
				if (!SystemSetting.IsCBTVersion)
				{
					// The special icon is shown only when either event power is above zero. If
					// only pointEventPower is positive, it gets the "pt" sprite. If only
					// parameterEventPower is positive, it gets the "ability" sprite.
					NGUITools.SetActive(this.SpecialEffect.gameObject, (info.pointEventPower > 0 || info.parameterEventPower > 0));
					this.SpecialEffect.spriteName = ((info.pointEventPower > 0) ? "UIparts_icon_special_pt" : "UIparts_icon_special_ability");
					// When both powers are positive, this overrides the sprite chosen above with
					// the combined one.
					if (info.pointEventPower > 0 && info.parameterEventPower > 0)
					{
						this.SpecialEffect.spriteName = "UIparts_icon_special_pt_ability";
					}
				}
				else
				{
					NGUITools.SetActive(this.SpecialEffect.gameObject, false);
				}
			}

			/// <summary>
			/// Turns a fielding position code from 0 to 8 into a short position label. Any other
			/// code gives an empty string.
			/// </summary>
			private string SetBatterPosition(int position, bool starting)
			{
				string result = string.Empty;
				switch (position)
				{
				case 0:
					result = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_SHORT_POSITION_CATCHER, false);
					break;
				case 1:
					result = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_SHORT_POSITION_FIRST, false);
					break;
				case 2:
					result = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_SHORT_POSITION_SECOND, false);
					break;
				case 3:
					result = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_SHORT_POSITION_THIRD, false);
					break;
				case 4:
					result = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_SHORT_POSITION_SHORT, false);
					break;
				// Codes 5, 6 and 7 show left, center or right only for starters. Bench rows show
				// the generic outfield label for all three.
				case 5:
					result = ((!starting) ? MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_SHORT_POSITION_OUTFIELD, false) : MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_SHORT_POSITION_LEFT, false));
					break;
				case 7:
					result = ((!starting) ? MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_SHORT_POSITION_OUTFIELD, false) : MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_SHORT_POSITION_RIGHT, false));
					break;
				case 6:
					result = ((!starting) ? MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_SHORT_POSITION_OUTFIELD, false) : MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_SHORT_POSITION_CENTER, false));
					break;
				case 8:
					result = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_SHORT_POSITION_DH, false);
					break;
				}
				return result;
			}

			/// <summary>
			/// Turns a pitcher role code into a short label. Codes 14 to 19 share one label and 20
			/// to 22 share another. Any code not listed gives an empty string.
			/// </summary>
			private string SetPitcherPosition(int position)
			{
				string result = string.Empty;
				switch (position)
				{
				case 14:
				case 15:
				case 16:
				case 17:
				case 18:
				case 19:
					result = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_SHORT_POSITION_STARTING, false);
					break;
				case 20:
				case 21:
				case 22:
					result = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_SHORT_POSITION_CENTER, false);
					break;
				case 23:
					result = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_SHORT_POSITION_SETUPPER_2, false);
					break;
				case 24:
					result = MonoBehaviourSingleton<TextManager>.Instance.GetText(TextId.COMM_SHORT_POSITION_CLOSER, false);
					break;
				}
				return result;
			}
		}

		/// <summary>
		/// The visitor objects always show the player's own team, and the home objects always show
		/// the opponent.
		/// </summary>
		private TeamInfoObjects m_visitorTeamObject;
		private TeamInfoObjects m_homeTeamObject;
		private AppUIButton m_closeButton;
		private AppUIButton m_startingButton;
		private AppUIButton m_benchButton;
		private AppUIButton m_pitcherButton;
		private List<PlayerInfoObject> m_visitorPlayerInfoObjects;
		private List<PlayerInfoObject> m_homePlayerInfoObjects;
		/// <summary>
		/// These three responses are stored by CoOpen and read again by the toggle handlers. Until
		/// CoOpen succeeds they are null.
		/// </summary>
		private GetGvgOwnOrder.Response m_ownOrderResponse;
		private GetGvgOpponentTeamOrder.Response m_opponentOrderResponse;
		private GetGvgTeamPowerInfo.Response m_teamPowerInfoResponse;
		/// <summary>
		/// Set by a cast in the constructor, so the owning control must be an
		/// EventAllStarsGpSelectWindow. Its Parent is cast to the scene manager in CoOpen.
		/// </summary>
		private EventAllStarsGpSelectWindow m_Parent;

		/// <summary>
		/// Sets up the UI right away so that the buttons and row lists exist before Open is called.
		/// </summary>
		public EventAllStarsTeamOrderWindow(AppUIControl parent, GameObject go) : base(parent, go, AppUIWindow.Type.None, true, true)
		{
			this.m_Parent = (EventAllStarsGpSelectWindow)parent;
			this.InitializeUI();
		}

		/// <summary>
		/// Builds both team headers, connects the four buttons, and wraps every OrderListItem under
		/// each member list into a PlayerInfoObject. The number of rows depends on the prefab.
		/// </summary>
		public void InitializeUI()
		{
			GameObject member = null;
			this.m_visitorTeamObject = new TeamInfoObjects();
			member = UnityExtention.FindChild(this.gameObject, "Member_Visitor", true);
			this.m_visitorTeamObject.InitializeUI(member);
			this.m_homeTeamObject = new TeamInfoObjects();
			member = UnityExtention.FindChild(this.gameObject, "Member_Home", true);
			this.m_homeTeamObject.InitializeUI(member);
			this.m_closeButton = base.GetButton("Button_Return");
			this.m_closeButton.onClick += new AppUIEventHandler(this.OnClickCloseButton);
			this.m_startingButton = base.GetButton("Toggle_Starting_Member");
			this.m_startingButton.onClick += new AppUIEventHandler(this.OnClickStartingButton);
			this.m_benchButton = base.GetButton("Toggle_Sub");
			this.m_benchButton.onClick += new AppUIEventHandler(this.OnClickBenchButton);
			this.m_pitcherButton = base.GetButton("Toggle_Pitcher");
			this.m_pitcherButton.onClick += new AppUIEventHandler(this.OnClickPitcherButton);
			member = UnityExtention.FindGo(this.gameObject, "Member_Visitor/Member_List");
			GameObject orderListItem = null;
			this.m_visitorPlayerInfoObjects = new List<PlayerInfoObject>();
			// This loop ends only because PlayerInfoObject.InitializeUI renames each found item.
			// Without that rename, FindChild would keep returning the same row.
			while ((orderListItem = UnityExtention.FindChild(member, "OrderListItem", true)) != null)
			{
				PlayerInfoObject playerInfoObject = new PlayerInfoObject();
				playerInfoObject.InitializeUI(orderListItem);
				this.m_visitorPlayerInfoObjects.Add(playerInfoObject);
			}
			member = UnityExtention.FindGo(this.gameObject, "Member_Home/Member_List");
			orderListItem = null;
			this.m_homePlayerInfoObjects = new List<PlayerInfoObject>();
			while ((orderListItem = UnityExtention.FindChild(member, "OrderListItem", true)) != null)
			{
				PlayerInfoObject playerInfoObject = new PlayerInfoObject();
				playerInfoObject.InitializeUI(orderListItem);
				this.m_homePlayerInfoObjects.Add(playerInfoObject);
			}
		}

		/// <summary>
		/// Opens the base window first, then loads and fills the content in a coroutine that runs
		/// on the application core.
		/// </summary>
		public override void Open(object args)
		{
			base.Open();
			MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(this.CoOpen(args));
		}

		/// <summary>
		/// The requests and all panel setup happen in one sequence. The window is enabled only at
		/// the end, after every status check has passed.
		/// </summary>
		private IEnumerator CoOpen(object args)
		{
			// The argument must be a boxed long holding the opponent team id. Unboxing any other
			// type throws InvalidCastException.
			long opponentTeamId = (long)args;
			EventAllStarsSceneManager manager = (EventAllStarsSceneManager)this.m_Parent.Parent;
			int currentEventId = manager.GetCurrentEventId();
			// Sets the starting-member toggle so the selected tab matches the starter lists filled
			// further down.
			this.m_startingButton.gameObject.GetComponent<UIToggle>().value = true;
			ProtocolServiceList serviceList = new ProtocolServiceList();
			serviceList.Add(this.CreateServiceGetGvgOpponentTeamOrder(currentEventId, opponentTeamId));
			serviceList.Add(this.CreateServiceGetGvgOwnOrder(currentEventId));
			serviceList.Add(this.CreateServiceGetGvgTeamPowerInfo(currentEventId));
			if (serviceList.Count > 0)
			{
				// Sends the three requests as one batch and waits for all of them. If the batch
				// fails, the coroutine stops and no panel is filled.
				ExecMultiApi multiApi = ProtocolManager.RequestMulti(serviceList, false);
				yield return MonoBehaviourSingleton<ApplicationCore>.Instance.WaitTask(multiApi);
				if (!multiApi.isSuccess)
				{
					yield break;
				}
			}
			// The responses are checked in this order: opponent order, own order, team power. The
			// first non-zero status shows an error dialog whose button closes the window.
			this.m_opponentOrderResponse = (GetGvgOpponentTeamOrder.Response)serviceList.GetServiceResponse<GetGvgOpponentTeamOrder>();
			if (this.m_opponentOrderResponse.status != 0)
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((StatusCode)this.m_opponentOrderResponse.status, delegate(SystemDialogManager.Button s)
				{
					this.Close();
				}, false);
				yield break;
			}
			this.m_ownOrderResponse = (GetGvgOwnOrder.Response)serviceList.GetServiceResponse<GetGvgOwnOrder>();
			if (this.m_ownOrderResponse.status != 0)
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((StatusCode)this.m_ownOrderResponse.status, delegate(SystemDialogManager.Button s)
				{
					this.Close();
				}, false);
				yield break;
			}
			this.m_teamPowerInfoResponse = (GetGvgTeamPowerInfo.Response)serviceList.GetServiceResponse<GetGvgTeamPowerInfo>();
			if (this.m_teamPowerInfoResponse.status != 0)
			{
				MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((StatusCode)this.m_teamPowerInfoResponse.status, delegate(SystemDialogManager.Button s)
				{
					this.Close();
				}, false);
				yield break;
			}
			// Gathers original player ids from all six lists of both teams into parallel id lists,
			// so one request can cover every player shown.
			List<long> originalIds = new List<long>();
			List<long> teamIds = new List<long>();
			ExciteMatchTeamOrder opponentOrder = this.m_opponentOrderResponse.order;
			ProtocolCommon.CollectOriginalPlayerId(opponentOrder.starters, originalIds, teamIds);
			ProtocolCommon.CollectOriginalPlayerId(opponentOrder.benchFielders, originalIds, teamIds);
			ProtocolCommon.CollectOriginalPlayerId(opponentOrder.pitchers, originalIds, teamIds);
			ExciteMatchTeamOrder ownOrder = this.m_ownOrderResponse.order;
			ProtocolCommon.CollectOriginalPlayerId(ownOrder.starters, originalIds, teamIds);
			ProtocolCommon.CollectOriginalPlayerId(ownOrder.benchFielders, originalIds, teamIds);
			ProtocolCommon.CollectOriginalPlayerId(ownOrder.pitchers, originalIds, teamIds);
			// The request is skipped when there are no original ids. If it runs, a non-zero status
			// closes the window the same way as above.
			if (originalIds.Count > 0)
			{
				GetOriginalPlayerInfo requestOriginalPlayer = ProtocolCommon.GetOriginalPlayerInfo(originalIds, teamIds, null);
				yield return MonoBehaviourSingleton<ApplicationCore>.Instance.WaitTask(requestOriginalPlayer);
				if (requestOriginalPlayer.response.status != 0)
				{
					MonoBehaviourSingleton<SystemDialogManager>.Instance.ShowStatusErrorDialog((StatusCode)requestOriginalPlayer.response.status, delegate(SystemDialogManager.Button s)
					{
						this.Close();
					}, false);
					yield break;
				}
			}
			// If no manager spec is found, the manager name is left blank instead of failing.
			ManagerSpec managerSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetManagerSpec(this.m_opponentOrderResponse.order.managerCardId);
			this.m_homeTeamObject.TeamNameLabel.text = this.m_opponentOrderResponse.team.teamName;
			// Turning off the name label's collider means a tap on the team name gets no response.
			BoxCollider colider = this.m_homeTeamObject.TeamNameLabel.gameObject.GetComponent<BoxCollider>();
			if (colider != null)
			{
				colider.enabled = false;
			}
			this.m_homeTeamObject.OwnerNameLabel.text = this.m_opponentOrderResponse.team.ownerName;
			this.m_homeTeamObject.ClassNameLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetPennantClassName((Define.CommonDefine.League)this.m_opponentOrderResponse.team.leagueRank);
			// The total cost text is still set, but the label and its caption are hidden, so no
			// cost is shown.
			this.m_homeTeamObject.CostLabel.text = this.m_opponentOrderResponse.order.totalCost.ToString();
			this.m_homeTeamObject.CostLabel.enabled = false;
			this.m_homeTeamObject.CostCaption.SetActive(false);
			this.m_homeTeamObject.ManagerNameLabel.text = ((managerSpec != null) ? managerSpec.FullName : string.Empty);
			this.m_homeTeamObject.TeamPowerLabel.text = this.m_opponentOrderResponse.team.teamPower.ToString();
			MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(this.m_homeTeamObject.TeamLogo, this.m_opponentOrderResponse.team.teamLogo, false, null);
			this.SettingPlayerOrderList(this.m_homePlayerInfoObjects, this.m_opponentOrderResponse.order.starters, true);
			// The visitor header reads name, owner, class and logo from the locally held user and
			// team info. Only the team power comes from the server response.
			UserInfo userInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo;
			TeamInfo teamInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo;
			managerSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetManagerSpec(this.m_ownOrderResponse.order.managerCardId);
			EventAllStarsTopWindow topWindow = (EventAllStarsTopWindow)manager.GetWindow(EventAllStarsSceneManager.WindowType.Top);
			this.m_visitorTeamObject.TeamNameLabel.text = userInfo.teamName;
			colider = this.m_visitorTeamObject.TeamNameLabel.gameObject.GetComponent<BoxCollider>();
			if (colider != null)
			{
				colider.enabled = false;
			}
			this.m_visitorTeamObject.OwnerNameLabel.text = userInfo.ownerName;
			this.m_visitorTeamObject.ClassNameLabel.text = MonoBehaviourSingleton<TextManager>.Instance.GetPennantClassName((Define.CommonDefine.League)teamInfo.leagueRankType);
			this.m_visitorTeamObject.CostLabel.text = this.m_ownOrderResponse.order.totalCost.ToString();
			this.m_visitorTeamObject.CostLabel.enabled = false;
			this.m_visitorTeamObject.CostCaption.SetActive(false);
			this.m_visitorTeamObject.ManagerNameLabel.text = ((managerSpec != null) ? managerSpec.FullName : string.Empty);
			this.m_visitorTeamObject.TeamPowerLabel.text = this.m_teamPowerInfoResponse.strengthValue.ToString();
			MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(this.m_visitorTeamObject.TeamLogo, teamInfo.teamIcon, false, null);
			this.SettingPlayerOrderList(this.m_visitorPlayerInfoObjects, this.m_ownOrderResponse.order.starters, true);
			// Only tweens in group 3 are replayed. Resetting each one before playing it makes the
			// opening animation start from the beginning every time.
			UITweener[] tweens = this.gameObject.GetComponentsInChildren<UITweener>();
			tweens = Array.FindAll<UITweener>(tweens, (UITweener x) => x.tweenGroup == 3);
			UITweener[] array = tweens;
			for (int i = 0; i < array.Length; i++)
			{
				UITweener tween = array[i];
				tween.ResetToBeginning();
				tween.PlayForward();
			}
			// The window becomes enabled only here, after every request has succeeded and both
			// panels are filled.
			base.Enabled = true;
		}

		/// <summary>
		/// Closes the base window and then plays the tweens in group 4 from their start.
		/// </summary>
		public void CloseWindow()
		{
			base.Close();
			UITweener[] tweens = this.gameObject.GetComponentsInChildren<UITweener>();
			tweens = Array.FindAll<UITweener>(tweens, (UITweener x) => x.tweenGroup == 4);
			UITweener[] array = tweens;
			for (int i = 0; i < array.Length; i++)
			{
				UITweener tween = array[i];
				tween.ResetToBeginning();
				tween.PlayForward();
			}
		}

		private void OnClickCloseButton(object sender, object args)
		{
			this.CloseWindow();
		}

		/// <summary>
		/// Starters pass true, so the rows are numbered from 1 in order and the outfield shows its
		/// specific positions.
		/// </summary>
		private void OnClickStartingButton(object sender, object args)
		{
			this.SettingPlayerOrderList(this.m_visitorPlayerInfoObjects, this.m_ownOrderResponse.order.starters, true);
			this.SettingPlayerOrderList(this.m_homePlayerInfoObjects, this.m_opponentOrderResponse.order.starters, true);
		}

		/// <summary>
		/// Bench lists pass false, so no numbers are shown and outfielders get the generic outfield
		/// label.
		/// </summary>
		private void OnClickBenchButton(object sender, object args)
		{
			this.SettingPlayerOrderList(this.m_visitorPlayerInfoObjects, this.m_ownOrderResponse.order.benchFielders, false);
			this.SettingPlayerOrderList(this.m_homePlayerInfoObjects, this.m_opponentOrderResponse.order.benchFielders, false);
		}

		/// <summary>
		/// Pitcher lists pass false, so each row's label comes from its position code, which above
		/// 13 gives the pitcher roles.
		/// </summary>
		private void OnClickPitcherButton(object sender, object args)
		{
			this.SettingPlayerOrderList(this.m_visitorPlayerInfoObjects, this.m_ownOrderResponse.order.pitchers, false);
			this.SettingPlayerOrderList(this.m_homePlayerInfoObjects, this.m_opponentOrderResponse.order.pitchers, false);
		}

		private GetGvgOwnOrder CreateServiceGetGvgOwnOrder(int eventId)
		{
			return new GetGvgOwnOrder
			{
				request = 
				{
					eventId = eventId
				}
			};
		}

		/// <summary>
		/// The event id and the opponent team id both go into the request object set up by the
		/// constructor of the service.
		/// </summary>
		private GetGvgOpponentTeamOrder CreateServiceGetGvgOpponentTeamOrder(int eventId, long opponentTeamId)
		{
			return new GetGvgOpponentTeamOrder
			{
				request = 
				{
					eventId = eventId,
					teamId = opponentTeamId
				}
			};
		}

		private GetGvgTeamPowerInfo CreateServiceGetGvgTeamPowerInfo(int eventId)
		{
			return new GetGvgTeamPowerInfo
			{
				request = 
				{
					eventId = eventId
				}
			};
		}

		/// <summary>
		/// Fills the rows in order from the order list and hides any row beyond the end of the
		/// list. For example, with 12 rows and 9 starters, rows 1 to 9 show batting numbers 1 to 9
		/// and rows 10 to 12 are hidden.
		/// </summary>
		private void SettingPlayerOrderList(List<PlayerInfoObject> targetList, List<ExciteMatchPlayerOrder> orderList, bool starting)
		{
			int orderIndex = 0;
			foreach (PlayerInfoObject row in targetList)
			{
				// Because orderIndex stops growing once the list runs out, every row after that
				// point is hidden. An empty list hides all rows.
				if (orderIndex >= orderList.Count)
				{
					row.CaptionObject.SetActive(false);
				}
				else
				{
					row.CaptionObject.SetActive(true);
					// A starter list longer than nine entries gives numbers above 9. SetPlayerInfo
					// treats those the same as -1 and shows no number.
					int battingNum = starting ? (orderIndex + 1) : -1;
					row.SetPlayerInfo(orderList[orderIndex], starting, battingNum);
					orderIndex++;
				}
			}
		}

		private void AddOriginalPlayerToList(List<ExciteMatchPlayerOrder> orders, List<long> teamIds, List<long> originalIds)
		{
			IEnumerable<ExciteMatchPlayerOrder> ordersWithOriginal = 
				from x in orders
				where x.originalPlayerId > 0L
				select x;
			foreach (ExciteMatchPlayerOrder order in ordersWithOriginal)
			{
				teamIds.Add(order.playerCardId);
				originalIds.Add(order.originalPlayerId);
			}
		}
	}
}
