/*
 * Four quest kinds with explicit values 0 to 3; Rookie is the default value.
 */
namespace Zentenix.Quest {
    public enum QuestType {
        Rookie              = 0, // ルーキー
        Daily               = 1, // デイリー
        Pennant             = 2, // ペナント
        Achievements        = 3, // 実績
    }
}
