/// <summary>海外留学の定義ファイル</summary>
using Zentenix.ProtocolService.Param;

namespace Zentenix.StudyAbroad
{
    /// <summary>
    /// Holds only const values, which are inlined into each caller at compile time, so changing one
    /// means rebuilding every caller.
    /// </summary>
    public class StudyAbroadSceneDefine
    {
        public const int MaxStudyTimes = 2;                     //!< 海外留学のパネルを開いた際に最大で獲得できる枚数。

        public const int StudyAbroadSpotNum = 10;               //!< １シーズン内の留学枠
        public const int StudyAbroadSpotNormalNum = 8;          //!< 内、１シーズン内の
        public const int DefaultDays = 15; //日数。
        public const int StudyAbroadEnableMax = 2; // 留学券の最大使用可能個数
        public const int StudyAbroadEnableAddCount = 1; // 留学券の使用可能個数上限追加数
    }
}
