namespace Zentenix.Define
{
    /// <summary>
    /// Event log ids (eventlog.eventId) that the log screen treats specially, by menu.
    /// </summary>
    public class TextEventId
    {
        /// <summary>
        /// Official (owner) menu.
        /// </summary>
        public enum OfficialMenu {
            /** オーナーグレード昇格 (TextEventLogTable の 20045) */
            OfficialOwnerGradeUpId = 20045
        }

        /// <summary>
        /// Friend support. The level-up entry adds "and item" to the support level text.
        /// </summary>
        public enum FriendSupport {
            /** 応援レベルアップ (アイテム付き) */
            LevelUp = 20046
        }
    }
}
