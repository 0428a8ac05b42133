/*
 * Shows the starting, bench and pitcher orders of both sides of an excite match and switches the
 * two lists together. Callers set the mode with SetEventFlag and the opposing logo with SetTeamNo
 * before filling the lists, because SetHomeOrderList reads OrderType and eventTeam.
 * SetVisitorOrderList takes the player's own order and SetHomeOrderList the opponent's. Each
 * converts the server player entries through ConvertPlayer into an ExciteMatchOrderList receiver.
 * The three tab buttons and SetOrderList all go through SetDisplayMode, which pushes one mode to
 * both lists. The static flags are shared by every instance, and the return button clears them
 * when it closes a Gekito list.
 */
using UnityEngine;
using System.Collections.Generic;
using Zentenix;
using Zentenix.Define;
using Zentenix.ProtocolService;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
    public class ExciteMatchOrderPanel : MonoBehaviourExtends
    {
        /// <summary>
        /// EventScout shares Gekito's value, so every check against Gekito also matches EventScout,
        /// and the header switch needs no separate case for it.
        /// </summary>
        public enum OrderListType
        {
            Normal = 0,
            Gekito,
            DreamMatch,
            EventScout = Gekito,    // イベントチームのオーダー (激闘ジャパン)
        }

        public enum OrderListMode
        {
            Starting = 0,
            Bench,
            Pitcher
        }

        /// <summary>
        /// Set in SetEventFlag; it decides the header color, where the home logo comes from and
        /// what the return button does.
        /// </summary>
        private OrderListType OrderType;

        /// <summary>
        /// Holds the current OrderListMode value as a plain int, since the tab handlers pass 0, 1
        /// or 2 as numbers.
        /// </summary>
        private int OrderMode;

        public ExciteMatchOrderList VisitorTeamOrder;
        public ExciteMatchOrderList HomeTeamOrder;

        public UIButton StartingButton;
        public UIButton BenchButton;
        public UIButton PitcherButton;

        public UIButton ReturnButton;

        public GameObject SpecialEffectObject;
        public GameObject SpecialEffectCaption;
        public GameObject LeftEffectObject;
        public GameObject RightEffectObject;

        public UISprite Header;
        public Color32 NormalColor;
        public Color32 EventColor;
        public Color32 DreamMatchColor = new Color32(200, 20, 20, 255);

        /// <summary>
        /// Used as the home team logo only when OrderType is Gekito; it stays NONE until SetTeamNo
        /// is called.
        /// </summary>
        Define.Player.TeamNo eventTeam = Define.Player.TeamNo.NONE;

        /// <summary>
        /// Passed to the home list's SetTeamInfo only while DreamMatchFlag is set; otherwise -1 is
        /// passed.
        /// </summary>
        public static int DreamMatchNpbNum = -1;

        //NPB_MODE用
        public static bool NPBTeamFlag = false;

        public static bool DreamMatchFlag = false;

        //判定用
        bool whileEvent = false;

        void Start()
        {
            // The delegates bind SetDisplayMode by name, and each one gets its first parameter set
            // so that a click passes the matching OrderListMode value: 0 for starting, 1 for bench
            // and 2 for pitcher.
            var h_visitor_startingMode = new EventDelegate(this, "SetDisplayMode");
            var h_visitor_benchMode = new EventDelegate(this, "SetDisplayMode");
            var h_visitor_pitcherMode = new EventDelegate(this, "SetDisplayMode");

            h_visitor_startingMode.parameters[0].value = 0;
            StartingButton.onClick.Add(h_visitor_startingMode);

            h_visitor_benchMode.parameters[0].value = 1;
            BenchButton.onClick.Add(h_visitor_benchMode);

            h_visitor_pitcherMode.parameters[0].value = 2;
            PitcherButton.onClick.Add(h_visitor_pitcherMode);

            EventDelegate.Add(ReturnButton.onClick, () =>
            {
                if (SeHandler.Instance != null)
                {
                    SeHandler.Instance.Play(1);
                }

                // Closing resets the mode, so the next open starts on the starting tab.
                OrderMode = 0;

                PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.CloseOrderList));

                // For any non-Gekito list the help button is changed back. DreamMatchFlag is
                // tested before NPBTeamFlag, so when both are set the dream match id is the one
                // used.
                if (OrderType != OrderListType.Gekito)
                {
                    if (DreamMatchFlag)
                    {
                        PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.ChangeHelpButton)
                            .With((UnifiedUrl.Id)159));
                    }
                    else if (NPBTeamFlag)
                    {
                        //NPB_MODE用
                        PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.ChangeHelpButton)
                            .With((UnifiedUrl.Id)69));
                    }
                    else
                    {
                        PostCueNR(new ExciteMatchCue(Cue.Category.UI, ExciteMatchCue.Id.ChangeHelpButton)
                            .With((UnifiedUrl.Id)72));
                    }
                }
                else
                {
                    // Closing a Gekito list clears both shared flags instead, so lists shown later
                    // do not see them set.
                    ExciteMatchOrderPanel.NPBTeamFlag = false;
                    ExciteMatchOrderPanel.DreamMatchFlag = false;
                }
            });
        }

        void Update()
        {
        }

        public void SetEventFlag(OrderListType type, bool gekito)
        {
            OrderType = type;
            whileEvent = gekito;

            // In the CBT build the special effect and its caption stay hidden even when gekito is
            // true.
            if (SystemSetting.IsCBTVersion)
            {
                NGUITools.SetActive(SpecialEffectObject, false);
                NGUITools.SetActive(SpecialEffectCaption, false);
            }
            else
            {
                //表示
                NGUITools.SetActive(SpecialEffectObject, gekito);
                NGUITools.SetActive(SpecialEffectCaption, gekito);
            }

            //左右の紙吹雪は再生必ず終了
            NGUITools.SetActive(LeftEffectObject, false);
            NGUITools.SetActive(RightEffectObject, false);

            // Every OrderListType value maps to one of the three colors, with EventScout handled
            // by the Gekito case.
            switch (OrderType)
            {
                case OrderListType.Gekito:
                    Header.color = EventColor;
                    break;
                case OrderListType.Normal:
                    Header.color = NormalColor;
                    break;
                case OrderListType.DreamMatch:
                    Header.color = DreamMatchColor;
                    break;
            }
        }

        public void SetTeamNo(Define.Player.TeamNo team)
        {
            eventTeam = team;
        }

        public void SetOrderList(bool start = false)
        {
            // The toggle is forced back to the starting tab, and SetDisplayMode is called with
            // open true, so no click sound plays on opening.
            this.StartingButton.GetComponent<UIToggle>().value = true;
            OrderMode = 0;

            SetDisplayMode(OrderMode, true);
            if (start)
            {
                // Only tweeners in group 3 on this object are rewound and replayed for the opening
                // animation.
                var tweens = this.gameObject.GetComponents<UITweener>();
                foreach (var tween in tweens)
                {
                    if (tween.tweenGroup != 3)
                        continue;
                    tween.ResetToBeginning();
                    tween.PlayForward();
                }
                if (SeHandler.Instance != null)
                {
                    SeHandler.Instance.Play(3);
                }
            }
        }

        public void SetVisitorOrderList(GetExciteMatchOwnOrder.Response response, int teamPower)
        {
            var userData = new ExciteMatchOrderList.OrderReceiver();

            // When no manager spec is found, a fixed text is used as the manager name instead.
            var manager = ApplicationModel.Instance.GetManagerSpec(response.order.managerCardId);

            userData.OwnerName = ApplicationModel.Instance.userInfo.ownerName;
            userData.TeamName = ApplicationModel.Instance.userInfo.teamName;
            userData.LeagueRank = ApplicationModel.Instance.teamInfo.leagueRankType;
            userData.TeamLogo = ApplicationModel.Instance.teamInfo.teamIcon;
            userData.TeamId = ApplicationModel.Instance.teamInfo.teamId;

            // Mine is set only for the player's own side; the home side leaves it at its default.
            userData.Mine = true;

            if (manager != null)
            {
                userData.ManagerName = manager.FullName;
            }
            else
            {
                userData.ManagerName = "仮置き";
            }

            userData.TeamPower = teamPower;
            userData.TeamCost = response.order.totalCost;

            userData.StartingList = new List<ExciteMatchOrderList.OrderPlayerInfo>();
            userData.BenchList = new List<ExciteMatchOrderList.OrderPlayerInfo>();
            userData.PitcherList = new List<ExciteMatchOrderList.OrderPlayerInfo>();

            // The own-team conversions pass user as true, so players with event power can be
            // marked Special.
            userData.Win = NPBTeamMatchWorker.Winning;
            userData.StartingList = new List<ExciteMatchOrderList.OrderPlayerInfo>(ConvertPlayer(response.order.starters, true, false, true));
            userData.BenchList = new List<ExciteMatchOrderList.OrderPlayerInfo>(ConvertPlayer(response.order.benchFielders, false, true, true));
            userData.PitcherList = new List<ExciteMatchOrderList.OrderPlayerInfo>(ConvertPlayer(response.order.pitchers, false, false, true));
            // The visitor side always passes -1 as the second argument.
            VisitorTeamOrder.SetTeamInfo(userData, -1);

            this.StartingButton.GetComponent<UIToggle>().value = true;
            OrderMode = 0;
        }

        public void SetHomeOrderList(GetExciteMatchOpponentTeamOrder.Response response)
        {
            var userData = new ExciteMatchOrderList.OrderReceiver();

            var manager = ApplicationModel.Instance.GetManagerSpec(response.order.managerCardId);

            userData.OwnerName = response.team.ownerName;
            userData.TeamName = response.team.teamName;
            userData.LeagueRank = response.team.leagueRank;

            // In Gekito mode the opponent's logo comes from eventTeam, so SetTeamNo must be called
            // before this method.
            userData.TeamLogo = (OrderType == OrderListType.Gekito) ? (int)eventTeam : response.team.teamLogo;
            userData.TeamId = response.team.opponentTeamId;

            if (manager != null)
            {
                userData.ManagerName = manager.FullName;
            }
            else
            {
                userData.ManagerName = "仮置き";
            }

            userData.TeamPower = response.team.teamPower;
            userData.TeamCost = response.order.totalCost;

            userData.StartingList = new List<ExciteMatchOrderList.OrderPlayerInfo>();
            userData.BenchList = new List<ExciteMatchOrderList.OrderPlayerInfo>();
            userData.PitcherList = new List<ExciteMatchOrderList.OrderPlayerInfo>();

            userData.Win = NPBTeamMatchWorker.Winning;
            // user is false here, so the opponent's players are never marked Special.
            userData.StartingList = new List<ExciteMatchOrderList.OrderPlayerInfo>(ConvertPlayer(response.order.starters, true, false, false));
            userData.BenchList = new List<ExciteMatchOrderList.OrderPlayerInfo>(ConvertPlayer(response.order.benchFielders, false, true, false));
            userData.PitcherList = new List<ExciteMatchOrderList.OrderPlayerInfo>(ConvertPlayer(response.order.pitchers, false, false, false));
            HomeTeamOrder.SetTeamInfo(userData, DreamMatchFlag ? DreamMatchNpbNum : -1);

            this.StartingButton.GetComponent<UIToggle>().value = true;
            OrderMode = 0;
        }

        public void SetDisplayMode(int mode, bool open = false)
        {
            // The click sound plays only for tab presses; SetOrderList passes open as true so that
            // opening stays silent.
            if (SeHandler.Instance != null && ! open)
            {
                SeHandler.Instance.Play(0);
            }

            OrderMode = mode;
            // Both sides always show the same category.
            HomeTeamOrder.SetDisplayMode(mode);
            VisitorTeamOrder.SetDisplayMode(mode);
        }

        /// <summary>
        /// Converts server player entries into display rows and gives each row a batting number.
        /// Starting lists begin counting at 1, so entries one to nine get 1 to 9 and any tenth
        /// entry gets -1. Other lists begin at 10, so every bench fielder gets 0 and every pitcher
        /// gets -1.
        /// </summary>
        private List<ExciteMatchOrderList.OrderPlayerInfo> ConvertPlayer(List<ExciteMatchPlayerOrder> players, bool starting = false, bool fielder = false, bool user = false)
        {
            var temp = new List<ExciteMatchOrderList.OrderPlayerInfo>();

            int battingNum = 1;
            if (starting == false)
            {
                battingNum = 10;
            }

            foreach (var param in players)
            {
                var spec = param.GetPlayerSpec();

                // The loop stops at the first entry without a spec, so every entry after it is
                // left out of the result.
                if (spec == null)
                {
                    break;
                }

                var info = new ExciteMatchOrderList.OrderPlayerInfo();

                info.PlayerName = spec.GetFullName(param.teamId);
                info.PositionNum = param.position;
                info.Rarity = param.rarity;
                info.Cost = spec.Cost;

                // Special needs some event power, the own team, and an event flag set through
                // SetEventFlag.
                info.Special = ((0 < param.pointEventPower) || (0 < param.parameterEventPower)) && user && whileEvent;

                info.EffectType = 0;

                // EffectType records which event powers are positive: 3 for both, 1 for point
                // power only, 2 for parameter power only and 0 for neither.
                if ((0 < param.pointEventPower) && (0 < param.parameterEventPower))
                {
                    info.EffectType = 3;
                }
                else if (0 < param.pointEventPower)
                {
                    info.EffectType = 1;
                }
                else if (0 < param.parameterEventPower)
                {
                    info.EffectType = 2;
                }

                if (battingNum <= 9)
                {
                    info.BattingNum = battingNum;
                }
                else
                {
                    // fielder is true only in the bench call, which is how bench rows get 0 while
                    // pitchers and any extra starters get -1.
                    if (fielder && starting == false)
                    {
                        info.BattingNum = 0;
                    }
                    else
                    {
                        info.BattingNum = -1;
                    }
                }

                ++battingNum;

                temp.Add(info);
            }

            return temp;
        }
    }
}
