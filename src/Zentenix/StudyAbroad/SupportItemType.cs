/*
 * Empty is 0 and the default; Interpreter, Coach and SpecialCoach are 1 to 3.
 */
namespace Zentenix.StudyAbroad
{
    /// <summary>
    /// サポートアイテムのタイプ
    /// </summary>
    public enum SupportItemType
    {
        Empty = 0,
        Interpreter = 1,
        Coach = 2,
        SpecialCoach = 3,
    }
}
