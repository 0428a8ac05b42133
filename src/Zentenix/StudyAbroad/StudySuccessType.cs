/*
 * Studying is 0; success sizes rise from 1 to 3, then Exp is 4.
 */
namespace Zentenix.StudyAbroad
{
    public enum StudySuccessType
    {
        Studying = 0,
        SmallSuccess = 1,
        MiddleSuccess = 2,
        BigSuccess = 3,
        Exp = 4,
    }
}
