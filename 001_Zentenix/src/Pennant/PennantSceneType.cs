namespace Zentenix.Pennant
{
    /// <summary>
    /// Starts at 1 and counts up; inserting a member renumbers every scene after it.
    /// </summary>
    public enum PennantSceneType
    {
        Schedule                = 1,       // スケジュール
        Ranking,                           // ペナント
        TeamResult,                        // チーム個人記録
        PlayerResult,                      // チーム個人記録
        ExcellentResult,                   // 個人優秀成績
        MatchResult,                       // 対戦成績
        RankMovement,                      // 順位変動
        MvpResult,                         // 殊勲プレイヤー一覧
    }
}
