/*
 * Holds the batted-ball outcome of one scene and turns its stored catch position back into field
 * coordinates. The position is stored as a small scaled-down value, and the distance and direction
 * are worked out again from its x and y whenever they are asked for.
 * GetBattedBallRealCatchPosition then scales the result by the stadium's fence distance for left,
 * center and right, and by 100 for every other position. The scene reader writes the public fields
 * directly, and matching getter-only properties read them back.
 */
using UnityEngine;
using Zentenix.Baseball;

namespace Zentenix
{
    /// <summary>
    /// m_battedBallPosId starts at None, which sends GetBattedBallRealCatchPosition down the
    /// infield branch until a reader sets it.
    /// </summary>
    [System.Serializable]
    public class BaseballSceneBattedResultInfo
    {
        //--------------------
        // 位置の座標情報　正規化率
        //--------------------
        private const float BATTED_BALL_CATCH_POSITION_NORMALIZE_RATE = 0.001f;		//!< 位置の正規化率

        /// <summary>
        /// 飛球先のポジション
        /// </summary>
        public ConstBaseballCommon.PosId m_battedBallPosId = ConstBaseballCommon.PosId.None;

        /// <summary>
        /// 打球の結果種別
        /// </summary>
        public ConstBaseballCommon.BattedResultType m_battedResultType;

        /// <summary>
        /// 打球の種類
        /// </summary>
        public ConstBaseballCommon.BattedBallType m_battedBallType;

        /// <summary>
        /// 打球の威力レベル
        /// </summary>
        public ConstBaseballCommon.BattedBallStrengthType m_battedBallStrengthType;

        /// <summary>
        /// 打球の捕球位置
        /// </summary>
        public Vector3 m_battedBallCatchPosition;

        /// <summary>
        /// 塁打数
        /// </summary>
        public int m_battedTotalBases;

        /// <summary>
        /// 打球の捕球結果属性
        /// </summary>
        public ConstBaseballCommon.BattedFieldingResultType m_battedFieldingResultType;

        /// <summary>
        /// このときのバッターのスイング種別
        /// </summary>
        public ConstBaseballScene.SwingType m_battedSwingType;

        /// <summary>
        /// フェアゾーン外がどうかのフラグ
        /// </summary>
        public bool m_isFoulZone;

        /// <summary>
        /// 打球の結果種別
        /// </summary>
        public ConstBaseballCommon.BattedResultType BattedResultType
        {
            get { return m_battedResultType; }
        }

        /// <summary>
        /// 飛球先のポジション
        /// </summary>
        public ConstBaseballCommon.PosId BattedBallPosId
        {
            get { return m_battedBallPosId; }
        }

        /// <summary>
        /// 打球の種類
        /// </summary>
        public ConstBaseballCommon.BattedBallType BattedBallType
        {
            get { return m_battedBallType; }
        }

        /// <summary>
        /// 打球の威力レベル
        /// </summary>
        public ConstBaseballCommon.BattedBallStrengthType BattedBallStrengthType
        {
            get { return m_battedBallStrengthType; }
        }

        /// <summary>
        /// 塁打数
        /// </summary>
        public int BattedTotalBases
        {
            get { return m_battedTotalBases; }
        }

        /// <summary>
        /// 打球の捕球結果属性
        /// </summary>
        public ConstBaseballCommon.BattedFieldingResultType BattedFieldingResultType
        {
            get { return m_battedFieldingResultType; }
        }

        /// <summary>
        /// このときのバッターのスイング種別
        /// </summary>
        public ConstBaseballScene.SwingType BattedSwingType
        {
            get { return m_battedSwingType; }
        }

        /// <summary>
        /// フェアゾーン外がどうかのフラグ
        /// </summary>
        public bool IsFoulZone
        {
            get { return m_isFoulZone; }
        }

        /// <summary>
        /// 捕球位置までの距離
        /// </summary>
        public float BattedBallDistanceRate
        {
            // In this class it is written only by GetBattedBallRealCatchPosition, so it holds the
            // value from the latest call and stays 0 before any call.
            get;
            set;
        }

