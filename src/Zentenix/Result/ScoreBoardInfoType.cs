/*
 * Scoreboard info kinds: None is 0, then 1 to 13 in order; inserting a member renumbers all later
 * ones.
 */
namespace Zentenix.Result
{
    public enum ScoreBoardInfoType
    {
        None = 0,
        Winning,
        Perfect,
        NoHitter,
        Magic,
        Successive,
        HomerunUpdate,
        RBIUpdate,
        SteelUpdate,
        HitUpdate,
        WinCountUpdate,
        StruckUpdate,
        SaveUpdate,
        HpUpdate,
    }
}
