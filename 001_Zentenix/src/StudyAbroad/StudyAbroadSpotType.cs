namespace Zentenix.StudyAbroad
{
    /// <summary>
    /// 留学先タイプ
    /// </summary>
    public enum StudyAbroadSpotType
    {
        /// <summary>
        /// Explicit values from 0; Enable is the default.
        /// </summary>
        Enable = 0,
        PlatinumEnable = 1,
        Level = 2,
        Platinum = 3,
    }
}
