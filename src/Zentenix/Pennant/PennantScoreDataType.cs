/*
 * Score data kinds with explicit values 0 to 3; Pennant is 0, the default value.
 */
namespace Zentenix.Pennant
{
    public enum PennantScoreDataType
    {
        Pennant              = 0,
        ClimaxTournament     = 1, // CLIMAXトーナメント
        ChampionSeries       = 2, // CS
        FriendlyMatch        = 3, // TestMatch
    }
}
