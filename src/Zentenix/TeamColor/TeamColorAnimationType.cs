/*
 * Same five names and values 1 to 5 as PennantSceneAnimationType; no member is zero.
 */
namespace Zentenix.TeamColor {
    public enum TeamColorAnimationType {
        FadeIn = 1,         // フェードインのカットイン
        FadeOut,            // フェードアウトのカットイン
        OpenRecord,         // 記録表示
        FadeOutSchedulePennant, // スケジュールペナントが消える
        ScoreBoardOpen,     // スコアボードが開く
    }
}
