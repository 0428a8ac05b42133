/*
 * Displays one team's details and its batting order on an excite match order screen. SetTeamInfo
 * keeps a copy of the given OrderReceiver and fills the name, cost, power and league rank labels.
 * It then picks the logo, and sometimes replaces names, depending on whether an NPB team match is
 * active, the team id is negative, or an NPB number was passed. Unless a branch returns early, it
 * then lists the starting members. SetDisplayMode later redraws the list from the stored copy as
 * starting, bench or pitcher rows, each row filled by ExciteMatchOrderListItem on an instance of
 * the item prefab.
 */
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define.Player;

namespace Zentenix
{
    public class ExciteMatchOrderList : MonoBehaviourExtends
    {
        [System.Serializable]
        public class TeamInfoItems
        {
            public GameObject TeamLogoPlace;
            public GameObject WinningIcon;
            public UILabel OwnerNameLabel;
            public UILabel TeamNameLabel;
            public UILabel LeagueRankLabel;
            public UILabel TeamCostLabel;
            public UILabel TeamPowerLabel;
            public UILabel ManagerNameLabel;
        }

        public class OrderReceiver
        {
            public int Mode;
            public bool Win;
            public bool Mine;
            public string OwnerName;
            public string TeamName;
            public int TeamLogo;
            public long TeamId;
            public int LeagueRank;
            public int TeamCost;
            public int TeamPower;
            public string ManagerName;
            public List<OrderPlayerInfo> StartingList;
            public List<OrderPlayerInfo> BenchList;
            public List<OrderPlayerInfo> PitcherList;

            public OrderReceiver() {}
            
            /// <summary>
            /// Copies the three lists into new List instances, so adding or removing entries in the
            /// source later does not change this copy; the OrderPlayerInfo objects themselves are
            /// shared. A null list in the source makes the List constructor throw
            /// ArgumentNullException.
            /// </summary>
            public OrderReceiver(OrderReceiver receiver)
            {
                Mode = receiver.Mode;
                Win = receiver.Win;
                Mine = receiver.Mine;
                OwnerName = receiver.OwnerName;
                TeamName = receiver.TeamName;
                TeamLogo = receiver.TeamLogo;
                TeamId = receiver.TeamId;
                LeagueRank = receiver.LeagueRank;
                TeamCost = receiver.TeamCost;
                TeamPower = receiver.TeamPower;
                ManagerName = receiver.ManagerName;

                StartingList = new List<OrderPlayerInfo>(receiver.StartingList);
                BenchList = new List<OrderPlayerInfo>(receiver.BenchList);
                PitcherList = new List<OrderPlayerInfo>(receiver.PitcherList);
            }
        }

        public class OrderPlayerInfo
        {
            /// <summary>
            /// -1 matches no key in ExciteMatchOrderListItem's icon table, so the special icon's
            /// sprite is left as it was unless a type is set.
            /// </summary>
            public int EffectType = -1;

            public int BattingNum;
            public int PositionNum;
            public string PlayerName;
            public int Cost;
            public int Rarity;
            public bool Special;

            public OrderPlayerInfo() {}

            public OrderPlayerInfo(int Batting, int Position, string Name, int Cos, int Rare, bool Specific)
            {
                BattingNum = Batting;
                PositionNum = Position;
                PlayerName = Name;
                Cost = Cos;
                Rarity = Rare;
                Special = Specific;
            }
        }

        public TeamInfoItems     TeamInfoObjects;
        public GameObject        MemberListParent;
        public GameObject        MemberListItemPrefab;

        /// <summary>
        /// League ranks 1 to 6 map to class texts D up to SS; any other rank leaves the rank label
        /// as a single space.
        /// </summary>
        private Dictionary<int, string> LeagueRankDictionary = new Dictionary<int, string>()
        {
            { 1, TextId.PENNANT_CLASS_D },
            { 2, TextId.PENNANT_CLASS_C },
            { 3, TextId.PENNANT_CLASS_B },
            { 4, TextId.PENNANT_CLASS_A },
            { 5, TextId.PENNANT_CLASS_S },
            { 6, TextId.PENNANT_CLASS_SS },
        };