        /// <summary>
        /// 捕球位置への方向
        /// </summary>
        public float BattedBallDirection
        {
            // Also written only by GetBattedBallRealCatchPosition; the value is an angle in
            // radians.
            get;
            set;
        }

        /// <summary>
        /// 打球の捕球位置を取得
        /// 小数座標で取得する
        /// </summary>
        /// <param name="pos"></param>
        public void GetBattedBallCatchPosition(out Vector3 pos)
        {
            pos = m_battedBallCatchPosition;
        }

        /// <summary>
        /// 打球の捕球位置を取得
        /// 小数座標で取得する
        /// </summary>
        /// <returns></returns>
        public Vector3 GetBattedBallCatchPosition()
        {
            return m_battedBallCatchPosition;
        }

        /// <summary>
        /// 打球の捕球までの距離を取得
        /// 小数座標で取得する
        /// </summary>
        /// <returns></returns>
        public float GetBattedBallCatchDistance()
        {
            // 値が補正されてないのでPositionから値を再計算する
            float det = Mathf.Sqrt(m_battedBallCatchPosition.x * m_battedBallCatchPosition.x +
                                   m_battedBallCatchPosition.y * m_battedBallCatchPosition.y);
            // Uses only x and y, so z has no effect; a stored position of (0.3, 0.4) gives 0.5.
            return det;
        }

        /// <summary>
        /// 打球の捕球位置への方向を取得
        /// 小数座標で取得する
        /// </summary>
        /// <returns></returns>
        public float GetBattedBallCatchDirection()
        {
            // 値が補正されてないのでPositionから値を再計算する
            return Mathf.Atan2(m_battedBallCatchPosition.y, m_battedBallCatchPosition.x);
        }

        /// <summary>
        /// 打球の捕球位置を取得
        /// 正規化情報から正規化前の情報を再現する
        /// </summary>
        /// <param name="pos"></param>
        public void GetBattedBallRealCatchPosition(out Vector3 pos)
        {
            // Stores distance and direction in the two properties as a side effect before using
            // them. The direction comes from Atan2 in radians, from -π to π; for example, a
            // position of (0, 0.5) gives π/2.
            BattedBallDistanceRate = GetBattedBallCatchDistance();
            BattedBallDirection = GetBattedBallCatchDirection();
            switch (BattedBallPosId)
            {
                case ConstBaseballCommon.PosId.Left:
                case ConstBaseballCommon.PosId.Center:
                // Outfield: the direction is converted to degrees for the fence lookup, and the
                // distance rate is multiplied by the fence distance, so a rate of 1.0 gives a
                // point exactly that far out in that direction.
                case ConstBaseballCommon.PosId.Right:
                    // 座標は外野フェンスギリギリ感になるように値の補正をかける
                    float distanceToFence =
                        global::BaseballSceneStadiumDistanceToFence.getDistanceToFence(
                            BaseballSettingsProxy.StadiumLevel, BattedBallDirection * Mathf.Rad2Deg);
                    pos.x = Mathf.Cos(BattedBallDirection) * BattedBallDistanceRate * distanceToFence;
                    pos.y = Mathf.Sin(BattedBallDirection) * BattedBallDistanceRate * distanceToFence;
                    break;
                // Any position other than left, center or right, including None: a rate of 0.25
                // (raw 25000 from the batted scene) gives a point 25 units from the origin, which
                // undoes the final division by 100 made when it was read.
                default:
                    // 内野は内部データを100倍に正規化した値に補正する
                    pos.x = Mathf.Cos(BattedBallDirection) * BattedBallDistanceRate * 100.0f;
                    pos.y = Mathf.Sin(BattedBallDirection) * BattedBallDistanceRate * 100.0f;
                    break;
            }
            // z is always set to 0, so the result lies in the x-y plane.
            pos.z = 0;
        }

        /// <summary>
        /// 打球の捕球位置を取得
        /// 正規化情報から正規化前の情報を再現する
        /// </summary>
        /// <returns></returns>
        public Vector3 GetBattedBallRealCatchPosition()
        {
            // The initial value is overwritten, because the out overload assigns every component.
            Vector3 pos = new Vector3();
            GetBattedBallRealCatchPosition(out pos);
            return pos;
        }
    }
}
