/*
 * Wraps a server PlayerInfo and, on every assignment, rebuilds a list of six capability entries
 * for a fielder (type 1) or a pitcher (type 2), each pairing a PlayerParam breakdown with its
 * summed value; other types get an empty list. Several fielder entries average two or more params
 * into one, and pitchers also get a filtered list of pitch types with their summed values. Totals,
 * per-type sums, pitching speed and aptitude ranks are then read from that list or from
 * RealPlayerInfo, and static helpers fetch the card spec from ApplicationModel by card id or
 * original id.
 */
using System.Collections.Generic;
using System.Linq;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{

    /// <summary>プレイヤー情報拡張</summary>
    [System.Serializable]
    public class PlayerInfoExtends
    {
        /// <summary>細分化したプレイヤー能力のリスト</summary>
        public List<PlayerCapability> playerCapabilities = new List<PlayerCapability>();

        /// <summary>
        /// プレイヤー情報
        /// </summary>
        protected PlayerInfo RealPlayerInfo;

        /// <summary>変化球リスト</summary>
        public List<Zentenix.Define.Player.TypeOfPitchInfo> typeOfPtichInfoList;

        /// <summary>
        /// Leaves RealPlayerInfo null and the list empty; playerInfo must be assigned before any
        /// member that reads RealPlayerInfo.
        /// </summary>
        public PlayerInfoExtends()
        {

        }

        public PlayerInfoExtends(PlayerInfo realPlayerInfo)
        {
            // Goes through the property so the capabilities are built right away.
            playerInfo = realPlayerInfo;
        }

        /// <summary>プレイヤー情報</summary>
        public PlayerInfo playerInfo
        {
            get { return RealPlayerInfo; }
            set
            {
                // Every assignment recomputes the list from scratch; a null value would throw in
                // SetParamData when it reads type.
                RealPlayerInfo = value;
                SetParamData();
            }
        }

        /// <summary>自チームかフラグ</summary>
        public bool IsMyself
        {
            get { return !RealPlayerInfo.IsOtherTeam(); }
        }

        /// <summary>能力値セット</summary>
        private void SetParamData()
        {
            // Cleared first so repeated assignments do not stack entries; typeOfPtichInfoList is
            // only reassigned for pitchers and otherwise keeps its previous value.
            playerCapabilities.Clear();

            // Fielder entries are added in the order Hit, LongHit, Run, Bunt, Defense, F_Spilit.
            if (RealPlayerInfo.type == 1)
            {
                // 野手
                //コンタクト
                playerCapabilities.Add(PlayerParamAverageCapability(new List<PlayerParam> {
                    RealPlayerInfo.fielder_param2,
                    RealPlayerInfo.fielder_param3, },
                    PlayerCapability.Type.Hit));
                //長打力
                playerCapabilities.Add(new PlayerCapability(RealPlayerInfo.fielder_param4, PlayerCapability.Type.LongHit));
                //走力
                playerCapabilities.Add(PlayerParamAverageCapability(new List<PlayerParam> {
                    RealPlayerInfo.fielder_param7,
                    RealPlayerInfo.fielder_param8, },
                    PlayerCapability.Type.Run));
                //バント 
                playerCapabilities.Add(new PlayerCapability(RealPlayerInfo.fielder_param6, PlayerCapability.Type.Bunt));
                //ポジション
                var PlayerParamList = new List<PlayerParam>{
                        RealPlayerInfo.fielder_param9,
                        RealPlayerInfo.fielder_param10,
                        RealPlayerInfo.fielder_param11,
                    };

                // The defense average starts from three params and adds the catcher's extra param
                // and reaction level, or a single reaction level for the five listed field
                // positions; any other main position averages just the three. For example, a
                // catcher averages five params and an outfielder four.
                switch ((Zentenix.Define.Player.MainPositionType)RealPlayerInfo.mainPositionId)
                {
                    case Zentenix.Define.Player.MainPositionType.Catcher:
                        PlayerParamList.Add(RealPlayerInfo.fielder_param12);
                        PlayerParamList.Add(RealPlayerInfo.reactionLevel.catcher);
                        break;
                    case Zentenix.Define.Player.MainPositionType.OutField:
                        PlayerParamList.Add(RealPlayerInfo.reactionLevel.outfield);
                        break;
                    case Zentenix.Define.Player.MainPositionType.FirstBase:
                        PlayerParamList.Add(RealPlayerInfo.reactionLevel.firstBase);
                        break;
                    case Zentenix.Define.Player.MainPositionType.SecondBase:
                        PlayerParamList.Add(RealPlayerInfo.reactionLevel.secondBase);
                        break;
                    case Zentenix.Define.Player.MainPositionType.ThirdBase:
                        PlayerParamList.Add(RealPlayerInfo.reactionLevel.thirdBase);
                        break;
                    case Zentenix.Define.Player.MainPositionType.ShortBase:
                        PlayerParamList.Add(RealPlayerInfo.reactionLevel.shortBase);
                        break;
                }
                playerCapabilities.Add(PlayerParamAverageCapability(PlayerParamList,
                PlayerCapability.Type.Defense));

                //フィールディング補正
                playerCapabilities.Add(new PlayerCapability(RealPlayerInfo.fielder_param5, PlayerCapability.Type.F_Spilit));
            }
            else if (RealPlayerInfo.type == 2)  // 投手
            {
                // Pitcher entries go in the order BallSpeed, BallPower, BallControl, BreakingBall,
                // PhysicalStrength, P_Spilit, so index 0 is the speed entry that GetPitchingSpeed
                // reads.
                var spec = GetPlayerSpec(RealPlayerInfo);
                //球速
                playerCapabilities.Add(new PlayerCapability(RealPlayerInfo.pitcher_param1, PlayerCapability.Type.BallSpeed));
                //球威
                playerCapabilities.Add(new PlayerCapability(RealPlayerInfo.pitcher_param2, PlayerCapability.Type.BallPower));
                //コントロール
                playerCapabilities.Add(new PlayerCapability(RealPlayerInfo.pitcher_param3, PlayerCapability.Type.BallControl));
                //球種
                var PlayerParamList = new List<PlayerParam>{
                        RealPlayerInfo.pitcher_param6,
                        RealPlayerInfo.pitcher_param7,
                        RealPlayerInfo.pitcher_param8,
                        RealPlayerInfo.pitcher_param9,
                        RealPlayerInfo.pitcher_param10,
                        RealPlayerInfo.pitcher_param11,
                        RealPlayerInfo.pitcher_param12,
                        RealPlayerInfo.pitcher_param13,
                        RealPlayerInfo.pitcher_param14,
                        RealPlayerInfo.pitcher_param15,
                    };
                // Reads the first ten pitch type ids, so the type list needs at least ten entries,
                // and keeps only those that are not None, in their original order.
                typeOfPtichInfoList = new List<Zentenix.Define.Player.TypeOfPitchInfo>{
                        new Zentenix.Define.Player.TypeOfPitchInfo(0, (Zentenix.Define.Player.PitchesVarietyType)RealPlayerInfo.pitcher_breaking_ball_type_list[0]),
                        new Zentenix.Define.Player.TypeOfPitchInfo(0, (Zentenix.Define.Player.PitchesVarietyType)RealPlayerInfo.pitcher_breaking_ball_type_list[1]),
                        new Zentenix.Define.Player.TypeOfPitchInfo(0, (Zentenix.Define.Player.PitchesVarietyType)RealPlayerInfo.pitcher_breaking_ball_type_list[2]),
                        new Zentenix.Define.Player.TypeOfPitchInfo(0, (Zentenix.Define.Player.PitchesVarietyType)RealPlayerInfo.pitcher_breaking_ball_type_list[3]),
                        new Zentenix.Define.Player.TypeOfPitchInfo(0, (Zentenix.Define.Player.PitchesVarietyType)RealPlayerInfo.pitcher_breaking_ball_type_list[4]),
                        new Zentenix.Define.Player.TypeOfPitchInfo(0, (Zentenix.Define.Player.PitchesVarietyType)RealPlayerInfo.pitcher_breaking_ball_type_list[5]),
                        new Zentenix.Define.Player.TypeOfPitchInfo(0, (Zentenix.Define.Player.PitchesVarietyType)RealPlayerInfo.pitcher_breaking_ball_type_list[6]),
                        new Zentenix.Define.Player.TypeOfPitchInfo(0, (Zentenix.Define.Player.PitchesVarietyType)RealPlayerInfo.pitcher_breaking_ball_type_list[7]),
                        new Zentenix.Define.Player.TypeOfPitchInfo(0, (Zentenix.Define.Player.PitchesVarietyType)RealPlayerInfo.pitcher_breaking_ball_type_list[8]),
                        new Zentenix.Define.Player.TypeOfPitchInfo(0, (Zentenix.Define.Player.PitchesVarietyType)RealPlayerInfo.pitcher_breaking_ball_type_list[9]),
                    }.FindAll((x) => x.typeId != Zentenix.Define.Player.PitchesVarietyType.None);

                // 変化球数補正
                for (int i = 0; i < typeOfPtichInfoList.Count; i++)
                {
                    // Pairing is by position in the filtered list: the i-th kept pitch takes
                    // PlayerParamList[i], that is pitcher_param(6+i), and with at most ten kept
                    // pitches the index stays within the ten params.
                    typeOfPtichInfoList[i].value = PlayerParamSum(PlayerParamList[i]);
                    typeOfPtichInfoList[i].eventPower = PlayerParamList[i].paramGameEventPower;
                }

                //変化球補正
                playerCapabilities.Add(new PlayerCapability(RealPlayerInfo.pitcher_param16, PlayerCapability.Type.BreakingBall));
                //体力
                playerCapabilities.Add(new PlayerCapability(RealPlayerInfo.pitcher_param4, PlayerCapability.Type.PhysicalStrength));
                //スプリット補正
                playerCapabilities.Add(new PlayerCapability(RealPlayerInfo.pitcher_param5, PlayerCapability.Type.P_Spilit));
            }
        }

        /// <summary>能力判定式</summary>
        public static int PlayerParamSum(PlayerParam playerParam)
        {
            // A null param yields 0; otherwise the five components are added, e.g. base 400, event
            // 10, skill 30, study abroad 20 and other 0 give 460. paramGameEventPower is not part
            // of this sum.
            if (playerParam == null)
                return 0;

            return playerParam.paramBase
                + playerParam.paramEventValue
                + playerParam.paramSkill
                + playerParam.paramStudyAbroad
                + playerParam.paramOther;
        }

        /// <summary>能力判定式</summary>
        public static int PlayerParamSumOtherSkill(PlayerParam playerParam)
        {
            // Same as PlayerParamSum but without paramSkill and without the null check, so a null
            // param throws NullReferenceException.
            return playerParam.paramBase
                + playerParam.paramEventValue
                + playerParam.paramStudyAbroad
                + playerParam.paramOther;
        }

        /// <summary>機能の Sumを計算する</summary>
        public int PlayerPower()
        {
            // Adds every entry's CapabilitySum; an empty list gives 0.
            return playerCapabilities.Sum((PlayerCapability capability) => { return capability.CapabilitySum; });
        }
        /// <summary>各能力を算出する</summary>
        public int GetPower(PlayerInfoExtends.PlayerCapability.Type type)
        {
            // Several entries may share a type, in which case their sums are added; a type with no
            // entry gives 0.
            int ret = 0;
            foreach (var item in playerCapabilities)
            {
                if (item.type != type) continue;
                ret += item.CapabilitySum;
            }
            return ret;
        }

        /// <summary>複数プレイヤーパラメータの平均値を、指定の型の能力として計算して返す</summary>
        protected PlayerCapability PlayerParamAverageCapability(List<PlayerParam> playerParamList, PlayerCapability.Type type)
        {
            // Each component is summed as a double and divided by the count, then 0.5 is added
            // before the int cast, so non-negative averages round half up: bases 55 and 60 give
            // 57.5, which becomes 58.
            double PowerBase = 0;
            double SkillUp = 0;
            double Training = 0;
            double EventUp = 0;
            double Other = 0;
            double EventPower = 0;
            foreach (var item in playerParamList)
            {
                PowerBase += item.paramBase;
                SkillUp += item.paramSkill;
                Training += item.paramStudyAbroad;
                EventUp += item.paramEventValue;
                Other += item.paramOther;
                EventPower += item.paramGameEventPower;
            }
            PlayerParam pp = new PlayerParam
            {
                paramBase = (int)(PowerBase / playerParamList.Count + 0.5),
                paramSkill = (int)(SkillUp / playerParamList.Count + 0.5),
                paramStudyAbroad = (int)(Training / playerParamList.Count + 0.5),
                paramEventValue = (int)(EventUp / playerParamList.Count + 0.5),
                paramOther = (int)(Other / playerParamList.Count + 0.5),
                paramGameEventPower = (int)(EventPower / playerParamList.Count + 0.5)
            };
            // The capability's sum comes from the averaged, already rounded components, not from
            // the raw params.
            PlayerCapability pc = new PlayerCapability(pp, type);

            return pc;
        }

        /// <summary>カードマスターからPlayerSpecを取得する</summary>
        public static PlayerSpec GetPlayerSpec(PlayerInfo info)
        {
            PlayerSpec Spec = null;
            // Original players are looked up by originalPlayerId and, when found, get Potential
            // set from the player's potentialId; all others are looked up by cardId.
            if (info.IsOriginal())
            {
                Spec = ApplicationModel.Instance.GetOriginalPlayerSpec(info.originalPlayerId, true);
                if (Spec != null)
                {
                    Spec.Potential = info.potentialId;
                }
            }
            else
            {
                // 通常の処理
                Spec = ApplicationModel.Instance.GetPlayerSpec(info.cardId);
            }
            return Spec;
        }
        public static PlayerSpec GetPlayerSpec(MiniPlayerInfo info)
        {
            PlayerSpec Spec = null;
            // Unlike the PlayerInfo overload, this one reads originalId and does not set
            // Potential.
            if (info.IsOriginal())
            {
                Spec = ApplicationModel.Instance.GetOriginalPlayerSpec(info.originalId, true);
            }
            else
            {
                // 通常の処理
                Spec = ApplicationModel.Instance.GetPlayerSpec(info.cardId);
            }
            return Spec;
        }
        /// <summary>
        /// カードマスターからPlayerSpecを取得する
        /// </summary>
        public static PlayerSpec GetPlayerSpec(int cardId, long originalId)
        {
            PlayerSpec Spec = null;
            // A positive cardId wins over originalId; if neither is positive the result is null.
            if (cardId > 0)
            {
                // 通常の処理
                Spec = ApplicationModel.Instance.GetPlayerSpec(cardId);
            }
            else if (originalId > 0)
            {
                Spec = ApplicationModel.Instance.GetOriginalPlayerSpec(originalId, true);
            }
            return Spec;
        }

        /// <summary>
        /// 球速を算出する
        /// </summary>
        public int GetPitchingSpeed()
        {
            // Index 0 is BallSpeed only for pitchers; for a fielder it is the Hit entry, and an
            // empty list (type other than 1 or 2) makes this throw ArgumentOutOfRangeException.
            return GetPitchingSpeed(playerCapabilities[0]);
        }
        public static int GetPitchingSpeed(PlayerCapability param)
        {
            // baseOnly is true when only paramBase is set. Then a base of 120 or less returns as is.
            // Above that the curve is 120 + (v-120)*0.05 up to 1100 and 169 + (v-1100)*0.01
            // beyond. For example, 620 gives 145, 1100 gives 169 and 1600 gives 174.
            bool baseOnly = param.playerParam.paramEventValue == 0 && param.playerParam.paramStudyAbroad == 0 && param.playerParam.paramOther == 0 && param.playerParam.paramSkill == 0;
            int calcValue = param.playerParam.paramBase; ;
            if (!baseOnly)
            {
                // With bonuses present and a base of 120 or less, the result is the base plus 5%
                // of the bonuses: base 100 with 40 in bonuses gives 102.
                if (param.playerParam.paramBase <= 120)
                {
                    return UnityEngine.Mathf.RoundToInt(param.playerParam.paramBase + param.CapabilityDifference * 0.05f);
                }
                else
                {
                    // With bonuses and a base above 120, the full sum goes through the curve
                    // below, e.g. base 500 plus 40 gives 540 and so 120 + 420 * 0.05 = 141.
                    calcValue = param.CapabilitySum;
                }
            }

            if (calcValue <= 120)
            {
                return param.CapabilitySum;
            }
            else if (calcValue <= 1100)
            {
                return UnityEngine.Mathf.RoundToInt(120 + (calcValue - 120) * 0.05f);
            }
            else if (calcValue > 1100)
            {
                return UnityEngine.Mathf.RoundToInt(169 + (calcValue - 1100) * 0.01f);
            }
            return calcValue = param.CapabilitySum;
        }

        /// <summary>
        /// 投手かどうか
        /// </summary>
        public bool IsPitcher()
        {
            return playerInfo.IsPitcher();
        }

        /// <summary>
        /// True only when the player's isEnabledEventPower is positive and at least one
        /// capability's param, averaged or direct, has a positive paramGameEventPower.
        /// </summary>
        public bool IsSpecialBoostParameter()
        {
            // true:ブースト補正ありのプレイヤー  false:ブースト補正無し
            if (playerInfo.isEnabledEventPower > 0)
            {
                // 各能力のブースト補正が1つでも付いていたらハイライト対象
                return playerCapabilities.Any((PlayerCapability capability) => { return capability.playerParam.paramGameEventPower > 0; });
            }
            return false;
        }


        /// <summary>防御適性ランクを取得する</summary>
        public Define.Player.Rank GetDefenseAptitudeRank(Define.Player.FielderPositionPattern PosId)
        {
            // Sums below 400 give Rank.None without consulting the rank table; from 400 up the
            // rank comes from GetDefenceSenseRank.
            int sum = TeamOrganizationInfo.GetFielderSenseSum(RealPlayerInfo, PosId);
            if (sum >= 400)
                return Define.Player.CardDefines.GetDefenceSenseRank(sum);
            else
                return Define.Player.Rank.None;
        }

        /// <summary>ポジション適性ランクを取得する（投手）</summary>
        public Define.Player.Rank GetAptitudeRank(Define.Player.MainPositionType PosId)
        {
            // Each of the four pitcher roles reads one pitcherAptitude field: Starter reads
            // forerunner, SetupMan relay, LongMan setupper and Closer prevention; any other
            // position gives Rank.None.
            switch (PosId)
            {
                case Define.Player.MainPositionType.Starter:
                    return (Define.Player.Rank)Define.Player.CardDefines.GetPitchingSenseId(RealPlayerInfo.pitcherAptitude.forerunner);
                case Define.Player.MainPositionType.SetupMan:
                    return (Define.Player.Rank)Define.Player.CardDefines.GetPitchingSenseId(RealPlayerInfo.pitcherAptitude.relay);
                case Define.Player.MainPositionType.LongMan:
                    return (Define.Player.Rank)Define.Player.CardDefines.GetPitchingSenseId(RealPlayerInfo.pitcherAptitude.setupper);
                case Define.Player.MainPositionType.Closer:
                    return (Define.Player.Rank)Define.Player.CardDefines.GetPitchingSenseId(RealPlayerInfo.pitcherAptitude.prevention);

            }
            return Define.Player.Rank.None;
        }

        /// <summary>試合用カード情報を取得して、チーム番号を返す</summary>
        public virtual Define.Player.TeamNo GetTeamNo()
        {
            // Returns INVALID when no spec is found by card id or original id.
            var spec = GetPlayerSpec(RealPlayerInfo);
            if (spec != null)
            {
                return spec.TeamNumber;
            }
            else
            {
                return Define.Player.TeamNo.INVALID;
            }
        }

        /// <summary>
        /// Pairs one PlayerParam breakdown with its summed value, the bonus part above the base and
        /// the capability type.
        /// </summary>
        [System.Serializable]
        public class PlayerCapability
        {
            public PlayerCapability(PlayerParam p, Type type = Type.None) : this(p, PlayerInfoExtends.PlayerParamSum(p), type)
            {
            }

            /// <summary>
            /// CapabilityDifference is always PlayerParamSum(p) minus p.paramBase, whatever sum is
            /// passed: base 300 with 50 in the other components gives 50. p must not be null,
            /// because paramBase is read directly.
            /// </summary>
            public PlayerCapability(PlayerParam p, int sum, Type type = Type.None)
            {
                playerParam = p;
                // 能力判定式を使っているため、上級に FromPositionPower() などで取得しているものではなく、
                // カードブースト適用も含めた能力値になっていることが重要
                // 将来別プロジェクトで別の能力判定式を使うとしても、その式に則っていれば問題はないし
                // そうでなければ、PlayerCapability.CapabilitySum が意図せず変わってしまうことになるため
                // 簡易作成コンストラクタなどでの仕様は変えないこと
                CapabilitySum = sum;
                CapabilityDifference = PlayerParamSum(p) - playerParam.paramBase;
                this.type = type;
            }

            /// <summary>
            /// F_Spilit and P_Spilit are the fielder and pitcher correction entries that
            /// SetParamData adds last.
            /// </summary>
            public enum Type
            {
                None,
                Hit,
                LongHit,
                Run,
                Bunt,
                Defense,
                F_Spilit,
                BallSpeed,
                BallPower,
                BallControl,
                BreakingBall,
                PhysicalStrength,
                P_Spilit,
            }
            public Type type;

            // 各能力値の内訳
            public PlayerParam playerParam;

            /// <summary>能力値の合計</summary>
            public int CapabilitySum;

            /// <summary>指定した1つのプレイヤーパラメータにおける、ベース値とそれ以外の項目との差</summary>
            public int CapabilityDifference;

            /// <summary>ブースト補正があるときの条件付きでゲーム中の能力アップ値を含めた能力値の合計を返す</summary>
            public int Sum(bool eventPowerBoost = false)
            {
                // With the flag set, paramGameEventPower is added on top: a sum of 300 with event
                // power 20 gives 320.
                if (eventPowerBoost == true)
                    return (CapabilitySum + playerParam.paramGameEventPower);
                return CapabilitySum;
            }
        }
    }
}