        private OrderReceiver OrderListReceiver = new OrderReceiver();

        private void Start()
        {
            // Clears any rows placed under the list parent before data arrives.
            UnityExtention.DestroyChildren(MemberListParent);
        }

        private void Update()
        {
        }

        public void SetTeamInfo( OrderReceiver receiver, int DreamMatchNpbNum = -1 )
        {
            // SetDisplayMode reads this copy, so later edits to the caller's lists do not show up
            // when the display mode changes.
            OrderListReceiver = new OrderReceiver(receiver);

            TeamInfoObjects.TeamNameLabel.text = receiver.TeamName;
            UITeamName.ClearShiftOwnerInformation(TeamInfoObjects.TeamNameLabel.gameObject);
            TeamInfoObjects.OwnerNameLabel.text = receiver.OwnerName;
            TeamInfoObjects.ManagerNameLabel.text = receiver.ManagerName;
            TeamInfoObjects.TeamCostLabel.text = receiver.TeamCost.ToString();
            TeamInfoObjects.TeamPowerLabel.text = receiver.TeamPower.ToString();
            if (LeagueRankDictionary.ContainsKey(receiver.LeagueRank))
            {
                TeamInfoObjects.LeagueRankLabel.text = GetText(TextId.EVENT_SEASON_SUMMARY_1WEEK_CLASS,
                    new Dictionary<TextWildCard, string>() { { TextWildCard.LEAGUE_RANK, GetText(LeagueRankDictionary[receiver.LeagueRank]) } });
            }
            else 
            {
                TeamInfoObjects.LeagueRankLabel.text = " ";
            }

            // デフォルトはOFFにしておく
            NGUITools.SetActive(TeamInfoObjects.WinningIcon, false);

            // 通常初期化
            TeamInfoObjects.TeamLogoPlace.GetComponent<UISprite>().spriteName = " ";

            // NPBチーム対戦は違う
            if ( ExciteMatchOrderPanel.NPBTeamFlag )
            {
                // NPB情報を取得してそこから持ってくる
                ExciteMatchNpcTeamSpec npcSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetExciteMatchNpcTeamSpecList(NPBTeamMatchPanel.SelectedTeamNumber);

                // Without NPB data the method returns here, so the member list is not rebuilt and
                // keeps whatever rows it had.
                if ( npcSpec == null ) { return; }

                // 勝者アイコン
                if ( receiver.Mine == false ) { NGUITools.SetActive(TeamInfoObjects.WinningIcon, receiver.Win); }

                // ロゴの描画
                if( TeamLogoManager.IsExist && receiver.Mine == true)
                {
                    // The player's own side keeps its own logo. The other side gets the NPB mark
                    // sprite and the NPB team and owner names in place of the receiver's.
                    TeamLogoManager.Instance.SetTeamLogoWidget(TeamInfoObjects.TeamLogoPlace.GetComponent<UISprite>(), receiver.TeamLogo);
                }
                else
                {
                    UnityExtention.DestroyChildren(TeamInfoObjects.TeamLogoPlace);
                    TeamInfoObjects.TeamLogoPlace.GetComponent<UISprite>().spriteName = NPBTeamMatchPanel.NPBTeamSpriteDictionary[npcSpec.PetmarkId];

                    TeamInfoObjects.TeamNameLabel.text = npcSpec.TeamName;

                    TeamInfoObjects.OwnerNameLabel.text = npcSpec.OwnerName;
                }
            }
            else if ( receiver.TeamId < 0 )
            {
                // たんなるドリームマッチ
                // 勝者アイコン
                NGUITools.SetActive(TeamInfoObjects.WinningIcon, false);

                // NPBのリストを取ってきて照らし合わせる
                ExciteMatchNpcTeamSpec npcSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetExciteMatchNpcTeamSpecList((int)(receiver.TeamId * -1L));

                // NPB情報の方から使う
                if( npcSpec != null && NPBTeamMatchPanel.NPBTeamSpriteDictionary.ContainsKey( npcSpec.PetmarkId ) == true )
                {
                    // A negative TeamId is negated into an NPC spec number; for example, TeamId -3
                    // looks up spec 3. NPB logo and names are used only when that spec exists and
                    // its mark has a sprite entry.
                    UnityExtention.DestroyChildren(TeamInfoObjects.TeamLogoPlace);
                    TeamInfoObjects.TeamLogoPlace.GetComponent<UISprite>().spriteName = NPBTeamMatchPanel.NPBTeamSpriteDictionary[npcSpec.PetmarkId];

                    TeamInfoObjects.TeamNameLabel.text = npcSpec.TeamName;
                    TeamInfoObjects.OwnerNameLabel.text = npcSpec.OwnerName;
                }
                else
                {
                    // 親チームから取得
                    if (TeamLogoManager.IsExist)
                    {
                        TeamLogoManager.Instance.SetTeamLogoWidget(TeamInfoObjects.TeamLogoPlace.GetComponent<UISprite>(), receiver.TeamLogo);
                    }
                    // This fallback returns before SetOrderList, so the member list is not rebuilt
                    // in this case either.
                    return;
                }
            }
            else
            {
                // 勝者アイコン
                NGUITools.SetActive(TeamInfoObjects.WinningIcon, false);

                if (TeamLogoManager.IsExist)
                {
                    // NPBチーム?
                    if (DreamMatchNpbNum > -1)
                    {
                        UnityExtention.DestroyChildren(TeamInfoObjects.TeamLogoPlace);
                        // A DreamMatchNpbNum of 0 or more is cast to TeamNo to get the small NPB
                        // sprite; the default -1 falls through to the team's own logo. When the
                        // logo manager is absent, neither logo is set.
                        TeamInfoObjects.TeamLogoPlace.GetComponent<UISprite>().spriteName = TeamLogoManager.GetNpbSmallSpriteName((TeamNo)DreamMatchNpbNum);
                    }
                    else
                    {
                        // 親チーム
                        TeamLogoManager.Instance.SetTeamLogoWidget(TeamInfoObjects.TeamLogoPlace.GetComponent<UISprite>(), receiver.TeamLogo);
                    }
                }
            }

            SetOrderList(receiver.StartingList, true);
        }

