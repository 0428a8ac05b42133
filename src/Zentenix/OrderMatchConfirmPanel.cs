/*
 * Fills and opens a confirmation panel that shows an event match's entry conditions next to the
 * player's current team breakdown. Start subscribes the panel to the TeamOrganization cue stream.
 * An OrderMatchConfirmButton cue stores the cue's TeamOrganizationInfo in the team field, fills
 * the panel from its Excite.Info and then opens it. UpdatePanel writes the term and the condition
 * names for each level, hides the three breakdown groups and shows the one picked by the first
 * condition's type. Every breakdown method reads the team field, so each one needs
 * OnReceivedCue_PanelOpen to have run first.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define;
using Zentenix.Define.Player;

namespace Zentenix
{
	//  イベントエキサイトマッチ詳細確認画面
	public class OrderMatchConfirmPanel : UIElement, ICueReceiverBase, ICueReceiver<TeamOrganizationCue>
	{
		// 表示情報・対象ウィジェットグループ
		[Serializable]
		public class WidgetsGroup
		{
			public UILabel ConditionName;
			public UILabel TeamInformation;
			public UILabel BeginnerLabel;
			public UILabel IntermediateLabel;
			public UILabel AdvancedLabel;
			/// <summary>
			/// Indexed by each condition's level value, so it needs an entry for every level the
			/// condition list can contain.
			/// </summary>
			public GameObject[] ClearIcons;
		}
		[Serializable]
		public class PositionWidgets
		{
			public GameObject Obj;
			public UILabel TotalCost;
			public UILabel TotalCostDetail;
			/// <summary>
			/// PositionCosts, On and Off are indexed in the order team.CostByPosition enumerates,
			/// so each needs at least as many entries as that collection.
			/// </summary>
			public UILabel[] PositionCosts;
			public GameObject[] On;
			public GameObject[] Off;
			
		}

		[Serializable]
		public class CostWidgets
		{
			public GameObject Obj;
			public UILabel TotalCost;
			public UILabel TotalCostDetail;
			/// <summary>
			/// FielderCosts and PitcherCosts are written at index cost-1 for costs 1 to 10, so each
			/// needs ten entries.
			/// </summary>
			public UILabel[] FielderCosts;
			public UILabel[] PitcherCosts;
		}

		[Serializable]
		public class TeamWidgets
		{
			public GameObject Obj;
			public UILabel TotalCost;
			public UILabel TotalCostDetail;
			/// <summary>
			/// Rows are filled in the order GetNPBSortingOrder returns teams, one row per team.
			/// </summary>
			public TeamListWidgets[] List;
		}

        [Serializable]
        public class TeamListWidgets
        {
            public GameObject On;
            public GameObject Off;
            public UILabel TeamName;
            public UILabel Fielder;
            public UILabel Pitcher;
        }
        [Serializable]
        public class ButtonGroup
        {
            public UIButton Close;
		}

		// 表示情報
		public WidgetsGroup Widgets;

		// 表示情報2
		public PositionWidgets PositionItem;

		public CostWidgets CostItem;

		public TeamWidgets TeamItem;

		// ボタン類
		public ButtonGroup Buttons;

        /// <summary>
        /// Maps each team number to the text id shown in the team grid; a team from the sorting
        /// order that is missing here makes the dictionary indexer throw KeyNotFoundException.
        /// </summary>
        public Dictionary<TeamNo, string> TeamName = new Dictionary<TeamNo, string>
        {
            {TeamNo.SEIBU,			TextId.COMM_NPB_TEAM_SEIBU},
            {TeamNo.SOFTBANK,		TextId.COMM_SHORT_NPB_TEAM_SOFTBANK},
            {TeamNo.NIPPONHAM,		TextId.COMM_SHORT_NPB_TEAM_NIPPONHAMU},
            {TeamNo.LOTTE,			TextId.COMM_SHORT_NPB_TEAM_LOTTE},
            {TeamNo.ORIX,			TextId.COMM_SHORT_NPB_TEAM_ORIX},
            {TeamNo.RAKUTEN,		TextId.COMM_NPB_TEAM_RAKUTEN},
            {TeamNo.CHUNICHI,		TextId.COMM_NPB_TEAM_CHUNICHI},
            {TeamNo.YAKULT,		    TextId.COMM_SHORT_NPB_TEAM_YAKLT},
            {TeamNo.GIANTS,		    TextId.COMM_NPB_TEAM_KYOJIN},
            {TeamNo.HANSHIN,		TextId.COMM_NPB_TEAM_HANSHIN},
            {TeamNo.HIROSHIMA,		TextId.COMM_NPB_TEAM_HIROSHIMA},
            {TeamNo.YOKOHAMA,		TextId.COMM_NPB_TEAM_YOKOHAMA},
            {TeamNo.LEGEND,	        TextId.COMM_SHORT_NPB_TEAM_LEGEND},
        };


		/// <summary>
		/// Built lazily on the first cue and reused afterwards; it maps cue ids to handler methods.
		/// </summary>
		private Cue.CallBackTable<TeamOrganizationCue> callBackTable;
		/// <summary>
		/// Set on every panel-open cue, even when the panel then stays closed, and read by all the
		/// breakdown methods.
		/// </summary>
		private TeamOrganizationInfo team;
		

		private void Start()
		{
			AddCueReceiver( Cue.Stream.TeamOrganization, this );

			//  input ---------------------------------------------------------
			UIButton[] buttons = new UIButton[] { Buttons.Close};
			// Routes the Close button's click to OnClick.
			UIButtonDelegater.DelegateAddAll(OnClick, buttons);
			
		}


		public override void OnDestroy()
		{
			base.OnDestroy();
			
			RemoveCueReceiver( this );
		}


		// 演出開始要求
		public void OnReceivedCue( TeamOrganizationCue cue )
		{
			// Only OrderMatchConfirmButton has a handler in this table.
			callBackTable = callBackTable ?? new Cue.CallBackTable<TeamOrganizationCue>
			{
				{ TeamOrganizationCue.Id.OrderMatchConfirmButton, OnReceivedCue_PanelOpen },
			};

			callBackTable.Execute( cue );
		}

		public void OnReceivedCue_PanelOpen( Cue cue )
		{
			// The cue parameter must be a TeamOrganizationInfo, otherwise the cast throws
			// InvalidCastException.
			team = (TeamOrganizationInfo)cue.parameter;

			if( team.Excite.Info == null )
			{// nullの場合（通信異常）は画面を開かない
				return;
			}
			UpdatePanel(team.Excite.Info);

			Open();
		}
		// ボタン類
		private void OnClick()
		{
			// UIButton.current identifies the button that raised the click, so one handler can
			// serve several buttons.
			if (UIButton.current == Buttons.Close)
			{
				Close();
			}
		}


		private ExciteMatchConditionSpec ConvertConditionSpec(ProtocolService.Param.ExciteMatchCondition condition)
		{
			// Copies the server condition into a spec, renaming the fields: teamNumLimit becomes
			// TeamNum, playerNumLimit becomes PlayerNum and costLimit becomes Cost.
			return new ExciteMatchConditionSpec() {
				Name = condition.name,
				Type = condition.type,
				TeamScope = condition.teamScope,
				PlayerScope = condition.playerScope,
				TeamNum = condition.teamNumLimit,
				PlayerNum = condition.playerNumLimit,
				Cost = condition.costLimit,
			};

		}

		private void UpdatePanel(ProtocolService.Param.ExciteMatchInfo info)
		{
			Widgets.ConditionName.text = info.name;
			// DateTime.Parse uses the current culture and throws FormatException if the server
			// string cannot be parsed.
			DateTime start =	DateTime.Parse(info.startAt);
			DateTime end =		DateTime.Parse(info.endAt);

			// The wildcards must be set before GetText below, so the term text can substitute the
			// formatted start and end dates.
			SetWildCard(TextWildCard.TERM_START, TimeUtility.DateToStr(TimeUtility.DateToStrFormat.yyyyMMdd, start));
			SetWildCard(TextWildCard.TERM_END, TimeUtility.DateToStr(TimeUtility.DateToStrFormat.yyyyMMdd, end));

			//期間
			Widgets.TeamInformation.text = GetText( TextId.EXCITE_CONDITION_TERM_WC);

			// The condition list comes from ExciteMatchSceneWorker, not from the info argument.
			var condition = ExciteMatchSceneWorker.GetCurrentCoponditionList();
			var specList = new List<ExciteMatchConditionSpec>();

			if (!condition.IsNullOrEmpty())
			{
				foreach (var spec in condition )
				{

					ExciteMatchConditionSpec conditionSpec = ConvertConditionSpec(spec);
					// A level outside 0 to 2 sets no label, but it is still used below as an index
					// into ClearIcons.
					switch ( spec.level )
					{
						case 0:
							Widgets.BeginnerLabel.text = conditionSpec.Name;
							break;
						case 1:
							Widgets.IntermediateLabel.text = conditionSpec.Name;
							break;
						case 2:
							Widgets.AdvancedLabel.text = conditionSpec.Name;
							break;

					}
					// specList keeps the list's order, so specList[0] is the first condition and
					// drives every breakdown below.
					specList.Add(conditionSpec);

					// The clear icon shows only when the team meets the condition and CheckEmpty
					// returns false.
					if (team.ConditionCheck(conditionSpec)
						&& !team.CheckEmpty())
					{
						Widgets.ClearIcons[spec.level].SetActive(true);
					}
					else
					{
						Widgets.ClearIcons[spec.level].SetActive(false);
					}
				}
			}

			// All three groups are hidden first, so a group shown by an earlier open does not stay
			// visible.
			CostItem.Obj.SetActive(false);
			PositionItem.Obj.SetActive(false);
			TeamItem.Obj.SetActive(false);

			// The breakdown view is chosen from the first spec only, so every condition in the
			// list is assumed to share one type; an empty or null condition list leaves all three
			// groups hidden.
			if (specList.Count == 0)
			{
				return;
			}
			// The stored int type is cast to the enum; a type not listed in the switch leaves
			// every group hidden.
			var spec1 = (ExciteMatchCondition.Type)specList[0].Type;

			switch (spec1)
			{
				case ExciteMatchCondition.Type.BELONG_TEAM:
					TeamBelongNum();
					break;

				case ExciteMatchCondition.Type.COST:
					CostTypeMenberNum();
					break;

				case ExciteMatchCondition.Type.COST_TOTAL:
					CostSumMenberNum(specList);
					break;

				case ExciteMatchCondition.Type.EACH_TEAM_NUM:
				case ExciteMatchCondition.Type.TOTAL_NUM:
					TotalOrEachTeamPlayerNum(specList);
					break;
			}

		}

		/// <summary>
		/// Lists the cost of each position group and highlights the groups that the first
		/// condition's player scope covers.
		/// </summary>
		public void CostSumMenberNum(List<ExciteMatchConditionSpec> specList)
		{
			PositionItem.Obj.SetActive(true);

			int fielderPosSum = 0;
			int pitcherPosSum = 0;
			int posCnt = 0;

			bool clearFlg = false;

			var playerScope = (ExciteMatchCondition.Playerscope)specList[0].PlayerScope;

			// ポジションごとのチェック
			foreach ( var costInfo in team.CostByPosition )
			{
				// A player scope equal to zero highlights every position.
				if( playerScope == 0 )
				{
					clearFlg = true;
				}

				bool playerCheck = true;
				// Catcher and DH leave posType at ALL, so only the zero scope or the FIELDER scope
				// highlights them.
				ExciteMatchCondition.Playerscope posType = ExciteMatchCondition.Playerscope.ALL;

				switch( costInfo.Key )
				{
					case TeamOrganizationInfo.CostType.InFielder:
						fielderPosSum += costInfo.Value;
						posType = ExciteMatchCondition.Playerscope.INFIELDER;
						break;
					case TeamOrganizationInfo.CostType.Outfielder:
						fielderPosSum += costInfo.Value;
						posType = ExciteMatchCondition.Playerscope.OUTFIELLDER;
						break;
					case TeamOrganizationInfo.CostType.Bench:
						fielderPosSum += costInfo.Value;
						posType = ExciteMatchCondition.Playerscope.BENCH;
						break;
					case TeamOrganizationInfo.CostType.Catcher:
						fielderPosSum += costInfo.Value;
						break;
					case TeamOrganizationInfo.CostType.DH:
						fielderPosSum += costInfo.Value;
						break;
					case TeamOrganizationInfo.CostType.Starting:
						pitcherPosSum += costInfo.Value;
						posType = ExciteMatchCondition.Playerscope.STARTING;
						// playerCheck set to false marks pitcher groups; SetClo shares the RELIEF
						// scope with Relief.
						playerCheck = false;
						break;
					case TeamOrganizationInfo.CostType.Relief:
						pitcherPosSum += costInfo.Value;
						posType = ExciteMatchCondition.Playerscope.RELIEF;
						playerCheck = false;
						break;
					case TeamOrganizationInfo.CostType.SetClo:
						pitcherPosSum += costInfo.Value;
						posType = ExciteMatchCondition.Playerscope.RELIEF;
						playerCheck = false;
						break;
				}

				// 対象チェック
				if( playerScope == ExciteMatchCondition.Playerscope.FIELDER &&	playerCheck )
				{
					clearFlg = true;
				}
				else if( playerScope== ExciteMatchCondition.Playerscope.PITCHER && !playerCheck)
				{
					clearFlg = true;
				}
				else if(playerScope >= ExciteMatchCondition.Playerscope.INFIELDER && playerScope == posType)
				{
					clearFlg = true;
				}
				PositionItem.PositionCosts[posCnt].text = costInfo.Value.ToString();

				if (clearFlg)
				{
					PositionItem.Off[posCnt].SetActive(false);
					PositionItem.On[posCnt].SetActive(true);

					// A highlighted group's cost turns red when it exceeds the first condition's
					// Cost: with a Cost of 30, a group costing 35 turns red and one costing 30
					// does not.
					if (specList[0].Cost < costInfo.Value)
					{
						PositionItem.PositionCosts[posCnt].color = new Color32( 255,0,0,255 );
					}
				}
				else
				{
					PositionItem.Off[posCnt].SetActive(true);
					PositionItem.On[posCnt].SetActive(false);
				}

				// Reset here so the next position is judged on its own.
				clearFlg = false;
				posCnt++;
			}

			// For example, InFielder 20, Outfielder 15, Bench 5, Catcher 8 and DH 4 make a fielder
			// sum of 52; Starting 30, Relief 10 and SetClo 6 make a pitcher sum of 46; the total
			// shown is 98.
			PositionItem.TotalCost.text = (fielderPosSum + pitcherPosSum).ToString();
			
			SetWildCard(TextWildCard.FIELDER_COST, fielderPosSum.ToString());
			SetWildCard(TextWildCard.PITCHER_COST, pitcherPosSum.ToString());
			
			// GetText substitutes the two cost wildcards set just above.
			PositionItem.TotalCostDetail.text = GetText(TextId.EXCITE_CONDITION_MEMBER_WC );
		}

		/// <summary>
		/// Shows how many fielders and pitchers sit in each cost tier from 1 to 10, so both count
		/// collections are read at keys 1 to 10.
		/// </summary>
		public void CostTypeMenberNum()
		{
			CostItem.Obj.SetActive(true);

			var pitcherCounts = team.PitcherCountByCost;
            var fielderCounts = team.FielderCountByCost;

            int fielderSum = 0;
            int pitcherSum = 0;

            for (int cost = 1; cost <= 10; ++cost)
			{
				// Each tier adds count × cost: three fielders at cost 4 and two at cost 7 give 12
				// + 14 = 26.
				fielderSum += fielderCounts[cost] * cost;
				CostItem.FielderCosts[cost - 1].text = fielderCounts[cost].ToString();
				if( fielderCounts[cost] > 0 )
				{
					// Tiers with at least one player are tinted gold.
					CostItem.FielderCosts[cost-1].color = new Color32( 255,210,91,255 );
				}
				
				
				pitcherSum += pitcherCounts[cost] * cost;
				CostItem.PitcherCosts[cost - 1].text = pitcherCounts[cost].ToString();
				if (pitcherCounts[cost] > 0)
				{
					CostItem.PitcherCosts[cost - 1].color = new Color32(255, 210, 91, 255);
				}
			}

			CostItem.TotalCost.text = (fielderSum + pitcherSum).ToString();
			SetWildCard(TextWildCard.FIELDER_COST, fielderSum.ToString());
			SetWildCard(TextWildCard.PITCHER_COST, pitcherSum.ToString());

			CostItem.TotalCostDetail.text = GetText( TextId.EXCITE_CONDITION_MEMBER_WC );
		}

		/// <summary>
		/// Shows the fielder and pitcher count for each team, then the number of teams used.
		/// </summary>
		public void TeamBelongNum()
		{
			TeamItem.Obj.SetActive(true);
            var teamPitcher = team.PitcherCountByTeam;
            var teamFielder = team.FielderCountByTeam;

			var teamNo = MonoBehaviourSingleton<ApplicationModel>.Instance.GetNPBSortingOrder();
			int index = 0;
            // This loop variable hides the team field inside the loop body.
            foreach (var team in teamNo)
            {
                TeamItem.List[index].TeamName.text = GetText(TeamName[team]);
                TeamItem.List[index].Fielder.text = (teamFielder[team]).ToString();
                TeamItem.List[index].Pitcher.text = (teamPitcher[team]).ToString();
                if (teamFielder[team] > 0 || teamPitcher[team] > 0)
                {
                    TeamItem.List[index].On.SetActive( true );
                    TeamItem.List[index].Off.SetActive(false);
                }
                else
                {
                    TeamItem.List[index].On.SetActive(false);
                    TeamItem.List[index].Off.SetActive(true);
                }
                index++;
            }

			// Counts teams that have at least one player of either kind, iterating over the
			// pitcher map's keys. With fielders from three teams and pitchers from two, one team
			// shared, the count is 4.
			int count1 = teamPitcher.Count(p => teamPitcher[p.Key] > 0 || teamFielder[p.Key] > 0);

			TeamItem.TotalCost.text = (count1).ToString() + GetText(TextId.COMM_BASEBALL_CLUB);

			// count2 and count3 are the numbers of teams that have any fielder and any pitcher;
			// they fill the FIELDER_COST and PITCHER_COST wildcards for the detail text.
			int count2 = teamFielder.Count(p => (p.Value) > 0);
			int count3 = teamPitcher.Count(p => (p.Value) > 0);
			SetWildCard(TextWildCard.FIELDER_COST, count2.ToString());
			SetWildCard(TextWildCard.PITCHER_COST, count3.ToString());

			TeamItem.TotalCostDetail.text = GetText(TextId.EXCITE_CONDITION_TEAM_MEMBER_WC );
			
			
			
		}

		/// <summary>
		/// Fills the same team grid as TeamBelongNum, but the totals come from the players that
		/// match the first condition.
		/// </summary>
		public void TotalOrEachTeamPlayerNum(List<ExciteMatchConditionSpec> specList)
		{

			TeamItem.Obj.SetActive(true);
            var teamPitcher = team.PitcherCountByTeam;
            var teamFielder = team.FielderCountByTeam;

			var teamNo = MonoBehaviourSingleton<ApplicationModel>.Instance.GetNPBSortingOrder();

			int index = 0;
            foreach (var team in teamNo)
            {
                TeamItem.List[index].TeamName.text = GetText(TeamName[team]);
                TeamItem.List[index].Fielder.text = ( teamFielder[team]).ToString();
                TeamItem.List[index].Pitcher.text = ( teamPitcher[team]).ToString();
                if (teamFielder[team] > 0 || teamPitcher[team] > 0)
                {
                    TeamItem.List[index].On.SetActive(true);
                    TeamItem.List[index].Off.SetActive(false);
                }
                else
                {
                    TeamItem.List[index].On.SetActive(false);
                    TeamItem.List[index].Off.SetActive(true);
                }
                index++;
            }

			int posSum = 0;
			int pitcherSum = 0;
			// MatchedPlayerNum fills both sums through out parameters, replacing the zeros set
			// above.
			team.MatchedPlayerNum(specList[0], out posSum, out pitcherSum );

			var totalPlayerNum = posSum + pitcherSum;

			// The wildcard values are passed directly to this GetText call instead of being set
			// with SetWildCard first.
			TeamItem.TotalCost.text = GetText(
				TextId.EXCITE_CONDITION_COUNT_PLAYERS,
				new WildCardValue() { { TextWildCard.NUMBER_OF_PLAYERS, totalPlayerNum.ToString() } }
			);

			TeamItem.TotalCostDetail.text = GetText(
				TextId.EXCITE_CONDITION_COUNT_FIELDER_PITCHER,
				new WildCardValue() 
				{ 
					{ TextWildCard.FIELDER_COST, posSum.ToString() },
					{ TextWildCard.PITCHER_COST, pitcherSum.ToString() } 
				}
			);
		}
    }
}
