/*
 * Close is 0 and the default; LevelUp, HomeTown and ExecutionLevelUp follow as 1 to 3.
 */
namespace Zentenix.Training
{
    public enum FacilityDetailAction
    {
        Close = 0,
        LevelUp,
        HomeTown,
        ExecutionLevelUp // 経験値上げる系
    }
}