        /// <summary>
        /// Clears the old rows and stacks one prefab instance per entry, 24 units apart downward
        /// from y = 28. Rows sit at 28, 4, -20 and so on, and the ninth at 28 - 8 * 24 = -164. The
        /// starting flag is passed on to decide how outfield positions are labelled.
        /// </summary>
        public void SetOrderList( List<OrderPlayerInfo> infolist, bool starting )
        {
            UnityExtention.DestroyChildren(MemberListParent);

            int count = 0;
            foreach( OrderPlayerInfo info in infolist )
            {
                GameObject go = NGUITools.AddChild(MemberListParent, MemberListItemPrefab);
                ExciteMatchOrderListItem item = go.GetComponent<ExciteMatchOrderListItem>();
                item.SetListItem(info, starting);
                go.transform.localPosition = new Vector3(0, 28 - ( count * 24 ));
                count++;
            }
        }

        /// <summary>
        /// Mode 0 shows starting members, 1 the bench and 2 the pitchers, all from the copy stored
        /// by SetTeamInfo; any other value leaves the list as it is. Until SetTeamInfo runs, the
        /// stored receiver's lists are null, so SetTeamInfo must come first.
        /// </summary>
        public void SetDisplayMode( int mode )
        {
            switch( mode )
            {
                case 0:
                    SetOrderList(OrderListReceiver.StartingList, true);
                    break;
                case 1:
                    SetOrderList(OrderListReceiver.BenchList, false);
                    break;
                case 2:
                    SetOrderList(OrderListReceiver.PitcherList, false);
                    break;
            }
        }
    }
}
