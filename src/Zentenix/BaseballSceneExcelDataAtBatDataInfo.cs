/*
 * Pairs one at-bat's raw data with the inning number and the inning side it belongs to.
 */
namespace Zentenix
{
    /// <summary>
    /// 一打席のデータ.
    /// </summary>
    public class BaseballSceneExcelDataAtBatDataInfo
    {
        private ConstBaseballCommon.Inning m_inningNo;
        private ConstBaseballCommon.InningSide m_inningSide;
        private BaseballSceneAtBatRawData m_atBatRawData;

        /// <summary>
        /// Stores all three arguments as given, with no checks or copying.
        /// </summary>
        public BaseballSceneExcelDataAtBatDataInfo(
            ConstBaseballCommon.Inning inningNo,
            ConstBaseballCommon.InningSide inningSide,
            BaseballSceneAtBatRawData atBatRawData)
        {
            m_inningNo = inningNo;
            m_inningSide = inningSide;
            m_atBatRawData = atBatRawData;
        }
    }
}
