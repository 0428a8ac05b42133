/*
 * Drives the status strip of the team lineup screen. It receives team-organization cues, keeps the
 * TeamOrganizationInfo handed over by the FirstUpdate cue, and redraws one of five bars (pennant,
 * NPB match, order match, tournament, GvG) plus a total-power label they all share. ChangeType
 * picks which bar root is active from the team's battle type and excite-match type, and
 * UpdateStatusBar then fills that bar's labels, colours and alerts from costs calculated on the
 * team. Button presses become outgoing UI cues that carry the team. Tournament condition rows are
 * placed by a running count that chooses the layout slot for each row in turn.
 */
namespace Zentenix
{
    using System.Collections;
    using System.Collections.Generic;
    using System;
    using System.Linq;
    using UnityEngine;
    using Define;
    using ProtocolService.Param;

    /// <summary>
    /// Status bar for the lineup screen. It listens on the TeamOrganization and Manager cue streams
    /// and shows one bar per battle type, plus the total-power label that every type shares.
    /// </summary>
    public class PlayerOrderStatusBar : UIElement, ICueReceiver<TeamOrganizationCue>, ICueReceiver<ManagerCue>
    {
        #region definition
        /// <summary>
        /// Shared by every battle type. UpdateStatusBar writes the total-power label here after
        /// whichever bar it refreshed, and the Analysis button posts OpenPowerAnalysis with the
        /// team attached.
        /// </summary>
        public PowerWidgetsGroup Widgets;
        /// <summary>
        /// Each of the five bar groups below owns a Bar root. For the battle types it handles,
        /// ChangeType turns on the root that matches the team and turns the other four off.
        /// </summary>
        public PennantWidgetsGroup PennantWidgets;
        public NPBMatchWidgetsGroup NPBMatchWidgets;
        public OrderMatchWidgetsGroup OrderMatchWidgets;
        public TournamentWidgetsGroup TournamentWidgets;
        public GvgWidgetsGroup GvgWidgets;

        /// <summary>
        /// Maps TeamOrganizationCue ids to the handlers listed in OnReceivedCue. Execute dispatches
        /// each incoming cue through this table by its id.
        /// </summary>
        private Cue.CallBackTable<TeamOrganizationCue> callBackTable;
        /// <summary>
        /// Created with no entries, so no ManagerCue id is mapped to a handler anywhere in this
        /// class.
        /// </summary>
        private Cue.CallBackTable<ManagerCue> callBackTableManager;
        /// <summary>
        /// The lineup being edited, stored from the FirstUpdate cue parameter. Every bar update
        /// reads its battle type, excite info and cost calculations, and the buttons send it out
        /// with their cues.
        /// </summary>
        private TeamOrganizationInfo team;
        /// <summary>
        /// Last status that ToggleClear applied while the excite type was OrderMatch. HideClear
        /// reads it to decide whether a shown Clear has to be reset.
        /// </summary>
        private OrderMatchClearStatus orderMatchClearStatus;

        /// <summary>
        /// Limit-label colours used by UpdatePennantBar. The single colour applies when one of
        /// costPlus and costPlusPlatinum is positive, and the double colour applies when both are.
        /// </summary>
        private Color CostLimitUpSingleColor = new Color32(255, 249, 50, 255);
        private Color CostLimitUpDoubleColor = new Color32(255, 60, 60, 255);

        /// <summary>
        /// Colour of the GvG rental count when the number of rental players is strictly above the
        /// team's rental player limit.
        /// </summary>
        private Color RentalLimitColor = new Color32(172, 0, 0, 255);

        #region Serialize class

        /// <summary>
        /// Serialized so the label, the button and the three colours can be set on the prefab.
        /// UpdateStatusBar picks one of the colours by comparing the current total power against
        /// the first total power.
        /// </summary>
        [Serializable]
        public class PowerWidgetsGroup
        {
            public UILabel TotalPower;
            public UIButton Analysis;

            // 戦力
            public Color PowerNormalColor = new Color32(255, 255, 255, 255);
            /// <summary>
            /// Applied together with the up-arrow text when the total has risen since first load.
            /// PowerDownColor goes with the down-arrow text when it has fallen, and
            /// PowerNormalColor applies when it is unchanged.
            /// </summary>
            public Color PowerUpColor = new Color32(255, 0, 0, 255);
            public Color PowerDownColor = new Color32(0, 175, 239, 255);
        }

        /// <summary>
        /// Widgets of the pennant bar: cost against max cost, original players against their
        /// maximum, and two cost-plus buttons. UpdatePennantBar leaves exactly one of the two
        /// buttons active on each refresh.
        /// </summary>
        [Serializable]
        public class PennantWidgetsGroup
        {
            public GameObject Bar;               // 全体

            public Fraction Cost;
            public Fraction Original;
            /// <summary>
            /// LimitOverColor marks a value above its limit. LimitUnderColor is the normal colour,
            /// and it is also the cost limit colour when no cost boost is active.
            /// </summary>
            public Color LimitOverColor;
            public Color LimitUnderColor;
            public UIButton CostPlus;
            public UIButton CostPlusAlert;
        }

        /// <summary>
        /// Only a root object. UpdateStatusBar writes nothing to it, and ChangeType only shows or
        /// hides it.
        /// </summary>
        [Serializable]
        public class NPBMatchWidgetsGroup
        {
            public GameObject Bar;
        }

        /// <summary>
        /// Order shows the excite info name and turns red in the Error state. Clear is visible only
        /// in the Clear state. The OrderMatch button posts OrderMatchConfirmButton with the team
        /// attached.
        /// </summary>
        [Serializable]
        public class OrderMatchWidgetsGroup
        {
            public GameObject Bar;
            public UILabel Order;
            public GameObject Clear;
            public UIButton OrderMatch;
        }


        /// <summary>
        /// Holds one row per possible condition. UpdateTournamentBar activates the rows whose
        /// conditions are set, in a fixed order. The first row shown keeps its prefab position, and
        /// the second and third rows are moved onto OrganizationLimitArea2 and
        /// OrganizationLimitArea3.
        /// </summary>
        [Serializable]
        public class TournamentWidgetsGroup
        {
            public GameObject Bar;               // 全体
            public TournamentFraction Cost;
            public TournamentFraction Legend;
            public TournamentFraction Original;
            public TournamentFraction Team;
            public TournamentFraction OverAge;
            public TournamentFraction UnderAge;
            public TournamentFraction Foreign;
            public TournamentFraction Normal;
            /// <summary>
            /// Start fills this row's Alert, Icon, Caption, Current and Limit from children found
            /// by name, replacing any inspector values for those fields.
            /// </summary>
            public TournamentFraction TeamNumberLimit;
            public Color LimitOverColor;
            public Color LimitUnderColor;
            /// <summary>
            /// Set to the Central or Pacific league name. Its parent object is the league row that
            /// UpdateTournamentBar shows, hides or moves.
            /// </summary>
            public UILabel League;
            public GameObject LeagueAlert;
            /// <summary>
            /// Turned on by UpdateTournamentBar when no condition row at all was shown during that
            /// refresh.
            /// </summary>
            public UISprite Unlimit;            // 条件なし

