namespace Zentenix.Pennant
{
    /// <summary>
    /// Series codes the pennant record requests send in gameSeries. DayGame asks for the games
    /// of one day (the request's day field); the beginner-season pages send this code, 2, with
    /// the chosen day directly, and the request methods switch to it whenever a day is given.
    /// </summary>
    public enum PennantLengueType
    {
        DayGame = 2,    // 日別
    }
}
