/*
 * Three targets with explicit values 1 to 3; the default 0 names none of them.
 */
namespace Zentenix.StudyAbroad
{
    /// <summary>
    /// 対象アイテム
    /// </summary>
    public enum AddStudyType
    {
        Extends = 1,
        Coach = 2,
        Close = 3,
    }
}
