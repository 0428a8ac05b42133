/*
 * OnePack is 1 and TenPack is 10, so each value matches the number in its name.
 */
namespace Zentenix.Scout
{
    public enum PackType
    {
        OnePack   = 1,
        TenPack   = 10,
    }
}