            public GameObject OrganizationLimitArea1;        //条件1個目の配置場所
            public GameObject OrganizationLimitArea2;        //条件2個目の配置場所
            public GameObject OrganizationLimitArea3;        //条件3個目の配置場所
        }

        /// <summary>
        /// Shows cost against max cost, plus a rental count and two rental buttons. RentalRegist
        /// can be hidden and shown again by the DisableGvgRentalRegister cue.
        /// </summary>
        [Serializable]
        public class GvgWidgetsGroup
        {
            public GameObject Bar;              // 全体

            public Fraction Cost;
            public Color LimitOverColor;
            public Color LimitUnderColor;

            /// <summary>
            /// Both rental buttons post their own cue id with the team attached. OnClick tells them
            /// apart by UIButton.current.
            /// </summary>
            public UIButton RentalConfirm;
            public UIButton RentalRegist;
            public UILabel RentalCount;
        }

        /// <summary>
        /// 通常情報
        /// </summary>
        [Serializable]
        public class Fraction
        {
            /// <summary>
            /// Current is the lineup's value, Limit is the cap, and Alert is an object that the bar
            /// updates show only when the cap is crossed.
            /// </summary>
            public UILabel Current;
            public UILabel Limit;
            public GameObject Alert;
        }

        /// <summary>
        /// トーナメント情報
        /// </summary>
        [Serializable]
        public class TournamentFraction
        {
            /// <summary>
            /// The Icon's parent object is treated as the whole row: SetTournamentLimit and
            /// UpdateTournamentBar activate and position that parent, so a row cannot be shown
            /// without an assigned Icon.
            /// </summary>
            public UILabel Caption;
            public UILabel Current;
            public UILabel Limit;
            public UISprite Icon;
            public GameObject Alert;

            /// <summary>
            /// At most one arrow is shown. UpArrow marks a row that has only a lower bound,
            /// DownArrow marks a row that has only an upper bound, and both arrows stay hidden for
            /// exact or two-sided bounds.
            /// </summary>
            public GameObject UpArrow;
            public GameObject DownArrow;
        }
        #endregion

        /// <summary>
        /// オーダー確認のOK/クリア状態
        /// </summary>
        public enum OrderMatchClearStatus
        {
            /// <summary>
            /// Normal hides Clear and keeps the order label white. Clear shows the Clear object
            /// with a white label. Error hides Clear and turns the label red.
            /// </summary>
            Normal,
            Clear,
            Error,
        }

        /// <summary>
        /// トーナメントに表示する条件
        /// </summary>
        public enum TournamentLimit
        {
            /// <summary>
            /// Selects the caption text in SetTournamentLimit and SetTorunamentCommonLimit, and
            /// LIMIT_TEAM also swaps the row icon for a team logo. The cost and league rows are
            /// drawn inline in UpdateTournamentBar instead of going through those methods.
            /// </summary>
            LIMIT_COST,
            LIMIT_LEGEND,
            LIMIT_ORIGINAL,
            LIMIT_LEAGUE,
            LIMIT_TEAM,
            LIMIT_OVER_AGE,
            LIMIT_UNDER_AGE,
            LIMIT_FOREIGN,
            LIMIT_NORMAL,
            LIMIT_TEAMNUMBERLIMIT,
        }
        #endregion
        #region implementation
        /// <summary>
        /// Runs once when the component starts. It joins both cue streams, routes the six buttons
        /// into OnClick, and binds the team-count row from the scene hierarchy.
        /// </summary>
        private void Start()
        {
            AllowInput = false;

            // Each stream delivers its own cue type, so the matching OnReceivedCue overload is
            // called. RemoveCueReceiver in OnDestroy undoes both registrations.
            AddCueReceiver(Cue.Stream.TeamOrganization, this);
            AddCueReceiver(Cue.Stream.Manager, this);

            // Every button goes to the single OnClick handler, which tells them apart through
            // UIButton.current. A button added here also needs its own branch in OnClick.
            var buttons = new[] { Widgets.Analysis, PennantWidgets.CostPlus, PennantWidgets.CostPlusAlert, OrderMatchWidgets.OrderMatch, GvgWidgets.RentalConfirm, GvgWidgets.RentalRegist };
            UIButtonDelegater.DelegateAddAll(OnClick, buttons);

            // The cost-plus button is hidden in CBT builds. UpdatePennantBar later calls
            // SetActive(true) on the same object, so that call shows it again.
            if (SystemSetting.IsCBTVersion)
            {
                PennantWidgets.CostPlus.gameObject.SetActiveRecursively(false);
            }

            // The team-count condition row is wired up here from named children of the tournament
            // bar, not in the inspector. Renaming "Set_Team2" or any of its children breaks these
            // lookups when the bar starts.
            var teamObj = TournamentWidgets.Bar.FindChild("Set_Team2");
            TournamentWidgets.TeamNumberLimit.Alert = teamObj.FindChild("Over_Alert");
            TournamentWidgets.TeamNumberLimit.Icon = teamObj.FindChild("Icon").GetComponent<UISprite>();
            TournamentWidgets.TeamNumberLimit.Caption = teamObj.FindChild("Label_Caption").GetComponent<UILabel>();
            TournamentWidgets.TeamNumberLimit.Current = teamObj.FindChild("Label_Caption2").GetComponent<UILabel>();
            TournamentWidgets.TeamNumberLimit.Limit = teamObj.FindChild("Label_Num").GetComponent<UILabel>();
        }

        /// <summary>
        /// The base teardown runs first, and then this object is removed from the cue streams it
        /// joined in Start.
        /// </summary>
        public override void OnDestroy()
        {
            base.OnDestroy();
            RemoveCueReceiver(this);
        }

        /// <summary>
        /// The dispatch table is built on the first cue received, not in Start. This is safe even
        /// if a cue arrives before Start has run.
        /// </summary>
        public void OnReceivedCue(TeamOrganizationCue cue)
        {
            if (callBackTable == null)
            {
                // TicketDialog has no handler of its own. It only redraws the bar through
                // UpdateStatusBar, so the bar reflects any ticket change once that cue is
                // received.
                callBackTable = new Cue.CallBackTable<TeamOrganizationCue>()
                    {
                        { TeamOrganizationCue.Id.FirstUpdate,               OnReceivedCue_FirstUpdate },
                        { TeamOrganizationCue.Id.StatusUpdate,              OnReceivedCue_StatusUpdate },
                        { TeamOrganizationCue.Id.SideBarMenuButton,         OnReceivedCue_SideBarMenuButton },
                        { TeamOrganizationCue.Id.TicketDialog,              c => UpdateStatusBar() },
                        { TeamOrganizationCue.Id.FinishDecidePlayerOrder,   OnReceivedCue_FinishDecidePlayerOrder },
                        { TeamOrganizationCue.Id.DisableGvgRentalRegister,  OnReceivedCue_DisableGvgRentalRegister },
                    };
            }
            // Execute selects the handler for the cue's id from the table built above.
            callBackTable.Execute(cue);
        }
        public void OnReceivedCue(ManagerCue cue)
        {
            if (callBackTableManager == null)
            {
                // Built on first use like the TeamOrganization table, but given no entries.
                callBackTableManager = new Cue.CallBackTable<ManagerCue>()
                {
                };
            }
            callBackTableManager.Execute(cue);
        }

