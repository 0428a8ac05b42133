/*
 * Pitcher game result: None is 0, then Win to Hold take 1 to 4.
 */
namespace Zentenix.Result
{
    public enum PitcherGameResult
    {
        None = 0,
        Win,
        Lose,
        Save,
        Hold,
    }
}
