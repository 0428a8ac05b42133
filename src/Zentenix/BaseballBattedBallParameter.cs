/*
 * Holds a list of authored batted-ball entries and picks one for the current at-bat. The public
 * GetBattedDetail first turns the at-bat into a result id. It checks special plays (double play,
 * fine play, fence play), then a forced result from the scene query, then total bases, bunt and
 * swing result. The private overloads then filter battedDetailList by that result id plus the ball
 * type, fielder position and foul-zone flag in the result info. They choose either by weighted
 * random over ratio or by an exact BattedDetailId1 value. A chosen entry then turns a travel
 * distance into a flight time through GetMovementParameter.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
    /// <summary>
    /// As a ScriptableObject, battedDetailList is edited and saved as an asset; the lookups below
    /// only read it and never change it.
    /// </summary>
    public class BaseballBattedBallParameter : ScriptableObject
    {
        #region 定義

        /// <summary>
        /// 弾道の種類
        /// </summary>
        public enum MovementType
        {
            /// <summary>
            /// 物理演算
            /// </summary>
            Calculated,

            /// <summary>
            /// 物理演算（天井等で跳ね返る挙動を含む）
            /// </summary>
            Physicalbased,

            /// <summary>
            /// 静的データから精査
            /// </summary>
            Precomputed
        }

        /// <summary>
        /// 演出の種類
        /// </summary>
        public enum BehaviorDefinition
        {
            /// <summary>
            /// なし
            /// </summary>
            NotSupported,

            /// <summary>
            /// あり
            /// </summary>
            Supported,

            /// <summary>
            /// 全力疾走
            /// </summary>
            Forward,

            /// <summary>
            /// ブレーキを掛ける
            /// </summary>
            Back,

            /// <summary>
            /// 右に回転させる
            /// </summary>
            Right,

            /// <summary>
            /// 左に回転させる
            /// </summary>
            Left,

            /// <summary>
            /// 座標から動かさない
            /// </summary>
            Fixed,

            /// <summary>
            /// 打球位置（捕球位置データを使わない）
            /// </summary>
            HitLocation
        }

        /// <summary>
        /// 打球情報
        /// </summary>
        [Serializable]
        public class BattedDetail
        {
            private const float BALL_VELOCITY_RATE_STRONG = 1.15f;
            private const float BALL_VELOCITY_RATE_WEAK = 0.85f;
            public int detailId;            // 打球結果詳細ID
            /// <summary>
            /// Compared with the integer value of a BattedResultType chosen in GetBattedDetail, so
            /// the stored number must match that enum's values.
            /// </summary>
            public int resultId;            // 打球結果ID（冗長だが選手の振る舞いを切り替えるのに必要）
            public ConstBaseballCommon.BattedBallType battedBallType;       // 弾道ランク
            public ConstBaseballCommon.PosId posId;               // 守備ポジションID
            public string area;             // 打撃結果出力用のアクティブなエリア名
            public string stateName;        // 打撃結果出力用のアニメーションステートの名称
            public float fxz;               // パラメータ： 水平方向推進力
            public float fy;                // パラメータ： 垂直方向推進力
            /// <summary>
            /// Weight for random selection among entries that pass the same filters; an entry with
            /// 0 is never picked by the weighted pass, and if every match has 0 the pick becomes
            /// uniform instead.
            /// </summary>
            public int ratio;               // 割合
            public float height;            // 飛距離調整パラメータ：高さ
            public MovementType movementType;    // 弾道の種類
            public bool bounceOffWall;      // 壁、天井に跳ね返るか
            public bool catchStoppedBall;   // 停止球を捕球できるか
            public bool posRandomized;      // 座標をランダマイズするか
            public bool isFoulZone;         // ファールゾーンへ飛んだかどうか
            public BehaviorDefinition behaviorDefinition; // 平均値以外の演出定義
            /// <summary>
            /// Indexed by the integer value of an IntegerParam; GetInteger throws if the list is
            /// shorter than that index, and the fixed-detail lookup reads its BattedDetailId1 slot.
            /// </summary>
            public List<int> integerParameter; // 整数パラメータ配列（[n]の解釈は弾道定義に依存）
            public float kmPerHour;         // 打球速度[km/h]
            public List<float> bounds;      // バウンド（跳ねる高さのリスト）

            public int GetInteger(ConstBattedBallCommon.IntegerParam id)
            {
                return integerParameter[(int)id];
            }

            /// <summary>
            /// Converts the speed to metres per second and divides the distance by it: 144 km/h is
            /// 144000 / 3600 = 40 m/s, so a distance of 80 gives totalSeconds 2. A kmPerHour of 0
            /// gives an infinite time under float division. bounds is a list reference, so the
            /// returned parameter shares the entry's list rather than a copy.
            /// </summary>
            public BaseballAbstractBall.MovementParameter GetMovementParameter(float distance)
            {
                var param = new BaseballAbstractBall.MovementParameter();
                // タイムを算出
                var ballSpeed = (kmPerHour * 1000f) / (60f * 60f); // km -> m, hour -> sec
                param.totalSeconds = distance / ballSpeed;
                param.bounds = bounds;
                return param;
            }

            public ConstBaseballCommon.BattedBallType BattedBallType { get { return battedBallType; } }
            public ConstBaseballCommon.PosId PosId { get { return posId; } }
            /// <summary>
            /// Parses the stored area string as an Area member name on every read; Enum.Parse
            /// throws when the string is null or names no member.
            /// </summary>
            public Baseball.ConstBaseballScene.Area Area { get { return (Baseball.ConstBaseballScene.Area)Enum.Parse(typeof(Baseball.ConstBaseballScene.Area), area); } }
        }

        #endregion

        /// <summary>
        /// 打球情報リスト
        /// </summary>
        public List<BattedDetail> battedDetailList = new List<BattedDetail>();

        /// <summary>
        /// 打撃結果情報を取得する
        /// </summary>
        /// <param name="data"></param>
        /// <param name="pos"></param>
        /// <returns></returns>
        public BaseballBattedBallParameter.BattedDetail GetBattedDetail(BaseballSceneAtBatData data, Vector3 pos)
        {
            var resultInfo = data.BattedResultInfo;
            // Branch order sets priority: the double-play check outranks fine play, which outranks
            // a forced result, which outranks the base count.
            if (BaseballSceneQuery.IsDoublePlaySecondOrShort(data))
            {
                return GetBattedDetail((int)Zentenix.ConstBaseballCommon.BattedResultType.Doubleplay, resultInfo, pos);
            }
            else if (BaseballSceneQuery.IsFineplay(data))
            {
                if (BaseballSceneQuery.IsFencePlay(data))
                {
                    // Fence fine plays skip weighted selection and take the entry whose
                    // BattedDetailId1 equals 2.
                    return GetBattedDetail((int)Zentenix.ConstBaseballCommon.BattedResultType.Fineplay, resultInfo, 2);
                }
                else
                {
                    return GetBattedDetail((int)Zentenix.ConstBaseballCommon.BattedResultType.Fineplay, resultInfo, pos);
                }
            }
            else
            {
                int fixedDetail;
                int fixedResultId;
                // A forced result from the scene query overrides the result info; a negative
                // detail keeps the forced result id but falls back to the normal weighted choice
                // by position.
                if (BaseballSceneQuery.TryGetFixedBattedDetail(out fixedDetail, out fixedResultId, data))
                {
                    if (fixedDetail >= 0)
                    {
                        return GetBattedDetail(fixedResultId, resultInfo, fixedDetail);
                    }
                    else
                    {
                        return GetBattedDetail(fixedResultId, resultInfo, pos);
                    }
                }
                else
                {
                    // Total bases map to results by threshold: 4 or more gives HomeRun, 3 gives
                    // Three, 2 gives Two; one or zero bases go on to the bunt and swing checks.
                    if (resultInfo.BattedTotalBases > 3)
                    {
                        return GetBattedDetail((int)Zentenix.ConstBaseballCommon.BattedResultType.HomeRun, resultInfo, pos);
                    }
                    else if (resultInfo.BattedTotalBases > 2)
                    {
                        return GetBattedDetail((int)Zentenix.ConstBaseballCommon.BattedResultType.Three, resultInfo, pos);
                    }
                    else if (resultInfo.BattedTotalBases > 1)
                    {
                        return GetBattedDetail((int)Zentenix.ConstBaseballCommon.BattedResultType.Two, resultInfo, pos);
                    }
                    else if (data.IsBatterBunt())
                    {
                        return GetBattedDetail((int)Zentenix.ConstBaseballCommon.BattedResultType.Bunt, resultInfo, pos);
                    }
                    else if (resultInfo.BattedSwingType == ConstBaseballScene.SwingType.Swing)
                    {
                        // Only swings reach Hit, Fc, Error or Out; an Error result uses the Error
                        // entries only when the fielding result is ErrorCatch, otherwise the Out
                        // entries.
                        if (resultInfo.BattedResultType == Zentenix.ConstBaseballCommon.BattedResultType.Hit)
                        {
                            return GetBattedDetail((int)Zentenix.ConstBaseballCommon.BattedResultType.Hit, resultInfo, pos);
                        }
                        else if (resultInfo.BattedResultType == Zentenix.ConstBaseballCommon.BattedResultType.Fc)
                        {
                            return GetBattedDetail((int)Zentenix.ConstBaseballCommon.BattedResultType.Fc, resultInfo, pos);
                        }
                        else if (resultInfo.BattedResultType == Zentenix.ConstBaseballCommon.BattedResultType.Error)
                        {
                            if (resultInfo.BattedFieldingResultType == Zentenix.ConstBaseballCommon.BattedFieldingResultType.ErrorCatch)
                            {
                                return GetBattedDetail((int)Zentenix.ConstBaseballCommon.BattedResultType.Error, resultInfo, pos);
                            }
                            else
                            {
                                return GetBattedDetail((int)Zentenix.ConstBaseballCommon.BattedResultType.Out, resultInfo, pos);
                            }
                        }
                        else
                        {
                            return GetBattedDetail((int)Zentenix.ConstBaseballCommon.BattedResultType.Out, resultInfo, pos);
                        }
                    }
                }
            }
            // Reached when no branch returned, for example a one-base or zero-base result that is
            // neither a bunt nor a Swing; the caller then gets null.
            return null;
        }


        /// <summary>
        /// 打球情報を返却する
        /// </summary>
        /// <param name="resultId"></param>
        /// <param name="resultInfo"></param>
        /// <param name="pos"></param>
        /// <returns></returns>
        private BattedDetail GetBattedDetail(int resultId, BaseballSceneBattedResultInfo resultInfo, Vector3 pos)
        {
            // 演出の定義を加味して一致する結果を取得する
            var behaviorDefinition = GetBehaviorDefintion(resultInfo, pos);
            // Strict pass: all five keys must match, including the behavior definition derived
            // from the fielder position.
            var list = battedDetailList.FindAll((item) =>
            {
                return (item.resultId == resultId)
                    && (item.BattedBallType == resultInfo.BattedBallType)
                    && (item.PosId == resultInfo.BattedBallPosId)
                    && (item.isFoulZone == resultInfo.IsFoulZone)
                    && (item.behaviorDefinition == behaviorDefinition);
            });
            if (list.Count == 0) // 一致する弾道定義がなかったら座標を考慮せずに一致する定義を優先する
            {
                // The relaxed pass drops only the behavior-definition key, so entries marked with
                // another definition can still be chosen.
                list = battedDetailList.FindAll(item => (item.resultId == resultId)
                    && (item.BattedBallType == resultInfo.BattedBallType)
                    && (item.PosId == resultInfo.BattedBallPosId)
                    && (item.isFoulZone == resultInfo.IsFoulZone));
            }
            if (list.Count == 1)
            {
                return list[0];
            }
            else if (list.Count > 1)
            {
                // Weighted choice: with ratios 3 and 1 the sum is 4, and the first entry wins when
                // r is 0, 1 or 2 (3 of 4 values). Otherwise sum becomes 1, r is 0, and the second
                // wins. Each step draws again against the remaining sum, so overall odds follow
                // the ratios.
                var sum = 0;
                for (int i = 0; i < list.Count; ++i) sum += list[i].ratio;
                if (sum == 0) // 割合の合計が０の場合通常の再抽選を行う
                {
                    int index = UnityEngine.Random.Range(0, list.Count);
                    return list[index];
                }

                for (int i = 0; i < list.Count; ++i)
                {
                    int r = UnityEngine.Random.Range(0, sum);
                    if (r < list[i].ratio) return list[i];
                    sum -= list[i].ratio;
                }
                // With non-negative ratios the last entry with a positive ratio always satisfies r
                // < ratio, since the remaining sum then equals its ratio, so this fallback is not
                // normally reached.
                return list[0];
            }
            // No entry matched even without the behavior key.
            return null;
        }

        /// <summary>
        /// 演出の定義を返却する
        /// </summary>
        /// <param name="resultInfo"></param>
        /// <param name="pos"></param>
        /// <returns></returns>
        private BehaviorDefinition GetBehaviorDefintion(BaseballSceneBattedResultInfo resultInfo, Vector3 pos)
        {
            // Any fielder position other than None selects Supported, so the strict pass then
            // looks for entries marked Supported.
            if (resultInfo.BattedBallPosId == ConstBaseballCommon.PosId.None) return BehaviorDefinition.NotSupported;
            return BehaviorDefinition.Supported;
        }
        
        /// <summary>
        /// 打球結果ID・打球結果詳細IDを指定し打球結果情報を返却する
        /// </summary>
        /// <param name="resultId"></param>
        /// <param name="resultInfo"></param>
        /// <param name="fixedDetail"></param>
        /// <returns></returns>
        private BattedDetail GetBattedDetail(int resultId, BaseballSceneBattedResultInfo resultInfo, int fixedDetail)
        {
            // Uses the relaxed filter with no behavior key and no ratio: the first entry in list
            // order whose BattedDetailId1 equals fixedDetail wins, and null is returned if none
            // does.
            var list = battedDetailList.FindAll((item) =>
            {
                return (item.resultId == resultId)
                    && (item.BattedBallType == resultInfo.BattedBallType)
                    && (item.PosId == resultInfo.BattedBallPosId)
                    && (item.isFoulZone == resultInfo.IsFoulZone);
            });
            for(int i = 0; i < list.Count; ++i)
            {
                if (list[i].GetInteger(ConstBattedBallCommon.IntegerParam.BattedDetailId1) == fixedDetail)
                {
                    return list[i];
                }
            }
            return null;
        }
    }
}
