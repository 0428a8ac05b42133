/*
 * Holds shared training constants and lenient parsers. These are a table from condition values to
 * icon names, and int and float parsers that return a caller-given default instead of throwing
 * when the text does not convert.
 */
using System.Collections.Generic;

namespace Zentenix.Training
{
    public class TrainingDefines
    {

        public const float SpecialTrainingResultIntervalSeconds = 0.3f;	//演出中のSE鳴らす間隔時間

        /// <summary>
        /// 調子コンディションコマアイコン
        /// </summary>
        public static readonly Dictionary<int, string> ConditionIconName = new Dictionary<int, string>() {
            { 0, "UIParts_icon_condition_5" },
            { 1, "UIParts_icon_condition_4" },
            { 2, "UIParts_icon_condition_3" },
            { 3, "UIParts_icon_condition_2" },
            { 4, "UIParts_icon_condition_1" },
            { -1, "UIParts_icon_condition_5" },
        };
        
        /// <summary>
        /// コンバート失敗したら任意の数を入れとく
        /// </summary>
        /// <param name="num"></param>
        /// <param name="dNum"></param>
        /// <returns></returns>
        public static int IntParseCheck(string num, int dNum)
        {

            int ret = dNum;

            bool check = true;
            
            // Only ASCII digits pass this check. A sign, space or decimal point, as in "-5" or
            // "1.0", makes the method return dNum. num must not be null, because it is enumerated
            // here before anything else.
            foreach(char c in num)
            {
                if(c < '0' || '9' < c)
                {
                    check = false;
                    break;
                }
            }

            // An empty string passes the loop unchecked, so it is rejected separately and yields
            // dNum.
            if(num.Length == 0)
            {
                check = false;
            }

            int retNum;
            // TryParse still guards against overflow: "99999999999" passes the digit check but
            // fails parsing, which leaves ret at dNum.
            if(check && int.TryParse(num,out retNum))
            {
                ret = retNum;
            }

            return ret;
        }

        /// <summary>
        /// コンバート失敗したら任意の数を入れとく
        /// </summary>
        /// <param name="num"></param>
        /// <param name="dNum"></param>
        /// <returns></returns>
        public static float FloatParseCheck(string num, float dNum)
        {

            float retNum;
            // There is no digit pre-check here, so signs, decimals and exponents are accepted as
            // float.TryParse allows for the current culture. Null or unparsable text returns dNum.
            if (float.TryParse(num, out retNum))
            {
                return retNum;
            }

            return dNum;
        }
    }
}
