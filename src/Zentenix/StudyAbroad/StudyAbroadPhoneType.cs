/*
 * Phone states numbered 1 to 5 implicitly; the default 0 matches no member.
 */
namespace Zentenix.StudyAbroad
{
    public enum StudyAbroadPhoneType
    {
        Off = 1,
        OnAnimation,
        On,
        Extension,
        Couch,
    }
}
