/*
 * Declares the button, currency and reset types for gacha details. Every enum here starts at 1
 * with no zero member, so a default-initialised value names none of them and ToString prints 0.
 */
namespace Zentenix.Define
{
    public class GachaDetail
    {
        public GachaDetail()
        {
        }

        public enum ButtonType {
            /** A */
            AButton = 1,
            /** B */
            BButton = 2
        }

        public enum CurrencyType {
            /** ドリームコインのみ */
            OnlySc = 1,
            /** ドリームコインまたはガチャチケット */
            ScTicket = 2,
            /** ガチャチケットのみ */
            OnlyTicket = 3
        }

        public enum ResetType {
            /** リセット不許可 */
            NoReset = 1,
            /** リセット許可 */
            Reset = 2,
            /** 都度リセット */
            EveryTimeReset = 3,
            /** カムバックガチャ */
            Comeback = 4
        }
    }
}
