namespace Zentenix.Define
{
    /// <summary>
    /// Event choice kinds, with values shared with the server.
    /// </summary>
    public class EventChoice
    {
        /// <summary>
        /// Has no state.
        /// </summary>
        public EventChoice()
        {
        }

        /// <summary>
        /// Kind of payload a choice carries.
        /// </summary>
        public enum Choice {
            /** YP:yp_num */
            Yp = 1,
            /** （テキスト）texts */
            Text = 2,
            /** 選手（友達）id */
            Player = 3,
            Item = Yp
        }

        /// <summary>
        /// How the choice is presented.
        /// </summary>
        public enum Type {
            /** YP付与 */
            Yp = 1,
            /** 選択式 */
            Select = 2,
            /** 演出付きでイベント選択肢へ遷移 */
            Adv = 3,
            SelectPlayer = 4,
            NormalOrder = 5,
            ItemIncentive = 6
        }

        /// <summary>
        /// Kind of payload an item of a SelectPlayer choice carries: Text and PlayerId as in Choice,
        /// OriginalPlayerId on the next free number.
        /// </summary>
        public enum EventSelectType {
            Text = (int)Choice.Text,
            PlayerId = (int)Choice.Player,
            OriginalPlayerId = 5
        }
    }
}
