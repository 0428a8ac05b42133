/*
 * Builds a delegated lineup for one team. It drops ineligible players from the team's pitcher and
 * fielder lists, scores the rest by the chosen delegation mode and assigns registration costs. It
 * then fills up to 25 slots greedily, searching by aptitude tiers over one shared list that is
 * re-sorted before each group of slots. Execute starts CoExecute as a coroutine, which runs these
 * stages in a fixed order and waits on CoGetNewOrder for the slot filling. It then sets batting
 * slots, writes the result into a deep copy of the team and reports it, or null, through
 * onFinished. Every placement and removal goes through SetAssigned and ResetAssigned, which keep
 * the per-run personal-ID set and original-player count in step, so IsTarget does not pick an
 * assigned player or a second card with the same personal ID.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using Zentenix.ProtocolService.Param;
using Zentenix.Define.Player;
using ConditionCorrection = Zentenix.Define.ConditionCorrection;
using GameBattleType = Zentenix.Define.CommonDefine.GameBattleType;

namespace Zentenix
{
    /// <summary>
    /// 委任実行クラス
    /// </summary>
    public class EntrustedTeamOrganizationExecutor
    {
        //----------------------------------------------------------------//
        // 型宣言
        //----------------------------------------------------------------//
        /// <summary>
        /// ポジションID
        /// </summary>
        public enum DefensePosition
        {
            /// <summary>
            /// Values run from 1 to 25 with no gaps. LogNewOrder walks 1 to 25 by casting integers,
            /// and UpdateOrganizedTeamInfo groups slots in SortedDictionary instances ordered by
            /// these numbers, so reordering or renumbering members changes where each player lands
            /// in the saved team.
            /// </summary>
            Starter_1 = 1,      //!<先発
            Starter_2,          //!<先発
            Starter_3,          //!<先発
            Starter_4,          //!<先発
            Starter_5,          //!<先発
            Starter_6,          //!<先発
            /// <summary>
            /// Middle_1 through Closer are the five relief slots. Cost trimming and the team-count
            /// swap fill them through the middle, set-upper and closer aptitude searches, each with
            /// its own role aptitude.
            /// </summary>
            Middle_1,           //!<中継(1)
            Middle_2,           //!<中継(2)
            Middle_3,           //!<中継(3)
            SetUpper,           //!<セットアッパー
            Closer,             //!<クローザー
            /// <summary>
            /// Catcher through DH are the nine batting slots. CalculateBattingOrder gives these,
            /// and only these, a batting slot number, and UpdateOrganizedTeamInfo writes them
            /// first, in ascending batting order.
            /// </summary>
            Catcher,            //!<捕手
            FirstBaseman,       //!<一塁
            SecondBaseman,      //!<二塁
            ThirdBaseman,       //!<三塁
            ShortBaseman,       //!<遊撃
            Outfielder_Left,    //!<左翼
            Outfielder_Center,  //!<中堅
            Outfielder_Right,   //!<右翼
            DH,                 //!<指名打者
            /// <summary>
            /// The five bench slots are left out of the cost total in CoGetNewOrder and out of the
            /// team strength sums in SwapPlayerByLimitedTeamNum. They are filled from fielders
            /// only, with no aptitude check.
            /// </summary>
            Bench_1,            //!<控え(1)
            Bench_2,            //!<控え(2)
            Bench_3,            //!<控え(3)
            Bench_4,            //!<控え(4)
            Bench_5,            //!<控え(5)
        }

        /// <summary>
        /// 計算データ
        /// </summary>
        public class CalculatedData
        {
            /// <summary>
            /// Wraps the raw PlayerInfo. Stats, aptitude ranks and the pitcher check go through
            /// this wrapper, while the inner playerInfo is the record that is written back into the
            /// organized team at the end.
            /// </summary>
            public PlayerInfoExtends playerInfo = null;   //!<選手情報
            /// <summary>
            /// Set and cleared only through SetAssigned/ResetAssigned, which also keep
            /// assignedPersonalId and the original-player count in step with it.
            /// </summary>
            public bool assigned = false;                 //!<割当済みフラグ
            /// <summary>
            /// Set by the tournament and excite-match filters to keep a player out of candidate
            /// searches without removing the player from the list.
            /// </summary>
            public bool excluded = false;                 //!<制限事由に抵触する場合のフラグ
            /// <summary>
            /// Marks a player chosen to satisfy a filter minimum or maximum. SwapNewOrder never
            /// replaces a locked player when it cuts cost.
            /// </summary>
            public bool locked = false;                   //!<設定済みフラグ
            /// <summary>
            /// Static and shared by every instance. CoExecute sets it at the start of each run,
            /// before any stat is read, so GetCorrectedPower compares against the current event.
            /// </summary>
            public static int currentEventType = 0;       //!<ゲーム中イベント

            /// <summary>
            /// The seven evaluated values are only sort keys: each group of slots sorts the shared
            /// list by one of them, descending, and the searches take the first eligible player.
            /// Pitchers hold 0 in the five fielder values and fielders hold 0 in the two pitcher
            /// values.
            /// </summary>
            public int evaluatedCatcherValue = 0;           //!<評価値:捕手
            public int evaluatedDHValue = 0;                //!<評価値:指名打者
            public int evaluatedInFielderValue = 0;         //!<評価値:内野手
            public int evaluatedOutFielderValue = 0;        //!<評価値:外野手
            public int evaluatedBenchValue = 0;             //!<評価値:控え
            public int evaluatedStarterValue = 0;           //!<評価値:先発投手
            public int evaluatedReliefValue = 0;            //!<評価値:救援投手
            /// <summary>
            /// Copied from the player spec by SetCostValue; stays 0 when no spec is found.
            /// Non-bench slots are summed against the team's maxcost, and the starter slots alone
            /// against the excite-match starter cap.
            /// </summary>
            public int cost = 0;                            //!<登録コスト
            /// <summary>
            /// Batting slot number; 0 means not yet given one. CalculateBattingOrder relies on that
            /// 0 to tell cleanup hitters from the rest.
            /// </summary>
            public int order = 0;                           //!<打順
            /// <summary>
            /// Filled only for starter candidates in AddLimitedCostStarters; everyone else keeps 0.
            /// </summary>
            public int costPerformance = 0;                 //!<コストパフォーマンス
            /// <summary>
            /// Written by the evaluation step as the plain sum of the six stats for the player's
            /// role, after condition correction when the setting asks for it.
            /// </summary>
            public int totalPower = 0;                      //!<トータルパワー

            /// <summary>
            /// 割当可能
            /// </summary>
            public bool active
            {
                // A player can be picked only when not already in the order and not filtered out.
                // IsTarget then adds the duplicate-card and original-player rules on top.
                get
                {
                    return !assigned && !excluded;
                }
            }

            /// <summary>
            /// 球速(コンディション補正を反映)
            /// </summary>
            public int Speed
            {
                get
                {
                    // Only the event bonus from GetCorrectedPower is applied in this and the other
                    // stat properties; condition correction is applied afterwards by ConvertTo in
                    // the evaluation and batting-order steps.
                    return GetCorrectedPower(PlayerInfoExtends.PlayerCapability.Type.BallSpeed);
                }
            }

            /// <summary>
            /// 球威(コンディション補正を反映)
            /// </summary>
            public int Power
            {
                get
                {
                    return GetCorrectedPower(PlayerInfoExtends.PlayerCapability.Type.BallPower);
                }
            }

            /// <summary>
            /// 制球(コンディション補正を反映)
            /// </summary>
            public int Control
            {
                get
                {
                    return GetCorrectedPower(PlayerInfoExtends.PlayerCapability.Type.BallControl);
                }
            }

            /// <summary>
            /// 変化球(コンディション補正を反映)
            /// </summary>
            public int Breaking
            {
                get
                {
                    return GetCorrectedPower(PlayerInfoExtends.PlayerCapability.Type.BreakingBall);
                }
            }

            /// <summary>
            /// 体力(コンディション補正を反映)
            /// </summary>
            public int Physical
            {
                get
                {
                    return GetCorrectedPower(PlayerInfoExtends.PlayerCapability.Type.PhysicalStrength);
                }
            }

            /// <summary>
            /// 精神力(投手)(コンディション補正を反映)
            /// </summary>
            public int MindPh
            {
                get
                {
                    return GetCorrectedPower(PlayerInfoExtends.PlayerCapability.Type.P_Spilit);
                }
            }

            /// <summary>
            /// ミート(コンディション補正を反映)
            /// </summary>
            public int Hit
            {
                get
                {
                    return GetCorrectedPower(PlayerInfoExtends.PlayerCapability.Type.Hit);
                }
            }

            /// <summary>
            /// 長打力(コンディション補正を反映)
            /// </summary>
            public int LongHit
            {
                get
                {
                    return GetCorrectedPower(PlayerInfoExtends.PlayerCapability.Type.LongHit);
                }
            }

            /// <summary>
            /// 走力(コンディション補正を反映)
            /// </summary>
            public int Run
            {
                get
                {
                    return GetCorrectedPower(PlayerInfoExtends.PlayerCapability.Type.Run);
                }
            }

            /// <summary>
            /// バント(コンディション補正を反映)
            /// </summary>
            public int Bunt
            {
                get
                {
                    return GetCorrectedPower(PlayerInfoExtends.PlayerCapability.Type.Bunt);
                }
            }

            /// <summary>
            /// 守備力(コンディション補正を反映)
            /// </summary>
            public int Defense
            {
                get
                {
                    return GetCorrectedPower(PlayerInfoExtends.PlayerCapability.Type.Defense);
                }
            }

            /// <summary>
            /// 精神力(野手)(コンディション補正を反映)
            /// </summary>
            public int MindFd
            {
                get
                {
                    return GetCorrectedPower(PlayerInfoExtends.PlayerCapability.Type.F_Spilit);
                }
            }

            /// <summary>
            /// Every condition-corrected stat property goes through here, so the event bonus
            /// reaches all evaluated values and totalPower as well.
            /// </summary>
            int GetCorrectedPower(PlayerInfoExtends.PlayerCapability.Type type)
            {
                // The event bonus applies only when the player's event type matches the running
                // event, the event flag is exactly 1 and the bonus is positive; otherwise the raw
                // power is returned unchanged.
                if (playerInfo.playerInfo.gameEventType == currentEventType &&
                    playerInfo.playerInfo.isEnabledEventPower == 1 &&
                    playerInfo.playerInfo.parameterEventPower > 0)
                {
                    // イベント補正を反映
                    double power = playerInfo.GetPower(type);
                    // The bonus is a percentage added on top of the base power, e.g. power 85 with
                    // bonus 10 gives 85 + 8.5 = 93.5.
                    power+= power *  playerInfo.playerInfo.parameterEventPower * 0.01;
                    // Rounding is done in two steps: first to one decimal place, then to a whole
                    // number, both away from zero. For 93.5 this gives 94.
                    double result = Math.Round(power, 1, MidpointRounding.AwayFromZero);
                    return (int)Math.Round(result, MidpointRounding.AwayFromZero);
                }
                // Without a qualifying bonus the stat comes straight from GetPower with no
                // rounding step, so only boosted stats pass through the two-step rounding above.
                return playerInfo.GetPower(type);
            }

            /// <summary>
            /// 名前
            /// </summary>
            public string FullName
            {
                get
                {
                    // The spec is looked up by card ID and original player ID together, and the
                    // name is read afresh on each access rather than cached.
                    PlayerSpec player = ApplicationModel.Instance.GetPlayerSpec(playerInfo.playerInfo.cardId, playerInfo.playerInfo.originalPlayerId);
                    if (player != null)
                    {
                        return player.FullName;
                    }
                    // Players without a spec show this placeholder instead of a name.
                    return "---";
                }
            }

            /// <summary>
            /// コンディション
            /// </summary>
            public ConditionType Condition
            {
                get
                {
                    // The same integer condition is what the evaluation methods pass to ConvertTo,
                    // so this property and the correction share one source value.
                    return (ConditionType)playerInfo.playerInfo.CurrentCondition();
                }
            }

            /// <summary>
            /// ポジションの適正が条件を満たしているか
            /// </summary>
            public bool HasAptitude(DefensePosition pos)
            {
                // Pitchers need a pitching aptitude of at least 5, fielders a defensive aptitude
                // of at least 3. A Rank.None aptitude always fails.
                if (playerInfo.IsPitcher())
                {
                    // The slot is mapped to a pitching role first, so a starter slot checks the
                    // starter aptitude and each relief slot checks its own role's aptitude.
                    Rank rank = playerInfo.GetAptitudeRank(EntrustedTeamOrganizationExtension.ToMainPositionType(pos));
                    if (rank != Rank.None)
                    {
                        // The rank enum is compared by its integer value; 5 is the same pitcher
                        // threshold the second-tier searches in GetStarter and the others use.
                        return (int)rank >= 5;
                    }
                }
                else
                {
                    // Fielder slots map to a fielding pattern, and the check below reads the
                    // defensive aptitude for that pattern only.
                    FielderPositionPattern target = EntrustedTeamOrganizationExtension.ToFielderPositionPattern(pos);
                    // DH and substitute infield accept any fielder, so those slots always count as
                    // having aptitude.
                    if (target == FielderPositionPattern.DH || target == FielderPositionPattern.SubstituteInfield)
                    {
                        // DHと代守内は無条件で設定できる
                        return true;
                    }

                    Rank rank = playerInfo.GetDefenseAptitudeRank(target);
                    if (rank != Rank.None)
                    {
                        // 3 matches the lower threshold in GetFielder, so a fielder the search
                        // accepted at either tier passes here.
                        return (int)rank >= 3;
                    }
                }
                // Reached whenever the aptitude rank is Rank.None. GetRankAndTotalPowerSortedList
                // then files the player with those lacking aptitude, and the minimum filter pass
                // unlocks such a player before removal.
                return false;
            }

            /// <summary>
            /// 適性ランクを文字列化する
            /// </summary>
            public string ToPitchingRankString(MainPositionType posId)
            {
                // Fielders always yield "-", as do pitchers with Rank.None; LogPlayers uses these
                // strings for its pitching rank columns.
                if (playerInfo.IsPitcher())
                {
                    Rank rank = playerInfo.GetAptitudeRank(posId);
                    if (rank != Rank.None)
                    {
                        return rank.ToString();
                    }
                }
                return "-";
            }

            /// <summary>
            /// 適性ランクを文字列化する
            /// </summary>
            /// <param name="pattern">ポジションパターン</param>
            public string ToFieldingRankString(FielderPositionPattern pattern)
            {
                // Mirror of ToPitchingRankString: pitchers always yield "-", and fielders with
                // Rank.None do too.
                if (!playerInfo.IsPitcher())
                {
                    Rank rank = playerInfo.GetDefenseAptitudeRank(pattern);
                    if (rank != Rank.None)
                    {
                        return rank.ToString();
                    }
                }
                return "-";
            }

            /// <summary>
            /// イベント能力を文字列化する
            /// </summary>
            public string ToEventPowerString()
            {
                // Shows the stored bonus whenever the event flag equals 1. Unlike
                // GetCorrectedPower, this does not compare the player's event type with the
                // running event, nor check that the bonus is positive.
                if (playerInfo.playerInfo.isEnabledEventPower == 1)
                {
                    return playerInfo.playerInfo.parameterEventPower.ToString();
                }
                return "-";
            }
        }

        /// <summary>
        /// ソートクラス
        /// </summary>
        public class BattingOrderData
        {
            /// <summary>
            /// The player whose order field receives the batting slot; this class only carries the
            /// two sort keys alongside it.
            /// </summary>
            public CalculatedData data;         //!<計算データ
            /// <summary>
            /// Hit plus long hit, the sort key for the three cleanup slots.
            /// </summary>
            public int cleanupValue = 0;        //!<クリーンアップ適性値
            /// <summary>
            /// Hit alone, the sort key for the six remaining batting slots.
            /// </summary>
            public int otherValue = 0;          //!<その他打順の適正値
        }

        //----------------------------------------------------------------//
        // メンバー変数
        //----------------------------------------------------------------//
        public Action<TeamOrganizationInfo> onFinished;

        //現在のゲームタイプ
        GameBattleType currentBattleType;

        //採用済みのプレーヤー
        HashSet<int> assignedPersonalId = new HashSet<int>();

        //現在使われているオリジナル選手
        int originalPlayarNum = 0;

        //デバッグ用テキスト
        StringBuilder log = new StringBuilder();

        //----------------------------------------------------------------//
        // 関数宣言
        //----------------------------------------------------------------//
        public EntrustedTeamOrganizationExecutor()
        {
        }

        /// <summary>
        /// 実行
        /// </summary>
        public void Execute(EntrustedTeamOrganizationDefines.EntrustedTarget target)
        {
            // The work runs as a coroutine on the application core so it can yield between stages;
            // the result comes back only through onFinished.
            ApplicationCore.Instance.StartCoroutine(CoExecute(target));
        }

        /// <summary>
        /// 実行処理下請
        /// </summary>
        IEnumerator CoExecute(EntrustedTeamOrganizationDefines.EntrustedTarget target)
        {
            //キャッシュのクリア
            assignedPersonalId.Clear();

            //バトルタイプ
            currentBattleType = (GameBattleType)target.currentTeamInfo.CurrentTeam;

            //オリジナル
            originalPlayarNum = 0;

            // 今起きてるイベント
            if (target.currentTeamInfo.SpecialEffect != null)
            {
                // Must be set before any stat is read. Evaluation, cost checks and batting order
                // all go through GetCorrectedPower, which compares against this static.
                CalculatedData.currentEventType = (int)target.currentTeamInfo.SpecialEffect.Type;
            }
            else
            {
                // With no active special effect, event type 0 is used. A player whose event type
                // is also 0 can then still receive an event bonus if the flag and bonus are set.
                CalculatedData.currentEventType = 0;
            }

            //データリストの作成
            var players = CreateCalculatedDataList(target);
            // The yields between stages spread the work over frames; each stage finishes fully
            // before the next starts.
            yield return null;

            //各能力値を評価値に変換する
            CalculateEvaluatedValue(players, target.entrustedSetting);
            // From here every player has all seven evaluated values and totalPower, which the cost
            // and order stages read.
            yield return null;

            //各ポジションの選手の登録コスト値を代入
            SetCostValue(players);
            // Costs must be set before CoGetNewOrder: the starter cost cap, every cost-ordered
            // sort and the final cost total all read them.
            yield return null;

            //現在のオーダーと委任オーダーのコストから全体のコストが超えていないかを検査
            Dictionary<DefensePosition, CalculatedData> newOrder = new Dictionary<DefensePosition, CalculatedData>();
            // The caller waits on this nested coroutine, so newOrder is complete before the
            // batting order is worked out.
            yield return ApplicationCore.Instance.StartCoroutine(CoGetNewOrder(newOrder, players, target.currentTeamInfo, target.entrustedSetting));
            yield return null;

            //取得したチームの打順を算出して再設定する
            CalculateBattingOrder(newOrder, target.entrustedSetting);
            // Batting slots are written onto the chosen CalculatedData objects themselves;
            // UpdateOrganizedTeamInfo reads order from them to sort the nine fielders.
            yield return null;

            //オーダーの再設定
            TeamOrganizationInfo organizedTeamInfo = (TeamOrganizationInfo)DeepCopyUtils.DeepCopy(target.currentTeamInfo);
            // The result is built on a deep copy so target.currentTeamInfo keeps its state;
            // UpdateOrganizedTeamInfo compares the two, entry by entry, to set the change flags.
            bool updateSucceeded = UpdateOrganizedTeamInfo(organizedTeamInfo, target.currentTeamInfo, newOrder);
            yield return null;

            // A failed update, where the slot count does not match the team's, is reported as null
            // rather than a partial lineup.
            if (updateSucceeded)
            {
                // Only a successful update passes the new team to the callback; the copy is not
                // handed out anywhere else.
                onFinished.Call<TeamOrganizationInfo>(organizedTeamInfo);
            }
            else
            {
                onFinished.Call<TeamOrganizationInfo>(null);
            }
        }

        /// <summary>
        /// 一時的な計算データリストの作成
        /// </summary>
        List<CalculatedData> CreateCalculatedDataList(EntrustedTeamOrganizationDefines.EntrustedTarget target)
        {
            // Players rejected by IsExcluded never enter the list, so nothing later can choose
            // them. Pitchers are added before fielders.
            List<CalculatedData> result = new List<CalculatedData>();

            //----------------------------------//
            // 投手から計算データを作成する
            //----------------------------------//
            foreach (PlayerInfo playerInfo in target.currentTeamInfo.PitcherList)
            {
                // Excluded players are skipped before a CalculatedData exists, so they never
                // receive evaluated values or costs and never appear in any search.
                if (IsExcluded(playerInfo))
                {
                    continue;
                }

                // A new object per player per run means assigned, excluded, locked and order all
                // start at their defaults, which the filter passes and CalculateBattingOrder rely
                // on.
                CalculatedData data = new CalculatedData();

                //データのコピー
                data.playerInfo = new PlayerInfoExtends(playerInfo);

                //リストに追加
                result.Add(data);
            }

            //----------------------------------//
            // 野手から計算データを作成する
            //----------------------------------//
            foreach (PlayerInfo playerInfo in target.currentTeamInfo.FielderList)
            {
                if (IsExcluded(playerInfo))
                {
                    continue;
                }

                CalculatedData data = new CalculatedData();

                //データのコピー
                data.playerInfo = new PlayerInfoExtends(playerInfo);

                //リストに追加
                result.Add(data);
            }

            // Pitchers come first, then fielders, but later stages sort this list in place, so
            // that order does not last past the first sort.
            return result;
        }

        /// <summary>
        /// A player in training, a limited-time player from another team, or one out of contract is
        /// dropped before any evaluation.
        /// </summary>
        bool IsExcluded(PlayerInfo player)
        {
            //研修中か
            if (player.IsStuding())
            {
                return true;
            }

            //他球団の期間限定選手か
            if (player.IsOtherTeam())
            {
                return true;
            }

            //契約外か
            if (player.IsContractOut())
            {
                return true;
            }

            // Any other player stays eligible; a poor condition only lowers evaluated values, and
            // only when conditionChecked is set.
            return false;
        }


        /// <summary>
        /// 各能力値を評価値に変換する
        /// </summary>
        void CalculateEvaluatedValue(List<CalculatedData> players, EntrustedTeamOrganizationDefines.EntrustedSetting setting)
        {
            // Strength, Fan and any unknown type all use the strength formula, which weights every
            // stat equally.
            switch (setting.entrustedType)
            {
                // Each branch writes all seven evaluated values and totalPower for every player in
                // the list, so nothing from an earlier run survives.
                case EntrustedTeamOrganizationDefines.EntrustedType.Balance:
                    CalculateBalanceEvaluatedValue(players, setting);
                    break;
                case EntrustedTeamOrganizationDefines.EntrustedType.Batting:
                    CalculateBattingEvaluatedValue(players, setting);
                    break;
                case EntrustedTeamOrganizationDefines.EntrustedType.Pitching:
                    CalculatePitchingEvaluatedValue(players, setting);
                    break;
                case EntrustedTeamOrganizationDefines.EntrustedType.Strength:
                case EntrustedTeamOrganizationDefines.EntrustedType.Fan:
                    CalculateStrengthEvaluatedValue(players, setting);
                    break;
                default:
                    CalculateStrengthEvaluatedValue(players, setting);
                    break;
            }        
        }

        /// <summary>
        /// バランス重視の評価値を算出
        /// </summary>
        void CalculateBalanceEvaluatedValue(List<CalculatedData> players, EntrustedTeamOrganizationDefines.EntrustedSetting setting)
        {
            // The condition correction table must contain every correction type used below. A
            // missing key throws KeyNotFoundException once conditionChecked is set.
            Dictionary<ConditionCorrection.Conditioncorrectiontype, ConditionCorrectionSpec> specs = ApplicationModel.Instance.conditionCorrectionSpec;
            // Each player is scored on its own; nothing in the loop depends on other players or on
            // the list order.
            for (int index = 0; index < players.Count; ++index)
            {
                CalculatedData data = players[index];
                // IsPitcher decides which set of scores a player gets; the other set is zeroed
                // below.
                if (data.playerInfo.IsPitcher())
                {
                    //--------------------------------------------//
                    // 投手で評価する
                    //--------------------------------------------//
                    //現在のコンディションの計算
                    int condition = data.playerInfo.playerInfo.CurrentCondition();
                    // Condition correction applies only when the setting asks for it. Physical
                    // stamina for pitchers, and run and bunt for fielders, are never corrected.
                    int speed = setting.conditionChecked ? ConvertTo(specs[ConditionCorrection.Conditioncorrectiontype.Speed], condition, data.Speed) : data.Speed;
                    int power = setting.conditionChecked ? ConvertTo(specs[ConditionCorrection.Conditioncorrectiontype.Power], condition, data.Power) : data.Power;
                    int control = setting.conditionChecked ? ConvertTo(specs[ConditionCorrection.Conditioncorrectiontype.Control], condition, data.Control) : data.Control;
                    int breaking = setting.conditionChecked ? ConvertTo(specs[ConditionCorrection.Conditioncorrectiontype.BreakingBall], condition, data.Breaking) : data.Breaking;
                    int physical = data.Physical;
                    // The pitcher mental stat uses the pitcher correction entry; the local is
                    // named mindFd but holds the MindPh value.
                    int mindFd = setting.conditionChecked ? ConvertTo(specs[ConditionCorrection.Conditioncorrectiontype.MentalStrengthPitcher], condition, data.MindPh) : data.MindPh;

                    //各適性値を計算
                    data.evaluatedCatcherValue = 0;
                    // Zero fielder scores put pitchers at the end of every fielder sort, and
                    // IsFielderTarget rejects them in any case.
                    data.evaluatedDHValue = 0;
                    data.evaluatedInFielderValue = 0;
                    data.evaluatedOutFielderValue = 0;
                    data.evaluatedBenchValue = 0;

                    // Starters weight control and breaking ball double. For example speed 70,
                    // power 60, control 50, breaking 40, stamina 80, mental 30 gives 70 + 60 + 100
                    // + 80 + 80 + 30 = 420.
                    data.evaluatedStarterValue = speed + power + control * 2 + breaking * 2 + physical + mindFd;
                    // Relief leaves out stamina and doubles power as well. With the same numbers:
                    // 70 + 120 + 100 + 80 + 30 = 400.
                    data.evaluatedReliefValue = speed + power * 2 + control * 2 + breaking * 2 + mindFd;

                    // totalPower is the unweighted sum of the same corrected stats. The filter
                    // passes rank players by it and the team-count limit sums it per team.
                    data.totalPower = speed + power + control + breaking + physical + mindFd;
                }
                else
                {
                    //--------------------------------------------//
                    // 野手で評価する
                    //--------------------------------------------//
                    //現在のコンディションの計算
                    int condition = data.playerInfo.playerInfo.CurrentCondition();
                    // Fielders are corrected for hit, long hit, defense and mental stat only; run
                    // and bunt are taken as they are.
                    int hit = setting.conditionChecked ? ConvertTo(specs[ConditionCorrection.Conditioncorrectiontype.Hit], condition, data.Hit) : data.Hit;
                    int longHit = setting.conditionChecked ? ConvertTo(specs[ConditionCorrection.Conditioncorrectiontype.LongHit], condition, data.LongHit) : data.LongHit;
                    int run = data.Run;
                    int bunt = data.Bunt;
                    int defense = setting.conditionChecked ? ConvertTo(specs[ConditionCorrection.Conditioncorrectiontype.Defence], condition, data.Defense) : data.Defense;
                    int mindFd = setting.conditionChecked ? ConvertTo(specs[ConditionCorrection.Conditioncorrectiontype.MentalStrengthFielder], condition, data.MindFd) : data.MindFd;

                    //各適性値を計算
                    data.evaluatedCatcherValue = (hit * 2) + longHit + (defense * 5);
                    // DH value ignores defense entirely. With the same numbers: 60 + 100 = 160.
                    data.evaluatedDHValue = hit + (longHit * 2);
                    // Infield value with run 40, bunt 30 and mental 50 added to the numbers above:
                    // 240 + 100 + 40 + 30 + 210 + 50 = 670.
                    data.evaluatedInFielderValue = (hit * 4) + (longHit * 2) + run + bunt + (defense * 3) + mindFd;
                    // Outfield value drops bunt and weights defense once: 180 + 100 + 40 + 70 + 50
                    // = 440.
                    data.evaluatedOutFielderValue = (hit * 3) + (longHit * 2) + run + defense + mindFd;
                    // Bench value is the unweighted sum: 60 + 50 + 40 + 30 + 70 + 50 = 300. In
                    // every mode it equals the fielder's totalPower.
                    data.evaluatedBenchValue = hit + longHit + run + bunt + defense + mindFd;

                    // Fielders get 0 in both pitcher scores, which keeps them at the end of
                    // starter and relief sorts.
                    data.evaluatedStarterValue = 0;
                    data.evaluatedReliefValue = 0;

                    data.totalPower = hit + longHit + run + bunt + defense + mindFd;
                }
            }
        }

        /// <summary>
        /// 打撃重視の評価値を算出
        /// </summary>
        void CalculateBattingEvaluatedValue(List<CalculatedData> players, EntrustedTeamOrganizationDefines.EntrustedSetting setting)
        {
            // Batting mode keeps the Balance pitcher formulas and lowers the defense weights for
            // catcher and infield; DH, outfield and bench stay the same.
            Dictionary<ConditionCorrection.Conditioncorrectiontype, ConditionCorrectionSpec> specs = ApplicationModel.Instance.conditionCorrectionSpec;

            for (int index = 0; index < players.Count; ++index)
            {
                CalculatedData data = players[index];
                if (data.playerInfo.IsPitcher())
                {
                    //--------------------------------------------//
                    // 投手で評価する
                    //--------------------------------------------//
                    //現在のコンディションの計算
                    int condition = data.playerInfo.playerInfo.CurrentCondition();
                    int speed = setting.conditionChecked ? ConvertTo(specs[ConditionCorrection.Conditioncorrectiontype.Speed], condition, data.Speed) : data.Speed;
                    int power = setting.conditionChecked ? ConvertTo(specs[ConditionCorrection.Conditioncorrectiontype.Power], condition, data.Power) : data.Power;
                    int control = setting.conditionChecked ? ConvertTo(specs[ConditionCorrection.Conditioncorrectiontype.Control], condition, data.Control) : data.Control;
                    int breaking = setting.conditionChecked ? ConvertTo(specs[ConditionCorrection.Conditioncorrectiontype.BreakingBall], condition, data.Breaking) : data.Breaking;
                    int physical = data.Physical;
                    int mindFd = setting.conditionChecked ? ConvertTo(specs[ConditionCorrection.Conditioncorrectiontype.MentalStrengthPitcher], condition, data.MindPh) : data.MindPh;

                    //各適性値を計算
                    data.evaluatedCatcherValue = 0;
                    data.evaluatedDHValue = 0;
                    data.evaluatedInFielderValue = 0;
                    data.evaluatedOutFielderValue = 0;
                    data.evaluatedBenchValue = 0;

                    // Same starter and relief formulas as Balance, so pitcher ordering does not
                    // change between these two modes.
                    data.evaluatedStarterValue = speed + power + (control * 2) + (breaking * 2) + physical + mindFd;
                    data.evaluatedReliefValue = speed + (power * 2) + (control * 2) + (breaking * 2) + mindFd;

                    data.totalPower = speed + power + control + breaking + physical + mindFd;
                }
                else
                {
                    //--------------------------------------------//
                    // 野手で評価する
                    //--------------------------------------------//
                    //現在のコンディションの計算
                    int condition = data.playerInfo.playerInfo.CurrentCondition();
                    int hit = setting.conditionChecked ? ConvertTo(specs[ConditionCorrection.Conditioncorrectiontype.Hit], condition, data.Hit) : data.Hit;
                    int longHit = setting.conditionChecked ? ConvertTo(specs[ConditionCorrection.Conditioncorrectiontype.LongHit], condition, data.LongHit) : data.LongHit;
                    int run = data.Run;
                    int bunt = data.Bunt;
                    int defense = setting.conditionChecked ? ConvertTo(specs[ConditionCorrection.Conditioncorrectiontype.Defence], condition, data.Defense) : data.Defense;
                    int mindFd = setting.conditionChecked ? ConvertTo(specs[ConditionCorrection.Conditioncorrectiontype.MentalStrengthFielder], condition, data.MindFd) : data.MindFd;

                    //各適性値を計算
                    data.evaluatedCatcherValue = (hit * 2) + longHit + (defense * 3);
                    data.evaluatedDHValue = hit + (longHit * 2);
                    // Infield defense weight is 1 here instead of 3. With run 40, bunt 30 and
                    // mental 50: 240 + 100 + 40 + 30 + 70 + 50 = 530.
                    data.evaluatedInFielderValue = (hit * 4) + (longHit * 2) + run + bunt + defense + mindFd;
                    data.evaluatedOutFielderValue = (hit * 3) + (longHit * 2) + run + defense + mindFd;
                    data.evaluatedBenchValue = hit + longHit + run + bunt + defense + mindFd;

                    data.evaluatedStarterValue = 0;
                    data.evaluatedReliefValue = 0;

                    data.totalPower = hit + longHit + run + bunt + defense + mindFd;
                }
            }
        }

        /// <summary>
        /// 投球重視の評価値を算出
        /// </summary>
        void CalculatePitchingEvaluatedValue(List<CalculatedData> players, EntrustedTeamOrganizationDefines.EntrustedSetting setting)
        {
            // Pitching mode keeps the Balance pitcher formulas and scores fielders mostly on
            // defense and running.
            Dictionary<ConditionCorrection.Conditioncorrectiontype, ConditionCorrectionSpec> specs = ApplicationModel.Instance.conditionCorrectionSpec;

            for (int index = 0; index < players.Count; ++index)
            {
                CalculatedData data = players[index];
                if (data.playerInfo.IsPitcher())
                {
                    //--------------------------------------------//
                    // 投手で評価する
                    //--------------------------------------------//
                    //現在のコンディションの計算
                    int condition = data.playerInfo.playerInfo.CurrentCondition();
                    int speed = setting.conditionChecked ? ConvertTo(specs[ConditionCorrection.Conditioncorrectiontype.Speed], condition, data.Speed) : data.Speed;
                    int power = setting.conditionChecked ? ConvertTo(specs[ConditionCorrection.Conditioncorrectiontype.Power], condition, data.Power) : data.Power;
                    int control = setting.conditionChecked ? ConvertTo(specs[ConditionCorrection.Conditioncorrectiontype.Control], condition, data.Control) : data.Control;
                    int breaking = setting.conditionChecked ? ConvertTo(specs[ConditionCorrection.Conditioncorrectiontype.BreakingBall], condition, data.Breaking) : data.Breaking;
                    int physical = data.Physical;
                    int mindFd = setting.conditionChecked ? ConvertTo(specs[ConditionCorrection.Conditioncorrectiontype.MentalStrengthPitcher], condition, data.MindPh) : data.MindPh;

                    //各適性値を計算
                    data.evaluatedCatcherValue = 0;
                    data.evaluatedDHValue = 0;
                    data.evaluatedInFielderValue = 0;
                    data.evaluatedOutFielderValue = 0;
                    data.evaluatedBenchValue = 0;

                    // Pitcher scores match Balance and Batting exactly; only the fielder scores
                    // change in this mode.
                    data.evaluatedStarterValue = speed + power + (control * 2) + (breaking * 2) + physical + mindFd;
                    data.evaluatedReliefValue = speed + (power * 2) + (control * 2) + (breaking * 2) + mindFd;

                    data.totalPower = speed + power + control + breaking + physical + mindFd;
                }
                else
                {
                    //--------------------------------------------//
                    // 野手で評価する
                    //--------------------------------------------//
                    //現在のコンディションの計算
                    int condition = data.playerInfo.playerInfo.CurrentCondition();
                    int hit = setting.conditionChecked ? ConvertTo(specs[ConditionCorrection.Conditioncorrectiontype.Hit], condition, data.Hit) : data.Hit;
                    int longHit = setting.conditionChecked ? ConvertTo(specs[ConditionCorrection.Conditioncorrectiontype.LongHit], condition, data.LongHit) : data.LongHit;
                    int run = data.Run;
                    int bunt = data.Bunt;
                    int defense = setting.conditionChecked ? ConvertTo(specs[ConditionCorrection.Conditioncorrectiontype.Defence], condition, data.Defense) : data.Defense;
                    int mindFd = setting.conditionChecked ? ConvertTo(specs[ConditionCorrection.Conditioncorrectiontype.MentalStrengthFielder], condition, data.MindFd) : data.MindFd;

                    //各適性値を計算
                    data.evaluatedCatcherValue = defense;
                    // DH still ranks by batting: hit plus double long hit, as in the other
                    // weighted modes.
                    data.evaluatedDHValue = hit + (longHit * 2);
                    // Infield and outfield share one formula, hit + run + 2 × defense. For hit 60,
                    // run 40 and defense 70: 60 + 40 + 140 = 240.
                    data.evaluatedInFielderValue = hit + run + (defense * 2);
                    data.evaluatedOutFielderValue = hit + run + (defense * 2);
                    data.evaluatedBenchValue = hit + longHit + run + bunt + defense + mindFd;

                    data.evaluatedStarterValue = 0;
                    data.evaluatedReliefValue = 0;

                    data.totalPower = hit + longHit + run + bunt + defense + mindFd; 
                }
            }
        }

        /// <summary>
        /// 総合力重視の評価値を算出
        /// </summary>
        void CalculateStrengthEvaluatedValue(List<CalculatedData> players, EntrustedTeamOrganizationDefines.EntrustedSetting setting)
        {
            // Strength mode weights every stat equally for pitchers and fielders alike, and also
            // serves Fan and any unlisted type.
            Dictionary<ConditionCorrection.Conditioncorrectiontype, ConditionCorrectionSpec> specs = ApplicationModel.Instance.conditionCorrectionSpec;

            for (int index = 0; index < players.Count; ++index)
            {
                CalculatedData data = players[index];
                if (data.playerInfo.IsPitcher())
                {
                    //--------------------------------------------//
                    // 投手で評価する
                    //--------------------------------------------//
                    //現在のコンディションの計算
                    int condition = data.playerInfo.playerInfo.CurrentCondition();
                    int speed = setting.conditionChecked ? ConvertTo(specs[ConditionCorrection.Conditioncorrectiontype.Speed], condition, data.Speed) : data.Speed;
                    int power = setting.conditionChecked ? ConvertTo(specs[ConditionCorrection.Conditioncorrectiontype.Power], condition, data.Power) : data.Power;
                    int control = setting.conditionChecked ? ConvertTo(specs[ConditionCorrection.Conditioncorrectiontype.Control], condition, data.Control) : data.Control;
                    int breaking = setting.conditionChecked ? ConvertTo(specs[ConditionCorrection.Conditioncorrectiontype.BreakingBall], condition, data.Breaking) : data.Breaking;
                    int physical = data.Physical;
                    int mindFd = setting.conditionChecked ? ConvertTo(specs[ConditionCorrection.Conditioncorrectiontype.MentalStrengthPitcher], condition, data.MindPh) : data.MindPh;

                    //各適性値を計算
                    data.evaluatedCatcherValue = 0;
                    data.evaluatedDHValue = 0;
                    data.evaluatedInFielderValue = 0;
                    data.evaluatedOutFielderValue = 0;
                    data.evaluatedBenchValue = 0;

                    // Strength mode gives starters and relievers the same score, so the relief
                    // order matches the starter order.
                    data.evaluatedStarterValue = speed + power + control + breaking + physical +mindFd;
                    data.evaluatedReliefValue = speed + power + control + breaking + physical +mindFd;

                    data.totalPower = speed + power + control + breaking + physical + mindFd;
                }
                else
                {
                    //--------------------------------------------//
                    // 野手で評価する
                    //--------------------------------------------//
                    //現在のコンディションの計算
                    int condition = data.playerInfo.playerInfo.CurrentCondition();
                    int hit = setting.conditionChecked ? ConvertTo(specs[ConditionCorrection.Conditioncorrectiontype.Hit], condition, data.Hit) : data.Hit;
                    int longHit = setting.conditionChecked ? ConvertTo(specs[ConditionCorrection.Conditioncorrectiontype.LongHit], condition, data.LongHit) : data.LongHit;
                    int run = data.Run;
                    int bunt = data.Bunt;
                    int defense = setting.conditionChecked ? ConvertTo(specs[ConditionCorrection.Conditioncorrectiontype.Defence], condition, data.Defense) : data.Defense;
                    int mindFd = setting.conditionChecked ? ConvertTo(specs[ConditionCorrection.Conditioncorrectiontype.MentalStrengthFielder], condition, data.MindFd) : data.MindFd;

                    //各適性値を計算
                    int total = hit + longHit + run + bunt + defense + mindFd;
                    data.evaluatedCatcherValue = total;
                    data.evaluatedDHValue = total;
                    data.evaluatedInFielderValue = total;
                    data.evaluatedOutFielderValue = total;
                    data.evaluatedBenchValue = total;

                    data.evaluatedStarterValue = 0;
                    data.evaluatedReliefValue = 0;

                    data.totalPower = total;
                }
            }
        }

        /// <summary>
        /// 変換
        /// </summary>
        int ConvertTo(ConditionCorrectionSpec spec, int condition, int value)
        {
            // The spec turns a condition into a percentage of the stat. For example value 75 at
            // 90% gives 67.5, which rounds to 68, away from zero.
            int percent = spec.ConvertTo(condition);
            // value * percent is an integer product before scaling, so a percent of 100 returns
            // the value unchanged and a percent of 0 returns 0.
            double converted = Math.Round(value * percent * 0.01, 1, MidpointRounding.AwayFromZero);
            return (int)Math.Round(converted, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// 各ポジションの選手の登録コスト値を代入
        /// </summary>
        void SetCostValue(List<CalculatedData> players)
        {
            // A player with no spec keeps cost 0. Such a player adds nothing to cost totals and is
            // the first choice whenever the list is sorted cheapest first.
            foreach (CalculatedData data in players)
            {
                // Cost is read from the spec matching both card ID and original player ID, the
                // same lookup FullName uses.
                PlayerSpec player = ApplicationModel.Instance.GetPlayerSpec(data.playerInfo.playerInfo.cardId, data.playerInfo.playerInfo.originalPlayerId);
                if (player != null)
                {
                    data.cost = player.Cost;
                }
            }
        }

        //---- 絞込み ----

        /// <summary>
        /// 絞込みフィルター
        /// </summary>
        void SetFilter(List<CalculatedData> players, int currentTeam)
        {
            // 即戦力は自分の球団(球団IDは0-11)
            bool isReadyMade = currentTeam == (int)GameBattleType.EXCITE_MATCH;
            // Only the excite-match battle type filters by team; every other type returns before
            // any flag is touched.
            if (!isReadyMade)
            {
                // 年俸調停とペナントレースは絞込みなし
                return;
            }

            // teamSet is null when there is no condition list or no type-0 condition adds a team;
            // either way no excluded flag changes.
            HashSet<int> teamSet = isReadyMade ? GetExciteMatchTeamIDList() : null;
            if (teamSet == null)
            {
                return;
            }

            foreach (CalculatedData data in players)
            {
                // This overwrites any excluded flag set before, for every player in the list.
                data.excluded = !teamSet.Contains(data.playerInfo.playerInfo.team);
            }
        }

        /// <summary>
        /// 即戦力用の球団リストを取得
        /// </summary>
        HashSet<int> GetExciteMatchTeamIDList()
        {
            // A null list means no conditions and leads to a null result.
            List<ExciteMatchCondition> conditions = ExciteMatchSceneWorker.GetCurrentCoponditionList();
            if (conditions == null)
            {
                return null;
            }

            // A set, so overlapping scopes from several conditions add each team ID only once.
            HashSet<int> teamSet = new HashSet<int>();
            foreach (ExciteMatchCondition cond in conditions)
            {
                // Only conditions of type 0 add teams. The team scope picks one of two six-team
                // groups, 6–11 or 0–5, or all twelve IDs.
                if (cond.type != 0)
                {
                    continue;
                }
                // Scope values other than 0, 1 and 2 add no teams, and a list holding only such
                // conditions ends in a null result.
                if (cond.teamScope == 1)
                {
                    // パ球団
                    teamSet.Add(6);
                    teamSet.Add(7);
                    teamSet.Add(8);
                    teamSet.Add(9);
                    teamSet.Add(10);
                    teamSet.Add(11);
                }
                else if (cond.teamScope == 2)
                {
                    // セ球団
                    teamSet.Add(0);
                    teamSet.Add(1);
                    teamSet.Add(2);
                    teamSet.Add(3);
                    teamSet.Add(4);
                    teamSet.Add(5);
                }
                else if (cond.teamScope == 0)
                {
                    // 全部の球団
                    teamSet.Add(0);
                    teamSet.Add(1);
                    teamSet.Add(2);
                    teamSet.Add(3);
                    teamSet.Add(4);
                    teamSet.Add(5);
                    teamSet.Add(6);
                    teamSet.Add(7);
                    teamSet.Add(8);
                    teamSet.Add(9);
                    teamSet.Add(10);
                    teamSet.Add(11);
                }
            } //  foreach(ExciteMatchCondition cond in conditions)

            // An empty set becomes null, so the caller leaves everyone in rather than excluding
            // everyone.
            if (teamSet.Count > 0)
            {
                return teamSet;
            }
            return null;
        }//  HashSet<int> GetExciteMatchTeamIDList()
        //----------------------------------------------------------------
        #region 打順考慮

        /// <summary>
        /// 取得したチームから打順を算出
        /// </summary>
        void CalculateBattingOrder(Dictionary<DefensePosition, CalculatedData> newOrder, EntrustedTeamOrganizationDefines.EntrustedSetting setting)
        {
            //ポジションリスト
            List<DefensePosition> positionIdList = new List<DefensePosition>
            {
                DefensePosition.Catcher,
                DefensePosition.FirstBaseman,
                DefensePosition.SecondBaseman,
                DefensePosition.ThirdBaseman,
                DefensePosition.ShortBaseman,
                DefensePosition.Outfielder_Left,
                DefensePosition.Outfielder_Center,
                DefensePosition.Outfielder_Right,
                DefensePosition.DH
            };
            
            // The same correction table as the evaluation step; a missing Hit or LongHit entry
            // throws once conditionChecked is set.
            Dictionary<ConditionCorrection.Conditioncorrectiontype, ConditionCorrectionSpec> specs = ApplicationModel.Instance.conditionCorrectionSpec;
            // Holds one entry per filled batting slot, so at most nine.
            var sortData = new List<BattingOrderData>();
            //クリーンアップ抽出
            foreach (DefensePosition pos in positionIdList)
            {
                // Slots left empty are skipped. Fewer than nine fielders simply leaves later
                // batting slots unassigned.
                if (newOrder.ContainsKey(pos))
                {
                    CalculatedData data = newOrder[pos];

                    BattingOrderData order = new BattingOrderData();
                    order.data = data;

                    //現在のコンディションの計算
                    int condition = data.playerInfo.playerInfo.CurrentCondition();
                    // Hit and long hit are corrected here on their own, because the evaluated
                    // values mix several stats and cannot be split back.
                    int valueHit = setting.conditionChecked ? ConvertTo(specs[ConditionCorrection.Conditioncorrectiontype.Hit], condition, data.Hit) : data.Hit;
                    int valueLongHit = setting.conditionChecked ? ConvertTo(specs[ConditionCorrection.Conditioncorrectiontype.LongHit], condition, data.LongHit) : data.LongHit;

                    // Cleanup candidates rank by hit plus long hit, the rest by hit alone.
                    // Condition correction follows the same setting as the evaluation.
                    order.cleanupValue = valueHit + valueLongHit;
                    order.otherValue = valueHit;

                    //ソートリストへの追加
                    sortData.Add(order);
                }
            }

            //クリーンアップの算出
            {
                // The sort is descending, so the strongest hitters take the cleanup slots in the
                // order the constants list them.
                sortData.Sort((BattingOrderData a, BattingOrderData b) =>
                {
                    // Equal cleanup values leave the relative order unspecified, since List.Sort
                    // is not a stable sort.
                    return b.cleanupValue.CompareTo(a.cleanupValue);
                });

                //クリーンアップ優先度　４-３-５
                List<int> cleanupOrder = new List<int>
                {
                    BattleDefine.CLEANUP_ORDER[0],
                    BattleDefine.CLEANUP_ORDER[1],
                    BattleDefine.CLEANUP_ORDER[2]
                };
                // With fewer than three fielders only as many cleanup slots as there are players
                // get filled.
                int maxCounter = Mathf.Min(cleanupOrder.Count, sortData.Count);
                for (int index = 0; index < maxCounter; ++index)
                {
                    // Example: cleanup values 160, 150 and 140 for the top three give them
                    // CLEANUP_ORDER[0], [1] and [2], in that order.
                    sortData[index].data.order = cleanupOrder[index];
                }
            }

            //クリーンアップ以外の打順の算出
            {
                // Keeps only players still at order 0. This needs order to start at 0, which holds
                // because every CalculatedData is newly built in this run.
                sortData = sortData.Where(x => x.data.order == 0).ToList();
                // The remaining players sort by hit alone, strongest first, with ties again in
                // unspecified order.
                sortData.Sort((BattingOrderData a, BattingOrderData b) =>
                {
                    return b.otherValue.CompareTo(a.otherValue);
                });

                //クリーンアップ以外の優先度　１-２-６-７-８-９
                List<int> exceptCleanupOrder = new List<int>
                {
                    BattleDefine.HITTER_FIRST_ORDER,
                    BattleDefine.HITTER_SECOND_ORDER,
                    BattleDefine.HITTER_OTHER_ORDER[0],
                    BattleDefine.HITTER_OTHER_ORDER[1],
                    BattleDefine.HITTER_OTHER_ORDER[2],
                    BattleDefine.HITTER_OTHER_ORDER[3],
                };
                // At most six more slots are filled, so nine fielders take every batting slot
                // exactly once.
                int maxCounter = Mathf.Min(exceptCleanupOrder.Count, sortData.Count);
                for (int index = 0; index < maxCounter; ++index)
                {
                    // Example: with nine fielders, six remain here and take HITTER_FIRST_ORDER,
                    // HITTER_SECOND_ORDER and the four HITTER_OTHER_ORDER values in order of hit.
                    sortData[index].data.order = exceptCleanupOrder[index];
                }
            }
        }
        #endregion
        //----------------------------------------------------------------
        // オーダーの算出
        //----------------------------------------------------------------
        /// <summary>
        /// 新しいオーダーの取得
        /// </summary>
        IEnumerator CoGetNewOrder(Dictionary<DefensePosition, CalculatedData> resultList, List<CalculatedData> players, TeamOrganizationInfo originalTeamInfo,
                                                     EntrustedTeamOrganizationDefines.EntrustedSetting setting)
        {
            // A negative fanTeamId means no preferred team in every search that takes it.
            int fanTeamId = setting.fanTeamId;

            //----------------------------------//
            // 投手が固定中かチェック
            //----------------------------------//
            if (setting.pitcherLocked)
            {
                //固定投手の追加
                AddOriginalStarters(resultList, players, originalTeamInfo);
                // Locked starters fill Starter_1 to Starter_6 before any other slot, and
                // AddNewOrder never overwrites a filled slot, so the standard pass keeps them.
                yield return null;
            }

            //------------------------------------------------------------//
            // 先発投手がコスト制限対象となるかチェック
            //------------------------------------------------------------//
            int limitedCost = 0;
            // The starter cost cap applies only when starters are not locked and constraints are
            // on. A cap of 0 counts as no cap.
            bool starterCostLimited = !setting.pitcherLocked && setting.constraintChecked && TryGetLimitedStarterCost(out limitedCost, originalTeamInfo.CurrentTeam);
            if (starterCostLimited)
            {
                //先発投手をコスト制限内にする
                AddLimitedCostStarters(resultList, players, fanTeamId, limitedCost);
                // starterSelectable is false from here on, so the standard pass and cost trimming
                // both skip the starter slots filled by the capped search.
                yield return null;
            }

            //------------------------------------------------------------//
            // 条件に合わせてプレーヤーを分岐
            //------------------------------------------------------------//
            bool starterSelectable = !setting.pitcherLocked && !starterCostLimited;
            // Filters apply only with constraintChecked; other battle types, and a false flag, go
            // straight to the standard pass.
            if (setting.constraintChecked)
            {
                // For a tournament or excite match with an active filter, the filter pass fills
                // part or all of the order first. The standard pass below then fills whatever
                // slots are still free.
                if (originalTeamInfo.CurrentTeam == (int)GameBattleType.TOURNAMENT)
                {
                    //トーナメントの場合
                    var filter = EntrustedTeamOrganizationDefines.Filter.CreateInstance(TournamentSceneWorker.currentTournamentInfo);
                    // A null filter skips the filter pass, and the standard pass alone then builds
                    // the order.
                    if (filter != null)
                    {
                        //絞込みを解除して再度追加を試す
                        yield return ApplicationCore.Instance.StartCoroutine(CoGetNewOrderWithFilter(resultList, players, filter, starterSelectable, setting));
                    }
                }
                else if (originalTeamInfo.CurrentTeam == (int)GameBattleType.EXCITE_MATCH)
                {
                    //即戦力の場合
                    var filter = EntrustedTeamOrganizationDefines.Filter.CreateInstance(ExciteMatchSceneWorker.GetCurrentCoponditionList());
                    // Same flow as the tournament branch, with the filter built from the current
                    // excite-match condition list.
                    if (filter != null)
                    {
                        //絞込みを解除して再度追加を試す
                        yield return ApplicationCore.Instance.StartCoroutine(CoGetNewOrderWithFilter(resultList, players, filter, starterSelectable, setting));
                    }
                }
            }

            //----------------------------------//
            // 新しいオーダーの取得
            //----------------------------------//
            yield return ApplicationCore.Instance.StartCoroutine(CoGetStandardNewOrder(resultList, players, starterSelectable, true, setting));

            //------------------------------------------------------------//
            // コスト制限対象のExciteMatchモードだった場合は所属球団制限を行う
            //------------------------------------------------------------//
            int limitedTeamNum;
            // The team-count limit runs after the order is full. It may force-swap players
            // regardless of cost, so the cost pass comes after it.
            if (setting.constraintChecked && TryGetLimitedTeamNum(out limitedTeamNum, resultList, originalTeamInfo.CurrentTeam))
            {
                //コスト制限内に所属球団数を合わせる
                SwapPlayerByLimitedTeamNum(resultList, players, limitedTeamNum);
                // Players swapped in here may raise the cost; the cost check below works from the
                // swapped order.
                yield return null;
            }

            //----------------------------------//
            // 入れ替え作業
            //----------------------------------//
            int maxTotalCost = originalTeamInfo.calculatedOrderPoint.maxcost;
            // Sums cost over every filled non-bench slot; empty slots add nothing to the total.
            int totalCost = 0;
            foreach (var player in resultList)
            {
                //控えはチェックに引っかからないように値を０にしておく
                if (player.Key == DefensePosition.Bench_1 ||
                    player.Key == DefensePosition.Bench_2 ||
                    player.Key == DefensePosition.Bench_3 ||
                    player.Key == DefensePosition.Bench_4 ||
                    player.Key == DefensePosition.Bench_5)
                {
                    continue;
                }

                totalCost += player.Value.cost;
            }
            // Cost trimming happens only when the total is over the cap. It stops at the first
            // swap that brings it within the cap.
            if (totalCost <= maxTotalCost)
            {
                //新しいオーダーの許容コストが最大値以下の場合は終了
                yield break;
            }

            //リリーフ投手の降格
            players.Sort(ReliefOrderByCostValue);
            // Replacement order runs from the least to the most important slots: relievers, DH,
            // back-end starters, outfield, infield, front starters, and catcher last. SwapNewOrder
            // only ever swaps in a strictly cheaper player.
            if (SwapNewOrder(resultList, ref totalCost, DefensePosition.Middle_3, GetMiddleWithoutRank(players)) <= maxTotalCost) { yield break; }
            // A candidate no cheaper than the current player leaves the slot and the total
            // unchanged, and the next slot is tried.
            if (SwapNewOrder(resultList, ref totalCost, DefensePosition.Middle_2, GetMiddleWithoutRank(players)) <= maxTotalCost) { yield break; }
            if (SwapNewOrder(resultList, ref totalCost, DefensePosition.SetUpper, GetSetUpperWithoutRank(players)) <= maxTotalCost) { yield break; }
            if (SwapNewOrder(resultList, ref totalCost, DefensePosition.Closer, GetCloserWithoutRank(players)) <= maxTotalCost) { yield break; }
            if (SwapNewOrder(resultList, ref totalCost, DefensePosition.Middle_1, GetMiddleWithoutRank(players)) <= maxTotalCost) { yield break; }
            // The list stays sorted by relief cost across all five relief swaps, since swapping
            // only changes flags, not list order.
            yield return null;

            //指名打者の降格
            players.Sort(DHOrderByCostValue);
            // DH draws from fielders sorted by cost, with DH value deciding among equal costs.
            if (SwapNewOrder(resultList, ref totalCost, DefensePosition.DH, GetFielderWithoutRank(FielderPositionPattern.DH, players)) <= maxTotalCost) { yield break; }
            yield return null;

            //先発投手の降格
            if (starterSelectable)
            {
                // Starter slots are trimmed only when the standard pass chose them; locked or
                // cost-capped starters are left as they are.
                players.Sort(StarterOrderByCostValue);
                // Back-end starters 6, 5 and 4 are tried before any fielder.
                if (SwapNewOrder(resultList, ref totalCost, DefensePosition.Starter_6, GetStarterWithoutRank(players)) <= maxTotalCost) { yield break; }
                if (SwapNewOrder(resultList, ref totalCost, DefensePosition.Starter_5, GetStarterWithoutRank(players)) <= maxTotalCost) { yield break; }
                if (SwapNewOrder(resultList, ref totalCost, DefensePosition.Starter_4, GetStarterWithoutRank(players)) <= maxTotalCost) { yield break; }
                yield return null;
            }

            //外野手の降格
            players.Sort(OutFielderOrderByCostValue);
            // Outfield is tried left, right, then center.
            if (SwapNewOrder(resultList, ref totalCost, DefensePosition.Outfielder_Left, GetFielderWithoutRank(FielderPositionPattern.LeftFielder, players)) <= maxTotalCost) { yield break; }
            if (SwapNewOrder(resultList, ref totalCost, DefensePosition.Outfielder_Right, GetFielderWithoutRank(FielderPositionPattern.RightFielder, players)) <= maxTotalCost) { yield break; }
            if (SwapNewOrder(resultList, ref totalCost, DefensePosition.Outfielder_Center, GetFielderWithoutRank(FielderPositionPattern.CenterFielder, players)) <= maxTotalCost) { yield break; }
            yield return null;

            //内野手の降格
            players.Sort(InFielderOrderByCostValue);
            // Infield is tried first, third, second, then short, the reverse of the order the
            // standard pass fills it.
            if (SwapNewOrder(resultList, ref totalCost, DefensePosition.FirstBaseman, GetFielderWithoutRank(FielderPositionPattern.FirstBaseman, players)) <= maxTotalCost) { yield break; }
            if (SwapNewOrder(resultList, ref totalCost, DefensePosition.ThirdBaseman, GetFielderWithoutRank(FielderPositionPattern.ThirdBaseman, players)) <= maxTotalCost) { yield break; }
            if (SwapNewOrder(resultList, ref totalCost, DefensePosition.SecondBaseman, GetFielderWithoutRank(FielderPositionPattern.SecondBaseman, players)) <= maxTotalCost) { yield break; }
            if (SwapNewOrder(resultList, ref totalCost, DefensePosition.ShortBaseman, GetFielderWithoutRank(FielderPositionPattern.ShortBaseman, players)) <= maxTotalCost) { yield break; }
            yield return null;

            //先発投手の降格
            if (starterSelectable)
            {
                players.Sort(StarterOrderByCostValue);
                // Front starters 3, 2 and 1 come after every fielder except the catcher.
                if (SwapNewOrder(resultList, ref totalCost, DefensePosition.Starter_3, GetStarterWithoutRank(players)) <= maxTotalCost) { yield break; }
                if (SwapNewOrder(resultList, ref totalCost, DefensePosition.Starter_2, GetStarterWithoutRank(players)) <= maxTotalCost) { yield break; }
                if (SwapNewOrder(resultList, ref totalCost, DefensePosition.Starter_1, GetStarterWithoutRank(players)) <= maxTotalCost) { yield break; }
                yield return null;
            }

            //捕手の降格
            players.Sort(CatcherOrderByCostValue);
            // If the catcher swap still leaves the total over the cap, the coroutine ends with the
            // order as it stands.
            if (SwapNewOrder(resultList, ref totalCost, DefensePosition.Catcher, GetFielderWithoutRank(FielderPositionPattern.Catcher, players)) <= maxTotalCost) { yield break; }
            yield return null;

        }

        /// <summary>
        /// 縛りを加えた新オーダーの取得
        /// </summary>
        IEnumerator CoGetStandardNewOrder(Dictionary<DefensePosition, CalculatedData> resultList, List<CalculatedData> players, bool starterSelectable, bool safeGuard, EntrustedTeamOrganizationDefines.EntrustedSetting setting)
        {
            int fanTeamId = setting.fanTeamId;

            //捕手の設定
            players.Sort((CalculatedData a, CalculatedData b) =>
            {
                // Each group re-sorts the shared list by its own score before searching, because
                // every search simply takes the first eligible player in list order.
                return b.evaluatedCatcherValue.CompareTo(a.evaluatedCatcherValue);
            });
            // The catcher goes first so the best catcher is not used up by infield or outfield
            // slots. Every pick marks the player assigned, so no one fills two slots.
            AddNewOrder(resultList, DefensePosition.Catcher, GetFielder(FielderPositionPattern.Catcher, players, fanTeamId, safeGuard));
            yield return null;

            //先発投手の設定
            if (starterSelectable)
            {
                players.Sort((CalculatedData a, CalculatedData b) =>
                {
                    return b.evaluatedStarterValue.CompareTo(a.evaluatedStarterValue);
                });
                // Only the top three starters are chosen before the fielders; starters four to six
                // come after the outfield.
                AddNewOrder(resultList, DefensePosition.Starter_1, GetStarter(players, fanTeamId, safeGuard));
                // When a slot is already filled, the candidate is still searched, but AddNewOrder
                // drops it without marking it assigned, so it stays available.
                AddNewOrder(resultList, DefensePosition.Starter_2, GetStarter(players, fanTeamId, safeGuard));
                AddNewOrder(resultList, DefensePosition.Starter_3, GetStarter(players, fanTeamId, safeGuard));
                yield return null;
            }

            //内野手の設定
            players.Sort((CalculatedData a, CalculatedData b) =>
            {
                return b.evaluatedInFielderValue.CompareTo(a.evaluatedInFielderValue);
            });
            // Infield is filled shortstop, second, third, first, so the harder positions get the
            // best players first.
            AddNewOrder(resultList, DefensePosition.ShortBaseman, GetFielder(FielderPositionPattern.ShortBaseman, players, fanTeamId, safeGuard));
            AddNewOrder(resultList, DefensePosition.SecondBaseman, GetFielder(FielderPositionPattern.SecondBaseman, players, fanTeamId, safeGuard));
            AddNewOrder(resultList, DefensePosition.ThirdBaseman, GetFielder(FielderPositionPattern.ThirdBaseman, players, fanTeamId, safeGuard));
            AddNewOrder(resultList, DefensePosition.FirstBaseman, GetFielder(FielderPositionPattern.FirstBaseman, players, fanTeamId, safeGuard));
            yield return null;

            //外野手の設定
            players.Sort((CalculatedData a, CalculatedData b) =>
            {
                return b.evaluatedOutFielderValue.CompareTo(a.evaluatedOutFielderValue);
            });
            // Center field is chosen first among the outfield slots, then right and left.
            AddNewOrder(resultList, DefensePosition.Outfielder_Center, GetFielder(FielderPositionPattern.CenterFielder, players, fanTeamId, safeGuard));
            AddNewOrder(resultList, DefensePosition.Outfielder_Right, GetFielder(FielderPositionPattern.RightFielder, players, fanTeamId, safeGuard));
            AddNewOrder(resultList, DefensePosition.Outfielder_Left, GetFielder(FielderPositionPattern.LeftFielder, players, fanTeamId, safeGuard));
            yield return null;

            //先発投手の設定
            if (starterSelectable)
            {
                players.Sort((CalculatedData a, CalculatedData b) =>
                {
                    return b.evaluatedStarterValue.CompareTo(a.evaluatedStarterValue);
                });
                // The starter sort is repeated because the fielder groups re-sorted the shared
                // list in between.
                AddNewOrder(resultList, DefensePosition.Starter_4, GetStarter(players, fanTeamId, safeGuard));
                AddNewOrder(resultList, DefensePosition.Starter_5, GetStarter(players, fanTeamId, safeGuard));
                AddNewOrder(resultList, DefensePosition.Starter_6, GetStarter(players, fanTeamId, safeGuard));
                yield return null;
            }

            //指名打者の設定
            players.Sort((CalculatedData a, CalculatedData b) =>
            {
                return b.evaluatedDHValue.CompareTo(a.evaluatedDHValue);
            });
            // DH comes after the other fielders, so it draws only from those left over.
            AddNewOrder(resultList, DefensePosition.DH, GetFielder(FielderPositionPattern.DH, players, fanTeamId, safeGuard));
            yield return null;

            //リリーフ投手の設定
            players.Sort((CalculatedData a, CalculatedData b) =>
            {
                return b.evaluatedReliefValue.CompareTo(a.evaluatedReliefValue);
            });
            // Relievers are chosen Middle_1, closer, set-upper, then the other middles. Earlier
            // calls take the stronger pitchers.
            AddNewOrder(resultList, DefensePosition.Middle_1, GetMiddle(players, fanTeamId, safeGuard));
            AddNewOrder(resultList, DefensePosition.Closer, GetCloser(players, fanTeamId, safeGuard));
            AddNewOrder(resultList, DefensePosition.SetUpper, GetSetUpper(players, fanTeamId, safeGuard));
            AddNewOrder(resultList, DefensePosition.Middle_2, GetMiddle(players, fanTeamId, safeGuard));
            AddNewOrder(resultList, DefensePosition.Middle_3, GetMiddle(players, fanTeamId, safeGuard));
            yield return null;

            //控えの設定
            players.Sort((CalculatedData a, CalculatedData b) =>
            {
                return b.evaluatedBenchValue.CompareTo(a.evaluatedBenchValue);
            });
            // Bench picks ignore aptitude and safeGuard and take the best remaining fielders by
            // bench value.
            AddNewOrder(resultList, DefensePosition.Bench_1, GetBench(players, fanTeamId));
            // Bench picks prefer the fan team and then any team, with no aptitude check.
            AddNewOrder(resultList, DefensePosition.Bench_2, GetBench(players, fanTeamId));
            AddNewOrder(resultList, DefensePosition.Bench_3, GetBench(players, fanTeamId));
            AddNewOrder(resultList, DefensePosition.Bench_4, GetBench(players, fanTeamId));
            AddNewOrder(resultList, DefensePosition.Bench_5, GetBench(players, fanTeamId));
            yield return null;
        }

        /// <summary>
        /// 絞り込みを行いながらのオーダー取得
        /// </summary>
        private IEnumerator CoGetNewOrderWithFilter(Dictionary<DefensePosition, CalculatedData> resultList, List<CalculatedData> players, EntrustedTeamOrganizationDefines.Filter filter, bool starterSelectable, EntrustedTeamOrganizationDefines.EntrustedSetting setting)
        {
            // A bound of 0 or less turns that side off; each side that is on runs its own fill,
            // lock, trim and refill sequence.
            int minTargetNum = filter.FromValue;
            int maxTargetNum = filter.ToValue;

            //下限の制限
            if ((minTargetNum > 0))
            {
                //絞込みフィルタリング
                foreach (var data in players)
                {
                    // Only players matching the filter can be chosen in this pass.
                    data.excluded = !filter.AnyMatch(data.playerInfo.playerInfo);
                }

                //投手固定の場合、除外対象を排除
                if (setting.pitcherLocked)
                {
                    // Locked starters that already match count toward the minimum, so fewer new
                    // picks are needed.
                    int count = resultList.Count(x => filter.AnyMatch(x.Value.playerInfo.playerInfo));
                    // Example: a minimum of 5 with two locked starters already matching leaves 3
                    // picks. Only the locked starters are in resultList at this point.
                    minTargetNum = Mathf.Max(minTargetNum - count, 0);
                }

                //条件を適応してオーダーを作成
                yield return ApplicationCore.Instance.StartCoroutine(CoGetStandardNewOrder(resultList, players, starterSelectable, false, setting));
                {
                    //上限値を超えないかチェックする
                    var rankTargets = setting.pitcherLocked ?
                        resultList.Where(x => !EntrustedTeamOrganizationExtension.IsStarter(x.Key)).ToDictionary(x => x.Key, x => x.Value) : resultList;

                    //パワーランクのリストを作成
                    var rankAndTotalPower = GetRankAndTotalPowerSortedList(rankTargets);

                    //絞込み項目を最低値で固定
                    int itemNo = Mathf.Min(rankAndTotalPower.Count, minTargetNum);
                    for (var index = 0;  index < itemNo; ++index)
                    {
                        // Locked players survive the removal below and are skipped later by
                        // SwapNewOrder during cost trimming.
                        rankAndTotalPower[index].locked = true;
                    }

                    //適正のない項目は固定しない
                    foreach (var item in resultList)
                    {
                        // A player without aptitude for the slot is unlocked again and removed
                        // below, even if that leaves the minimum unmet.
                        if (item.Value.locked && !item.Value.HasAptitude(item.Key))
                        {
                            item.Value.locked = false;
                        }
                    }

                    // With locked starters, starter slots are never candidates for removal.
                    var removeCandidates = setting.pitcherLocked ?
                        resultList.Where(x => !EntrustedTeamOrganizationExtension.IsStarter(x.Key)).ToDictionary(x => x.Key, x => x.Value) : resultList;

                    //固定していなものを除外する
                    var removeTarget = 
                    removeCandidates.Where(x => !x.Value.locked).
                        Select(x => x.Key).
                        ToList();

                    foreach (var item in removeTarget) {
                        var data = resultList[item];
                        // Removed players become selectable again, and their personal ID or the
                        // original-player count is released.
                        ResetAssigned(data);
                        resultList.Remove(item);
                    }


                    foreach(var player in players)
                    {
                        // The excluded flag is inverted for every player. Only players that failed
                        // the filter stay available for the refill, and the ones that matched
                        // become unavailable.
                        player.excluded = !player.excluded;
                    }
                }

                //やり直し
                yield return ApplicationCore.Instance.StartCoroutine(CoGetStandardNewOrder(resultList, players, starterSelectable, true, setting));
            }

            //上限の制限
            if ((maxTargetNum > 0))
            {
                //絞込みフィルタリング
                foreach (var data in players)
                {
                    // The flags are rebuilt from the filter here, undoing the inversion left by
                    // the minimum pass. When both bounds are set, this pass starts from the order
                    // the minimum pass completed, so its first standard fill only adds to slots
                    // still empty.
                    data.excluded = !filter.AnyMatch(data.playerInfo.playerInfo);
                }

                //投手固定の場合、除外対象を排除
                if (setting.pitcherLocked)
                {
                    int count = resultList.Count(x => filter.AnyMatch(x.Value.playerInfo.playerInfo));
                    // Example: a maximum of 4 with one matching player already in the order leaves
                    // room for 3.
                    maxTargetNum = Mathf.Max(maxTargetNum - count, 0);
                }

                //条件を適応してオーダーを作成
                yield return ApplicationCore.Instance.StartCoroutine(CoGetStandardNewOrder(resultList, players,  starterSelectable, false, setting));
                {
                    //上限値を超えないかチェックする
                    var rankTargets = setting.pitcherLocked ?
                        resultList.Where(x => !EntrustedTeamOrganizationExtension.IsStarter(x.Key)).ToDictionary(x => x.Key, x => x.Value) : resultList;

                    //パワーランクのリストを作成
                    var rankAndTotalPower = GetRankAndTotalPowerSortedList(rankTargets);

                    //絞込み項目を最大値で固定
                    int itemNo = Mathf.Min(rankAndTotalPower.Count, maxTargetNum);
                    // Up to maxTargetNum ranked players are locked here; locks left from the
                    // minimum pass are not cleared, so those players also survive the removal.
                    for (var index = 0; index < itemNo; ++index)
                    {
                        rankAndTotalPower[index].locked = true;
                    }

                    var removeCandidates = setting.pitcherLocked ?
                       resultList.Where(x => !EntrustedTeamOrganizationExtension.IsStarter(x.Key)).ToDictionary(x => x.Key, x => x.Value) : resultList;

                    //固定していなものを除外する
                    var removeTarget =
                    removeCandidates.Where(x => !x.Value.locked).
                        Select(x => x.Key).
                        ToList();

                    // Only removed players are cleared; every other player keeps the excluded flag
                    // set at the start of this pass when the refill runs.
                    foreach (var item in removeTarget)
                    {
                        var data = resultList[item];
                        ResetAssigned(data);
                        resultList.Remove(item);
                        // Removed players are made available again so the refill can use them.
                        // Without this they would stay locked and excluded.
                        data.locked = false;    // ここで固定解除してあげないと後で外野手適性不足含む選手が外野に入ってしまう
                        data.excluded = false;  //  same above
                    }
                }

                //やり直し
                yield return ApplicationCore.Instance.StartCoroutine(CoGetStandardNewOrder(resultList, players, starterSelectable, true, setting));
            }
        }

        /// <summary>
        /// ランクを配置してパワーでソートしたリストを作る
        /// </summary>
        List<CalculatedData> GetRankAndTotalPowerSortedList(Dictionary<DefensePosition, CalculatedData> resultList)
        {
            // Players with aptitude for their current slot come first, then those without, each
            // group by totalPower descending.
            List<CalculatedData> rankAndTotalPower =
                resultList.Where(x => x.Value.HasAptitude(x.Key)).Select(x => x.Value).ToList();
            // Example: aptitude holders with totalPower 400 and 350 come before a player without
            // aptitude at 450, giving 400, 350, 450.
            rankAndTotalPower.Sort((CalculatedData a, CalculatedData b) =>
                {

                    return b.totalPower.CompareTo(a.totalPower);

                });
            var  rankAndTotalPowerAddTarget =
                resultList.Where(x => !x.Value.HasAptitude(x.Key)).
                    Select(x => x.Value).
                    ToList();
            rankAndTotalPowerAddTarget.Sort((CalculatedData a, CalculatedData b) =>
            {

                return b.totalPower.CompareTo(a.totalPower);

            });
            List<CalculatedData> result = new List<CalculatedData>();
            result.AddRange(rankAndTotalPower);
            result.AddRange(rankAndTotalPowerAddTarget);
            return result;
        }

        /// <summary>
        /// 限定項目のプレーヤーとこだわりなし項目のプレーヤーを入れ替える
        /// </summary>
        void SwapPlayerByLimitedTeamNum(Dictionary<DefensePosition, CalculatedData> resultList, List<CalculatedData> players, int limitedTeamNum)
        {
            //ポジションリスト
            List<DefensePosition> positionIdList = new List<DefensePosition>
            {
                DefensePosition.Starter_1,          //!<先発
                DefensePosition.Starter_2,          //!<先発
                DefensePosition.Starter_3,          //!<先発
                DefensePosition.Starter_4,          //!<先発
                DefensePosition.Starter_5,          //!<先発
                DefensePosition.Starter_6,          //!<先発
                DefensePosition.Middle_1,           //!<中継(1)
                DefensePosition.Middle_2,           //!<中継(2)
                DefensePosition.Middle_3,           //!<中継(3)
                DefensePosition.SetUpper,           //!<セットアッパー
                DefensePosition.Closer,             //!<クローザー
                DefensePosition.Catcher,            //!<捕手
                DefensePosition.FirstBaseman,       //!<一塁
                DefensePosition.SecondBaseman,      //!<二塁
                DefensePosition.ThirdBaseman,       //!<三塁
                DefensePosition.ShortBaseman,       //!<遊撃
                DefensePosition.Outfielder_Left,    //!<左翼
                DefensePosition.Outfielder_Center,  //!<中堅
                DefensePosition.Outfielder_Right,   //!<右翼
                DefensePosition.DH,                 //!<指名打者
            };

            //リスト化
            Dictionary<TeamNo, int> sumOfTotalPowerList = new Dictionary<TeamNo, int>();
            // Bench slots are not in this list, so bench players do not count toward team
            // strength.
            foreach (DefensePosition positionId in positionIdList)
            {
                if (resultList.ContainsKey(positionId))
                {
                    // The raw team number is cast to TeamNo and used as the grouping key.
                    TeamNo teamNo = (TeamNo)resultList[positionId].playerInfo.playerInfo.team;
                    if (!sumOfTotalPowerList.ContainsKey(teamNo))
                    {
                        sumOfTotalPowerList.Add(teamNo, 0);
                    }
                    // Team strength is the sum of totalPower of its placed players. The strongest
                    // teams, up to the limit, are kept.
                    sumOfTotalPowerList[teamNo] += resultList[positionId].totalPower;
                }
            }
            //パワーの高い順に球団を絞り込む
            var limitedTeams =
                    sumOfTotalPowerList.OrderByDescending(x => x.Value).
                    Select(x => x.Key).
                    ToList();

            // With fewer teams present than the limit, every present team is kept and nothing
            // needs swapping.
            int limitedTeamCount = Math.Min(limitedTeamNum,limitedTeams.Count);
            HashSet<TeamNo> limitedTeamSet = new HashSet<TeamNo>();
            // Example: sums A 900, B 700 and C 400 with a limit of 2 keep A and B, and slots held
            // by C players are then swapped.
            for (var index = 0; index < limitedTeamCount; ++index)
            {
                limitedTeamSet.Add(limitedTeams[index]); 
            }

            //投手と野手の入れ替え作業
            {
                //捕手
                players.Sort((CalculatedData a, CalculatedData b) =>
                {
                    return b.evaluatedCatcherValue.CompareTo(a.evaluatedCatcherValue);
                });
                // Each call swaps only when the slot's player is outside the kept teams, and the
                // swap ignores cost.
                SwapPlayerWithTeamFilter(resultList, players, DefensePosition.Catcher, limitedTeamSet); 
                
                //先発投手
                players.Sort((CalculatedData a, CalculatedData b) =>
                {
                    return b.evaluatedStarterValue.CompareTo(a.evaluatedStarterValue);
                });
                SwapPlayerWithTeamFilter(resultList, players, DefensePosition.Starter_1, limitedTeamSet);
                SwapPlayerWithTeamFilter(resultList, players, DefensePosition.Starter_2, limitedTeamSet); 
                SwapPlayerWithTeamFilter(resultList, players, DefensePosition.Starter_3, limitedTeamSet); 

                //内野手
                players.Sort((CalculatedData a, CalculatedData b) =>
                {
                    return b.evaluatedInFielderValue.CompareTo(a.evaluatedInFielderValue);
                });
                // Infield here goes first, second, third, short, unlike the standard pass.
                SwapPlayerWithTeamFilter(resultList, players, DefensePosition.FirstBaseman, limitedTeamSet); 
                SwapPlayerWithTeamFilter(resultList, players, DefensePosition.SecondBaseman, limitedTeamSet); 
                SwapPlayerWithTeamFilter(resultList, players, DefensePosition.ThirdBaseman, limitedTeamSet); 
                SwapPlayerWithTeamFilter(resultList, players, DefensePosition.ShortBaseman, limitedTeamSet); 

                //外野手
                players.Sort((CalculatedData a, CalculatedData b) =>
                {
                    return b.evaluatedOutFielderValue.CompareTo(a.evaluatedOutFielderValue);
                });
                SwapPlayerWithTeamFilter(resultList, players, DefensePosition.Outfielder_Left, limitedTeamSet); 
                SwapPlayerWithTeamFilter(resultList, players, DefensePosition.Outfielder_Center, limitedTeamSet); 
                SwapPlayerWithTeamFilter(resultList, players, DefensePosition.Outfielder_Right, limitedTeamSet); 

                //先発投手
                players.Sort((CalculatedData a, CalculatedData b) =>
                {
                    return b.evaluatedStarterValue.CompareTo(a.evaluatedStarterValue);
                });
                SwapPlayerWithTeamFilter(resultList, players, DefensePosition.Starter_4, limitedTeamSet); 
                SwapPlayerWithTeamFilter(resultList, players, DefensePosition.Starter_5, limitedTeamSet); 
                SwapPlayerWithTeamFilter(resultList, players, DefensePosition.Starter_6, limitedTeamSet); 

                //指名打者
                players.Sort((CalculatedData a, CalculatedData b) =>
                {
                    return b.evaluatedDHValue.CompareTo(a.evaluatedDHValue);
                });
                SwapPlayerWithTeamFilter(resultList, players, DefensePosition.DH, limitedTeamSet); 
            
                //リリーフ投手
                players.Sort((CalculatedData a, CalculatedData b) =>
                {
                    return b.evaluatedReliefValue.CompareTo(a.evaluatedReliefValue);
                });
                SwapPlayerWithTeamFilter(resultList, players, DefensePosition.Middle_1, limitedTeamSet); 
                SwapPlayerWithTeamFilter(resultList, players, DefensePosition.Closer, limitedTeamSet); 
                SwapPlayerWithTeamFilter(resultList, players, DefensePosition.SetUpper, limitedTeamSet); 
                SwapPlayerWithTeamFilter(resultList, players, DefensePosition.Middle_2, limitedTeamSet); 
                SwapPlayerWithTeamFilter(resultList, players, DefensePosition.Middle_3, limitedTeamSet); 

                //控え
                players.Sort((CalculatedData a, CalculatedData b) =>
                {
                    return b.evaluatedBenchValue.CompareTo(a.evaluatedBenchValue);
                });
                // Bench slots are swapped too, even though their players did not count toward team
                // strength.
                SwapPlayerWithTeamFilter(resultList, players, DefensePosition.Bench_1, limitedTeamSet); 
                SwapPlayerWithTeamFilter(resultList, players, DefensePosition.Bench_2, limitedTeamSet); 
                SwapPlayerWithTeamFilter(resultList, players, DefensePosition.Bench_3, limitedTeamSet);  
                SwapPlayerWithTeamFilter(resultList, players, DefensePosition.Bench_4, limitedTeamSet); 
                SwapPlayerWithTeamFilter(resultList, players, DefensePosition.Bench_5, limitedTeamSet);  
            }
        }

        /// <summary>
        /// チームフィルターを通過しないプレーヤーを交換する
        /// </summary>
        void SwapPlayerWithTeamFilter(Dictionary<DefensePosition, CalculatedData> resultList, List<CalculatedData> players, DefensePosition positionId, HashSet<TeamNo> teamNo)
        {
            // A slot whose player is already on a kept team is left alone.
            if (resultList.ContainsKey(positionId))
            {
                // An empty or null slot falls through and is filled from the kept teams when a
                // candidate exists.
                CalculatedData originalData = resultList[positionId];
                if (originalData != null)
                {
                    TeamNo originalTeamNo = (TeamNo)originalData.playerInfo.playerInfo.team;
                    if (teamNo.Contains(originalTeamNo))
                    {
                        //対象球団の選手の場合はそのまま
                        return;
                    }
                }
            }

            // Each slot group uses the kept-team overload of its search, whose last tier drops the
            // aptitude check but keeps the team check.
            switch(positionId)
            {
                case DefensePosition.Catcher:
                case DefensePosition.FirstBaseman:
                case DefensePosition.SecondBaseman:
                case DefensePosition.ThirdBaseman:
                case DefensePosition.ShortBaseman:
                case DefensePosition.Outfielder_Left:
                case DefensePosition.Outfielder_Center:
                case DefensePosition.Outfielder_Right:
                case DefensePosition.DH:
                {
                    FielderPositionPattern pattern = positionId.
                        ToFielderPositionPattern();
                    // ForceSwapPlayer ignores cost and replaces the current player whenever a
                    // kept-team candidate is found. With no candidate the out-of-team player
                    // stays.
                    ForceSwapPlayer(GetFielder(pattern, players,teamNo),resultList, positionId);
                    break;
                }
                case DefensePosition.Starter_1:
                case DefensePosition.Starter_2:
                case DefensePosition.Starter_3:
                case DefensePosition.Starter_4:
                case DefensePosition.Starter_5:
                case DefensePosition.Starter_6:
                {
                    // Starters come from kept teams by starter aptitude 6+, then 5+, then any
                    // eligible kept-team pitcher.
                    ForceSwapPlayer(GetStarter(players, teamNo),resultList, positionId);
                    break;
                }
                case DefensePosition.Middle_1:
                case DefensePosition.Middle_2:
                case DefensePosition.Middle_3:
                {
                    ForceSwapPlayer(GetMiddle(players, teamNo),resultList, positionId);
                    break;
                }
                case DefensePosition.SetUpper:
                {
                    ForceSwapPlayer(GetSetUpper(players, teamNo),resultList, positionId);
                    break;
                }
                case DefensePosition.Closer:
                {
                    ForceSwapPlayer(GetCloser(players, teamNo),resultList, positionId);
                    break;
                }
                case DefensePosition.Bench_1:
                case DefensePosition.Bench_2:
                case DefensePosition.Bench_3:
                case DefensePosition.Bench_4:
                case DefensePosition.Bench_5:
                {
                    // Bench candidates are the first eligible kept-team fielder in bench-value
                    // order.
                    ForceSwapPlayer(GetBench(players, teamNo),resultList, positionId);
                    break;
                }
                default:
                {
                    break;
                }
            }
        }
       
        /// <summary>
        /// 固定投手（現在の先発投手６名）の追加
        /// </summary>
        void AddOriginalStarters(Dictionary<DefensePosition, CalculatedData> resultList, List<CalculatedData> players, TeamOrganizationInfo originalTeamInfo)
        {
            //----------------------------------//
            // 先発を元に戻す
            //----------------------------------//
            TeamOrganizationInfo.IdSet player = originalTeamInfo.Player[14];
            // A starter who was filtered out by IsExcluded is not in players. The slot then stays
            // empty and AddNewOrder ignores the null.
            CalculatedData data = players.FirstOrDefault(a => a.playerInfo.playerInfo.playerId == player.playerId);
            // Entries 14 to 19 of the current Player list map one to one, in order, onto Starter_1
            // to Starter_6. Matching is by playerId only, and the first list entry with that ID is
            // taken.
            AddNewOrder(resultList, DefensePosition.Starter_1, data);

            player = originalTeamInfo.Player[15];
            data = players.FirstOrDefault(a => a.playerInfo.playerInfo.playerId == player.playerId);
            AddNewOrder(resultList, DefensePosition.Starter_2, data);

            player = originalTeamInfo.Player[16];
            data = players.FirstOrDefault(a => a.playerInfo.playerInfo.playerId == player.playerId);
            AddNewOrder(resultList, DefensePosition.Starter_3, data);

            player = originalTeamInfo.Player[17];
            data = players.FirstOrDefault(a => a.playerInfo.playerInfo.playerId == player.playerId);
            AddNewOrder(resultList, DefensePosition.Starter_4, data);

            player = originalTeamInfo.Player[18];
            data = players.FirstOrDefault(a => a.playerInfo.playerInfo.playerId == player.playerId);
            AddNewOrder(resultList, DefensePosition.Starter_5, data);

            player = originalTeamInfo.Player[19];
            data = players.FirstOrDefault(a => a.playerInfo.playerInfo.playerId == player.playerId);
            // These starters are not marked locked, but starterSelectable is false on this path,
            // so cost trimming never reaches the starter slots.
            AddNewOrder(resultList, DefensePosition.Starter_6, data);
        }

        /// <summary>
        /// コスト制限がある先発投手の追加
        /// </summary>
        void AddLimitedCostStarters(Dictionary<DefensePosition, CalculatedData> resultList, List<CalculatedData> players, int fanTeamId, int maxTotalCost) 
        {
            //----------------------------------//
            // 先発がコストパフォーマンス順に追加されるよう絞り込む
            //----------------------------------//
            List<CalculatedData> starterPitchers = players.Where(x => IsPitcherTarget(x)).ToList();
            // Candidates are every eligible pitcher, whatever the role or fan team; GetStarter
            // then applies the fan team and aptitude tiers.
            foreach (CalculatedData player in starterPitchers)
            {
                // The starter score is divided by the cap, which is non-zero on this path. For
                // example 420 / 100 = 4.2, giving costPerformance 4.
                double costPerformance = Math.Round((double)player.evaluatedStarterValue / maxTotalCost, 1, MidpointRounding.AwayFromZero);
                player.costPerformance = (int)Math.Round(costPerformance, MidpointRounding.AwayFromZero);
            }
            // Best value first, with the lower player ID first on ties, so the choice does not
            // depend on list order.
            starterPitchers.Sort(OrderByCostPerformaceValue);

            //----------------------------------//
            // 先発採用
            //----------------------------------//
            AddNewOrder(resultList, DefensePosition.Starter_1, GetStarter(starterPitchers, fanTeamId, true));
            // The first fill ignores cost and takes starters in cost-performance order.
            AddNewOrder(resultList, DefensePosition.Starter_2, GetStarter(starterPitchers, fanTeamId, true));
            AddNewOrder(resultList, DefensePosition.Starter_3, GetStarter(starterPitchers, fanTeamId, true));
            AddNewOrder(resultList, DefensePosition.Starter_4, GetStarter(starterPitchers, fanTeamId, true));
            AddNewOrder(resultList, DefensePosition.Starter_5, GetStarter(starterPitchers, fanTeamId, true));
            AddNewOrder(resultList, DefensePosition.Starter_6, GetStarter(starterPitchers, fanTeamId, true));

            //先発投手の登録コストを合計する
            int totalCost = 0;
            // Only the six starter slots are summed here, because the cap covers starters alone.
            foreach (var player in resultList)
            {
                if (player.Key == DefensePosition.Starter_1 ||
                    player.Key == DefensePosition.Starter_2 ||
                    player.Key == DefensePosition.Starter_3 ||
                    player.Key == DefensePosition.Starter_4 ||
                    player.Key == DefensePosition.Starter_5 ||
                    player.Key == DefensePosition.Starter_6)
                {
                    totalCost += player.Value.cost;
                }
            }
            if (totalCost <= maxTotalCost)
            {
                //新しいオーダーの許容コストが最大値以下の場合は終了
                return;
            }

            //----------------------------------//
            // 既に設定した投手をコストパフォーマンスが高い順に基づき絞り込む
            //----------------------------------//
            starterPitchers.Sort(OrderByCostAndCostPerformaceValue);

            //先発投手の６枚目をコストパフォーマンス順に設定
            if (SwapNewOrder(resultList, ref totalCost, DefensePosition.Starter_6, GetStarter(starterPitchers, fanTeamId, true)) <= maxTotalCost) { return; }
            //先発投手の５枚目をコストパフォーマンス順に設定
            if (SwapNewOrder(resultList, ref totalCost, DefensePosition.Starter_5, GetStarter(starterPitchers, fanTeamId, true)) <= maxTotalCost) { return; }
            //先発投手の４枚目をコストパフォーマンス順に設定
            if (SwapNewOrder(resultList, ref totalCost, DefensePosition.Starter_4, GetStarter(starterPitchers, fanTeamId, true)) <= maxTotalCost) { return; }
            //先発投手の３枚目をコストパフォーマンス順に設定
            if (SwapNewOrder(resultList, ref totalCost, DefensePosition.Starter_3, GetStarter(starterPitchers, fanTeamId, true)) <= maxTotalCost) { return; }
            //先発投手の２枚目をコストパフォーマンス順に設定
            if (SwapNewOrder(resultList, ref totalCost, DefensePosition.Starter_2, GetStarter(starterPitchers, fanTeamId, true)) <= maxTotalCost) { return; }
            //先発投手の１枚目をコストパフォーマンス順に設定
            if (SwapNewOrder(resultList, ref totalCost, DefensePosition.Starter_1, GetStarter(starterPitchers, fanTeamId, true)) <= maxTotalCost) { return; }
        }

        /// <summary>
        /// 新しいオーダーの追加
        /// </summary>
        void AddNewOrder(Dictionary<DefensePosition, CalculatedData> resultList, DefensePosition defensePosition, CalculatedData data)
        {
            // Null candidates are ignored, which leaves the slot empty for a later pass to fill.
            if (data != null)
            {
                //上書き不可
                if (!resultList.ContainsKey(defensePosition))
                {
                    // The player is marked assigned only when actually placed, so a dropped
                    // candidate stays selectable.
                    SetAssigned(data);
                    resultList.Add(defensePosition, data);
                }
            }
        }

        //----------------------------------------------------------------
        // リストのソート関数
        //----------------------------------------------------------------
        /// <summary>
        /// リリーフ投手のコスト順ソート
        /// </summary>
        int ReliefOrderByCostValue(CalculatedData lhs, CalculatedData rhs)
        {
            // Cheapest first; on equal cost the higher evaluated value comes first. The other cost
            // comparers below follow the same rule.
            int costOrder = lhs.cost.CompareTo(rhs.cost);
            // Example: costs 10 and 20 put the cost-10 player first; two cost-10 players are
            // ordered by relief value, higher first.
            if (costOrder == 0)
            {
                return rhs.evaluatedReliefValue.CompareTo(lhs.evaluatedReliefValue);
            }
            else
            {
                return costOrder;
            }
        }

        /// <summary>
        /// 内野手のコスト順ソート
        /// </summary>
        int InFielderOrderByCostValue(CalculatedData lhs, CalculatedData rhs)
        {
            int costOrder = lhs.cost.CompareTo(rhs.cost);
            if (costOrder == 0)
            {
                return rhs.evaluatedInFielderValue.CompareTo(lhs.evaluatedInFielderValue);
            }
            else
            {
                return costOrder;
            }
        }

        /// <summary>
        /// 外野手のコスト順ソート
        /// </summary>
        int OutFielderOrderByCostValue(CalculatedData lhs, CalculatedData rhs)
        {
            int costOrder = lhs.cost.CompareTo(rhs.cost);
            if (costOrder == 0)
            {
                return rhs.evaluatedOutFielderValue.CompareTo(lhs.evaluatedOutFielderValue);
            }
            else
            {
                return costOrder;
            }
        }

        /// <summary>
        /// 指名打者のコスト順ソート
        /// </summary>
        int DHOrderByCostValue(CalculatedData lhs, CalculatedData rhs)
        {
            int costOrder = lhs.cost.CompareTo(rhs.cost);
            if (costOrder == 0)
            {
                return rhs.evaluatedDHValue.CompareTo(lhs.evaluatedDHValue);
            }
            else
            {
                return costOrder;
            }
        }

        /// <summary>
        /// 先発投手のコスト順ソート
        /// </summary>
        int StarterOrderByCostValue(CalculatedData lhs, CalculatedData rhs)
        {
            int costOrder = lhs.cost.CompareTo(rhs.cost);
            if (costOrder == 0)
            {
                return rhs.evaluatedStarterValue.CompareTo(lhs.evaluatedStarterValue);
            }
            else
            {
                return costOrder;
            }
        }

        /// <summary>
        /// 捕手のコスト順ソート
        /// </summary>
        int CatcherOrderByCostValue(CalculatedData lhs, CalculatedData rhs)
        {
            int costOrder = lhs.cost.CompareTo(rhs.cost);
            if (costOrder == 0)
            {
                return rhs.evaluatedCatcherValue.CompareTo(lhs.evaluatedCatcherValue);
            }
            else
            {
                return costOrder;
            }
        }

        /// <summary>
        /// コストパフォーマンスの高い順にソート（同順の場合は選手IDの若い順にソート）
        /// </summary>
        int OrderByCostPerformaceValue(CalculatedData lhs, CalculatedData rhs)
        {
            // Example: cost performance 5 and 4 put the 5 first; two players at 4 are ordered by
            // player ID, lower first.
            int performanceOrder = rhs.costPerformance.CompareTo(lhs.costPerformance);
            if (performanceOrder == 0)
            {
                return lhs.playerInfo.playerInfo.playerId.CompareTo(rhs.playerInfo.playerInfo.playerId);
            }
            else
            {
                return performanceOrder;
            }
        }

        /// <summary>
        /// コストの低い順かつコストパフォーマンスの高い順にソート
        /// </summary>
        int OrderByCostAndCostPerformaceValue(CalculatedData lhs, CalculatedData rhs)
        {
            // Cheapest starter first; equal costs put the higher cost performance first. With no
            // third key, full ties come out in unspecified order.
            int costOrder = lhs.cost.CompareTo(rhs.cost);
            if (costOrder == 0)
            {
                return rhs.costPerformance.CompareTo(lhs.costPerformance);
            }
            else
            {
                return costOrder;
            }
        }

        /// <summary>
        /// 指定したポジションを差し替える
        /// </summary>
        int SwapNewOrder(Dictionary<DefensePosition, CalculatedData> resultList, ref int totalCost, DefensePosition defensePosition, CalculatedData target)
        {
            // Nothing happens when no candidate was found or the slot is empty.
            if ((target != null) && resultList.ContainsKey(defensePosition))
            {
                CalculatedData original = resultList[defensePosition];
                // Locked slots were placed to meet a filter and are kept even when the cost is
                // over.
                if (original.locked)
                {
                    //絞り込みの項目なので変更不要
                    return totalCost;
                }
                if (SwapPlayer(target, resultList, defensePosition))
                {
                    // totalCost changes only when a swap happened, so a rejected candidate leaves
                    // the total as it was.
                    totalCost = totalCost - original.cost + target.cost;
                }
            }
            // Returned so the caller can compare it with the cap in the same expression.
            return totalCost;
        }

        /// <summary>
        /// 差し替え
        /// </summary>
        bool SwapPlayer(CalculatedData target, Dictionary<DefensePosition, CalculatedData> resultList, DefensePosition defensePosition)
        {
            if (target == null)
            {
                return false;
            }

            if (resultList.ContainsKey(defensePosition))
            {
                CalculatedData original = resultList[defensePosition];
                if (original != null)
                {
                    // Only a strictly cheaper target replaces the current player; an equal or
                    // higher cost leaves the slot unchanged.
                    if (target.cost < original.cost)
                    {
                        // The slot is rewritten first, then the original is released and the
                        // target claimed, keeping the tracking state in step with resultList.
                        resultList[defensePosition] = target;
                        ResetAssigned(original);
                        SetAssigned(target);
                        return true;
                    }
                }
            }
            // False when the slot is missing, holds null, or the target is not cheaper.
            return false;
        }

        /// <summary>
        /// 差し替え
        /// </summary>
        void ForceSwapPlayer(CalculatedData target, Dictionary<DefensePosition, CalculatedData> resultList, DefensePosition defensePosition)
        {
            if(target == null)
            {
                return;
            }

            if (resultList.ContainsKey(defensePosition))
            {
                CalculatedData original = resultList[defensePosition];
                if (original != null)
                {
                    // The replacement happens whatever the cost; the displaced player is released
                    // and becomes selectable again.
                    resultList[defensePosition] = target;
                    ResetAssigned(original);
                    SetAssigned(target);
                }
            }
            else
            {
                // A missing slot is filled directly, unlike SwapPlayer, which never adds a slot.
                resultList.Add(defensePosition, target);
                SetAssigned(target);
            }
        }

        //----------------------------------------------------------------
        // ユーティリティ
        //----------------------------------------------------------------
        /// <summary>
        /// 割当状態の設定
        /// </summary>
        void SetAssigned(CalculatedData data)
        {
            if (data == null)
            {
                return;
            }

            //割当
            data.assigned = true;

            //オリジナル
            if (data.playerInfo.playerInfo.IsOriginal())
            {
                // Original players are tracked only by this count; the personal-ID set is not
                // touched for them.
                ++originalPlayarNum;
                return;
            }

            //カード
            PlayerSpec spec = ApplicationModel.Instance.GetPlayerSpec(data.playerInfo.playerInfo.cardId);
            if (spec != null)
            {
                // Cards sharing a personal ID block each other, so one person is never placed
                // twice through different cards.
                if (!assignedPersonalId.Contains(spec.PersonalId))
                {
                    assignedPersonalId.Add(spec.PersonalId);
                }
            }
        }

        /// <summary>
        /// 割当解除
        /// </summary>
        void ResetAssigned(CalculatedData data)
        {
            if (data == null)
            {
                return;
            }

            //割当
            data.assigned = false;

            //オリジナル
            if (data.playerInfo.playerInfo.IsOriginal())
            {
                // Each release of an original player lowers the count that IsTarget compares with
                // 2 in salary negotiation.
                --originalPlayarNum;
                return;
            }

            //カード
            PlayerSpec spec = ApplicationModel.Instance.GetPlayerSpec(data.playerInfo.playerInfo.cardId);
            if (spec != null)
            {
                if (assignedPersonalId.Contains(spec.PersonalId))
                {
                    // Removing the personal ID lets another card with the same ID be chosen again.
                    assignedPersonalId.Remove(spec.PersonalId);
                }
            }
        }

        /// <summary>
        /// 採用対象の選手であるか
        /// </summary>
        bool IsTarget(CalculatedData data)
        {
            // Assigned or excluded players fail before any other check.
            if (!data.active)
            {
                return false;
            }

            //オリジナル
            if (data.playerInfo.playerInfo.IsOriginal())
            {
                // In salary negotiation at most two original players can be placed; other modes
                // have no cap.
                if (currentBattleType == GameBattleType.SALARY_NEGOTIATION)
                {
                    //年俸調停の場合は同一オリジナルの編成制限を行っている
                    if (originalPlayarNum >= 2)
                    {
                        return false;
                    }
                }
                return true;
            }

            //カード
            PlayerSpec spec = ApplicationModel.Instance.GetPlayerSpec(data.playerInfo.playerInfo.cardId);
            if (spec != null)
            {
                // Example: once a card with personal ID 12 is placed, every other card with ID 12
                // fails here until that card is released.
                return !assignedPersonalId.Contains(spec.PersonalId);
            }

            // A non-original player without a card spec can never be chosen.
            return false;
        }

        /// <summary>
        /// 対象の投手
        /// </summary>
        bool IsPitcherTarget(CalculatedData data, int fanTeamId = -1)
        {
            // A negative fan team ID means no team preference.
            if (fanTeamId >= 0 && data.playerInfo.playerInfo.team != fanTeamId)
            {
                return false;
            }
            if (data.playerInfo.IsPitcher())
            {
                // Non-pitchers always fail, so a pitcher search never returns a fielder.
                return IsTarget(data);
            }
            return false;
        }
        /// <summary>
        /// 対象の投手(応援している球団以外)
        /// </summary>
        bool IsPitcherInverseTarget(CalculatedData data, int fanTeamId)
        {
            // The team rule is the reverse of IsPitcherTarget: pitchers on fanTeamId fail, and
            // every other pitcher goes on to IsTarget.
            if (data.playerInfo.playerInfo.team == fanTeamId)
            {
                return false;
            }
            if (data.playerInfo.IsPitcher())
            {
                return IsTarget(data);
            }
            return false;
        }

        /// <summary>
        /// 対象の野手
        /// </summary>
        bool IsFielderTarget(CalculatedData data, int fanTeamId = -1)
        {
            // Same rules as IsPitcherTarget with the pitcher check reversed.
            if (fanTeamId >= 0 && data.playerInfo.playerInfo.team != fanTeamId)
            {
                return false;
            }
            if (!data.playerInfo.IsPitcher())
            {
                return IsTarget(data);
            }
            return false;
        }

        /// <summary>
        /// 野手としての選手の取得
        /// </summary>
        CalculatedData GetFielder(FielderPositionPattern pattern, List<CalculatedData> players, int fanTeamId, bool safeGuard)
        {
            // Search tiers narrow from the fan team at aptitude 5+ to the fan team at 3+, then any
            // team at 5+ and 3+. With safeGuard, any fan-team fielder, then any fielder,
            // regardless of aptitude.
            if (fanTeamId >= 0)
            {
                //応援している球団の選手を優先
                var player = players.FirstOrDefault(a => IsFielderTarget(a, fanTeamId) && (int)a.playerInfo.GetDefenseAptitudeRank(pattern) >= 5);
                if (player == null)
                {
                    player = players.FirstOrDefault(a => IsFielderTarget(a, fanTeamId) && (int)a.playerInfo.GetDefenseAptitudeRank(pattern) >= 3);
                }
                if (player == null)
                {
                    // From this tier on the fan team is ignored, but aptitude is still required.
                    player = players.FirstOrDefault(a => IsFielderTarget(a) && (int)a.playerInfo.GetDefenseAptitudeRank(pattern) >= 5);
                }
                if (player == null)
                {
                    player = players.FirstOrDefault(a => IsFielderTarget(a) && (int)a.playerInfo.GetDefenseAptitudeRank(pattern) >= 3);
                }
                // Only with safeGuard: any eligible fan-team fielder, whatever the aptitude, taken
                // as the first in the current sort order.
                if (safeGuard && (player == null))
                {
                    // 条件に適合する選手が応援球団内に見つからない場合は球団は問わず、もっと条件を緩和する
                    player = players.FirstOrDefault(a => IsFielderTarget(a, fanTeamId));
                }
                if (safeGuard && (player == null))
                {
                    // 条件に適合する選手が自国球団内に見つからない場合は球団は問わず、もっと条件を緩和する
                    player = players.FirstOrDefault(a => IsFielderTarget(a));
                }
                // Null when no tier finds anyone, which leaves the slot empty.
                return player;
            }
            else
            {
                // Without a fan team only the two aptitude tiers and the safeGuard fallback
                // remain.
                var player = players.FirstOrDefault(a => IsFielderTarget(a) && (int)a.playerInfo.GetDefenseAptitudeRank(pattern) >= 5);
                if (player == null)
                {
                    player = players.FirstOrDefault(a => IsFielderTarget(a) && (int)a.playerInfo.GetDefenseAptitudeRank(pattern) >= 3);
                }
                if (safeGuard && (player == null))
                {
                    // 条件に適合する選手が選手リスト内に見つからない場合は、もっと条件を緩和する
                    player = players.FirstOrDefault(a => IsFielderTarget(a));
                }
                return player;
            }
        }

        /// <summary>
        /// 野手としての選手の取得
        /// </summary>
        CalculatedData GetFielder(FielderPositionPattern pattern, List<CalculatedData> players, HashSet<TeamNo> teamNo)
        {
            // The kept-team search has no safeGuard flag; its third tier always accepts any
            // eligible kept-team fielder.
            var player = players.FirstOrDefault(a => IsFielderTarget(a) && teamNo.Contains((TeamNo)a.playerInfo.playerInfo.team) && (int)a.playerInfo.GetDefenseAptitudeRank(pattern) >= 5);
            if (player == null)
            {
                player = players.FirstOrDefault(a => IsFielderTarget(a) && teamNo.Contains((TeamNo)a.playerInfo.playerInfo.team) &&  (int)a.playerInfo.GetDefenseAptitudeRank(pattern) >= 3);
            }
            if (player == null)
            {
                player = players.FirstOrDefault(a => IsFielderTarget(a) && teamNo.Contains((TeamNo)a.playerInfo.playerInfo.team));
            }
            return player;
        }

        /// <summary>
        /// 野手としての選手の取得
        /// </summary>
        CalculatedData GetFielderWithoutRank(FielderPositionPattern pattern, List<CalculatedData> players)
        {
            // Called only from cost trimming: aptitude 3+ first, then any eligible fielder, both
            // without fan-team preference.
            var player = players.FirstOrDefault(a => IsFielderTarget(a) && (int)a.playerInfo.GetDefenseAptitudeRank(pattern) >= 3);
            if (player == null)
            {
                player = players.FirstOrDefault(a => IsFielderTarget(a));
            }
            return player;
        }

        /// <summary>
        /// 先発投手としての選手の取得
        /// </summary>
        CalculatedData GetStarter(List<CalculatedData> players, int fanTeamId, bool safeGuard)
        {
            // Starter tiers: aptitude 6+, then 5+, first within the fan team and then across
            // teams. With safeGuard, any pitcher is accepted.
            if (fanTeamId >= 0)
            {
                //応援している球団の選手を優先
                var player = players.FirstOrDefault(a => IsPitcherTarget(a, fanTeamId) && (int)a.playerInfo.GetAptitudeRank(MainPositionType.Starter) >= 6);
                // Starter thresholds are 6 and 5, higher than the fielder thresholds of 5 and 3.
                if (player == null)
                {
                    player = players.FirstOrDefault(a => IsPitcherTarget(a, fanTeamId) && (int)a.playerInfo.GetAptitudeRank(MainPositionType.Starter) >= 5);
                }
                if (player == null)
                {
                    player = players.FirstOrDefault(a => IsPitcherTarget(a) && (int)a.playerInfo.GetAptitudeRank(MainPositionType.Starter) >= 6);
                }
                if (player == null)
                {
                    player = players.FirstOrDefault(a => IsPitcherTarget(a) && (int)a.playerInfo.GetAptitudeRank(MainPositionType.Starter) >= 5);
                }

                // With safeGuard off, as in the first fill of a filter pass, a starter slot can
                // stay empty.
                if (safeGuard && (player == null))
                {
                    // 条件に適合する選手が応援球団内に見つからない場合は球団は問わず、もっと条件を緩和する
                    player = players.FirstOrDefault(a => IsPitcherTarget(a, fanTeamId));
                }   
                if (safeGuard && (player == null))
                {
                    // 条件に適合する選手が自国球団内に見つからない場合は球団は問わず、もっと条件を緩和する
                    player = players.FirstOrDefault(a => IsPitcherTarget(a));
                }
                return player;
            }
            else
            {
                var player = players.FirstOrDefault(a => IsPitcherTarget(a) && (int)a.playerInfo.GetAptitudeRank(MainPositionType.Starter) >= 6);
                if (player == null)
                {
                    player = players.FirstOrDefault(a => IsPitcherTarget(a) && (int)a.playerInfo.GetAptitudeRank(MainPositionType.Starter) >= 5);
                }
                if (safeGuard && (player == null))
                {
                    // 条件に適合する選手が選手リスト内に見つからない場合は、もっと条件を緩和する
                    player = players.FirstOrDefault(a => IsPitcherTarget(a));
                }
                return player;
            }
        }

        /// <summary>
        /// 先発投手としての選手の取得
        /// </summary>
        CalculatedData GetStarter(List<CalculatedData> players, HashSet<TeamNo> teamNo)
        {
            // Same tier layout as the kept-team fielder search, using starter aptitude.
            var player = players.FirstOrDefault(a => IsPitcherTarget(a) && teamNo.Contains((TeamNo)a.playerInfo.playerInfo.team) && (int)a.playerInfo.GetAptitudeRank(MainPositionType.Starter) >= 6);
            if (player == null)
            {
                player = players.FirstOrDefault(a => IsPitcherTarget(a) && teamNo.Contains((TeamNo)a.playerInfo.playerInfo.team) && (int)a.playerInfo.GetAptitudeRank(MainPositionType.Starter) >= 5);
            }
            if (player == null)
            {
                player = players.FirstOrDefault(a => IsPitcherTarget(a) && teamNo.Contains((TeamNo)a.playerInfo.playerInfo.team));
            }
            return player;
        }

        /// <summary>
        /// 先発投手としての選手の取得
        /// </summary>
        CalculatedData GetStarterWithoutRank(List<CalculatedData> players)
        {
            // Trimming searches skip the 6+ tier and accept starter aptitude 5+, then any eligible
            // pitcher.
            var player = players.FirstOrDefault(a => IsPitcherTarget(a) && (int)a.playerInfo.GetAptitudeRank(MainPositionType.Starter) >= 5);
            if(player == null)
            {
                player = players.FirstOrDefault(a => IsPitcherTarget(a));
            }
            return player;
        }

        /// <summary>
        /// 中継ぎ投手としての選手の取得
        /// </summary>
        CalculatedData GetMiddle(List<CalculatedData> players, int fanTeamId, bool safeGuard)
        {
            // Same tier layout as GetStarter, using the middle-relief aptitude.
            if (fanTeamId >= 0)
            {
                //応援している球団の選手を優先
                var player = players.FirstOrDefault(a => IsPitcherTarget(a, fanTeamId) && (int)a.playerInfo.GetAptitudeRank(MainPositionType.Middle) >= 6);
                if (player == null)
                {
                    player = players.FirstOrDefault(a => IsPitcherTarget(a, fanTeamId) && (int)a.playerInfo.GetAptitudeRank(MainPositionType.Middle) >= 5);
                }
                if (player == null)
                {
                    player = players.FirstOrDefault(a => IsPitcherTarget(a) && (int)a.playerInfo.GetAptitudeRank(MainPositionType.Middle) >= 6);
                }
                if (player == null)
                {
                    player = players.FirstOrDefault(a => IsPitcherTarget(a) && (int)a.playerInfo.GetAptitudeRank(MainPositionType.Middle) >= 5);
                }

                if (safeGuard && (player == null))
                {
                    // 条件に適合する選手が応援球団内に見つからない場合は球団は問わず、もっと条件を緩和する
                    player = players.FirstOrDefault(a => IsPitcherTarget(a, fanTeamId));
                }
                if (safeGuard && (player == null))
                {
                    // 条件に適合する選手が自国球団内に見つからない場合は球団は問わず、もっと条件を緩和する
                    player = players.FirstOrDefault(a => IsPitcherTarget(a));
                }
                return player;
            }
            else
            {
                var player = players.FirstOrDefault(a => IsPitcherTarget(a) && (int)a.playerInfo.GetAptitudeRank(MainPositionType.Middle) >= 6);
                if (player == null)
                {
                    player = players.FirstOrDefault(a => IsPitcherTarget(a) && (int)a.playerInfo.GetAptitudeRank(MainPositionType.Middle) >= 5);
                }
                if (safeGuard && (player == null))
                {
                    // 条件に適合する選手が選手リスト内に見つからない場合は、もっと条件を緩和する
                    player = players.FirstOrDefault(a => IsPitcherTarget(a));
                }
                return player;
            }
        }

        /// <summary>
        /// 中継ぎ投手としての選手の取得
        /// </summary>
        CalculatedData GetMiddle(List<CalculatedData> players, HashSet<TeamNo> teamNo)
        {
            // Kept-team middle search: aptitude 6+, then 5+, then any eligible kept-team pitcher.
            var player = players.FirstOrDefault(a => IsPitcherTarget(a) && teamNo.Contains((TeamNo)a.playerInfo.playerInfo.team) && (int)a.playerInfo.GetAptitudeRank(MainPositionType.Middle) >= 6);
            if (player == null)
            {
                player = players.FirstOrDefault(a => IsPitcherTarget(a) && teamNo.Contains((TeamNo)a.playerInfo.playerInfo.team) && (int)a.playerInfo.GetAptitudeRank(MainPositionType.Middle) >= 5);
            }
            if (player == null)
            {
                player = players.FirstOrDefault(a => IsPitcherTarget(a) && teamNo.Contains((TeamNo)a.playerInfo.playerInfo.team));
            }
            return player;
        }

        /// <summary>
        /// 中継ぎ投手としての選手の取得
        /// </summary>
        CalculatedData GetMiddleWithoutRank(List<CalculatedData> players)
        {
            // The extra IsPitcher check repeats one already made inside IsPitcherTarget and does
            // not change the result.
            var player = players.FirstOrDefault(a => IsPitcherTarget(a) && a.playerInfo.IsPitcher() && (int)a.playerInfo.GetAptitudeRank(MainPositionType.Middle) >= 5);
            if (player == null)
            {
                // Falls back to any eligible pitcher, whatever its relief aptitude.
                player = players.FirstOrDefault(a => IsPitcherTarget(a) && a.playerInfo.IsPitcher());
            }
            return player;
        }

        /// <summary>
        /// セットアッパーとしての選手の取得
        /// </summary>
        CalculatedData GetSetUpper(List<CalculatedData> players, int fanTeamId, bool safeGuard)
        {
            // Same tiers as GetMiddle, using the set-upper aptitude.
            if (fanTeamId >= 0)
            {
                //応援している球団の選手を優先
                var player = players.FirstOrDefault(a => IsPitcherTarget(a, fanTeamId) && (int)a.playerInfo.GetAptitudeRank(MainPositionType.SetUpper) >= 6);
                if (player == null)
                {
                    player = players.FirstOrDefault(a => IsPitcherTarget(a, fanTeamId) && (int)a.playerInfo.GetAptitudeRank(MainPositionType.SetUpper) >= 5);
                }
                if (player == null)
                {
                    player = players.FirstOrDefault(a => IsPitcherTarget(a) && (int)a.playerInfo.GetAptitudeRank(MainPositionType.SetUpper) >= 6);
                }
                if (player == null)
                {
                    player = players.FirstOrDefault(a => IsPitcherTarget(a) && (int)a.playerInfo.GetAptitudeRank(MainPositionType.SetUpper) >= 5);
                }

                if (safeGuard && (player == null))
                {
                    // 条件に適合する選手が応援球団内に見つからない場合は球団は問わず、もっと条件を緩和する
                    player = players.FirstOrDefault(a => IsPitcherTarget(a, fanTeamId));
                }
                if (safeGuard && (player == null))
                {
                    // 条件に適合する選手が自国球団内に見つからない場合は球団は問わず、もっと条件を緩和する
                    player = players.FirstOrDefault(a => IsPitcherTarget(a));
                }
                return player;
            }
            else
            {
                var player = players.FirstOrDefault(a => IsPitcherTarget(a) && (int)a.playerInfo.GetAptitudeRank(MainPositionType.SetUpper) >= 6);
                if (player == null)
                {
                    player = players.FirstOrDefault(a => IsPitcherTarget(a) && (int)a.playerInfo.GetAptitudeRank(MainPositionType.SetUpper) >= 5);
                }
                if (safeGuard && (player == null))
                {
                    // 条件に適合する選手が選手リスト内に見つからない場合は、もっと条件を緩和する
                    player = players.FirstOrDefault(a => IsPitcherTarget(a));
                }
                return player;
            }
        }

        /// <summary>
        /// セットアッパーとしての選手の取得
        /// </summary>
        CalculatedData GetSetUpper(List<CalculatedData> players, HashSet<TeamNo> teamNo)
        {
            var player = players.FirstOrDefault(a => IsPitcherTarget(a) && teamNo.Contains((TeamNo)a.playerInfo.playerInfo.team) && (int)a.playerInfo.GetAptitudeRank(MainPositionType.SetUpper) >= 6);
            if (player == null)
            {
                player = players.FirstOrDefault(a => IsPitcherTarget(a) && teamNo.Contains((TeamNo)a.playerInfo.playerInfo.team) && (int)a.playerInfo.GetAptitudeRank(MainPositionType.SetUpper) >= 5);
            }
            if (player == null)
            {
                player = players.FirstOrDefault(a => IsPitcherTarget(a) && teamNo.Contains((TeamNo)a.playerInfo.playerInfo.team));
            }
            return player;
        }

        /// <summary>
        /// セットアッパーとしての選手の取得
        /// </summary>
        CalculatedData GetSetUpperWithoutRank(List<CalculatedData> players)
        {
            // Set-upper trimming candidate: aptitude 5+, then any eligible pitcher.
            var player = players.FirstOrDefault(a => IsPitcherTarget(a) && (int)a.playerInfo.GetAptitudeRank(MainPositionType.SetUpper) >= 5);
            if (player == null)
            {
                player = players.FirstOrDefault(a => IsPitcherTarget(a));
            }
            return player;
        }

        /// <summary>
        /// クローザーとしての選手の取得
        /// </summary>
        CalculatedData GetCloser(List<CalculatedData> players, int fanTeamId, bool safeGuard)
        {
            // Same tiers again, using the closer aptitude.
            if (fanTeamId >= 0)
            {
                //応援している球団の選手を優先
                var player = players.FirstOrDefault(a => IsPitcherTarget(a, fanTeamId) && (int)a.playerInfo.GetAptitudeRank(MainPositionType.Closer) >= 6);
                if (player == null)
                {
                    player = players.FirstOrDefault(a => IsPitcherTarget(a, fanTeamId) && (int)a.playerInfo.GetAptitudeRank(MainPositionType.Closer) >= 5);
                }
                if (player == null)
                {
                    player = players.FirstOrDefault(a => IsPitcherTarget(a) && (int)a.playerInfo.GetAptitudeRank(MainPositionType.Closer) >= 6);
                }
                if (player == null)
                {
                    player = players.FirstOrDefault(a => IsPitcherTarget(a) && (int)a.playerInfo.GetAptitudeRank(MainPositionType.Closer) >= 5);
                }

                if (safeGuard && (player == null))
                {
                    // 条件に適合する選手が応援球団内に見つからない場合は球団は問わず、もっと条件を緩和する
                    player = players.FirstOrDefault(a => IsPitcherTarget(a, fanTeamId));
                }
                if (safeGuard && (player == null))
                {
                    // 条件に適合する選手が自国球団内に見つからない場合は球団は問わず、もっと条件を緩和する
                    player = players.FirstOrDefault(a => IsPitcherTarget(a));
                }
                return player;
            }
            else
            {
                var player = players.FirstOrDefault(a => IsPitcherTarget(a) && (int)a.playerInfo.GetAptitudeRank(MainPositionType.Closer) >= 6);
                if (player == null)
                {
                    player = players.FirstOrDefault(a => IsPitcherTarget(a) && (int)a.playerInfo.GetAptitudeRank(MainPositionType.Closer) >= 5);
                }
                if (safeGuard && (player == null))
                {
                    // 条件に適合する選手が選手リスト内に見つからない場合は、もっと条件を緩和する
                    player = players.FirstOrDefault(a => IsPitcherTarget(a));
                }
                return player;
            }
        }

        /// <summary>
        /// クローザーとしての選手の取得
        /// </summary>
        CalculatedData GetCloser(List<CalculatedData> players, HashSet<TeamNo> teamNo)
        {
            var player = players.FirstOrDefault(a => IsPitcherTarget(a) && teamNo.Contains((TeamNo)a.playerInfo.playerInfo.team) && (int)a.playerInfo.GetAptitudeRank(MainPositionType.Closer) >= 6);
            if (player == null)
            {
                player = players.FirstOrDefault(a => IsPitcherTarget(a) && teamNo.Contains((TeamNo)a.playerInfo.playerInfo.team) && (int)a.playerInfo.GetAptitudeRank(MainPositionType.Closer) >= 5);
            }
            if (player == null)
            {
                player = players.FirstOrDefault(a => IsPitcherTarget(a) && teamNo.Contains((TeamNo)a.playerInfo.playerInfo.team));
            }
            return player;
        }

        /// <summary>
        /// クローザーとしての選手の取得
        /// </summary>
        CalculatedData GetCloserWithoutRank(List<CalculatedData> players)
        {
            // Closer trimming candidate: aptitude 5+, then any eligible pitcher.
            var player = players.FirstOrDefault(a => IsPitcherTarget(a) && (int)a.playerInfo.GetAptitudeRank(MainPositionType.Closer) >= 5);
            if (player == null)
            {
                player = players.FirstOrDefault(a => IsPitcherTarget(a));
            }
            return player;
        }

        /// <summary>
        /// 控えとしての選手の取得
        /// </summary>
        CalculatedData GetBench(List<CalculatedData> players, int fanTeamId)
        {
            // Aptitude is never checked, so a bench slot takes the best remaining fielder by bench
            // value, from the fan team first.
            if (fanTeamId >= 0)
            {
                //応援している球団の選手を優先
                var player = players.FirstOrDefault(a => IsFielderTarget(a, fanTeamId));
                if (player == null)
                {
                    player = players.FirstOrDefault(a => IsFielderTarget(a));
                }
                return player;
            }
            else
            {
                var player = players.FirstOrDefault(a => IsFielderTarget(a));
                return player;
            }
        }

        /// <summary>
        /// 控えとしての選手の取得
        /// </summary>
        CalculatedData GetBench(List<CalculatedData> players, HashSet<TeamNo> teamNo)
        {
            // Kept-team bench search: the first eligible fielder from a kept team, in the order
            // the caller sorted.
            var player = players.FirstOrDefault(a => IsFielderTarget(a) && teamNo.Contains((TeamNo)a.playerInfo.playerInfo.team));
            return player;
        }

        /// <summary>
        /// コスト制限値取得
        /// </summary>
        bool TryGetLimitedStarterCost(out int limitedCost, int currentTeam)
        {
            //--------------------------------------------//
            // ExciteMatchモードで先発投手固定制限かチェック
            //--------------------------------------------//
            limitedCost = 0;
            // Only excite match can carry a starter cost cap; every other type returns false with
            // 0.
            bool isReadyMade = currentTeam == (int)GameBattleType.EXCITE_MATCH;
            if (isReadyMade)
            {
                List<ExciteMatchCondition> conditions = ExciteMatchSceneWorker.GetCurrentCoponditionList();
                if ((conditions != null))
                {
                    foreach (ExciteMatchCondition cond in conditions)
                    {
                        // The last matching condition wins when several are present; a cost limit
                        // of 0 means no cap.
                        if ((cond.level == 2) && (cond.type == 3) && (cond.playerScope == 6))
                        {
                            limitedCost = cond.costLimit;
                        }
                    }
                }
            }

            // Example: one matching condition with costLimit 60 returns true and 60; no match
            // returns false and 0.
            return limitedCost != 0;
        }

        /// <summary>
        /// 所属球団数取得
        /// </summary>
        bool TryGetLimitedTeamNum(out int limitedTeamNum, Dictionary<DefensePosition, CalculatedData> resultList, int currentTeam)
        {
            //--------------------------------------------//
            // ExciteMatchモードで所属球団制限があるかチェック
            //--------------------------------------------//
            limitedTeamNum = 0;
            // Only excite match can carry a team-count limit; every other type returns false with
            // 0.
            bool isReadyMade = currentTeam == (int)GameBattleType.EXCITE_MATCH;
            if (isReadyMade)
            {
                List<ExciteMatchCondition> conditions = ExciteMatchSceneWorker.GetCurrentCoponditionList();
                if ((conditions != null))
                {
                    foreach (ExciteMatchCondition cond in conditions)
                    {
                        // Level 2, type 0 conditions carry the team-count limit; here too the last
                        // one wins and 0 means no limit.
                        if ((cond.level == 2) && (cond.type == 0))
                        {
                            limitedTeamNum = cond.teamNumLimit;
                        }
                    }
                }
            }
           // Example: teamNumLimit 3 on the last matching condition returns true and 3.
           return limitedTeamNum != 0;
        }

        /// <summary>
        /// 新しいオーダー情報の作成
        /// </summary>
        bool UpdateOrganizedTeamInfo(TeamOrganizationInfo organizedTeamInfo, TeamOrganizationInfo originalTeamInfo, Dictionary<DefensePosition, CalculatedData> newOrder)
        {
            //----------------------------------//
            // 現時点での編成に合わせてデータを作り直す
            //----------------------------------//
            //リストに分類する
            var fielders = new SortedDictionary<DefensePosition, CalculatedData>();
            // SortedDictionary orders each group by DefensePosition value, so bench runs Bench_1
            // to Bench_5 and pitchers Starter_1 to Closer.
            var benchPlayers = new SortedDictionary<DefensePosition, CalculatedData>();
            var pitchers = new SortedDictionary<DefensePosition, CalculatedData>();

            // Each newOrder key lands in exactly one group, and the keys are unique, so the Add
            // calls do not collide.
            foreach (KeyValuePair<DefensePosition, CalculatedData> pair in newOrder)
            {
                switch (pair.Key)
                {
                    //先発投手、中繫ぎ投手
                    case DefensePosition.Starter_1:
                    case DefensePosition.Starter_2:
                    case DefensePosition.Starter_3:
                    case DefensePosition.Starter_4:
                    case DefensePosition.Starter_5:
                    case DefensePosition.Starter_6:
                    case DefensePosition.Middle_1:
                    case DefensePosition.Middle_2:
                    case DefensePosition.Middle_3:
                    case DefensePosition.SetUpper:
                    case DefensePosition.Closer:
                    {
                        pitchers.Add(pair.Key, pair.Value);
                        break;
                    }
                    // ベンチ外の野手
                    case DefensePosition.Catcher:
                    case DefensePosition.FirstBaseman:
                    case DefensePosition.SecondBaseman:
                    case DefensePosition.ThirdBaseman:
                    case DefensePosition.ShortBaseman:
                    case DefensePosition.Outfielder_Left:
                    case DefensePosition.Outfielder_Center:
                    case DefensePosition.Outfielder_Right:
                    case DefensePosition.DH:
                    {
                        fielders.Add(pair.Key, pair.Value);
                        break;
                    }
                    case DefensePosition.Bench_1:
                    case DefensePosition.Bench_2:
                    case DefensePosition.Bench_3:
                    case DefensePosition.Bench_4:
                    case DefensePosition.Bench_5:
                    {
                        benchPlayers.Add(pair.Key, pair.Value);
                        break;
                    }
                }
            }

            //リストの更新
            organizedTeamInfo.PlayerInfoTable.Clear();

            // Built as batting-order fielders, then bench, then pitchers; the comparison below
            // pairs entries by index with the original Player list.
            List<TeamOrganizationInfo.IdSet> idSetList = new List<TeamOrganizationInfo.IdSet>();

            //ベンチ外の野手
            var benchOutOfFielders = fielders.
                OrderBy(a=>a.Value.order).
                ToList();
            // Fielders sort ascending by the batting slot numbers CalculateBattingOrder assigned.
            foreach (KeyValuePair<DefensePosition, CalculatedData> pair in benchOutOfFielders)
            {
                // The fielding pattern of the slot becomes the saved position ID.
                idSetList.Add(new TeamOrganizationInfo.IdSet(pair.Value.playerInfo.playerInfo, organizedTeamInfo.CurrentTeam, (int)pair.Key.ToFielderPositionPattern()));
                // Each placed player is also registered in the cleared PlayerInfoTable.
                organizedTeamInfo.SetPlayerInfoTable(pair.Value.playerInfo.playerInfo);
            }

            //控え
            foreach (KeyValuePair<DefensePosition, CalculatedData> pair in benchPlayers)
            {
                // Bench position is always worked out with mode 9, independent of the team's game
                // mode.
                int index = TeamOrganizationInfo.IndexToPosition(9, pair.Value.playerInfo.playerInfo);    // 総合力重視の為、gameModeでなく常に9を指定
                idSetList.Add(new TeamOrganizationInfo.IdSet(pair.Value.playerInfo.playerInfo, organizedTeamInfo.CurrentTeam, index));
                organizedTeamInfo.SetPlayerInfoTable(pair.Value.playerInfo.playerInfo);
            }

            //投手
            foreach (KeyValuePair<DefensePosition, CalculatedData> pair in pitchers)
            {
                // Pitchers save the pitcher pattern of their slot.
                idSetList.Add(new TeamOrganizationInfo.IdSet(pair.Value.playerInfo.playerInfo, organizedTeamInfo.CurrentTeam, (int)pair.Key.ToPitcherPositionPattern()));
                organizedTeamInfo.SetPlayerInfoTable(pair.Value.playerInfo.playerInfo);
            }

            //編成に変更が必要なメンバーが存在するかチェック
            if (idSetList.Count != organizedTeamInfo.Player.Count)
            {
                // An empty slot makes the list shorter than the team's Player list; the whole
                // result is then discarded and CoExecute reports null.
                return false;
            }

            //編成毎に変更されているか確認する
            for (int index = 0; index < idSetList.Count; ++index)
            {
                // Entries are paired by index with the original Player list.
                if (originalTeamInfo.Player[index].isChanged)
                {
                    // An entry already marked changed in the original stays changed even when the
                    // same player is back in it.
                    idSetList[index].isChanged = true;
                }
                else if (originalTeamInfo.Player[index].playerId != idSetList[index].playerId)
                {
                    idSetList[index].isChanged = true;
                }
                else if (originalTeamInfo.Player[index].originalId != idSetList[index].originalId)
                {
                    idSetList[index].isChanged = true;
                }
                else if ((index < (int)TeamOrganizationInfo.PositionIndex.StartBench1th) || (index > (int)TeamOrganizationInfo.PositionIndex.EndBench5th))
                {
                    //野手は守備位置を見る
                    if (originalTeamInfo.Player[index].PositionId != idSetList[index].PositionId)
                    {
                        // Outside the bench index range the position ID also counts as a change.
                        idSetList[index].isChanged = true;
                    }
                }
                else
                {
                    //控えの場合は再計算の結果、順番が前後する場合があるので何もしない
                }
            }
            // The team is marked changed when any entry changed, including entries already marked
            // changed in the original.
            organizedTeamInfo.isChanged = idSetList.Any(a => a.isChanged == true);

            // The new list replaces Player only after all change flags are set.
            organizedTeamInfo.Player = idSetList;

            organizedTeamInfo.CalculateTotalPower();

            return true;
        }

        //----------------------------------------------------------------
        // デバッグ用
        //----------------------------------------------------------------
        [System.Diagnostics.Conditional("ZENTENIX_DEBUG")]
        void Log(string message)
        {
            // Appends to the per-instance log builder; the Conditional attribute removes calls
            // unless ZENTENIX_DEBUG is defined.
            log.AppendLine(message); 
        }

        [System.Diagnostics.Conditional("ZENTENIX_DEBUG")]
        void LogPlayers(List<CalculatedData> players)
        {
            for (int index = 0; index < players.Count; ++index)
            {
                CalculatedData data = players[index];
                PlayerSpec spec = ApplicationModel.Instance.GetPlayerSpec(data.playerInfo.playerInfo.cardId, data.playerInfo.playerInfo.originalPlayerId);
                if (spec != null)
                {
                    // Ten tab-separated columns: name, cost, condition and the seven evaluated
                    // values.
                    string log = string.Format("{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t{6}\t{7}\t{8}\t{9}",
                        spec.FullName,
                        data.cost,
                        data.Condition,
                        data.evaluatedCatcherValue,
                        data.evaluatedDHValue,
                        data.evaluatedInFielderValue,
                        data.evaluatedOutFielderValue,
                        data.evaluatedBenchValue,
                        data.evaluatedStarterValue,
                        data.evaluatedReliefValue);
                    if (spec.IsPitcher())
                    {
                        // Pitcher rows put 0 in the six fielder stat columns and "-" in the nine
                        // fielding rank columns, so both kinds of row have the same column count.
                        log += string.Format(
                            "\t0\t0\t0\t0\t0\t0\t{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t-\t-\t-\t-\t-\t-\t-\t-\t-\t{6}\t{7}\t{8}\t{9}\t{10}",
                            data.Speed,
                            data.Power,
                            data.Control,
                            data.Breaking,
                            data.Physical,
                            data.MindPh,
                            data.ToPitchingRankString(MainPositionType.Starter),
                            data.ToPitchingRankString(MainPositionType.Middle),
                            data.ToPitchingRankString(MainPositionType.SetUpper),
                            data.ToPitchingRankString(MainPositionType.Closer),
                            data.ToEventPowerString());
                    } 
                    else
                    {
                        // Fielder rows mirror that layout, with six zero pitcher stats and four
                        // "-" pitching ranks.
                        log += string.Format(
                            "\t{0}\t{1}\t{2}\t{3}\t{4}\t{5}\t0\t0\t0\t0\t0\t0\t{6}\t{7}\t{8}\t{9}\t{10}\t{11}\t{12}\t{13}\t{14}\t-\t-\t-\t-\t{15}",
                            data.Hit,
                            data.LongHit,
                            data.Run,
                            data.Bunt,
                            data.Defense,
                            data.MindFd,
                            data.ToFieldingRankString(FielderPositionPattern.Catcher),
                            data.ToFieldingRankString(FielderPositionPattern.FirstBaseman),
                            data.ToFieldingRankString(FielderPositionPattern.SecondBaseman),
                            data.ToFieldingRankString(FielderPositionPattern.ThirdBaseman),
                            data.ToFieldingRankString(FielderPositionPattern.ShortBaseman),
                            data.ToFieldingRankString(FielderPositionPattern.LeftFielder),
                            data.ToFieldingRankString(FielderPositionPattern.CenterFielder),
                            data.ToFieldingRankString(FielderPositionPattern.RightFielder),
                            data.ToFieldingRankString(FielderPositionPattern.DH),
                            data.ToEventPowerString());
                    }
                }
            }
        }

        [System.Diagnostics.Conditional("ZENTENIX_DEBUG")]
        void LogRankTotalPowerSortedPlayers(List<CalculatedData> players)
        {
            if (players.Count <= 0) return;
            foreach (CalculatedData data in players)
            {
            }
        }
        
        [System.Diagnostics.Conditional("ZENTENIX_DEBUG")]
        void LogNewOrder(Dictionary<DefensePosition, CalculatedData> players)
        {

            //ベンチ外の野手
            var benchOutOfFielders = players.Where( x =>  x.Value.order != 0).
            OrderBy(x => x.Value.order);
            foreach (KeyValuePair<DefensePosition, CalculatedData> pair in benchOutOfFielders)
            {
            }
            

            // Walks every DefensePosition value from 1 to 25.
            for (int id = 1; id <= 25; id++)
            {
                DefensePosition defensePosition = (DefensePosition)id;
                if (players.ContainsKey(defensePosition))
                {
                    if (players[defensePosition] != null)
                    {
                        var data = players[defensePosition];
                        PlayerSpec spec = ApplicationModel.Instance.GetPlayerSpec(data.playerInfo.playerInfo.cardId, data.playerInfo.playerInfo.originalPlayerId);
                    }
                }
            }
        }

        [System.Diagnostics.Conditional("ZENTENIX_DEBUG")]
        void LogTeamInfo(TeamOrganizationInfo original, TeamOrganizationInfo renewal)
        {
            // Returns early when either team is missing or the lists differ in length, since
            // entries are paired by index.
            if (original == null || renewal == null) return;
            if (original.Player.Count != renewal.Player.Count) return;
            for (int index = 0; index < renewal.Player.Count; ++index)
            {
                TeamOrganizationInfo.IdSet originalData = original.Player[index];
                PlayerSpec originalSpec = ApplicationModel.Instance.GetPlayerSpec(originalData.cardId, originalData.originalId);

                TeamOrganizationInfo.IdSet newData = renewal.Player[index];
                PlayerSpec newSpec = ApplicationModel.Instance.GetPlayerSpec(newData.cardId, newData.originalId);

                if (originalSpec != null && newSpec != null)
                {
                }
            }
            OrderPoint originalOP = original.CalculateTotalCost();
            OrderPoint renewalOP = renewal.CalculateTotalCost();
        }

        [System.Diagnostics.Conditional("ZENTENIX_DEBUG")]
        void LogBattingOrderData(List<BattingOrderData> dataList)
        {
            foreach (BattingOrderData data in dataList)
            {
                PlayerSpec spec = ApplicationModel.Instance.GetPlayerSpec(data.data.playerInfo.playerInfo.cardId, data.data.playerInfo.playerInfo.originalPlayerId);
                if (spec != null)
                {
                }
            }
        }

        [System.Diagnostics.Conditional("ZENTENIX_DEBUG")]
        void Log(PlayerInfo playerInfo, string message)
        {
            PlayerSpec spec = ApplicationModel.Instance.GetPlayerSpec(playerInfo.cardId, playerInfo.originalPlayerId);
            if (spec != null)
            {
            }
        }

        [System.Diagnostics.Conditional("ZENTENIX_DEBUG")]
        void OutputLog()
        {
        }

        [System.Diagnostics.Conditional("ZENTENIX_DEBUG")]
        void BeginSample(string name)
        {
        }

        [System.Diagnostics.Conditional("ZENTENIX_DEBUG")]
        void EndSample()
        {
        }
    }
}
