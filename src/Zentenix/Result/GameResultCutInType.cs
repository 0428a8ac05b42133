/*
 * Implicit values 0 to 5, equal to GameResultChangeGameType's first six members.
 */
namespace Zentenix.Result
{
    public enum GameResultCutInType
    {
        None,
        Winning,
        Magic,
        Perfect,
        NoHitter,
        Update,
    }
}
