/*
 * Names four request IDs by explicit, non-contiguous numbers: 3, 8, 9 and 10.
 */
namespace Zentenix.Pennant
{
    public enum PennantDateRequestIDType
    {
        InterLeague = 3,
        Climax = 8,
        ChampionSeries = 9,
        Strengthening = 10,
    }
}
