namespace Zentenix.Training
{
    public enum TrainingType
    {
        /// <summary>
        /// None is 0; each special type is 4 above its plain counterpart.
        /// </summary>
        None = 0,
        FIELDER         = 1,
        PITCHER         = 2,
        ENCOURAGE       = 3,
        SPECIAL_ENCOURAGE = 4,
        SPECIAL_FIELDER = 5,
        SPECIAL_PITCHER = 6,
    }
}
