/*
 * Eight result list kinds numbered 0 to 7 explicitly; Collective is the default value.
 */
namespace Zentenix.Result
{
    public enum ResultListDataType
    {
        Collective = 0,
        Today      = 1,
        Climax1st  = 2,
        Climax2nd  = 3,
        Climax3rd  = 4,
        ClimaxCol  = 5,
        Champion   = 6,
        ChampionCol= 7,
    }
}
