/*
 * Defines message kinds in which Goal, Entry and Succeed are aliases of Begin, Select and End.
 */
namespace Zentenix.Define
{
    public class BeginnersLeagueEvent
    {
        // メッセージ種別
        public enum MessageType
        {
            Begin = 0,      // アタックレベル開始
            Select = 1,     // セレクト・イベントセレクト
            End = 2,        // 上記でのしめメッセージ
            Goal = Begin,
            Entry = Select,
            Succeed = End,
            /// <summary>
            /// Values 3 to 5 are left unnamed.
            /// </summary>
            MessageOn = 6,
            MessageOff = 7,
        }
    }
}