        /// <summary>
        /// FirstUpdate is the only place that sets team. UpdateStatusBar returns early until it
        /// runs, but ToggleClear, HideClear, OnClick and the FinishDecidePlayerOrder handler read
        /// team without a null check.
        /// </summary>
        private void OnReceivedCue_FirstUpdate(TeamOrganizationCue cue)
        {
            // A direct cast, so a parameter of any other type throws InvalidCastException. A null
            // parameter passes through and leaves UpdateStatusBar returning early.
            team = (TeamOrganizationInfo)cue.parameter;
            // For an order match, this resets the Clear object and the label colour before the
            // bars are switched, so a Clear or Error state does not carry over to a newly loaded
            // team.
            ToggleClear(OrderMatchClearStatus.Normal);

            // ChangeType has to run before UpdateStatusBar so that the right bar is active before
            // its labels are filled in.
            ChangeType();
            UpdateStatusBar();
        }

        /// <summary>
        /// Redraws whichever bar the team's battle type selects. The bar roots are not switched
        /// here, because ChangeType runs only from FirstUpdate, so a change of battle type needs
        /// another FirstUpdate.
        /// </summary>
        private void OnReceivedCue_StatusUpdate(TeamOrganizationCue cue)
        {
            UpdateStatusBar();
        }

        /// <summary>
        /// Listed in the callback table, but the status bar takes no action for this cue.
        /// </summary>
        private void OnReceivedCue_SideBarMenuButton(TeamOrganizationCue cue)
        {
        }

        /// <summary>
        /// The cue parameter is a bool for whether the order decision succeeded. It only matters
        /// when there is an excite info; otherwise the state resets to Normal.
        /// </summary>
        private void OnReceivedCue_FinishDecidePlayerOrder(TeamOrganizationCue cue)
        {
            // A direct cast, so a parameter that is not a bool throws InvalidCastException.
            bool result = (bool)cue.parameter;
            // Excite.Info is checked here rather than Excite.Type. ToggleClear still ignores every
            // excite type except OrderMatch, whatever result arrives.
            if (team.Excite.Info == null)
            {
                ToggleClear(OrderMatchClearStatus.Normal);
            }
            else
            {
                ToggleClear(result ? PlayerOrderStatusBar.OrderMatchClearStatus.Clear : PlayerOrderStatusBar.OrderMatchClearStatus.Error);
            }
        }

        /// <summary>
        /// The cue parameter is a bool. true hides the rental register button and false shows it.
        /// </summary>
        private void OnReceivedCue_DisableGvgRentalRegister(TeamOrganizationCue cue)
        {
            bool isDisable = (bool)cue.parameter;
            // NGUITools.SetActive switches the button object together with its children, so its
            // label and sprites hide and show with it.
            NGUITools.SetActive(GvgWidgets.RentalRegist.gameObject, !isDisable);
        }

        /// <summary>open animation</summary>
        protected override IEnumerator CoOpen(object o)
        {
            yield return StartCoroutine(base.CoOpen(o));

            // The panel is invalidated after the base open animation finishes, so widgets that
            // changed during the open are redrawn.
            UIPanel panel = base.GetComponent<UIPanel>();
            // UnityEngine.Object's truth test is false when the component is missing or has been
            // destroyed, so Invalidate is skipped in those cases.
            if (panel)
            {
                panel.Invalidate(true);
            }
        }

