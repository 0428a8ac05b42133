/*
 * Rate tiers whose values are 10, 15 and 20; the default 0 matches none.
 */
namespace Zentenix.StudyAbroad
{
    public enum SouvenirRateType
    {
        Small  = 10,
        Middle = 15,
        Big    = 20,
    }
}
