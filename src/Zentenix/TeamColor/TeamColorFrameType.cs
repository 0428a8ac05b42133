/*
 * Frame kinds with explicit values 1 to 3; the default 0 matches no member.
 */
namespace Zentenix.TeamColor
{
    public enum TeamColorFrameType
    {
        Free     = 1, // チーム選択
        Platinum = 2, // プラチナチームの場合
        Ticket   = 3, // ガチャチケット使用
    }
}
