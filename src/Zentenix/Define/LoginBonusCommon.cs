/*
 * Declares who may receive a login bonus, by condition and by membership kind, and the receipt
 * state of each reward item. All three enums start with None or NotGot at 0.
 */
namespace Zentenix.Define
{
    public class LoginBonusCommon
    {
        public LoginBonusCommon()
        {
        }

        public enum CondType {
            /** 対象なし（無条件で受け取れる） */
            None = 0,
            /** ビギナーのみ受け取れる */
            Beginner = 1,
            /** 遷移中にカムバックの方のみ受け取れる */
            ReturnPerson = 2,
            /// <summary>
            /// Alias of ReturnPerson, 2.
            /// </summary>
            ComeBack = ReturnPerson
        }

        public enum MemberKind {
            /** 対象なし */
            None = 0,
            /** 通常のみ受け取れる */
            Normal = 1,
            /** プラチナのみ受け取れる */
            Platinum = 2
        }

        /// <summary>
        /// 報酬の受取状態 (LoginItemInfo.state; CommonConstant.LoginBonus.State と同じ値).
        /// </summary>
        public enum ItemState {
            NotGot = 0,
            Got = 1,
            Expiration = 2
        }
    }
}
