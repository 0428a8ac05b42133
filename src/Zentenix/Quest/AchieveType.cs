/*
 * Four achievement kinds with explicit values 0 to 3; Result is the default value.
 */
namespace Zentenix.Quest
{
    public enum AchieveType
    {
        Result              = 0, // リザルド
        HomeTown            = 1, // ホームタウン
        Alubum              = 2, // アルバム
        Another             = 3, // その他
    }
}
