namespace Zentenix.Training
{
    public enum TrainingType
    {
        /// <summary>
        /// None is 0; SPECIAL_FIELDER and SPECIAL_PITCHER are 4 above FIELDER and PITCHER, but
        /// SPECIAL_ENCOURAGE is 4, one above ENCOURAGE (3): no one offset maps every plain type.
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
