/*
 * Four sort groups numbered implicitly 0 to 3; reordering members changes their values.
 */
namespace Zentenix.Pennant
{
    public enum SortGroup
    {
        Cost,
        Rare,
        Team,
        Position,
    }
}
