/*
 * Regions numbered from 1, Asia through Europe; the default 0 matches no member.
 */
namespace Zentenix.StudyAbroad
{
    public enum Area
    {
        Asia = 1,
        NorthAmerica,
        SouthAmerica,
        Europe,
    }
}
