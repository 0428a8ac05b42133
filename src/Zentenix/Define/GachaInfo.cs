/*
 * Declares gacha detail, display, option, type and user type codes. DetailOpenStatus has the same
 * 0 to 2 members as ExciteMatchEvent.DetailOpenStatus plus Dreamscout at 3, but the two are
 * separate types and compare only after a cast. Type and UserType start at 1, so their default 0
 * has no name.
 */
namespace Zentenix.Define
{
    public class GachaInfo
    {
        public GachaInfo()
        {
        }

        public enum DetailOpenStatus {
            /** なし */
            None = 0,
            /** web */
            Web = 1,
            /** ダイアログ */
            Dialog = 2,
            /** ドリームスカウト */
            Dreamscout = 3
        }

        public enum NoPlayCoutDispType {
            /** なし */
            None = 0,
            /** 圧迫表示 */
            LowPriority = 1,
            /** 非表示 */
            Hide = 2
        }

        public enum Option {
            /** 無し */
            None = 0,
            /** ファンクラブ */
            Fanclub = 1
        }

        public enum Type {
            /** スカウト */
            ItemYp = 1,
            /** 特別応援 */
            Item = 2
        }

        public enum UserType {
            /** 全員 */
            All = 1,
            /** 新規ユーザー */
            New = 2,
            /** カムバック */
            ComeBack = 3,
            /** プラチナ */
            Platinum = 4,
            /** 課金者以外 */
            NoCharges = 5
        }
    }
}
