namespace Zentenix.Define
{
    // 用途説明:.
    // 報酬などで実データに直接影響を与えないデータと変化額等が実データに影響するの、
    // 影響を及ぼすかどうか判定するためのデータ.
    /// <summary>
    /// 差分検出種別定義.
    /// </summary>
    public class UpdateDifference
    {
        /// <summary>
        /// データ更新種類.
        /// </summary>
        public enum DataNameType
        {
            /// <summary>
            /// 選手スペック.
            /// </summary>
            PlayerSpec = 1,

            /// <summary>
            /// 監督スペック.
            /// </summary>
            ManagerSpec = 2,

            /// <summary>
            /// ベースボールチームスペック.
            /// </summary>
            BaseballTeamSpec = 3,
        }
    }
}
