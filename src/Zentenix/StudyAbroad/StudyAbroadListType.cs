/*
 * List entry states: Empty is 0 and the default, then Set is 1 and Disable 2.
 */
namespace Zentenix.StudyAbroad
{
    public enum StudyAbroadListType
    {
        Empty = 0,
        Set,
        Disable,
    }
}
