/*
 * Holds one candidate player for building a random order: a score under the chosen emphasis, the
 * positions its main position allows, and its cost. The PlayerInfo constructor wraps the player in
 * PlayerInfoExtends, scores it, then looks up its PlayerSpec to fill mainPosition and
 * EnableDefensePositinos. No method here computes isLockPlayer, isAssigned, battingOrder,
 * defensePosition or pitchingPosition; code that uses the object sets them, and the copy
 * constructor carries some of them over. AddFanTeamEvaluationValue, CalcDHAptitude and GetCost are
 * separate calls made after construction, and the last two read ex_player.
 */
using System.Collections.Generic;
using Zentenix.Define.Player;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
    /// <summary>
    /// ランダムオーダーのデータを管理
    /// ランダムオーダー生成時に親から必要な情報をセットして渡してもらう
    /// </summary>
    public class RandomOrganizationData
    {
        //チーム評価用の定数の値
        private const int FAN_TEAM_EVALUATION_NUM = 3000;
        //代替コストの値
        public const int GET_COST_FAILED_VALUE = 100;
        //セットする選手情報
        public PlayerInfoExtends ex_player;
        //固定選手かどうか
        public bool isLockPlayer;
        //配置済か
        public bool isAssigned;
        //打順
        public int battingOrder;
        //評価値
        public int evaluationValue;
        //DH適性値
        public int evaluationValueDH;
        //守備固定ポジション
        public FielderPositionPattern defensePosition;
        //投手固定ポジション
        public PitcherPositionPattern pitchingPosition;
        //守ることができるポジション
        public List<RandomOrganizationBase.DefensePosition> EnableDefensePositinos;
        //メインポジション
        public MainPositionType mainPosition;

        /// <summary>
        /// Leaves every field at its default, with ex_player and EnableDefensePositinos null;
        /// CalcDHAptitude then gives evaluationValueDH 0, and GetCost needs ex_player to be set
        /// before it is called.
        /// </summary>
        public RandomOrganizationData()
        {
        }

        /// <summary>
        /// Copies the player and the slot fields (defensive and pitching position, main position,
        /// batting order). evaluationValue, evaluationValueDH, isLockPlayer, isAssigned and
        /// EnableDefensePositinos are not copied and stay at 0, false and null, so recompute or
        /// reassign them if the copy needs them.
        /// </summary>
        public RandomOrganizationData(RandomOrganizationData data)
        {
            ex_player = data.ex_player;
            defensePosition = data.defensePosition;
            pitchingPosition = data.pitchingPosition;
            mainPosition = data.mainPosition;
            battingOrder = data.battingOrder;
        }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="player"></param>
        /// <param name="emphasisType"></param>
        public RandomOrganizationData(PlayerInfo player, RandomOrganizationBase.EmphasisType emphasisType)
        {
            // Both steps below read this wrapper, so it has to be built first.
            ex_player = new PlayerInfoExtends(player);

            //評価値をセットする
            setEvaluationValue(ex_player, emphasisType);

            //守ることができる守備ポジションをセットする
            setEnableDefensePositinos(ex_player);
        }

        #region 評価値

        /// <summary>
        /// 評価値設定
        /// </summary>
        /// <param name="player"></param>
        /// <param name="emphasisType"></param>
        private void setEvaluationValue(PlayerInfoExtends player, RandomOrganizationBase.EmphasisType emphasisType)
        {
            // Only these three emphasis values set a score; any other value leaves evaluationValue
            // at 0.
            if (emphasisType == RandomOrganizationBase.EmphasisType.Fileder)
            {
                setEvaluationValueFielder(player);
            }
            else if (emphasisType == RandomOrganizationBase.EmphasisType.Pitcher)
            {
                setEvaluationValuePitcher(player);
            }
            else if (emphasisType == RandomOrganizationBase.EmphasisType.FanTeam)
            {
                setEvaluationValueFanTeam(player);
            }
        }

        /// <summary>
        /// 「野手重視」の評価値
        /// </summary>
        /// <param name="player"></param>
        private void setEvaluationValueFielder(PlayerInfoExtends player)
        {
            // Pitchers and fielders are scored from different ability sets, so a pitcher's value
            // and a fielder's value come from different sums.
            if (player.IsPitcher())
            {
                int power_v = player.GetPower(PlayerInfoExtends.PlayerCapability.Type.PhysicalStrength);
                int power_s = player.GetPower(PlayerInfoExtends.PlayerCapability.Type.BallSpeed);
                int power_p = player.GetPower(PlayerInfoExtends.PlayerCapability.Type.BallPower);
                int power_c = player.GetPower(PlayerInfoExtends.PlayerCapability.Type.BreakingBall);
                int power_t = player.GetPower(PlayerInfoExtends.PlayerCapability.Type.P_Spilit);

                // An unweighted sum of five pitching abilities, e.g. 10+12+8+9+6 = 45.
                evaluationValue = power_v + power_s + power_p + power_c + power_t;
            }
            else
            {
                int power_h = player.GetPower(PlayerInfoExtends.PlayerCapability.Type.Hit);
                int power_f = player.GetPower(PlayerInfoExtends.PlayerCapability.Type.LongHit);
                int power_r = player.GetPower(PlayerInfoExtends.PlayerCapability.Type.Run);
                int power_t = player.GetPower(PlayerInfoExtends.PlayerCapability.Type.F_Spilit);

                // Batting abilities weighted: hit and long hit ×5, spirit ×3, run ×1. With hit 10,
                // long hit 8, run 6 and spirit 4 this gives 50+40+6+12 = 108. CalcDHAptitude
                // starts from this same formula.
                evaluationValue = power_h * 5 + power_f * 5 + power_r + power_t * 3;
            }
        }

        /// <summary>
        /// 「投手重視」の評価値
        /// </summary>
        /// <param name="player"></param>
        private void setEvaluationValuePitcher(PlayerInfoExtends player)
        {
            if (player.IsPitcher())
            {
                int power_v = player.GetPower(PlayerInfoExtends.PlayerCapability.Type.PhysicalStrength);
                int power_s = player.GetPower(PlayerInfoExtends.PlayerCapability.Type.BallSpeed);
                int power_p = player.GetPower(PlayerInfoExtends.PlayerCapability.Type.BallPower);
                int power_c = player.GetPower(PlayerInfoExtends.PlayerCapability.Type.BreakingBall);
                int power_t = player.GetPower(PlayerInfoExtends.PlayerCapability.Type.P_Spilit);

                // Every one of the five abilities counts twice, so this is double the
                // fielder-emphasis pitcher sum: the 45 above becomes 90.
                evaluationValue = power_v * 2 + power_s * 2 + power_p * 2 + power_c * 2 + power_t * 2;
            }
            else
            {
                int power_r = player.GetPower(PlayerInfoExtends.PlayerCapability.Type.Run);
                // fielder_param11 is wrapped with Type.None here only to read its CapabilitySum;
                // that sum is not obtained through GetPower.
                PlayerInfoExtends.PlayerCapability fielderParam11 = new PlayerInfoExtends.PlayerCapability(player.playerInfo.fielder_param11, PlayerInfoExtends.PlayerCapability.Type.None);
                int power_capability = fielderParam11.CapabilitySum;
                int power_d = player.GetPower(PlayerInfoExtends.PlayerCapability.Type.Defense);

                // Fielders are scored on defence here: run + 2×capability sum + 2×defense. With
                // run 6, sum 3 and defense 5 that is 6+6+10 = 22. CalcDHAptitude subtracts this
                // same quantity.
                evaluationValue = power_r + power_capability * 2 + power_d * 2;
            }
        }

        /// <summary>
        /// 「総力」の評価値
        /// </summary>
        /// <param name="player"></param>
        private void setEvaluationValueFanTeam(PlayerInfoExtends player)
        {
            if (player.IsPitcher())
            {
                int power_v = player.GetPower(PlayerInfoExtends.PlayerCapability.Type.PhysicalStrength);
                int power_s = player.GetPower(PlayerInfoExtends.PlayerCapability.Type.BallSpeed);
                int power_p = player.GetPower(PlayerInfoExtends.PlayerCapability.Type.BallPower);
                int power_c = player.GetPower(PlayerInfoExtends.PlayerCapability.Type.BreakingBall);
                int power_k = player.GetPower(PlayerInfoExtends.PlayerCapability.Type.BallControl);
                int power_t = player.GetPower(PlayerInfoExtends.PlayerCapability.Type.P_Spilit);

                // Total-strength pitchers add ball control to the other five abilities, with no
                // weights.
                evaluationValue = power_v + power_s + power_p + power_c + power_k + power_t;
            }
            else
            {
                int power_h = player.GetPower(PlayerInfoExtends.PlayerCapability.Type.Hit);
                int power_r = player.GetPower(PlayerInfoExtends.PlayerCapability.Type.Run);
                int power_f = player.GetPower(PlayerInfoExtends.PlayerCapability.Type.LongHit);
                PlayerInfoExtends.PlayerCapability fielderParam11 = new PlayerInfoExtends.PlayerCapability(player.playerInfo.fielder_param11, PlayerInfoExtends.PlayerCapability.Type.None);
                int power_capability = fielderParam11.CapabilitySum;
                int power_d = player.GetPower(PlayerInfoExtends.PlayerCapability.Type.Defense);
                int power_t = player.GetPower(PlayerInfoExtends.PlayerCapability.Type.F_Spilit);

                // Only hit is weighted (×5); the other five terms add once each. With hit 10, run
                // 6, long hit 8, sum 3, defense 5 and spirit 4 this gives 50+6+8+3+5+4 = 76.
                evaluationValue = power_h * 5 + power_r + power_f + power_capability + power_d + power_t;
            }
        }

        #endregion

        /// <summary>
        /// 守備ポジションをセットする
        /// </summary>
        /// <param name="player"></param>
        private void setEnableDefensePositinos(PlayerInfoExtends player)
        {
            // The list is created before the spec lookup, so it is empty rather than null when the
            // lookup fails and callers can iterate it either way.
            EnableDefensePositinos = new List<RandomOrganizationBase.DefensePosition>();

            //Cardかオリジナルか判断し、それぞれで分岐する
            if (player.playerInfo.IsOriginal())
            {
                // Originals are looked up with both cardId and originalPlayerId, cards through the
                // PlayerInfo overload; GetCost instead passes 0 for the id it does not use.
                PlayerSpec playerSpec = PlayerInfoExtends.GetPlayerSpec(player.playerInfo.cardId, player.playerInfo.originalPlayerId);

                // With no spec the list stays empty and mainPosition keeps the enum default of a
                // new object.
                if (playerSpec == null) return;

                mainPosition = playerSpec.MainPosition;
            }
            else
            {
                PlayerSpec playerSpec = PlayerInfoExtends.GetPlayerSpec(player.playerInfo);

                if (playerSpec == null) return;

                mainPosition = playerSpec.MainPosition;
            }

            // Appends to the list just created; a main position not matched by that overload
            // leaves the list empty.
            setEnableDefensePositinos(mainPosition);
        }

        /// <summary>
        /// メインポジションによって、守ることができるポジションをセットする
        /// </summary>
        /// <param name="mainPosition"></param>
        private void setEnableDefensePositinos(MainPositionType mainPosition)
        {
            //------------------------------------
            // 投手
            //------------------------------------

            //先発
            if (mainPosition == MainPositionType.STARTER)
            {
                // Starters qualify for all six starter slots and none of the relief slots.
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Starter_1);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Starter_2);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Starter_3);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Starter_4);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Starter_5);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Starter_6);
            }
            //中継ぎ
            else if (mainPosition == MainPositionType.Middle)
            {
                // Middle relievers, setup men and closers each get the same five relief slots;
                // only the order differs, with each type's own slot first.
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Middle_1);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Middle_2);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Middle_3);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.SetUpper);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Closer);
            }
            //セットアッパー
            else if (mainPosition == MainPositionType.SET_UPPER)
            {
                // Setup men list SetUpper first, then the middle slots and Closer; readers of
                // EnableDefensePositinos receive the slots in this order.
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.SetUpper);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Middle_1);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Middle_2);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Middle_3);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Closer);
            }
            //クローザー
            else if (mainPosition == MainPositionType.CLOSER)
            {
                // Closers list Closer first, then SetUpper and the three middle slots.
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Closer);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.SetUpper);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Middle_1);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Middle_2);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Middle_3);
            }

            //------------------------------------
            // 野手
            //------------------------------------

            //捕手
            else if (mainPosition == MainPositionType.CATCHER)
            {
                // Catchers get their own position and the five bench slots, but, unlike every
                // other fielder case, no DH slot.
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Catcher);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Bench_1);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Bench_2);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Bench_3);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Bench_4);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Bench_5);
            }
            //１塁手
            else if (mainPosition == MainPositionType.FIRST_BASEMAN)
            {
                // Each infielder gets its own position first, then DH, then the five bench slots.
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.FirstBaseman);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.DH);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Bench_1);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Bench_2);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Bench_3);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Bench_4);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Bench_5);
            }
            //2塁手
            else if (mainPosition == MainPositionType.SECOND_BASEMAN)
            {
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.SecondBaseman);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.DH);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Bench_1);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Bench_2);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Bench_3);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Bench_4);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Bench_5);
            }
            //3塁手
            else if (mainPosition == MainPositionType.THIRD_BASEMAN)
            {
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.ThirdBaseman);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.DH);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Bench_1);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Bench_2);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Bench_3);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Bench_4);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Bench_5);
            }
            //遊撃手
            else if (mainPosition == MainPositionType.SHORTSTOP)
            {
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.ShortBaseman);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.DH);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Bench_1);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Bench_2);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Bench_3);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Bench_4);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Bench_5);
            }
            //外野手
            else if (mainPosition == MainPositionType.OUTFIELDER)
            {
                // Outfielders qualify for all three outfield spots before DH and the bench slots,
                // nine entries in all.
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Outfielder_Left);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Outfielder_Center);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Outfielder_Rignt);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.DH);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Bench_1);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Bench_2);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Bench_3);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Bench_4);
                EnableDefensePositinos.Add(RandomOrganizationBase.DefensePosition.Bench_5);
            }
        }

        public void AddFanTeamEvaluationValue()
        {
            // Adds 3000 on every call, so two calls add 6000; nothing here limits it to one call.
            evaluationValue += FAN_TEAM_EVALUATION_NUM;
        }

        /// <summary>
        /// コストを取得する
        /// </summary>
        /// <returns></returns>
        public int GetCost()
        {
            //オリジナルかどうか判定
            if (ex_player.playerInfo.IsOriginal())
            {
                // Original players are looked up by originalPlayerId alone, with cardId passed as
                // 0.
                PlayerSpec playerSpec = PlayerInfoExtends.GetPlayerSpec(0, ex_player.playerInfo.originalPlayerId);

                // A missing spec gives GET_COST_FAILED_VALUE (100) instead of 0, so an unknown
                // player still has a cost.
                if (playerSpec == null)
                    return RandomOrganizationData.GET_COST_FAILED_VALUE;

                return playerSpec.Cost;
            }
            else
            {
                // Card players are looked up by cardId alone, with originalPlayerId passed as 0.
                PlayerSpec playerSpec = PlayerInfoExtends.GetPlayerSpec(ex_player.playerInfo.cardId, 0);

                // Same fallback as for originals: cost 100 when the card's spec is missing.
                if (playerSpec == null)
                    return RandomOrganizationData.GET_COST_FAILED_VALUE;

                var cardCost = playerSpec.Cost;

                //なりきりカードだったらコストを0にする
                if (ex_player.playerInfo.IsOtherTeam())
                {
                    // When IsOtherTeam is true the card costs 0, whatever its spec says; this
                    // check runs only for cards, not originals.
                    cardCost = 0;
                }

                return cardCost;
            }
        }

        /// <summary>
        /// DHの適正値を計算する
        /// </summary>
        public void CalcDHAptitude()
        {
            // Reset first so that, with no ex_player, the result is 0 and not a value left from an
            // earlier call.
            evaluationValueDH = 0;
            if (ex_player == null) return;

            //能力値を総力の形で算出する
            int power_h = ex_player.GetPower(PlayerInfoExtends.PlayerCapability.Type.Hit);
            int power_f = ex_player.GetPower(PlayerInfoExtends.PlayerCapability.Type.LongHit);
            int power_r = ex_player.GetPower(PlayerInfoExtends.PlayerCapability.Type.Run);
            int power_t = ex_player.GetPower(PlayerInfoExtends.PlayerCapability.Type.F_Spilit);

            // Same batting formula as the fielder-emphasis score: hit 10, long hit 8, run 6 and
            // spirit 4 give 108.
            evaluationValueDH = power_h * 5 + power_f * 5 + power_r + power_t * 3;

            //守備能力値の総和
            int power_r2 = ex_player.GetPower(PlayerInfoExtends.PlayerCapability.Type.Run);
            // Wrapped with Type.None only to read CapabilitySum, as in the pitcher- and
            // total-emphasis fielder scores.
            PlayerInfoExtends.PlayerCapability fielderParam11 = new PlayerInfoExtends.PlayerCapability(ex_player.playerInfo.fielder_param11, PlayerInfoExtends.PlayerCapability.Type.None);
            int power_capability = fielderParam11.CapabilitySum;
            int power_d = ex_player.GetPower(PlayerInfoExtends.PlayerCapability.Type.Defense);

            //守備力分を引く
            int defencePower = power_r2 + power_capability * 2 + power_d * 2;
            // Subtracts the same defence value the pitcher-emphasis fielder score uses, so strong
            // batters with weak defence score highest. With defencePower 22 the example becomes
            // 108 − 22 = 86. Run counts in both parts, and the result can fall below 0.
            evaluationValueDH -= defencePower;
        }
    }
}
