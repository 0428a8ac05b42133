namespace Zentenix.Pennant
{
    /// <summary>
    /// Starts at 1 and counts up; inserting a member renumbers every scene after it. None (0)
    /// is the value before the first page is shown.
    /// </summary>
    public enum PennantSceneType
    {
        None                    = 0,       // 未表示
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