        /// <summary>
        /// UIButton.current is the button whose click is being handled, so the first branch that
        /// matches decides which cue is posted. A button that is not listed here does nothing.
        /// </summary>
        private void OnClick()
        {
            if (UIButton.current == Widgets.Analysis)
            {
                SeHandler.Play(SystemSeID.Click);
                // The cue carries the team object itself as its parameter, as the other button
                // cues below do.
                PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.OpenPowerAnalysis).With(team));
            }
            else if (UIButton.current == OrderMatchWidgets.OrderMatch)
            {
                SeHandler.Play(SystemSeID.Click);
                PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.OrderMatchConfirmButton).With(team));
            }
            else if (UIButton.current == PennantWidgets.CostPlus || UIButton.current == PennantWidgets.CostPlusAlert)
            {
                SeHandler.Play(SystemSeID.Click);
                int ticketNum = 0;
                // The dialog shows how many cost-up tickets the player holds of the current spec's
                // item id. If no entry matches, the count stays 0. If several match, only the
                // first entry's itemNum is used.
                var ticketSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetCostupTicketSpec();

                // Where throws ArgumentNullException if costPlusTickets is null. An empty list, or
                // a list with no matching item id, leaves ticketNum at 0.
                var tickets = team.calculatedOrderPoint.costPlusTickets.Where(t => t.itemId == ticketSpec.ItemId).ToList();

                if (tickets.Count > 0)
                {
                    ticketNum = tickets.First().itemNum;
                }

                // The dialog parameter combines the rest days and limit time from the calculated
                // order point with the ticket count just found. For example, two entries with the
                // spec's item id holding 4 and 2 give a ticketNum of 4.
                PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.TicketDialog)
                            .With(new TeamOrganizationCue.TicketDialogParam()
                            {
                                type = TeamOrganizationCue.TicketDialogType.CostUp,
                                day = team.calculatedOrderPoint.costPlusRestDays,
                                ticketNum = ticketNum,
                                isChanged = false,
                                limitTime = team.calculatedOrderPoint.costPlusLimit,
                                ticketID = ticketSpec.ItemId
                            }
                                )
                           );
            }
            else if (UIButton.current == GvgWidgets.RentalConfirm)
            {
                SeHandler.Play(SystemSeID.Click);
                // The confirm and register buttons post different ids, and both carry the team.
                PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.GvgRentalComfirmButton).With(team));
            }
            else if (UIButton.current == GvgWidgets.RentalRegist)
            {
                SeHandler.Play(SystemSeID.Click);
                PostCue(new TeamOrganizationCue(Cue.Category.UI, TeamOrganizationCue.Id.GvgRentalRegister).With(team));
            }
        }

        /// <summary>
        /// 保持情報更新
        /// </summary>
        public void UpdateStatusBar()
        {
            // Returns before FirstUpdate has stored a team. StatusUpdate or TicketDialog cues that
            // arrive earlier therefore change nothing, and the total-power label keeps its prefab
            // text.
            if (team == null)
            {
                return;
            }

            // 試合・エキシビジョン種別によって計算方法が異なる
            switch ((CommonDefine.GameBattleType)team.CurrentTeam)
            {
                case CommonDefine.GameBattleType.PENNANT:
                    UpdatePennantBar();
                    break;
                // An NPB match only has dynamic labels for OrderMatch and GekitoJapan. The plain
                // NPBMatch bar has nothing to update.
                case CommonDefine.GameBattleType.NPB_MATCH:
                    switch (team.Excite.Type)
                    {
                        case TeamOrganizationInfo.ExciteMatchType.OrderMatch:
                        case TeamOrganizationInfo.ExciteMatchType.GekitoJapan:
                            UpdateOrderMatchBar();
                            break;
                        default:
                            break;
                    }
                    break;
                case CommonDefine.GameBattleType.TOURNAMENT:
                    UpdateTournamentBar();
                    break;
                case CommonDefine.GameBattleType.GVG:
                    UpdateGvgBar();
                    break;
                default:
                    break;
            }

            // Totals are recalculated before they are read. Index 14 of TotalPower and
            // FirstTotalPower is the figure shown, compared against the value at first load. For
            // example, 1200 against a first value of 1150 gets the up arrow and PowerUpColor.
            team.CalculateTotalPower();
            int totalPower = team.TotalPower[14];
            int firstTotalPower = team.FirstTotalPower[14];
            // Skipped when the label is unassigned or destroyed. CalculateTotalPower above has
            // still run in that case.
            if (Widgets.TotalPower)
            {
                Widgets.TotalPower.text = totalPower.ToString();
                // The arrow text is appended after the number, so 1200 against 1150 shows "1200"
                // followed by the up-arrow text. Equal totals get no arrow and the normal colour.
                if (totalPower > firstTotalPower)
                {
                    Widgets.TotalPower.text += GetText(TextId.COMM_ARROW_UP);
                    Widgets.TotalPower.color = Widgets.PowerUpColor;
                }
                else if (totalPower < firstTotalPower)
                {
                    Widgets.TotalPower.text += GetText(TextId.COMM_ARROW_DOWN);
                    Widgets.TotalPower.color = Widgets.PowerDownColor;
                }
                else
                {
                    Widgets.TotalPower.color = Widgets.PowerNormalColor;
                }
            }
        }

        /// <summary>
        /// ペナントバー更新
        /// </summary>
        private void UpdatePennantBar()
        {
            // Arguments of -1 are passed for team type, over-age and under-age, the same as in
            // UpdateGvgBar. The tournament bar passes the tournament's real values instead.
            var orderPoint = team.CalculateTotalCost(-1, -1, -1);

            // The cost is treated as over only when it is strictly above maxcost. For example, a
            // cost of 120 against a maxcost of 120 keeps LimitUnderColor and hides the alert,
            // while 121 turns both on.
            PennantWidgets.Cost.Current.text = orderPoint.cost.ToString();
            PennantWidgets.Cost.Limit.text = orderPoint.maxcost.ToString();
            if (orderPoint.cost > orderPoint.maxcost)
            {
                PennantWidgets.Cost.Current.color = PennantWidgets.LimitOverColor;
                NGUITools.SetActive(PennantWidgets.Cost.Alert, true);
            }
            else
            {
                PennantWidgets.Cost.Current.color = PennantWidgets.LimitUnderColor;
                NGUITools.SetActive(PennantWidgets.Cost.Alert, false);
            }

            // Counts the active cost-limit boosts (costPlus and platinum). One boost colours the
            // limit yellow and both colour it red, so the player can see the cap is raised.
            int flg = 0;
            if (orderPoint.costPlus > 0)
            {
                flg++;
            }
            if (orderPoint.costPlusPlatinum > 0)
            {
                flg++;
            }

            // For example, a costPlus of 5 with a costPlusPlatinum of 0 gives flg 1 and
            // CostLimitUpSingleColor. With no boost, the limit keeps LimitUnderColor.
            Color color = PennantWidgets.LimitUnderColor;
            if (flg >= 2)
            {
                color = CostLimitUpDoubleColor;
            }
            else if (flg >= 1)
            {
                color = CostLimitUpSingleColor;
            }

            PennantWidgets.Cost.Limit.color = color;

            // Both buttons are reset on every refresh, because the rest-day check below may have
            // swapped them on an earlier call.
            PennantWidgets.CostPlus.gameObject.SetActive(true);
            PennantWidgets.CostPlusAlert.gameObject.SetActive(false);
            // When cost-plus is active with 3 or fewer days left, the alert button replaces the
            // normal one. Both open the same ticket dialog.
            if (orderPoint.costPlus > 0 && orderPoint.costPlusRestDays <= 3)
            {
                // For example, a costPlus above 0 with 2 rest days shows the alert button, and 4
                // rest days shows the normal one. A costPlus of 0 always keeps the normal button.
                PennantWidgets.CostPlus.gameObject.SetActive(false);
                PennantWidgets.CostPlusAlert.gameObject.SetActive(true);
            }

            PennantWidgets.Original.Current.text = "0";
            PennantWidgets.Original.Limit.text = "0";
            PennantWidgets.Original.Current.text = orderPoint.original.ToString();
            PennantWidgets.Original.Limit.text = orderPoint.originalMax.ToString();
            // Unlike the cost row, both labels here take the over or under colour, because this
            // limit label is not used to show boosts.
            if (orderPoint.original > orderPoint.originalMax)
            {
                PennantWidgets.Original.Current.color = PennantWidgets.LimitOverColor;
                PennantWidgets.Original.Limit.color = PennantWidgets.LimitOverColor;
                NGUITools.SetActive(PennantWidgets.Original.Alert, true);
            }
            else
            {
                PennantWidgets.Original.Current.color = PennantWidgets.LimitUnderColor;
                PennantWidgets.Original.Limit.color = PennantWidgets.LimitUnderColor;
                NGUITools.SetActive(PennantWidgets.Original.Alert, false);
            }
        }

        /// <summary>
        /// プラチナの残り時間計算
        /// </summary>
        /// <returns></returns>
        public static TimeSpan? PlatinumRemainingTime()
        {
            // Returns null unless isPlatinum is exactly 1 and platinumEndAt is non-empty.
            // Otherwise it returns the parsed end time minus the current real time, and that span
            // is negative once the end has passed.
            if (MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.isPlatinum != 1 ||
                              string.IsNullOrEmpty(MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.platinumEndAt))
            {
                return null;
            }

            var now = RealServerTime.GetCurrentRealTime();
            // DateTime.Parse uses the current culture and throws if platinumEndAt is not a
            // parsable date.
            var time = DateTime.Parse(MonoBehaviourSingleton<ApplicationModel>.Instance.userInfo.platinumEndAt);
            // DateTime.Subtract returns the end minus now. For example, an end of 10:00 with a
            // current time of 09:15 gives 00:45:00.
            return time.Subtract(now);
        }

        /// <summary>
        /// トーナメントバー更新
        /// </summary>
        private void UpdateTournamentBar()
        {
            var tournamentInfo = team.Tournament.tournamentInfo;
            var orderPoint = team.CalculateTotalCost(tournamentInfo.teamType, tournamentInfo.overAge, tournamentInfo.underAge);

            // count is the number of condition rows shown so far. It chooses the slot for the next
            // row: a count of 1 moves the row to area 2 and a count of 2 moves it to area 3. If
            // count is still 0 at the end, Unlimit is shown.
            int count = 0;
            // The legend text colour is reset on each refresh, because SetTournamentLimit never
            // sets label colours.
            TournamentWidgets.Legend.Current.color = Color.white;

            // A value of 0 in both costFrom and costTo means there is no cost condition. When both
            // are set, only costFrom (the minimum, with the up arrow) is checked and shown.
            if (tournamentInfo.costTo != 0 || tournamentInfo.costFrom != 0)
            {
                // The cost row's root is its icon's parent. When the cost row is shown it is
                // always the first row, with count 0, so it is never repositioned.
                TournamentWidgets.Cost.Icon.transform.parent.gameObject.SetActive(true);
                TournamentWidgets.Cost.Current.text = orderPoint.cost.ToString();
                TournamentWidgets.Cost.Limit.gameObject.SetActive(true);
                TournamentWidgets.Cost.UpArrow.SetActive(false);
                TournamentWidgets.Cost.DownArrow.SetActive(false);
                NGUITools.SetActive(TournamentWidgets.Cost.Alert, false);

                // For example, a costFrom of 300 with a cost of 280 shows "280" against "300" with
                // the up arrow, LimitOverColor and the alert on.
                if (tournamentInfo.costFrom != 0)
                {
                    TournamentWidgets.Cost.UpArrow.SetActive(true);
                    TournamentWidgets.Cost.Limit.text = tournamentInfo.costFrom.ToString();
                    if (orderPoint.cost < tournamentInfo.costFrom)
                    {
                        TournamentWidgets.Cost.Current.color = TournamentWidgets.LimitOverColor;
                        NGUITools.SetActive(TournamentWidgets.Cost.Alert, true);
                    }
                    else
                    {
                        TournamentWidgets.Cost.Current.color = TournamentWidgets.LimitUnderColor;
                        NGUITools.SetActive(TournamentWidgets.Cost.Alert, false);
                    }
                }
                else if (tournamentInfo.costTo != 0)
                {
                    TournamentWidgets.Cost.DownArrow.SetActive(true);
                    TournamentWidgets.Cost.Limit.text = tournamentInfo.costTo.ToString();
                    if (orderPoint.cost > tournamentInfo.costTo)
                    {
                        TournamentWidgets.Cost.Current.color = TournamentWidgets.LimitOverColor;
                        NGUITools.SetActive(TournamentWidgets.Cost.Alert, true);
                    }
                    else
                    {
                        TournamentWidgets.Cost.Current.color = TournamentWidgets.LimitUnderColor;
                        NGUITools.SetActive(TournamentWidgets.Cost.Alert, false);
                    }
                }
                else
                {
                    TournamentWidgets.Cost.Current.color = TournamentWidgets.LimitUnderColor;
                    TournamentWidgets.Cost.Limit.gameObject.SetActive(false);
                }

                // The limit colour shows whether cost-plus is active, not whether the limit is
                // breached.
                TournamentWidgets.Cost.Limit.color = orderPoint.costPlus > 0 ? TournamentWidgets.LimitOverColor : TournamentWidgets.LimitUnderColor;
                ++count;
            }

            NGUITools.SetActive(TournamentWidgets.LeagueAlert, false);
            // leagueRestriction values: 0 means none, 1 means Central, and any other value means
            // Pacific.
            if (tournamentInfo.leagueRestriction == 0)
            {
                // With no league condition the whole league row is hidden and count does not
                // change, so the next row takes the league's slot.
                TournamentWidgets.League.transform.parent.gameObject.SetActive(false);
            }
            else if (tournamentInfo.leagueRestriction == 1)
            {
                // The league row is moved only when the cost row took the first slot. At count 0
                // the league row keeps whatever position it already has.
                if (count == 1)
                {
                    TournamentWidgets.League.transform.parent.position = TournamentWidgets.OrganizationLimitArea2.transform.position;       // layout固定
                }
                TournamentWidgets.League.transform.parent.gameObject.SetActive(true);
                TournamentWidgets.League.text = GetText(TextId.TOURNAMENT_LEAGUE_NAME_CENTRAL);
                ++count;
            }
            else
            {
                if (count == 1)
                {
                    TournamentWidgets.League.transform.parent.position = TournamentWidgets.OrganizationLimitArea2.transform.position;        // layout固定
                }
                TournamentWidgets.League.transform.parent.gameObject.SetActive(true);
                TournamentWidgets.League.text = GetText(TextId.TOURNAMENT_LEAGUE_NAME_PACIFIC);
                ++count;
            }

            // For the count conditions, -1 means that bound is not set. A row is shown when either
            // bound is set.
            if (tournamentInfo.legendFrom != -1 || tournamentInfo.legendTo != -1)
            {
                // Each call receives the count before its own increment as the index. For example,
                // with cost and league rows shown, a legend condition gets index 2 and is placed
                // in area 3.
                SetTournamentLimit(TournamentWidgets.Legend, orderPoint.legend, tournamentInfo.legendFrom, tournamentInfo.legendTo, TournamentLimit.LIMIT_LEGEND, tournamentInfo, count);
                ++count;
            }

            if (tournamentInfo.originalPlayerFrom != -1 || tournamentInfo.originalPlayerTo != -1)
            {
                GameObject infinit;
                // The Icon_Infinite child next to the original-player icon is hidden whenever the
                // original-player condition row is shown.
                if ((infinit = TournamentWidgets.Original.Icon.transform.parent.FindChild("Icon_Infinite").gameObject) != null)
                {
                    infinit.SetActive(false);
                }
                SetTournamentLimit(TournamentWidgets.Original, orderPoint.original, tournamentInfo.originalPlayerFrom, tournamentInfo.originalPlayerTo, TournamentLimit.LIMIT_ORIGINAL, tournamentInfo, count);
                ++count;
            }

            if (tournamentInfo.teamFrom != -1 || tournamentInfo.teamTo != -1)
            {
                // SetTournamentLimit replaces the team row's icon with the logo for
                // tournamentInfo.teamType when this row is drawn.
                SetTournamentLimit(TournamentWidgets.Team, orderPoint.team, tournamentInfo.teamFrom, tournamentInfo.teamTo, TournamentLimit.LIMIT_TEAM, tournamentInfo, count);
                ++count;
            }

            if (tournamentInfo.overAgeFrom != -1 || tournamentInfo.overAgeTo != -1)
            {
                SetTournamentLimit(TournamentWidgets.OverAge, orderPoint.overAge, tournamentInfo.overAgeFrom, tournamentInfo.overAgeTo, TournamentLimit.LIMIT_OVER_AGE, tournamentInfo, count);
                ++count;
            }

            if (tournamentInfo.underAgeFrom != -1 || tournamentInfo.underAgeTo != -1)
            {
                SetTournamentLimit(TournamentWidgets.UnderAge, orderPoint.underAge, tournamentInfo.underAgeFrom, tournamentInfo.underAgeTo, TournamentLimit.LIMIT_UNDER_AGE, tournamentInfo, count);
                ++count;
            }

            if (tournamentInfo.foreignFrom != -1 || tournamentInfo.foreignTo != -1)
            {
                SetTournamentLimit(TournamentWidgets.Foreign, orderPoint.forgin, tournamentInfo.foreignFrom, tournamentInfo.foreignTo, TournamentLimit.LIMIT_FOREIGN, tournamentInfo, count);
                ++count;
            }

            if (tournamentInfo.normalFrom != -1 || tournamentInfo.normalTo != -1)
            {
                SetTournamentLimit(TournamentWidgets.Normal, orderPoint.normal, tournamentInfo.normalFrom, tournamentInfo.normalTo, TournamentLimit.LIMIT_NORMAL, tournamentInfo, count);
                ++count;
            }

            // The team-count row is placed in area 2 or 3 like the other rows, and is alerted when
            // the team count is above the limit. Its labels come from fixed text ids rather than
            // SetTournamentLimit.
            if (tournamentInfo.teamNumberLimit > 0)
            {
                var obj = TournamentWidgets.TeamNumberLimit.Icon.transform.parent.gameObject;
                obj.SetActive(true);
                // As in SetTournamentLimit, only counts of 1 and 2 move the row. At 0, or at 3 and
                // above, the row keeps its current position.
                if (count == 1)
                {
                    obj.transform.position = TournamentWidgets.OrganizationLimitArea2.transform.position;        // layout固定
                }
                else if (count == 2)
                {
                    obj.transform.position = TournamentWidgets.OrganizationLimitArea3.transform.position;        // layout固定                    
                }

                // For example, a teamNumberLimit of 2 with a teamCount of 3 turns the alert on,
                // while a teamCount of 2 leaves it off.
                if (orderPoint.teamCount > tournamentInfo.teamNumberLimit)
                {
                    NGUITools.SetActive(TournamentWidgets.TeamNumberLimit.Alert, true);
                }
                else
                {
                    NGUITools.SetActive(TournamentWidgets.TeamNumberLimit.Alert, false);
                }

                TournamentWidgets.TeamNumberLimit.Caption.text = GetText(TextId.ORGANIZATION_LIMIT_TEAM_COUNT);
                TournamentWidgets.TeamNumberLimit.Caption.NoLocalize();
                TournamentWidgets.TeamNumberLimit.Current.text = GetText(TextId.ORGANIZATION_CONDITION_TEAM_COUNT);
                TournamentWidgets.TeamNumberLimit.Current.NoLocalize();
                TournamentWidgets.TeamNumberLimit.Limit.text = tournamentInfo.teamNumberLimit.ToString();
                TournamentWidgets.TeamNumberLimit.Limit.NoLocalize();

                ++count;
            }

            if (count == 0)
            {
                TournamentWidgets.Unlimit.gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// 条件追加
        /// </summary>
        /// <param name="tournamentFraction">表示場所</param>
        /// <param name="curCount">現在の選択数</param>
        /// <param name="from">最低</param>
        /// <param name="to">最高</param>
        /// <param name="tournamentLimit">制限種別</param>
        /// <param name="tournamentInfo">制限情報</param>
        /// <param name="index"></param>
        private void SetTournamentLimit(TournamentFraction tournamentFraction, int curCount, int from, int to, TournamentLimit tournamentLimit, TournamentInfo tournamentInfo, int index)
        {
            // Shows one condition row. It activates and places the row, writes the current count,
            // and then chooses one of five cases from from and to, where -1 means an unset bound.
            // Each case sets the limit text, the alert state and the caption. Callers reach this
            // method only when at least one of the two bounds is not -1.
            Dictionary<TextWildCard, string> wildcard = new Dictionary<TextWildCard, string>();
            GameObject obj = tournamentFraction.Icon.transform.parent.gameObject;
            obj.SetActive(true);

            // index is the caller's count of rows already shown: 1 goes to area 2 and 2 goes to
            // area 3. Any other value keeps whatever position the row already has, including one
            // set on an earlier refresh.
            if (index == 1)
            {
                obj.transform.position = TournamentWidgets.OrganizationLimitArea2.transform.position;   // layout固定
            }
            else if (index == 2)
            {
                obj.transform.position = TournamentWidgets.OrganizationLimitArea3.transform.position;   // layout固定
            }

            // Arrows and the alert are reset on every call, because the same row object is reused
            // on each refresh.
            tournamentFraction.Current.text = curCount.ToString();

            tournamentFraction.Limit.gameObject.SetActive(true);
            tournamentFraction.UpArrow.SetActive(false);
            tournamentFraction.DownArrow.SetActive(false);
            NGUITools.SetActive(tournamentFraction.Alert, false);

            // Only the team condition changes the icon sprite. Every other row keeps the sprite it
            // already has.
            if (tournamentLimit == TournamentLimit.LIMIT_TEAM)
            {
                tournamentFraction.Icon.spriteName = TeamLogoManager.GetNpbSmallSpriteName((Define.Player.TeamNo)tournamentInfo.teamType);
            }

            // A lower bound of exactly 25 is handled apart from the range cases, and to is not
            // consulted here. The alert is off only when the count equals 25, so counts of 24 or
            // 26 both raise it. The caption also gets the INFO_TOURNAMENT_WEB_CONDITION_ONLY text
            // appended.
            if (from == 25)
            {
                tournamentFraction.Limit.text = from.ToString();
                if (from == curCount)
                {
                    NGUITools.SetActive(tournamentFraction.Alert, false);
                }
                else
                {
                    NGUITools.SetActive(tournamentFraction.Alert, true);
                }

                // These captions repeat those in SetTorunamentCommonLimit with the suffix text
                // added. A caption change may therefore need to be made in both places.
                switch (tournamentLimit)
                {
                    case TournamentLimit.LIMIT_LEGEND:
                        tournamentFraction.Caption.text = GetText(TextId.INFO_TOURNAMENT_WEB_TABLE_TITLE_CONDITION_LEGEND_PLAYER) + GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_ONLY);
                        tournamentFraction.Caption.NoLocalize();
                        break;
                    case TournamentLimit.LIMIT_ORIGINAL:
                        tournamentFraction.Caption.text = GetText(TextId.INFO_TOURNAMENT_WEB_TABLE_TITLE_CONDITION_ORIGINAL_PLAYER) + GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_ONLY);
                        tournamentFraction.Caption.NoLocalize();
                        break;
                    case TournamentLimit.LIMIT_TEAM:
                        wildcard.Clear();
                        wildcard = new Dictionary<TextWildCard, string>()
                        {
                            { TextWildCard.MasterDataTeam, TextManager.GetNpbTeamName((CommonDefine.BaseballTeamType)tournamentInfo.teamType, TextManager.NpbTeamNameType.MiddleB) }
                        };
                        tournamentFraction.Caption.text = GetText(TextId.INFO_TOURNAMENT_WEB_TABLE_TITLE_CONDITION_TEAM, wildcard) + GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_ONLY);
                        tournamentFraction.Caption.NoLocalize();
                        break;
                    case TournamentLimit.LIMIT_OVER_AGE:
                        wildcard.Clear();
                        wildcard = new Dictionary<TextWildCard, string>()
                        {
                            { TextWildCard.Number, tournamentInfo.overAge.ToString() }
                        };
                        tournamentFraction.Caption.text = GetText(TextId.INFO_TOURNAMENT_WEB_TABLE_TITLE_CONDITION_OLD_OVER, wildcard) + GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_ONLY);
                        tournamentFraction.Caption.NoLocalize();
                        break;
                    case TournamentLimit.LIMIT_UNDER_AGE:
                        wildcard.Clear();
                        wildcard = new Dictionary<TextWildCard, string>()
                        {
                             { TextWildCard.Number, tournamentInfo.underAge.ToString() }
                        };
                        tournamentFraction.Caption.text = GetText(TextId.INFO_TOURNAMENT_WEB_TABLE_TITLE_CONDITION_OLD_UNDER, wildcard) + GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_ONLY);
                        tournamentFraction.Caption.NoLocalize();
                        break;
                    case TournamentLimit.LIMIT_FOREIGN:
                        tournamentFraction.Caption.text = GetText(TextId.INFO_TOURNAMENT_WEB_TABLE_TITLE_CONDITION_FOREIGNER) + GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_ONLY);
                        tournamentFraction.Caption.NoLocalize();
                        break;
                    case TournamentLimit.LIMIT_NORMAL:
                        tournamentFraction.Caption.text = GetText(TextId.INFO_TOURNAMENT_WEB_TABLE_TITLE_CONDITION_NORMAL) + GetText(TextId.INFO_TOURNAMENT_WEB_CONDITION_ONLY);
                        tournamentFraction.Caption.NoLocalize();
                        break;
                }
            }
            else if (from == to)
            {
                tournamentFraction.Limit.text = from.ToString();
                if (from <= curCount && to >= curCount)
                {
                    NGUITools.SetActive(tournamentFraction.Alert, false);
                }
                else
                {
                    NGUITools.SetActive(tournamentFraction.Alert, true);
                }

                SetTorunamentCommonLimit(tournamentFraction, tournamentLimit, tournamentInfo);
            }
            else if (from != -1 && to != -1)
            {
                // Only the lower bound is shown, but the alert checks the whole range from..to.
                // For example, with from 3 and to 5, a count of 6 shows "3" and raises the alert.
                tournamentFraction.Limit.text = from.ToString();

                if (from <= curCount && to >= curCount)
                {
                    NGUITools.SetActive(tournamentFraction.Alert, false);
                }
                else
                {
                    NGUITools.SetActive(tournamentFraction.Alert, true);
                }

                SetTorunamentCommonLimit(tournamentFraction, tournamentLimit, tournamentInfo);
            }
            else if (from != -1)
            {
                tournamentFraction.UpArrow.SetActive(true);
                tournamentFraction.Limit.text = from.ToString();
                if (from <= curCount)
                {
                    NGUITools.SetActive(tournamentFraction.Alert, false);
                }
                else
                {
                    NGUITools.SetActive(tournamentFraction.Alert, true);
                }

                SetTorunamentCommonLimit(tournamentFraction, tournamentLimit, tournamentInfo);
            }
            else
            {
                tournamentFraction.DownArrow.SetActive(true);
                tournamentFraction.Limit.text = to.ToString();
                if (to >= curCount)
                {
                    NGUITools.SetActive(tournamentFraction.Alert, false);
                }
                else
                {
                    NGUITools.SetActive(tournamentFraction.Alert, true);
                }

                SetTorunamentCommonLimit(tournamentFraction, tournamentLimit, tournamentInfo);
            }
        }

        /// <summary>
        /// トーナメントバー制限更新
        /// </summary>
        /// <param name="tournamentFraction"></param>
        /// <param name="tournamentLimit"></param>
        /// <param name="tournamentInfo"></param>
        private void SetTorunamentCommonLimit(TournamentFraction tournamentFraction, TournamentLimit tournamentLimit, TournamentInfo tournamentInfo)
        {
            // Sets only the caption. The text id follows the limit kind, and the team and age
            // kinds fill a wildcard with the team name or with the tournament's overAge or
            // underAge value. LIMIT_COST and LIMIT_LEAGUE have no case, so they leave the caption
            // as it was.
            Dictionary<TextWildCard, string> wildcard = new Dictionary<TextWildCard, string>();

            switch (tournamentLimit)
            {
                case TournamentLimit.LIMIT_LEGEND:
                    tournamentFraction.Caption.text = GetText(TextId.INFO_TOURNAMENT_WEB_TABLE_TITLE_CONDITION_LEGEND_PLAYER);
                    tournamentFraction.Caption.NoLocalize();
                    break;
                case TournamentLimit.LIMIT_ORIGINAL:
                    tournamentFraction.Caption.text = GetText(TextId.INFO_TOURNAMENT_WEB_TABLE_TITLE_CONDITION_ORIGINAL_PLAYER);
                    tournamentFraction.Caption.NoLocalize();
                    break;
                case TournamentLimit.LIMIT_TEAM:
                    wildcard.Clear();
                    wildcard = new Dictionary<TextWildCard, string>()
                    {
                        { TextWildCard.MasterDataTeam, TextManager.GetNpbTeamName((CommonDefine.BaseballTeamType)tournamentInfo.teamType, TextManager.NpbTeamNameType.MiddleB) }
                    };
                    tournamentFraction.Caption.text = GetText(TextId.INFO_TOURNAMENT_WEB_TABLE_TITLE_CONDITION_TEAM, wildcard);
                    tournamentFraction.Caption.NoLocalize();
                    break;
                case TournamentLimit.LIMIT_OVER_AGE:
                    wildcard.Clear();
                    wildcard = new Dictionary<TextWildCard, string>()
                    {
                        { TextWildCard.Number, tournamentInfo.overAge.ToString() }
                    };
                    tournamentFraction.Caption.text = GetText(TextId.INFO_TOURNAMENT_WEB_TABLE_TITLE_CONDITION_OLD_OVER, wildcard);
                    tournamentFraction.Caption.NoLocalize();
                    break;
                case TournamentLimit.LIMIT_UNDER_AGE:
                    wildcard.Clear();
                    wildcard = new Dictionary<TextWildCard, string>()
                    {
                        { TextWildCard.Number, tournamentInfo.underAge.ToString() }
                    };
                    tournamentFraction.Caption.text = GetText(TextId.INFO_TOURNAMENT_WEB_TABLE_TITLE_CONDITION_OLD_UNDER, wildcard);
                    tournamentFraction.Caption.NoLocalize();
                    break;
                case TournamentLimit.LIMIT_FOREIGN:
                    tournamentFraction.Caption.text = GetText(TextId.INFO_TOURNAMENT_WEB_TABLE_TITLE_CONDITION_FOREIGNER);
                    tournamentFraction.Caption.NoLocalize();
                    break;
                case TournamentLimit.LIMIT_NORMAL:
                    tournamentFraction.Caption.text = GetText(TextId.INFO_TOURNAMENT_WEB_TABLE_TITLE_CONDITION_NORMAL);
                    tournamentFraction.Caption.NoLocalize();
                    break;
                case TournamentLimit.LIMIT_TEAMNUMBERLIMIT:
                    tournamentFraction.Caption.text = GetText(TextId.INFO_TOURNAMENT_WEB_TABLE_TITLE_CONDITION_TEAM_COUNT);
                    tournamentFraction.Caption.NoLocalize();
                    break;
            }
        }

        /// <summary>
        /// オーダーマッチバー更新
        /// </summary>
        private void UpdateOrderMatchBar()
        {
            // A null Info gives an empty label. The FinishDecidePlayerOrder handler also treats a
            // null Info as the Normal state.
            if (team.Excite.Info != null)
            {
                OrderMatchWidgets.Order.text = team.Excite.Info.name;
            }
            else
            {
                OrderMatchWidgets.Order.text = string.Empty;
            }
        }

        /// <summary>
        /// バー切り替え
        /// </summary>
        private void ChangeType()
        {
            // Each handled case sets all five bar roots, so exactly one of them is active
            // afterwards. An NPB match whose excite type is not one of the three listed, or an
            // unhandled battle type, leaves the bars as they were.
            switch ((CommonDefine.GameBattleType)team.CurrentTeam)
            {
                case CommonDefine.GameBattleType.PENNANT:
                    NGUITools.SetActive(PennantWidgets.Bar, true);
                    NGUITools.SetActive(NPBMatchWidgets.Bar, false);
                    NGUITools.SetActive(OrderMatchWidgets.Bar, false);
                    NGUITools.SetActive(TournamentWidgets.Bar, false);
                    NGUITools.SetActive(GvgWidgets.Bar, false);
                    break;
                case CommonDefine.GameBattleType.NPB_MATCH:
                    switch (team.Excite.Type)
                    {
                        case TeamOrganizationInfo.ExciteMatchType.NPBMatch:
                            NGUITools.SetActive(PennantWidgets.Bar, false);
                            NGUITools.SetActive(NPBMatchWidgets.Bar, true);
                            NGUITools.SetActive(OrderMatchWidgets.Bar, false);
                            NGUITools.SetActive(TournamentWidgets.Bar, false);
                            NGUITools.SetActive(GvgWidgets.Bar, false);
                            break;
                        case TeamOrganizationInfo.ExciteMatchType.OrderMatch:
                        case TeamOrganizationInfo.ExciteMatchType.GekitoJapan:
                            NGUITools.SetActive(PennantWidgets.Bar, false);
                            NGUITools.SetActive(NPBMatchWidgets.Bar, false);
                            NGUITools.SetActive(OrderMatchWidgets.Bar, true);
                            NGUITools.SetActive(TournamentWidgets.Bar, false);
                            NGUITools.SetActive(GvgWidgets.Bar, false);
                            break;
                        default:
                            break;
                    }
                    break;
                case CommonDefine.GameBattleType.TOURNAMENT:
                    NGUITools.SetActive(PennantWidgets.Bar, false);
                    NGUITools.SetActive(NPBMatchWidgets.Bar, false);
                    NGUITools.SetActive(OrderMatchWidgets.Bar, false);
                    NGUITools.SetActive(TournamentWidgets.Bar, true);
                    NGUITools.SetActive(GvgWidgets.Bar, false);
                    break;
                case CommonDefine.GameBattleType.GVG:
                    NGUITools.SetActive(PennantWidgets.Bar, false);
                    NGUITools.SetActive(NPBMatchWidgets.Bar, false);
                    NGUITools.SetActive(OrderMatchWidgets.Bar, false);
                    NGUITools.SetActive(TournamentWidgets.Bar, false);
                    NGUITools.SetActive(GvgWidgets.Bar, true);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 指定バー表示切替
        /// </summary>
        /// <param name="status"></param>
        public void ToggleClear(OrderMatchClearStatus status)
        {
            // Only order matches react here. GekitoJapan shows the same bar, but its Clear object
            // and label colour are left untouched and orderMatchClearStatus is not updated.
            if (team.Excite.Type == TeamOrganizationInfo.ExciteMatchType.OrderMatch)
            {
                NGUITools.SetActive(OrderMatchWidgets.Clear, status == OrderMatchClearStatus.Clear);
                // Normal and Clear both give a white label, and only Error turns it red.
                OrderMatchWidgets.Order.color = status == OrderMatchClearStatus.Error ? Color.red : Color.white;
                orderMatchClearStatus = status;
			}
		}

		/// <summary>
		/// Drops a shown Clear back to Normal. Error and Normal states are left as they are.
		/// </summary>
		public void HideClear()
		{
			if (team.Excite.Type == TeamOrganizationInfo.ExciteMatchType.OrderMatch &&
				 this.orderMatchClearStatus == OrderMatchClearStatus.Clear)
				this.ToggleClear( OrderMatchClearStatus.Normal );
		}

        /// <summary>
        /// GVGバー更新
        /// </summary>
        private void UpdateGvgBar()
        {
            // GvG uses the same calculation as the pennant bar, with -1 for all three arguments,
            // and the same strictly-greater test against maxcost.
            var orderPoint = team.CalculateTotalCost(-1, -1, -1);

            GvgWidgets.Cost.Current.text = orderPoint.cost.ToString();
            GvgWidgets.Cost.Limit.text = orderPoint.maxcost.ToString();

            if (orderPoint.cost > orderPoint.maxcost)
            {
                GvgWidgets.Cost.Current.color = GvgWidgets.LimitOverColor;
                NGUITools.SetActive(GvgWidgets.Cost.Alert, true);
            }
            else
            {
                GvgWidgets.Cost.Current.color = GvgWidgets.LimitUnderColor;
                NGUITools.SetActive(GvgWidgets.Cost.Alert, false);
            }

            int rentalCount = team.RentalPlayerCount();
            // The count turns the rental-limit colour only when it is strictly above
            // RentalPlayerLimit. Equal to the limit still counts as within.
            if (rentalCount > team.Gvg.RentalPlayerLimit)
            {
                GvgWidgets.RentalCount.color = RentalLimitColor;
            }
            else
            {
                GvgWidgets.RentalCount.color = GvgWidgets.LimitUnderColor;
            }

            // The count is recomputed on every refresh. For example, 3 rentals against a limit of
            // 2 show "3", the slash text and "2" in RentalLimitColor, while 2 rentals against a
            // limit of 2 use LimitUnderColor.
            GvgWidgets.RentalCount.text = rentalCount + GetText(TextId.COMM_SLASH) + team.Gvg.RentalPlayerLimit;
        }

        private void OnReceivedCue_UpdateStatusBar(TeamOrganizationCue c)
        {
            this.UpdateStatusBar();
        }

        #endregion
    }
}
