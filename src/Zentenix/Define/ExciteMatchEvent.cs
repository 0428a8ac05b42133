/*
 * Declares DetailOpenStatus, how a detail view opens: none at 0, web at 1 and dialog at 2.
 */
namespace Zentenix.Define
{
    public class ExciteMatchEvent
    {
        public ExciteMatchEvent()
        {
        }

        public enum DetailOpenStatus {
            /** なし */
            None = 0,
            /** web */
            Web = 1,
            /** ダイアログ */
            Dialog = 2
        }
    }
}
