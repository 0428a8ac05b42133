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
        /// <summary>
        /// A platinum slot shown locked to a user who is not a platinum member.
        /// </summary>
        Lock = 4,
    }
}
