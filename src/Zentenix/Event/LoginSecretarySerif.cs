/*
 * Maps ascending integer keys to login greeting text IDs.
 */
namespace Zentenix.Event
{
	public class LoginSecretarySerif
	{        
        /// <summary>
        /// Keys 0 and 23 both give the night text; 5, 11 and 17 give morning, afternoon and
        /// evening.
        /// </summary>
        public static readonly RankSelector<int, string> loginSecretarySerifSelector = new RankSelector<int, string>()
        {
            {
                // 深夜
                0, TextId.Secretary_Login_Night
            },
            {
                // 朝
                5, TextId.Secretary_Login_Morning
            },
            {
                // 昼
                11, TextId.Secretary_Login_Afternoon
            },
            {
                // 夜
                17, TextId.Secretary_Login_Evening
            },
            {
                // 深夜
                23, TextId.Secretary_Login_Night
            }
        };
	}
}
