/*
 * Shows a confirmation popup for a fan club plan, either to run a plan or to cancel a booked one,
 * and fills a plan's prize summary. A ConfirmPanelOpen cue supplies the plan schedule; the handler
 * stores the mode, plan id and frame id, fills every widget, then opens the panel. Button handlers
 * later read that stored state: decide posts an execute or cancel request cue and closes, while
 * cancel hands input back to the panel underneath. FanClubPlanDetailValues turns a
 * FanPlanningListSpec into an icon, a name and win/lose prize labels. Text with placeholders is
 * built by calling SetWildCard first and then reading the text with GetText.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	public class FanClubPlanConfirmPanel : UIElement, ICueReceiverBase, ICueReceiver<FanClubCue>
	{
		[System.Serializable]
		public class PanelWidget
		{
			public FanClubPlanDetailValues PlanDetail;
			public UILabel OwnRank;
			public UILabel EnemyRank;
			public GameObject OwnMiniCard;
			public GameObject EnemyMiniCard;
			public UISprite OwnTeamLogo;
			public UISprite EnemyTeamLogo;
			public UILabel ScoreLine;
			public GameObject ConfirmItem;
			public GameObject CancelItem;
		}

		[System.Serializable]
		public class ScheduleWidget
		{
			public GameObject PlaceHome;
			public GameObject PlaceVisitor;
			public UILabel GameSchedule;
			public UILabel GameCount;
			public UISprite EnemyTeamLogo;
			public UILabel EnemyTeamName;
			public UILabel ScheduleLabel;
		}

		public PanelWidget widget;
		public ScheduleWidget schedule;
		public GameObject miniCard;
		public GameObject EmptyCard;
		public UIButton DecideButton;
		public UIButton CancelButton;

		/// <summary>
		/// Built on the first cue received, not in Start, and maps cue ids to handlers.
		/// </summary>
		private Cue.CallBackTable<FanClubCue> callBackTable;
		/// <summary>
		/// Set by the open cue; decides which header is shown, which request the decide button
		/// posts and which panel regains input on cancel.
		/// </summary>
		private FanClubCue.ConfirmPanelType panelType;
		private int selectPlanId = 0;
		/// <summary>
		/// Sent as the payload of the cancel request, whereas the execute request sends
		/// selectPlanId.
		/// </summary>
		private long frameId = 0;
		private FanClubSchedulePanel underPanel;
		private FanClubMainPanel mainPanel;

		/// <summary>
		/// The button handlers use underPanel and mainPanel, so both are looked up here before any
		/// click can reach them.
		/// </summary>
		private void Start()
		{
			AddCueReceiver(Cue.Stream.FanClub, this);
			EventDelegate.Add(DecideButton.onClick, new EventDelegate.Callback(OnClickDecideButton));
			EventDelegate.Add(CancelButton.onClick, new EventDelegate.Callback(OnClickCancel));
			underPanel = UIElement.FindElement<FanClubSchedulePanel>();
			mainPanel = UIElement.FindElement<FanClubMainPanel>();
		}

		public override void OnDestroy()
		{
			RemoveCueReceiver(this);
			miniCard = null;
			EmptyCard = null;
			base.OnDestroy();
		}

		/// <summary>
		/// Input stays blocked through the 0.3 second delay, the sound and the base open animation,
		/// so a click cannot land on a half-opened panel.
		/// </summary>
		protected override IEnumerator CoOpen(object o)
		{
			AllowInput = false;
			yield return new WaitForSeconds(0.30000001f);
			SeHandler.Instance.Play(3);
			yield return StartCoroutine(base.CoOpen(o));
			AllowInput = true;
		}

		/// <summary>
		/// Only ConfirmPanelOpen is registered in the table, so other FanClub cues are passed to
		/// Execute with no entry of their own.
		/// </summary>
		public void OnReceivedCue(FanClubCue cue)
		{
			if (callBackTable == null)
			{
				callBackTable = new Cue.CallBackTable<FanClubCue>
				{
					{
						FanClubCue.Id.ConfirmPanelOpen,
						OnReceivedCue_ConfirmPanelOpen
					}
				};
			}
			callBackTable.Execute(cue);
		}

		private void OnReceivedCue_ConfirmPanelOpen(FanClubCue cue)
		{
			// The id fields are stored before PanelSet and Open, because the button handlers read
			// them later.
			FanClubCue.ConfirmParamParam confirmParamParam = (FanClubCue.ConfirmParamParam)cue.parameter;
			panelType = confirmParamParam.panelType;
			if (panelType == FanClubCue.ConfirmPanelType.PlanCancel)
			{
				// Locks the main panel while a cancel is confirmed; OnClickCancel unlocks it again
				// with true.
				mainPanel.AutoAllowInputSet(false);
			}
			selectPlanId = confirmParamParam.planSchedule.planId;
			frameId = confirmParamParam.frameId;
			PanelSet(confirmParamParam.planSchedule);
			Open();
		}

		private void PanelSet(FanClubPlanSchedule res)
		{
			if (panelType == FanClubCue.ConfirmPanelType.PlanConfirm)
			{
				widget.CancelItem.SetActive(false);
				widget.ConfirmItem.SetActive(true);
			}
			else
			{
				widget.CancelItem.SetActive(true);
				widget.ConfirmItem.SetActive(false);
			}
			FanPlanningListSpec fanPlanningListSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetFanPlanningListSpec(res.planId);
			widget.PlanDetail.PlanDetailSet(fanPlanningListSpec);
			// GameCountArg must be set before GetText reads the game-number text.
			SetWildCard(TextWildCard.GameCountArg, res.gameCnt.ToString());
			schedule.GameCount.text = GetText(TextId.PENNANT_GAME_NUMBER_WC);
			schedule.EnemyTeamName.text = res.targetFanClubPlanMatch.teamName;
			UITeamName.SetShiftOwnerInformation(schedule.EnemyTeamName.gameObject, res.targetFanClubPlanMatch.teamName, res.targetFanClubPlanMatch.team_id);
			// A stadium value of 1 shows the home marker; any other value shows the visitor
			// marker.
			if (res.stadium == 1)
			{
				schedule.PlaceHome.SetActive(true);
				schedule.PlaceVisitor.SetActive(false);
			}
			else
			{
				schedule.PlaceHome.SetActive(false);
				schedule.PlaceVisitor.SetActive(true);
			}
			MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(schedule.EnemyTeamLogo, res.targetFanClubPlanMatch.teamLogo);
			MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(widget.EnemyTeamLogo, res.targetFanClubPlanMatch.teamLogo);
			MonoBehaviourSingleton<TeamLogoManager>.Instance.SetTeamLogoWidget(widget.OwnTeamLogo, res.ownFanClubPlanMatch.teamLogo);
			schedule.GameSchedule.text = res.startTime;
			string startTime = res.startTime;
			string format = "MM/dd HH:mm";
			// startTime must match "MM/dd HH:mm" exactly or ParseExact throws; the invariant
			// culture keeps "/" and ":" literal. "\n" splits it onto two lines, e.g. "04/07 18:00" shows
			// as "04/07", then "18:00".
			string scheduleText = System.DateTime.ParseExact(startTime, format, System.Globalization.CultureInfo.InvariantCulture).ToString("MM/dd\nHH:mm");
			schedule.ScheduleLabel.text = scheduleText;
			// Rank is set twice, and each GetText follows its own SetWildCard, so the own and
			// enemy labels get different ranks.
			SetWildCard(TextWildCard.Rank, res.ownFanClubPlanMatch.rank.ToString());
			widget.OwnRank.text = GetText(TextId.FANCLUB_RANK);
			SetWildCard(TextWildCard.Rank, res.targetFanClubPlanMatch.rank.ToString());
			widget.EnemyRank.text = GetText(TextId.FANCLUB_RANK);
			TeamInfo teamInfo = MonoBehaviourSingleton<ApplicationModel>.Instance.teamInfo;
			// The win/lose/draw line is shown only outside the beginner season and when
			// interleagueRank is 0 or less; otherwise it is cleared.
			if (!MonoBehaviourSingleton<ApplicationModel>.Instance.CheckBegginerSeason() && teamInfo.interleagueRank <= 0)
			{
				SetWildCard(TextWildCard.Win, res.win.ToString());
				SetWildCard(TextWildCard.Lose, res.lose.ToString());
				SetWildCard(TextWildCard.Draw, res.draw.ToString());
				widget.ScoreLine.text = GetText(TextId.FANCLUB_SCORELINE);
			}
			else
			{
				widget.ScoreLine.text = string.Empty;
			}
			MiniCardSet(widget.OwnMiniCard, res.ownFanClubPlanMatch.playerInfo, res.ownFanClubPlanMatch.team_id, res.ownFanClubPlanMatch.teamLogo);
			// Passing true marks the enemy card as another player's card and gives it a different
			// double-click cue.
			MiniCardSet(widget.EnemyMiniCard, res.targetFanClubPlanMatch.playerInfo, res.targetFanClubPlanMatch.team_id, res.targetFanClubPlanMatch.teamLogo, true);
		}

		/// <summary>
		/// Rebuilds one card slot: old children are destroyed, then an empty placeholder or a mini
		/// card is added.
		/// </summary>
		private void MiniCardSet(GameObject cardArea, PlayerInfo info, long teamId, int teamLogoId, bool targetPlayer = false)
		{
			int childCount = cardArea.gameObject.transform.childCount;
			// childCount is read once before the loop; Unity's Destroy only takes effect at the
			// end of the frame, so GetChild(i) still finds each child here.
			for (int i = 0; i < childCount; i++)
			{
				Transform child = cardArea.gameObject.transform.GetChild(i);
				Object.Destroy(child.gameObject);
			}
			// A card id and an original player id that are both 0 mean no player, so the empty
			// placeholder is shown and no double-click action is attached.
			if (info.cardId == 0 && info.originalPlayerId == 0)
			{
				GameObject emptyCardObject = AddChild(cardArea, EmptyCard);
				emptyCardObject.SetActive(true);
				return;
			}
			GameObject miniCardObject = AddChild(cardArea, miniCard);
			MiniCardDrawer drawer = miniCardObject.GetComponent<MiniCardDrawer>();
			drawer.EnableDragAndDrop = false;
			// Only original players' cards get the team logo set before SetPlayerInfo is called.
			if (info.IsOriginal())
			{
				drawer.SetOriginalTeamLogo(teamLogoId);
			}
			drawer.SetPlayerInfo(info);
			// The delegates below capture this param, so a double-click posts the values this card
			// was built with.
			FanClubCue.OpenBigCardParam param = new FanClubCue.OpenBigCardParam
			{
				playerId = info.playerId,
				teamId = teamId,
				teamLogoId = teamLogoId
			};
			if (!targetPlayer)
			{
				drawer.OnDoubleClickAction = delegate
				{
					PostCue(new FanClubCue(Cue.Category.Data, FanClubCue.Id.PlayerBigCardInfo).With(param));
				};
			}
			else
			{
				drawer.SetOthersCard();
				drawer.OnDoubleClickAction = delegate
				{
					PostCue(new FanClubCue(Cue.Category.Data, FanClubCue.Id.OtherPlayerBigCardInfo).With(param));
				};
			}
		}

		/// <summary>
		/// In PlanConfirm mode the selected plan id is sent; in any other mode the frame id is sent
		/// as a cancel request.
		/// </summary>
		private void OnClickDecideButton()
		{
			if (panelType == FanClubCue.ConfirmPanelType.PlanConfirm)
			{
				PostCue(new FanClubCue(Cue.Category.UI, FanClubCue.Id.PlanExecuteRequest).With(selectPlanId));
			}
			else
			{
				PostCue(new FanClubCue(Cue.Category.UI, FanClubCue.Id.PlanChancelRequest).With(frameId));
			}
			Close();
		}

		/// <summary>
		/// In PlanConfirm mode input goes back to the schedule panel; otherwise the main panel is
		/// unlocked, undoing the false set when the cancel popup opened.
		/// </summary>
		private void OnClickCancel()
		{
			SeHandler.Instance.Play(1);
			if (panelType == FanClubCue.ConfirmPanelType.PlanConfirm)
			{
				underPanel.AutoAllowInputSet();
			}
			else
			{
				mainPanel.AutoAllowInputSet(true);
			}
		}
	}

	public class FanClubPlanDetailValues : MonoBehaviourExtends
	{
		public enum PrizeType
		{
			Member = 0,
			YP = 1,
			Item = 2,
			Popular = 3
		}

		/// <summary>
		/// In YP and Member prizes value1 is the amount. In Item prizes value1 is the item id and
		/// value2 the count. In Popular prizes value1 is the number and value2 the popularity
		/// value.
		/// </summary>
		public class PrizeTypeValue
		{
			public PrizeType type;

			public int value1;

			public int value2;
		}

		[System.Serializable]
		public class PlanItems
		{
			public UISprite ItemIcon;
			public UILabel Name;
			public UILabel[] WinLabel;
			public UILabel[] LoseLabel;
			public UIButton SelectButton;
			public GameObject LvCap;
			public UILabel LvLabel;
		}

		public PlanItems plan;
		private System.Action<bool, int> ClickAction;

		/// <summary>
		/// When the plan's InstLevel is above lv, the level cap is shown and clicks report false.
		/// For example, InstLevel 5 with lv 3 shows the cap and calls act(false, PlanId). Each call
		/// adds another onClick handler to SelectButton.
		/// </summary>
		public void PlanDetailSet(FanPlanningListSpec info, int lv, System.Action<bool, int> act)
		{
			ClickAction = act;
			bool enable = true;
			if (info.InstLevel > lv)
			{
				SetWildCard(TextWildCard.Level, info.InstLevel.ToString());
				plan.LvLabel.text = GetText(TextId.FANCLUB_AVAILABLE_LV);
				plan.LvCap.SetActive(true);
				enable = false;
			}
			EventDelegate.Add(plan.SelectButton.onClick, delegate
			{
				SeHandler.Instance.Play(0);
				ClickAction(enable, info.PlanId);
			});
			PlanDetailSet(info);
		}

		/// <summary>
		/// Prizes are collected in a fixed order: YP, item, members, popularity. A prize is added
		/// only when its amounts are above 0. Item prizes need both a count and an id, and
		/// popularity prizes need both a number and a value.
		/// </summary>
		public void PlanDetailSet(FanPlanningListSpec info)
		{
			plan.ItemIcon.spriteName = info.ImageId;
			plan.Name.text = info.Name;
			List<PrizeTypeValue> list = new List<PrizeTypeValue>();
			if (info.WinYp > 0)
			{
				list.Add(new PrizeTypeValue
				{
					type = PrizeType.YP,
					value1 = info.WinYp
				});
			}
			if (info.WinItem > 0 && info.WinItemId > 0)
			{
				list.Add(new PrizeTypeValue
				{
					type = PrizeType.Item,
					value1 = info.WinItemId,
					value2 = info.WinItem
				});
			}
			if (info.WinFanClub > 0)
			{
				list.Add(new PrizeTypeValue
				{
					type = PrizeType.Member,
					value1 = info.WinFanClub
				});
			}
			if (info.WinPlayerPopularityNum > 0 && info.WinPlayerPopularity > 0)
			{
				list.Add(new PrizeTypeValue
				{
					type = PrizeType.Popular,
					value1 = info.WinPlayerPopularityNum,
					value2 = info.WinPlayerPopularity
				});
			}
			List<PrizeTypeValue> source = new List<PrizeTypeValue>();
			if (info.LoseYp > 0)
			{
				source.Add(new PrizeTypeValue
				{
					type = PrizeType.YP,
					value1 = info.LoseYp
				});
			}
			if (info.LoseItem > 0 && info.LoseItemId > 0)
			{
				source.Add(new PrizeTypeValue
				{
					type = PrizeType.Item,
					value1 = info.LoseItemId,
					value2 = info.LoseItem
				});
			}
			if (info.LoseFanClub > 0)
			{
				source.Add(new PrizeTypeValue
				{
					type = PrizeType.Member,
					value1 = info.LoseFanClub
				});
			}
			if (info.LosePlayerPopularityNum > 0 && info.LosePlayerPopularity > 0)
			{
				source.Add(new PrizeTypeValue
				{
					type = PrizeType.Popular,
					value1 = info.LosePlayerPopularityNum,
					value2 = info.LosePlayerPopularity
				});
			}
			// The loop length comes from WinLabel, and LoseLabel is read with the same index, so
			// it needs at least as many entries. With two win prizes (YP, members) and three
			// labels, the labels show YP, then members, then empty. Prizes past the last label are
			// not shown.
			for (int i = 0; i < plan.WinLabel.Length; i++)
			{
				if (list.Count > i)
				{
					plan.WinLabel[i].text = PrizeDataSet(list[i]);
				}
				else
				{
					plan.WinLabel[i].text = string.Empty;
				}
				if (source.Count > i)
				{
					plan.LoseLabel[i].text = PrizeDataSet(source[i]);
				}
				else
				{
					plan.LoseLabel[i].text = string.Empty;
				}
			}
		}

		/// <summary>
		/// Builds one prize line. The wildcards are set right before GetText, so each line uses its
		/// own values.
		/// </summary>
		private string PrizeDataSet(PrizeTypeValue info)
		{
			string result = string.Empty;
			switch (info.type)
			{
			case PrizeType.Member:
				SetWildCard(TextWildCard.FanClubCount, info.value1.ToString());
				result = GetText(TextId.FANCLUB_REWARD_MEMBER_WC);
				break;
			case PrizeType.YP:
				SetWildCard(TextWildCard.YellowPeper, info.value1.ToString());
				result = GetText(TextId.COMM_GET_YP_WC);
				break;
			case PrizeType.Item:
			{
				ItemSpec itemSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetItemSpec(info.value1);
				// An item id with no spec leaves the result as an empty string, so that label
				// stays blank.
				if (itemSpec != null)
				{
					SetWildCard(TextWildCard.ItemName, itemSpec.Name);
					SetWildCard(TextWildCard.Num, info.value2.ToString());
					result = GetText(TextId.FANCLUB_REWARD_ITEM_WC);
				}
				break;
			}
			case PrizeType.Popular:
				SetWildCard(TextWildCard.PopularityNum, info.value1.ToString());
				SetWildCard(TextWildCard.PopularityValue, info.value2.ToString());
				result = GetText(TextId.FANCLUB_REWARD_POPULAR_WC);
				break;
			}
			return result;
		}
	}
}
