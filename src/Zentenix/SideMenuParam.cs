/*
 * Carries three side-menu update flags, for players in development, new players and retired
 * players.
 */
using Zentenix.Define.OriginalPlayer;

namespace Zentenix
{
	/// <summary>
	/// サイドメニューに関わるイベントを格納する。
	/// </summary>
	public class SideMenuParam
	{
        /// <summary>
        /// 育成中OPの更新フラグ
        /// </summary>
        public bool isUpdateDevelopmentInfo = false;

        /// <summary>
        /// 新人OPの更新フラグ
        /// </summary>
        public bool isUpdateCadetInfo = false;

        /// <summary>
        /// 引退OPの更新フラグ
        /// </summary>
        public bool isUpdateRetireInfo = false;

		/// <summary>
		/// With no parameterless constructor, every caller supplies all three flags. These values
		/// replace the false field initializers.
		/// </summary>
		public SideMenuParam(bool isUpdateDevelopmentInfo, bool isUpdateCadetInfo, bool isUpdateRetireInfo)
		{
			this.isUpdateDevelopmentInfo = isUpdateDevelopmentInfo;
			this.isUpdateCadetInfo = isUpdateCadetInfo;
			this.isUpdateRetireInfo = isUpdateRetireInfo;
		}
	}
}
