using Zentenix;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
    /// <summary>
    /// ランキングダミーデータ
    /// </summary>
    public static class RankingDummyData
    {
        /// <summary>
        /// ダミーデータを取得する
        /// </summary>
        public static void GetDummyData()
        {
        }
    }
}
