using System.Collections.Generic;
using Zentenix.Define.OriginalPlayer;

namespace Zentenix
{
    /// <summary>
    /// State shared across the original-player screens.
    /// </summary>
    [System.Serializable]
    public class OriginalPlayerSceneData
    {
        /// <summary>
        /// 育成中OPリスト
        /// </summary>
        public List<PlayerTopDrawerData> DevelopmentList;

        /// <summary>
        /// 選ばれた育成中OP
        /// </summary>
        public Zentenix.ProtocolService.Param.OriginalPlayerDevelopmentInfo SelectedDevelpmentData;

        /// <summary>
        /// 選ばれたトレーニング
        /// </summary>
        public TrainingCardDrawerData SelectedTrainingSetData = null;
		
		/// <summary>
		/// トレーニングチケットの数
		/// </summary>
		public int numTickets = 0;
		
		/// <summary>
		/// サイドメニュー設定用
		/// </summary>
		public SideMenuParam sideMenuParam;
    }
}
