/*
 * Three game list animation variants, 0 to 2; the standard list is 0, the default value.
 */
namespace Zentenix.Pennant
{
    // ゲームリストのアニメーション
    public enum SetGameListAnimationType
    {
        StandardGameList         = 0, // 通常のゲームリスト
        ClimaxTournamentGameList = 1, // クライマックストーナメントのゲームリスト
        ChampionSeriesGameList   = 2, // CSのゲームリスト
    }
}
