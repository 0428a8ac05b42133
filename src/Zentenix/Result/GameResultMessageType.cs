/*
 * Win, Lose or Draw, or Yet; None is an alias sharing Yet's value 0.
 */
namespace Zentenix.Result
{
    public enum GameResultMessageType
    {
        Yet  = 0,
        Win  = 1,
        Lose = 2,
        Draw = 3,
        None = Yet,
    }
}
