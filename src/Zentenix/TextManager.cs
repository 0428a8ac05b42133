/*
 * Resolves localized strings for the UI by looking up keys in CustomLocalization, filling in %%n%%
 * wildcards, and rewriting angle-bracket markup such as <BC=3>…</> into bracket tags for labels.
 * Wildcard values come from three places: a dictionary passed with the call, a shared int-keyed
 * dictionary that SetWildCard fills and that keeps its values between calls, or two values read
 * live from ApplicationModel. Awake must run before SetWildCard has any effect, because it creates
 * the shared dictionary. OnEnable then loads the first text tables, and LoadAddOnText adds more
 * later. The rest of the class consists of helpers that choose a text id from a table or switch
 * and pass it to GetText for positions, pitches, leagues, team names, rewards, ordinals, login age
 * and weekdays.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

namespace Zentenix
{
    //! 文字列管理クラス
    public class TextManager : MonoBehaviourSingleton<TextManager>
    {
        //! 数値
        public enum GameParameterType
        {
            /// <summary>
            /// Zero is the default value and has no case of its own in GetGameParamterText, so it
            /// falls to the default branch and prints the plain number.
            /// </summary>
            None = 0,
            //! 投影P.
            YP,
            //! 創S３.
            YC,
            //! オーナーレベル.
            OwnerLevel,
            //! 経験値
            ExperiencePoint,
            //! つくろ球.
            TsukuroTama,
            //! M.P.
            MP,
            //! チーム力
            TeamPower,
            //! 人口
            Population,
            //! 住みやすさ
            Life,
            //! 交通
            Traffic,
            //! 経済
            Economy,
            //! 娯楽
            Amusument
        }

        //! 言語判定フラグ
        public enum LangType
        {
            /// <summary>
            /// GetWildcardTextStanding treats None as Japanese, so callers can omit the language
            /// argument.
            /// </summary>
            None = 0,
            /// <summary>
            /// Japanese and Korean both build the standing through the COMM_RANKING text with
            /// WC424, so they produce the same output.
            /// </summary>
            Japanese,
            /// <summary>
            /// English is the only value that skips localization and builds an ordinal suffix in
            /// code.
            /// </summary>
            English,
            Korean
        }

        //! NPBチーム名 省略サイズ
        public enum NpbTeamNameType
        {
            /// <summary>
            /// LongJp is an alias of Long, so both names resolve to the same key 0 in
            /// m_npbTeamNameTypeToDictionaryTbl and return the same team-name text.
            /// </summary>
            Long = 0, LongJp = Long,
            /// <summary>
            /// The values run on from Long, so LongEng is 1 and MiddleA through MiddleC are 2, 3
            /// and 4.
            /// </summary>
            LongEng,
            MiddleA,
            MiddleB,
            MiddleC,
            /// <summary>
            /// Short is pinned to 5 explicitly, and ShortJp is an alias of it. Both select the
            /// short Japanese table.
            /// </summary>
            Short = 5, ShortJp = Short,
            /// <summary>
            /// ShortAlphabet takes 6 and Alphabet is an alias of it. A value outside 0–6 has no
            /// entry in the type-to-table map, so GetNpbTeamName returns its fallback text.
            /// </summary>
            ShortAlphabet, Alphabet = ShortAlphabet,
        }
        
        //! NPBチーム名データ
        private class NpbTeamNameData
        {
            /// <summary>
            /// Holds one team's name in each of the seven size variants, one field per
            /// NpbTeamNameType slot.
            /// </summary>
            public string LongJp;
            public string LongEng;
            public string MiddleA;
            public string MiddleB;
            public string MiddleC;
            public string ShortJp;
            public string ShortAlphabet;
            /// <summary>
            /// Copies the seven arguments into the fields in the order they are declared. No
            /// argument is checked or normalized.
            /// </summary>
            public NpbTeamNameData(
                string longJp, string longEng, string middleA, string middleB, string middleC, string shortJp, string shortAlphabet)
            {
                LongJp = longJp;
                LongEng = longEng;
                MiddleA = middleA;
                MiddleB = middleB;
                MiddleC = middleC;
                ShortJp = shortJp;
                ShortAlphabet = shortAlphabet;
            }
        }

        //! ワイルドカードディクショナリ
        private Dictionary<int, string> wildCardDict;

        //! デバッグ用にワイルドカードをDictionaryで流し込むか
        private bool DebugGetText = true;
        
        /// <summary>
        /// Maps the digit after "C=" in a &lt;BC=n&gt; or &lt;C=n&gt; tag to a six-digit hex
        /// string, which ConvertHtmlTag inserts as "[hex]". Only keys "1" to "6" exist. Any other
        /// digit keeps the bold or colour tag but adds no colour code.
        /// </summary>
        static Dictionary<string, string> tagColor = new Dictionary<string, string>()
        {
            {"1","ff2828"},
            {"2","27cbfa"},
            {"3","fea53c"},
            {"4","e752e5"},
            {"5","ffe65b"},
            {"6","5bffae"},
        };

        //! ペナントクラステキスト情報
        private static Dictionary<int, string> PennantClassNameTextTable = new Dictionary<int, string>
        {
            { 1, TextId.PENNANT_CLASS_D },
            { 2, TextId.PENNANT_CLASS_C },
            { 3, TextId.PENNANT_CLASS_B },
            { 4, TextId.PENNANT_CLASS_A },
            { 5, TextId.PENNANT_CLASS_S },
            { 6, TextId.PENNANT_CLASS_SS },
        };

        /// <summary>
        /// Lists the wildcards whose substituted value ConvertWildCardAutoColored wraps in the
        /// reward tag &lt;BC=3&gt;…&lt;/&gt;. Lookup uses Array.IndexOf, which is a linear scan, so
        /// the order here does not matter, and a duplicate entry would change nothing.
        /// </summary>
        private static TextWildCard[] m_coloredWildcardList =
        {
            TextWildCard.WC207,
            TextWildCard.WC58,
            TextWildCard.WC60,
            TextWildCard.WC54,
            TextWildCard.WC251,
            TextWildCard.WC63,
            TextWildCard.WC27,
            TextWildCard.WC21,
            TextWildCard.WC20,
            TextWildCard.WC76,
            TextWildCard.WC30,
            TextWildCard.WC6,
            TextWildCard.WC71,
            TextWildCard.WC65,
            TextWildCard.WC28,
            TextWildCard.WC59,
            TextWildCard.WC378,
            TextWildCard.WC4,
            TextWildCard.WC263,
            TextWildCard.WC24,
            TextWildCard.WC360,
            TextWildCard.WC67,
            TextWildCard.WC66,
            TextWildCard.WC630,
            TextWildCard.WC631,
            TextWildCard.WC633,
            TextWildCard.WC175,
            TextWildCard.WC101,
            TextWildCard.WC269,
            TextWildCard.WC2,
            TextWildCard.WC70,
            TextWildCard.WC7,
            TextWildCard.WC26,
            TextWildCard.WC99,
            TextWildCard.WC104,
            TextWildCard.WC246,
            TextWildCard.WC247,
            TextWildCard.WC16,
            TextWildCard.WC53,
            TextWildCard.WC64,
            TextWildCard.WC56,
            TextWildCard.WC627,
            TextWildCard.WC632,
            TextWildCard.WC55,
            TextWildCard.WC107,
            TextWildCard.WC5,
            TextWildCard.WC62,
            TextWildCard.WC69,
            TextWildCard.WC61,
            TextWildCard.WC367,
            TextWildCard.WC369,
            TextWildCard.WC368,
            TextWildCard.WC626,
            TextWildCard.WC297,
            TextWildCard.WC298,
            TextWildCard.WC1,
        };

        //! ポジションIDからテキストIDへの変換テーブル
        private static Dictionary<ConstBaseballCommon.PosId, string> m_posIdToTextTbl = new Dictionary<ConstBaseballCommon.PosId, string>
        {
            {ConstBaseballCommon.PosId.None,       TextId.COMM_POSITION_STARTING},
            {ConstBaseballCommon.PosId.Pitcher,     TextId.COMM_POSITION_STARTING},
            {ConstBaseballCommon.PosId.Catcher,     TextId.COMM_POSITION_CATCHER},
            {ConstBaseballCommon.PosId.First,       TextId.COMM_POSITION_FIRST},
            {ConstBaseballCommon.PosId.Second,      TextId.COMM_POSITION_SECOND},
            {ConstBaseballCommon.PosId.Third,       TextId.COMM_POSITION_THIRD},
            {ConstBaseballCommon.PosId.Shortstop,    TextId.COMM_POSITION_SHORT},
            {ConstBaseballCommon.PosId.Left,        TextId.COMM_POSITION_LEFT},
            {ConstBaseballCommon.PosId.Center,      TextId.COMM_POSITION_CENTER},
            {ConstBaseballCommon.PosId.Right,       TextId.COMM_POSITION_RIGHT},
            {ConstBaseballCommon.PosId.FielderNum, TextId.COMM_POSITION_DESIGNEATED_HITTER},
        };

        //! NPB球団ID→球団名テキストテーブル
        private static Dictionary<Zentenix.Define.CommonDefine.BaseballTeamType, string> npbIdToTeamShortNameTbl = new Dictionary<Zentenix.Define.CommonDefine.BaseballTeamType, string>
        {
            {Zentenix.Define.CommonDefine.BaseballTeamType.Seibu,       TextId.NPBTEAMDATA_SEIBU_SHORT},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Softbank,    TextId.NPBTEAMDATA_SOFTBANK_SHORT},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Nippon,      TextId.NPBTEAMDATA_NIPPONHAM_SHORT},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Lotte,       TextId.NPBTEAMDATA_LOTTE_SHORT},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Orix,        TextId.NPBTEAMDATA_ORIX_SHORT},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Rakuten,     TextId.NPBTEAMDATA_RAKUTEN_SHORT},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Chunichi,    TextId.NPBTEAMDATA_CHUNICHI_SHORT},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Yakult,      TextId.NPBTEAMDATA_YAKULT_SHORT},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Yomiuri,     TextId.NPBTEAMDATA_YOMIURI_SHORT},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Hanshin,     TextId.NPBTEAMDATA_HANSHIN_SHORT},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Toyo,        TextId.NPBTEAMDATA_TOYO_SHORT},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Dena,        TextId.NPBTEAMDATA_DENA_SHORT},
        };

        //! NPB球団ID→球団名テキストテーブル
        private static Dictionary<Zentenix.Define.CommonDefine.BaseballTeamType, string> npbIdToTeamNameTbl = new Dictionary<Zentenix.Define.CommonDefine.BaseballTeamType, string>
        {
            {Zentenix.Define.CommonDefine.BaseballTeamType.Seibu,       TextId.NPBTEAMDATA_SEIBU_FULL},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Softbank,    TextId.NPBTEAMDATA_SOFTBANK_FULL},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Nippon,      TextId.NPBTEAMDATA_NIPPONHAM_FULL},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Lotte,       TextId.NPBTEAMDATA_LOTTE_FULL},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Orix,        TextId.NPBTEAMDATA_ORIX_FULL},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Rakuten,     TextId.NPBTEAMDATA_RAKUTEN_FULL},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Chunichi,    TextId.NPBTEAMDATA_CHUNICHI_FULL},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Yakult,      TextId.NPBTEAMDATA_YAKULT_FULL},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Yomiuri,     TextId.NPBTEAMDATA_YOMIURI_FULL},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Hanshin,     TextId.NPBTEAMDATA_HANSHIN_FULL},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Toyo,        TextId.NPBTEAMDATA_TOYO_FULL},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Dena,        TextId.NPBTEAMDATA_DENA_FULL},
        };

        //! NPBチームIDから長いチーム名JP_textIdへの変換テーブル
        private static Dictionary<Zentenix.Define.CommonDefine.BaseballTeamType, string> m_npbIdToLongTeamNameTextIdTbl = new Dictionary<Zentenix.Define.CommonDefine.BaseballTeamType, string>
        {
            {Zentenix.Define.CommonDefine.BaseballTeamType.Seibu,       TextId.NPB_NAME_LONG_JP_LIONS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Softbank,    TextId.NPB_NAME_LONG_JP_HAWKS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Nippon,      TextId.NPB_NAME_LONG_JP_FIGHTERS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Lotte,       TextId.NPB_NAME_LONG_JP_MARINES},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Orix,        TextId.NPB_NAME_LONG_JP_BUFFALOES},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Rakuten,     TextId.NPB_NAME_LONG_JP_EAGLES},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Chunichi,    TextId.NPB_NAME_LONG_JP_DRAGONS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Yakult,      TextId.NPB_NAME_LONG_JP_SWALLOWS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Yomiuri,     TextId.NPB_NAME_LONG_JP_GIANTS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Hanshin,     TextId.NPB_NAME_LONG_JP_TIGERS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Toyo,        TextId.NPB_NAME_LONG_JP_CARPS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Dena,        TextId.NPB_NAME_LONG_JP_BAYSTARS},
        };

        //! NPBチームIDから長いチーム名ENG_textIdへの変換テーブル
        private static Dictionary<Zentenix.Define.CommonDefine.BaseballTeamType, string> m_npbIdToLongEngTeamNameTextIdTbl = new Dictionary<Zentenix.Define.CommonDefine.BaseballTeamType, string>
        {
            {Zentenix.Define.CommonDefine.BaseballTeamType.Seibu,       TextId.NPB_NAME_LONG_ENG_LIONS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Softbank,    TextId.NPB_NAME_LONG_ENG_HAWKS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Nippon,      TextId.NPB_NAME_LONG_ENG_FIGHTERS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Lotte,       TextId.NPB_NAME_LONG_ENG_MARINES},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Orix,        TextId.NPB_NAME_LONG_ENG_BUFFALOES},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Rakuten,     TextId.NPB_NAME_LONG_ENG_EAGLES},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Chunichi,    TextId.NPB_NAME_LONG_ENG_DRAGONS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Yakult,      TextId.NPB_NAME_LONG_ENG_SWALLOWS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Yomiuri,     TextId.NPB_NAME_LONG_ENG_GIANTS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Hanshin,     TextId.NPB_NAME_LONG_ENG_TIGERS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Toyo,        TextId.NPB_NAME_LONG_ENG_CARPS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Dena,        TextId.NPB_NAME_LONG_ENG_BAYSTARS},
        };

        //! NPBチームIDから中長いチーム名A_textIdへの変換テーブル
        private static Dictionary<Zentenix.Define.CommonDefine.BaseballTeamType, string> m_npbIdToMiddleATeamNameTextIdTbl = new Dictionary<Zentenix.Define.CommonDefine.BaseballTeamType, string>
        {
            {Zentenix.Define.CommonDefine.BaseballTeamType.Seibu,       TextId.NPB_NAME_MIDDLE_A_LIONS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Softbank,    TextId.NPB_NAME_MIDDLE_A_HAWKS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Nippon,      TextId.NPB_NAME_MIDDLE_A_FIGHTERS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Lotte,       TextId.NPB_NAME_MIDDLE_A_MARINES},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Orix,        TextId.NPB_NAME_MIDDLE_A_BUFFALOES},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Rakuten,     TextId.NPB_NAME_MIDDLE_A_EAGLES},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Chunichi,    TextId.NPB_NAME_MIDDLE_A_DRAGONS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Yakult,      TextId.NPB_NAME_MIDDLE_A_SWALLOWS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Yomiuri,     TextId.NPB_NAME_MIDDLE_A_GIANTS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Hanshin,     TextId.NPB_NAME_MIDDLE_A_TIGERS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Toyo,        TextId.NPB_NAME_MIDDLE_A_CARPS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Dena,        TextId.NPB_NAME_MIDDLE_A_BAYSTARS},
        };

        //! NPBチームIDから中長いチーム名B_textIdへの変換テーブル
        private static Dictionary<Zentenix.Define.CommonDefine.BaseballTeamType, string> m_npbIdToMiddleBTeamNameTextIdTbl = new Dictionary<Zentenix.Define.CommonDefine.BaseballTeamType, string>
        {
            {Zentenix.Define.CommonDefine.BaseballTeamType.Seibu,       TextId.NPB_NAME_MIDDLE_B_LIONS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Softbank,    TextId.NPB_NAME_MIDDLE_B_HAWKS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Nippon,      TextId.NPB_NAME_MIDDLE_B_FIGHTERS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Lotte,       TextId.NPB_NAME_MIDDLE_B_MARINES},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Orix,        TextId.NPB_NAME_MIDDLE_B_BUFFALOES},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Rakuten,     TextId.NPB_NAME_MIDDLE_B_EAGLES},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Chunichi,    TextId.NPB_NAME_MIDDLE_B_DRAGONS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Yakult,      TextId.NPB_NAME_MIDDLE_B_SWALLOWS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Yomiuri,     TextId.NPB_NAME_MIDDLE_B_GIANTS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Hanshin,     TextId.NPB_NAME_MIDDLE_B_TIGERS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Toyo,        TextId.NPB_NAME_MIDDLE_B_CARPS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Dena,        TextId.NPB_NAME_MIDDLE_B_BAYSTARS},
        };

        //! NPBチームIDから中長い球団名C_textIdへの変換テーブル
        private static Dictionary<Zentenix.Define.CommonDefine.BaseballTeamType, string> m_npbIdToMiddleCTeamNameTextIdTbl = new Dictionary<Zentenix.Define.CommonDefine.BaseballTeamType, string>
        {
            {Zentenix.Define.CommonDefine.BaseballTeamType.Seibu,       TextId.NPB_NAME_MIDDLE_C_LIONS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Softbank,    TextId.NPB_NAME_MIDDLE_C_HAWKS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Nippon,      TextId.NPB_NAME_MIDDLE_C_FIGHTERS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Lotte,       TextId.NPB_NAME_MIDDLE_C_MARINES},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Orix,        TextId.NPB_NAME_MIDDLE_C_BUFFALOES},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Rakuten,     TextId.NPB_NAME_MIDDLE_C_EAGLES},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Chunichi,    TextId.NPB_NAME_MIDDLE_C_DRAGONS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Yakult,      TextId.NPB_NAME_MIDDLE_C_SWALLOWS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Yomiuri,     TextId.NPB_NAME_MIDDLE_C_GIANTS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Hanshin,     TextId.NPB_NAME_MIDDLE_C_TIGERS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Toyo,        TextId.NPB_NAME_MIDDLE_C_CARPS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Dena,        TextId.NPB_NAME_MIDDLE_C_BAYSTARS},
        };

        //! NPBチームIDから短いチーム名JP_textIdへの変換テーブル
        private static Dictionary<Zentenix.Define.CommonDefine.BaseballTeamType, string> m_npbIdToShortTeamNameTextIdTbl = new Dictionary<Zentenix.Define.CommonDefine.BaseballTeamType, string>
        {
            {Zentenix.Define.CommonDefine.BaseballTeamType.Seibu,       TextId.NPB_NAME_SHORT_JP_LIONS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Softbank,    TextId.NPB_NAME_SHORT_JP_HAWKS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Nippon,      TextId.NPB_NAME_SHORT_JP_FIGHTERS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Lotte,       TextId.NPB_NAME_SHORT_JP_MARINES},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Orix,        TextId.NPB_NAME_SHORT_JP_BUFFALOES},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Rakuten,     TextId.NPB_NAME_SHORT_JP_EAGLES},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Chunichi,    TextId.NPB_NAME_SHORT_JP_DRAGONS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Yakult,      TextId.NPB_NAME_SHORT_JP_SWALLOWS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Yomiuri,     TextId.NPB_NAME_SHORT_JP_GIANTS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Hanshin,     TextId.NPB_NAME_SHORT_JP_TIGERS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Toyo,        TextId.NPB_NAME_SHORT_JP_CARPS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Dena,        TextId.NPB_NAME_SHORT_JP_BAYSTARS},
        };

        //! NPBチームIDから短いチーム名ALPHABET_textIdへの変換テーブル
        private static Dictionary<Zentenix.Define.CommonDefine.BaseballTeamType, string> m_npbIdToAlphabetTeamNameTextIdTbl = new Dictionary<Zentenix.Define.CommonDefine.BaseballTeamType, string>
        {
            {Zentenix.Define.CommonDefine.BaseballTeamType.Seibu,       TextId.NPB_NAME_SHORT_ALPHABET_LIONS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Softbank,    TextId.NPB_NAME_SHORT_ALPHABET_HAWKS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Nippon,      TextId.NPB_NAME_SHORT_ALPHABET_FIGHTERS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Lotte,       TextId.NPB_NAME_SHORT_ALPHABET_MARINES},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Orix,        TextId.NPB_NAME_SHORT_ALPHABET_BUFFALOES},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Rakuten,     TextId.NPB_NAME_SHORT_ALPHABET_EAGLES},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Chunichi,    TextId.NPB_NAME_SHORT_ALPHABET_DRAGONS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Yakult,      TextId.NPB_NAME_SHORT_ALPHABET_SWALLOWS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Yomiuri,     TextId.NPB_NAME_SHORT_ALPHABET_GIANTS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Hanshin,     TextId.NPB_NAME_SHORT_ALPHABET_TIGERS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Toyo,        TextId.NPB_NAME_SHORT_ALPHABET_CARPS},
            {Zentenix.Define.CommonDefine.BaseballTeamType.Dena,        TextId.NPB_NAME_SHORT_ALPHABET_BAYSTARS},
        };

        //! チーム名サイズ条件から辞書への変換テーブル
        private static Dictionary<NpbTeamNameType, Dictionary<Zentenix.Define.CommonDefine.BaseballTeamType, string>> m_npbTeamNameTypeToDictionaryTbl = new Dictionary<NpbTeamNameType, Dictionary<Zentenix.Define.CommonDefine.BaseballTeamType, string>>
        {
            {NpbTeamNameType.Long,      m_npbIdToLongTeamNameTextIdTbl},
            {NpbTeamNameType.LongEng,   m_npbIdToLongEngTeamNameTextIdTbl},
            {NpbTeamNameType.MiddleA,   m_npbIdToMiddleATeamNameTextIdTbl},
            {NpbTeamNameType.MiddleB,   m_npbIdToMiddleBTeamNameTextIdTbl},
            {NpbTeamNameType.MiddleC,   m_npbIdToMiddleCTeamNameTextIdTbl},
            {NpbTeamNameType.Short,     m_npbIdToShortTeamNameTextIdTbl},
            {NpbTeamNameType.ShortAlphabet,   m_npbIdToAlphabetTeamNameTextIdTbl},
        };

        //! アドオンテキストをロード済みかどうか
        public bool isLoadedAddOn { get; private set;}

        /// <summary>
        /// Unity runs Awake before OnEnable on the same object, so the shared wildcard dictionary
        /// exists before any text is loaded or requested.
        /// </summary>
        public override void Awake()
        {
            // The base singleton setup runs first, before this instance builds its own state.
            base.Awake();

            // Until this call wildCardDict is null, and SetWildCard silently ignores every write.
            InitWildCard();
            // Keeps the manager alive across scene loads, so shared wildcard values and loaded
            // tables carry over between scenes.
            DontDestroyOnLoad(gameObject);
        }

        //! Activeタイミングで最初にロードするテキストをLoad
        void OnEnable()
        {
            // OnEnable runs again each time the component is re-enabled, so these tables are
            // reloaded every time, not only once. Each file is read synchronously through
            // AssetLoader.ResourcesLoad.
            foreach (string str in DefaultLoadText.FirstText)
            {
                TextAsset tsv = AssetLoader.ResourcesLoad<TextAsset>(AssetLoader.Type.Text, str);
                // The true flag is passed on every load, so each file goes through
                // CustomLocalization the same way.
                CustomLocalization.LoadTSV(tsv, true);
            }
            
            // The language is set only after the first tables are loaded. It stays "japanese"
            // until ChangeLanguage changes it.
            CustomLocalization.language = "japanese";

        }

        //! アドオンテキストをLoad
        public Coroutine LoadAddOnText()
        {
            // Returns the coroutine so a caller can yield on it and wait until the add-on tables
            // are in CustomLocalization.
            return StartCoroutine(CoLoadAddOnText());
        }
        /// <summary>
        /// Loads each add-on file asynchronously with one loader, feeds each file into
        /// CustomLocalization, and then releases the loader's assets.
        /// </summary>
        private IEnumerator CoLoadAddOnText()
        {
            // The flag is set only after the whole loop finishes. Any call made after that returns
            // at once without loading.
            if (!isLoadedAddOn)
            {
                AssetLoader loader = AssetLoader.Create();
                foreach (string fileName in DefaultLoadText.AddOnText)
                {
                    // Waits for this file's load to finish before GetAsset reads it, so the files
                    // are added strictly in DefaultLoadText.AddOnText order.
                    yield return loader.LoadAsync<TextAsset>(AssetLoader.Type.Text, fileName);
                    var tsv = loader.GetAsset<TextAsset>();
                    CustomLocalization.LoadTSV(tsv, true);
                }

                // The text has already been passed to CustomLocalization at this point, so
                // releasing the TextAssets comes after every file has been read.
                loader.UnLoadAll();
                isLoadedAddOn = true;
            }
        }

        //! テキスト取得 %%0%% のようなワイルドカードで直接置き換え
        public string GetText(string key, bool lateReplaceWildCard = false)
        {
            // Uses the shared wildcard dictionary and model values, because no per-call dictionary
            // is passed.
            return GetTextWithTag(key, null, lateReplaceWildCard);
        }

        //! テキスト取得　htmlタグをUI用に変換
        public string GetTextWithTag(string key, Dictionary<TextWildCard, string> wildCardDictionary = null, bool lateReplaceWildCard = false)
        {
            // The order of wildcard substitution and tag conversion decides whether markup inside
            // a substituted value is converted.
            string result;
            if (wildCardDictionary != null)
            {
                // Takes the per-call path. Only wildcards present in wildCardDictionary are filled
                // there, and any other %%n%% token stays in the text unchanged.
                result = GetText(key, wildCardDictionary, lateReplaceWildCard);
            }
            else
            {
                // With late replacement, tags are converted before values are inserted, so a value
                // such as "<B>x</>" keeps its angle brackets as literal text.
                if (lateReplaceWildCard)
                {
                    result = GetFromLocalization(key);
                    result = ConvertHtmlTag(result);
                    result = ConvertWildCard(result);
                }
                else
                {
                    // Default order: values are inserted first, so any <B>, <C>, <BC> or <LINK>
                    // markup inside a value is converted along with the text.
                    result = GetFromLocalization(key);
                    result = ConvertWildCard(result);
                    result = ConvertHtmlTag(result);
                }
            }
            return result;
        }

        /// <summary>
        /// Works like GetTextWithTag, but values of wildcards listed in m_coloredWildcardList are
        /// wrapped in the reward tag before tags are converted.
        /// </summary>
        public string GetTextWithTagForSecretary(string key, Dictionary<TextWildCard, string> wildCardDictionary = null)
        {
            // These writes go to the shared dictionary and stay there after the call. Later
            // GetText calls without a dictionary will see these values for the same wildcards.
            if (wildCardDictionary != null)
            {
                foreach (var wildCard in wildCardDictionary.Keys)
                {
                    SetWildCard(wildCard, wildCardDictionary[wildCard]);
                }
            }

            string result = GetFromLocalization(key);
            // Wrapping happens before ConvertHtmlTag, so the <BC=3>…</> wrapper added here is
            // turned into bracket tags on the next line.
            result = ConvertWildCardAutoColored(result);
            result = ConvertHtmlTag(result);

            return result;
        }

        //! テキスト取得 
        public string GetText(string key, Dictionary<TextWildCard, string> wildCardDictionary, bool lateWildcardReplace = false)
        {
            // DebugGetText starts true and nothing in this class assigns it again, so the
            // per-call-dictionary branch is the one that runs.
            if (DebugGetText)
            {
                //一度ローカライズチェック
                string result = GetFromLocalization(key);

                // With late replacement, tags are converted first, so tag markup in dictionary
                // values is left as literal text.
                if (lateWildcardReplace)
                {
                    result = ConvertHtmlTag(result);
                }

                //テキスト変換
                MatchCollection matches = Regex.Matches(result, @"%%(\d*)%%");
                // String.Replace swaps every copy of the token at once. For "%%5%% of %%5%%" with
                // 5→"x", the first match yields "x of x", and the second match then finds nothing
                // left to replace.
                foreach (Match mat in matches)
                {
                    string wildcardvalue;
                    // The number is cast to TextWildCard without a range check, so any number is a
                    // valid lookup key.
                    int dictKey = int.Parse(mat.Groups[1].Value);

                    // A number that is not in the dictionary leaves its token in the text, because
                    // this path never reads the shared dictionary or the model.
                    if (wildCardDictionary.TryGetValue((TextWildCard)dictKey, out wildcardvalue))
                    {
                        result = result.Replace(mat.Value, wildcardvalue);
                    }
                }

                // Default order: tags are converted after values are inserted, so markup inside
                // values is converted.
                if (!lateWildcardReplace)
                {
                    result = ConvertHtmlTag(result);
                }

                return result;
            }
            else
            {
                // Copies every entry into the shared dictionary, where it stays after the call,
                // and then resolves through the shared-dictionary path.
                foreach (var wildCard in wildCardDictionary.Keys)
                {
                    SetWildCard(wildCard, wildCardDictionary[wildCard]);
                }

                //一度ローカライズチェック
                return GetText(key, lateWildcardReplace);
            }
        }

        //! いろいろ埋めた文言を取得
        public string ToPreformattedText(string str, Dictionary<TextWildCard, string> wildCardDictionary)
        {
            // Applies the per-call wildcard substitution and tag conversion to text the caller
            // already has, without looking anything up in localization.
            string result = str;

            //テキスト変換
            MatchCollection matches = Regex.Matches(result, @"%%(\d*)%%");
            // Same rules as GetText with a dictionary: unmatched numbers keep their token, and the
            // digits must parse as an int.
            foreach (Match mat in matches)
            {
                string wildcardvalue;
                int dictKey = int.Parse(mat.Groups[1].Value);

                if (wildCardDictionary.TryGetValue((TextWildCard)dictKey, out wildcardvalue))
                {
                    result = result.Replace(mat.Value, wildcardvalue);
                }
            }

            // Tags are always converted after substitution here, so markup inside values is
            // converted too.
            return ConvertHtmlTag(result);
        }

        //! ラベルのテキストセットまとめて
        public void SetTextToLabel(Dictionary<UILabel, string> labelDict)
        {
            // Each label gets the default-order result: lookup, then shared or model wildcards,
            // then tag conversion. The label's text is reassigned at each step.
            foreach (var keyValue in labelDict)
            {
                keyValue.Key.text = GetFromLocalization(keyValue.Value);
                keyValue.Key.text = ConvertWildCard(keyValue.Key.text);
                keyValue.Key.text = ConvertHtmlTag(keyValue.Key.text);
            }
        }

        //! 報酬用の色付きタグで囲む
        public string ConvertRewardText(string text)
        {
            // Tag colour 3 comes from the tagColor entry "3". For example, "x" becomes
            // "<BC=3>x</>", which ConvertHtmlTag turns into "[b][c][fea53c]x[-][/c][/b]".
            return "<BC=3>" + text + "</>";
        }

        //! ローカライズ
        string GetFromLocalization(string key)
        {
            // A null or empty key returns an empty string without calling CustomLocalization.
            string result = string.Empty;
            if (!string.IsNullOrEmpty(key))
            {
                result = CustomLocalization.Get(key);
            }

            return result;
        }

        //! ワイルドカードを置換する
        string ConvertWildCard(string str)
        {
            // Resolves each %%n%% token through the model first and then through the shared
            // dictionary. An unknown number resolves to an empty string, so its token is removed
            // from the text.
            string result = str;
            // This pattern has no capture group. The digits are recovered by deleting the % signs,
            // so "%%12%%" becomes 12.
            MatchCollection matches = Regex.Matches(str, @"%%\d*%%");
            foreach (Match mat in matches)
            {
                string rep = mat.Value.Replace("%", string.Empty);
                // Throws if the token has no digits ("%%%%") or if the number does not fit an int.
                int intKey = int.Parse(rep);
                //モデルからキーで取ってくるかディクショナリから取ってくるか
                string repKey = GetWildCardTextFromModel(intKey) ?? GetTextDataFromWhildCard(intKey);

                // Replace covers every copy of the token, so a repeated token is resolved once and
                // later matches of it find nothing to change.
                result = result.Replace(mat.Value, repKey);
            }
            return result;
        }

        //! ワイルドカードを置換する
        string ConvertWildCardAutoColored(string str)
        {
            // Same resolution as ConvertWildCard, plus a wrap in the reward tag when the wildcard
            // number appears in m_coloredWildcardList.
            string result = str;
            MatchCollection matches = Regex.Matches(str, @"%%\d*%%");
            foreach (Match mat in matches)
            {
                var matchedStr = mat.Value;
                string rep = matchedStr.Replace("%", string.Empty);
                int intKey = int.Parse(rep);
                //モデルからキーで取ってくるかディクショナリから取ってくるか
                string repKey = GetWildCardTextFromModel(intKey) ?? GetTextDataFromWhildCard(intKey);
                
                var wildcardValue = (TextWildCard)intKey;

                // The membership test uses the cast enum value, so a number matches only if it
                // equals one of the listed TextWildCard values.
                if (System.Array.IndexOf(m_coloredWildcardList, wildcardValue) >= 0)
                {
                    // The wrap also applies when the resolved value is empty, which leaves a tag
                    // pair with no text between the tags.
                    repKey = ConvertRewardText(repKey);
                }

                result = result.Replace(matchedStr, repKey);
            }

            return result;
        }

        //! ワイルドカードを置換する
        string GetTextDataFromWhildCard(int key)
        {
            // Reads from the shared dictionary that InitWildCard seeds and SetWildCard overwrites.
            // A key that is not present returns an empty string, never null.
            string result;
            if (wildCardDict.TryGetValue(key, out result))
            {
                return result;
            }

            return string.Empty;
        }

        //! タグを解釈してUILabel上で使用するタグに変換　大抵の場合GetTextしたときに呼ばれているから別の場所から呼ぶには注意
        public static string ConvertHtmlTag(string str)
        {
            //文章
            string convertStr = string.Empty;
            //拾ったタグの場所
            int pivotIntex = 0;
            //タグが見つかった場所
            int findIndex = 0;
            //置き換えタグ
            string rep;
            // repTag is declared outside the loop, so it keeps its last value until a recognized
            // tag sets it again.
            string repTag = string.Empty;
            //テンポラリ
            string tempStr;
            string tempstr2;

            //タグのスタック
            Stack<string> tagStack = new Stack<string>();

            // The lazy pattern matches each <…> span up to its first ">". Matches arrive in order,
            // left to right.
            MatchCollection mc = Regex.Matches(str, @"<.*?>");
            foreach (Match mat in mc)
            {
                rep = mat.Value;
                // Searching from the end of the previous tag finds this match at its own position,
                // because every match starts at or after that point.
                if ((findIndex = str.IndexOf(rep, pivotIntex)) >= 0)
                {
                    // Every tag except the bare closer "</>" counts as an opener and is pushed, so
                    // each "</>" can look up what it closes. A "</>" with nothing left on the
                    // stack makes Pop throw, so the closers in the text must balance its openers.
                    if (rep != "</>")
                    {
                        tagStack.Push(rep);
                        // "<BC" is tested before "<B" and "<C", because a <BC…> tag contains both
                        // shorter prefixes and would otherwise take the bold-only branch.
                        if (rep.IndexOf("<BC") >= 0)
                        {
                            repTag = "[b][c]";

                            MatchCollection colorMc = Regex.Matches(rep, @"C\=\d+");
                            if (colorMc.Count > 0)
                            {
                                // Substring(2) drops the "C=", so "<BC=3>" yields the key "3".
                                tempstr2 = colorMc[0].Value.Substring(2);
                                // A failed TryGetValue sets tempstr2 to null, but repTag keeps the
                                // plain "[b][c]" set above, so an unknown colour still gives bold
                                // and colour tags with no colour code.
                                if (tagColor.TryGetValue(tempstr2, out tempstr2))
                                {
                                    repTag = "[b][c][" + tempstr2 + "]";
                                }
                            }
                        }
                        else if (rep.IndexOf("<B") >= 0)
                        {
                            repTag = "[b]";
                        }
                        else if (rep.IndexOf("<C") >= 0)
                        {
                            repTag = "[c]";

                            MatchCollection colorMc = Regex.Matches(rep, @"C\=\d+");
                            if (colorMc.Count > 0)
                            {
                                tempstr2 = colorMc[0].Value.Substring(2);
                                if (tagColor.TryGetValue(tempstr2, out tempstr2))
                                {
                                    repTag = "[c][" + tempstr2 + "]";
                                }
                            }
                        }
                        else if (rep.IndexOf("<LINK") >= 0)
                        {
                            // After the brackets are removed, the text splits on spaces. "<LINK
                            // foo>" gives ["LINK","foo"] and the tag "[u][url=foo]". Only the
                            // second word is used.
                            tempStr = rep.Replace("<", string.Empty);
                            tempStr = tempStr.Replace(">", string.Empty);
                            string[] tempArr = tempStr.Split(' ');

                            if (tempArr.Length > 1)
                            {
                                repTag = "[u][url=" + tempArr[1] + "]";
                            }
                            else
                            {
                                repTag = "[u][url]";
                            }
                        }
                    }
                    else
                    {
                        // The closer is chosen from the matching opener, so "</>" after <C=2>
                        // becomes "[-][/c]" and after <B> becomes "[/b]".
                        tempStr = tagStack.Pop();
                        // The test order matches the opening side, so a <BC…> opener is closed by
                        // "[-][/c][/b]" and not by "[/b]".
                        if (tempStr.IndexOf("<BC") >= 0)
                        {
                            repTag = "[-][/c][/b]";
                        }
                        else if (tempStr.IndexOf("<B") >= 0)
                        {
                            repTag = "[/b]";
                        }
                        else if (tempStr.IndexOf("<C") >= 0)
                        {
                            repTag = "[-][/c]";
                        }
                        else if (tempStr.IndexOf("<LINK") >= 0)
                        {
                            repTag = "[/url][/u]";
                        }
                    }
                    // Copies the plain text between the previous tag and this one, then the
                    // replacement for the tag itself.
                    convertStr += str.Substring(pivotIntex, findIndex - pivotIntex);
                    convertStr += repTag;

                    // Moves the pivot to just past this tag. For "A<B>x</>", the pivot goes from 0
                    // to 4 after "<B>" and to 8 after "</>".
                    pivotIntex += findIndex - pivotIntex + rep.Length;
                }
            }
            // Appends whatever follows the last tag. With no tags at all, this copies the whole
            // input unchanged.
            convertStr += str.Substring(pivotIntex);

            return convertStr;
        }

        //! 黒タグ巻く
        public string ToBlack(string str)
        {
            // Wraps the text in a fixed colour tag followed by the "[-]" closer.
            return "[FFFFFF]" + str + "[-]";
        }

        //! カラータグ巻く
        public string WrapColorTag(string str,Color color)
        {
            // ToHtmlStringRGB gives six hex digits with no "#" and no alpha, so Color.red and "x"
            // produce "[FF0000]x[-]".
            return "["+ColorUtility.ToHtmlStringRGB(color) + "]" + str + "[-]";
        }

        //! 言語切り替え
        public void ChangeLanguage(string str)
        {
            // Only changes CustomLocalization's language. Strings that were already built are not
            // refreshed.
            CustomLocalization.language = str;
        }

        //! ワイルドカード差し替え
        public void SetWildCard(TextWildCard key, string str)
        {
            // Before Awake has run InitWildCard, the dictionary is null and the value is dropped
            // without any error.
            if (wildCardDict == null)
            {
                return;
            }

            // The indexer adds missing keys, so numbers outside the seeded 1–200 range are stored
            // too. Values stay until they are overwritten.
            wildCardDict[(int)key] = str;
        }

        //! ワイルドカード初期化
        void InitWildCard()
        {
            // Seeds keys 1 to 200 with default strings, so an unset wildcard in that range
            // resolves to its seeded value rather than an empty string. Any earlier values in the
            // shared dictionary are discarded.
            wildCardDict = new Dictionary<int, string>
            {
                { 1,	"dummyWC_1" },
                { 2,	"dummyWC_2" },
                { 3,	"dummyWC_3" },
                { 4,	"dummyWC_4" },
                { 5,	"dummyWC_5" },
                { 6,	"dummyWC_6" },
                { 7,	"dummyWC_7" },
                { 8,	"dummyWC_8" },
                { 9,	"dummyWC_9" },
                { 10,	"dummyWC_10" },
                { 11,	"dummyWC_11" },
                { 12,	"dummyWC_12" },
                { 13,	"dummyWC_13" },
                { 14,	"dummyWC_14" },
                { 15,	"dummyWC_15" },
                { 16,	"dummyWC_16" },
                { 17,	"dummyWC_17" },
                { 18,	"dummyWC_18" },
                { 19,	"dummyWC_19" },
                { 20,	"dummyWC_20" },
                { 21,	"dummyWC_21" },
                { 22,	"dummyWC_22" },
                { 23,	"dummyWC_23" },
                { 24,	"dummyWC_24" },
                { 25,	"dummyWC_25" },
                { 26,	"dummyWC_26" },
                { 27,	"dummyWC_27" },
                { 28,	"dummyWC_28" },
                { 29,	"dummyWC_29" },
                { 30,	"dummyWC_30" },
                { 31,	"dummyWC_31" },
                { 32,	"dummyWC_32" },
                { 33,	"dummyWC_33" },
                { 34,	"dummyWC_34" },
                { 35,	"dummyWC_35" },
                { 36,	"dummyWC_36" },
                { 37,	"dummyWC_37" },
                { 38,	"dummyWC_38" },
                { 39,	"dummyWC_39" },
                { 40,	"dummyWC_40" },
                { 41,	"dummyWC_41" },
                { 42,	"dummyWC_42" },
                { 43,	"dummyWC_43" },
                { 44,	"dummyWC_44" },
                { 45,	"dummyWC_45" },
                { 46,	"dummyWC_46" },
                { 47,	"dummyWC_47" },
                { 48,	"dummyWC_48" },
                { 49,	"dummyWC_49" },
                { 50,	"dummyWC_50" },
                { 51,	"dummyWC_51" },
                { 52,	"dummyWC_52" },
                { 53,	"dummyWC_53" },
                { 54,	"dummyWC_54" },
                { 55,	"dummyWC_55" },
                { 56,	"dummyWC_56" },
                { 57,	"dummyWC_57" },
                { 58,	"dummyWC_58" },
                { 59,	"dummyWC_59" },
                { 60,	"dummyWC_60" },
                { 61,	"dummyWC_61" },
                { 62,	"dummyWC_62" },
                { 63,	"dummyWC_63" },
                { 64,	"dummyWC_64" },
                { 65,	"dummyWC_65" },
                { 66,	"dummyWC_66" },
                { 67,	"dummyWC_67" },
                { 68,	"dummyWC_68" },
                { 69,	"dummyWC_69" },
                { 70,	"dummyWC_70" },
                { 71,	"dummyWC_71" },
                { 72,	"dummyWC_72" },
                { 73,	"dummyWC_73" },
                { 74,	"dummyWC_74" },
                { 75,	"dummyWC_75" },
                { 76,	"dummyWC_76" },
                { 77,	"dummyWC_77" },
                { 78,	"dummyWC_78" },
                { 79,	"dummyWC_79" },
                { 80,	"dummyWC_80" },
                { 81,	"dummyWC_81" },
                { 82,	"dummyWC_82" },
                { 83,	"dummyWC_83" },
                { 84,	"dummyWC_84" },
                { 85,	"dummyWC_85" },
                { 86,	"dummyWC_86" },
                { 87,	"dummyWC_87" },
                { 88,	"dummyWC_88" },
                { 89,	"dummyWC_89" },
                { 90,	"dummyWC_90" },
                { 91,	"dummyWC_91" },
                { 92,	"dummyWC_92" },
                { 93,	"dummyWC_93" },
                { 94,	"dummyWC_94" },
                { 95,	"dummyWC_95" },
                { 96,	"dummyWC_96" },
                { 97,	"dummyWC_97" },
                { 98,	"dummyWC_98" },
                { 99,	"dummyWC_99" },
                { 100,	"dummyWC_100" },
                { 101,	"dummyWC_101" },
                { 102,	"dummyWC_102" },
                { 103,	"dummyWC_103" },
                { 104,	"dummyWC_104" },
                { 105,	"dummyWC_105" },
                { 106,	"dummyWC_106" },
                { 107,	"dummyWC_107" },
                { 108,	"dummyWC_108" },
                { 109,	"dummyWC_109" },
                { 110,	"dummyWC_110" },
                { 111,	"dummyWC_111" },
                { 112,	"dummyWC_112" },
                { 113,	"dummyWC_113" },
                { 114,	"dummyWC_114" },
                { 115,	"dummyWC_115" },
                { 116,	"dummyWC_116" },
                { 117,	"dummyWC_117" },
                { 118,	"dummyWC_118" },
                { 119,	"dummyWC_119" },
                { 120,	"dummyWC_120" },
                { 121,	"dummyWC_121" },
                { 122,	"dummyWC_122" },
                { 123,	"dummyWC_123" },
                { 124,	"dummyWC_124" },
                { 125,	"dummyWC_125" },
                { 126,	"dummyWC_126" },
                { 127,	"dummyWC_127" },
                { 128,	"dummyWC_128" },
                { 129,	"dummyWC_129" },
                { 130,	"dummyWC_130" },
                { 131,	"dummyWC_131" },
                { 132,	"dummyWC_132" },
                { 133,	"dummyWC_133" },
                { 134,	"dummyWC_134" },
                { 135,	"dummyWC_135" },
                { 136,	"dummyWC_136" },
                { 137,	"dummyWC_137" },
                { 138,	"dummyWC_138" },
                { 139,	"dummyWC_139" },
                { 140,	"dummyWC_140" },
                { 141,	"dummyWC_141" },
                { 142,	"dummyWC_142" },
                { 143,	"dummyWC_143" },
                { 144,	"dummyWC_144" },
                { 145,	"dummyWC_145" },
                { 146,	"dummyWC_146" },
                { 147,	"dummyWC_147" },
                { 148,	"dummyWC_148" },
                { 149,	"dummyWC_149" },
                { 150,	"dummyWC_150" },
                { 151,	"dummyWC_151" },
                { 152,	"dummyWC_152" },
                { 153,	"dummyWC_153" },
                { 154,	"dummyWC_154" },
                { 155,	"dummyWC_155" },
                { 156,	"dummyWC_156" },
                { 157,	"dummyWC_157" },
                { 158,	"dummyWC_158" },
                { 159,	"dummyWC_159" },
                { 160,	"dummyWC_160" },
                { 161,	"dummyWC_161" },
                { 162,	"dummyWC_162" },
                { 163,	"dummyWC_163" },
                { 164,	"dummyWC_164" },
                { 165,	"dummyWC_165" },
                { 166,	"dummyWC_166" },
                { 167,	"dummyWC_167" },
                { 168,	"dummyWC_168" },
                { 169,	"dummyWC_169" },
                { 170,	"dummyWC_170" },
                { 171,	"dummyWC_171" },
                { 172,	"dummyWC_172" },
                { 173,	"dummyWC_173" },
                { 174,	"dummyWC_174" },
                { 175,	"dummyWC_175" },
                { 176,	"dummyWC_176" },
                { 177,	"dummyWC_177" },
                { 178,	"dummyWC_178" },
                { 179,	"dummyWC_179" },
                { 180,	"dummyWC_180" },
                { 181,	"dummyWC_181" },
                { 182,	"dummyWC_182" },
                { 183,	"dummyWC_183" },
                { 184,	"dummyWC_184" },
                { 185,	"dummyWC_185" },
                { 186,	"dummyWC_186" },
                { 187,	"dummyWC_187" },
                { 188,	"dummyWC_188" },
                { 189,	"dummyWC_189" },
                { 190,	"dummyWC_190" },
                { 191,	"dummyWC_191" },
                { 192,	"dummyWC_192" },
                { 193,	"dummyWC_193" },
                { 194,	"dummyWC_194" },
                { 195,	"dummyWC_195" },
                { 196,	"dummyWC_196" },
                { 197,	"dummyWC_197" },
                { 198,	"dummyWC_198" },
                { 199,	"dummyWC_199" },
                { 200,	"dummyWC_200" },
            };
        }

        //! モデルから取得できるワイルドカードを取ってくる
        string GetWildCardTextFromModel(int key)
        {
            // Only these two wildcards are read live from ApplicationModel each time. Every other
            // number returns null, so ConvertWildCard falls back to the shared dictionary.
            switch ((TextWildCard)key)
            {
                case TextWildCard.TEAM_PENNATN_DAYS:
                    return ApplicationModel.Instance.teamInfo.pennantDay.ToString();
                case TextWildCard.MY_USER_NAME:
                    return ApplicationModel.Instance.userInfo.ownerName;
                default:
                    return null;
            }
        }

        /// <summary>
        /// ポジション名取得
        /// </summary>
        /// <param name="rosterType">ロスタータイプ</param>
        public string GetPositionName(ConstBaseballCommon.RosterType rosterType)
        {
            // Maps a roster slot to its long position name. The three Mr slots share the reliever
            // text, and any unlisted slot returns an empty string.
            switch (rosterType)
            {
                case ConstBaseballCommon.RosterType.Sp:
					return GetText(TextId.COMM_POSITION_STARTING);
				case ConstBaseballCommon.RosterType.Mr1:
				case ConstBaseballCommon.RosterType.Mr2:
				case ConstBaseballCommon.RosterType.Mr3:
                    return GetText(TextId.COMM_POSITION_RELIEVER);
                case ConstBaseballCommon.RosterType.Su:
                    return GetText(TextId.COMM_POSITION_SETUPPER);
                case ConstBaseballCommon.RosterType.Cl:
					return GetText(TextId.COMM_POSITION_CLOSER);
                case ConstBaseballCommon.RosterType.Catcher:
                    return GetText(TextId.COMM_POSITION_CATCHER);
                case ConstBaseballCommon.RosterType.First:
					return GetText(TextId.COMM_POSITION_FIRST);
                case ConstBaseballCommon.RosterType.Second:
                    return GetText(TextId.COMM_POSITION_SECOND);
                case ConstBaseballCommon.RosterType.Shortstop:
                    return GetText(TextId.COMM_POSITION_SHORT);
                case ConstBaseballCommon.RosterType.Third:
                    return GetText(TextId.COMM_POSITION_THIRD);
                case ConstBaseballCommon.RosterType.Left:
					return GetText(TextId.COMM_POSITION_LEFT);
                case ConstBaseballCommon.RosterType.Center:
					return GetText(TextId.COMM_POSITION_CENTER);
                case ConstBaseballCommon.RosterType.Right:
                    return GetText(TextId.COMM_POSITION_RIGHT);
                case ConstBaseballCommon.RosterType.Dh:
					return GetText(TextId.COMM_POSITION_DESIGNEATED_HITTER);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// ポジション名取得
        /// </summary>
        /// <param name="posId">ポジションID</param>
        public string GetPositionName(ConstBaseballCommon.PosId posId)
        {
            // The PosId table maps both None and Pitcher to the starting-pitcher text, and
            // FielderNum to the designated-hitter text. An id that is not in the table returns an
            // empty string.
            string result = string.Empty;

            if (m_posIdToTextTbl.ContainsKey(posId))
            {
                result = GetText(m_posIdToTextTbl[posId]);
            }

            return result;
        }
        /// <summary>
        /// 短いポジション名取得
        /// </summary>
        /// <param name="posID">ロスタータイプ</param>
        public string GetPositionShortName(ConstBaseballCommon.RosterType posID)
        {
            // Only the Sp slot gives the short pitcher name. Mr, Su and Cl have no case here, so
            // they return an empty string.
            switch (posID)
            {
                case ConstBaseballCommon.RosterType.Sp:
					return GetText(TextId.COMM_SHORT_POSITION_PITCHER); 
                case ConstBaseballCommon.RosterType.Catcher:
					return GetText(TextId.COMM_SHORT_POSITION_CATCHER);
                case ConstBaseballCommon.RosterType.First:
					return GetText(TextId.COMM_SHORT_POSITION_FIRST);
                case ConstBaseballCommon.RosterType.Second:
					return GetText(TextId.COMM_SHORT_POSITION_SECOND);
                case ConstBaseballCommon.RosterType.Shortstop:
					return GetText(TextId.COMM_SHORT_POSITION_SHORT);
                case ConstBaseballCommon.RosterType.Third:
					return GetText(TextId.COMM_SHORT_POSITION_THIRD);
                case ConstBaseballCommon.RosterType.Left:
					return GetText(TextId.COMM_SHORT_POSITION_LEFT);
                case ConstBaseballCommon.RosterType.Center:
					return GetText(TextId.COMM_SHORT_POSITION_CENTER);
                case ConstBaseballCommon.RosterType.Right:
					return GetText(TextId.COMM_SHORT_POSITION_RIGHT);
                case ConstBaseballCommon.RosterType.Dh:                     
					return GetText(TextId.COMM_SHORT_POSITION_DH);
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// inning_stringの文字列取得
        /// </summary>
        public string GetInningString( int inningNo, ConstBaseballCommon.TeamSide team )
        {
            // The inning number goes into the shared dictionary and stays there after this call,
            // and the text that follows reads WC36 from it.
            SetWildCard(TextWildCard.WC36, inningNo.ToString());

            // The visitor side takes the first-half text, and every other side takes the
            // second-half text.
            if (team == ConstBaseballCommon.TeamSide.Visitor)
            {
                return GetText(TextId.PENNANT_INNING_FIRST_WC);
            }
            else
            {
                return GetText(TextId.PENNANT_INNING_SECOND_WC);
            }
        }

		/// <summary>
		/// 球種文字列取得
		/// </summary>
		public string GetTypeOfPitch( ConstBaseballCommon.BreakingBallType type )
		{
			// Each pitch type maps to one text id. A type without a case falls out of the switch
			// and returns an empty string.
			switch( type )
			{
			case ConstBaseballCommon.BreakingBallType.Straight:
				return GetText(TextId.COMM_BREAKING_BALL_STRAIGHT);
			case ConstBaseballCommon.BreakingBallType.Changeup:
				return GetText(TextId.COMM_BREAKING_BALL_CHANGEUP);
			case ConstBaseballCommon.BreakingBallType.Slider:
				return GetText(TextId.COMM_BREAKING_BALL_SLIDER);
			case ConstBaseballCommon.BreakingBallType.Shoot:
				return GetText(TextId.COMM_BREAKING_BALL_SHOOT);
			case ConstBaseballCommon.BreakingBallType.Curve:
				return GetText(TextId.COMM_BREAKING_BALL_CURVE);
			case ConstBaseballCommon.BreakingBallType.Slowcurve:
				return GetText(TextId.COMM_BREAKING_BALL_SLOWCURVE);
			case ConstBaseballCommon.BreakingBallType.Sinker:
				return GetText(TextId.COMM_BREAKING_BALL_SINKER);
			case ConstBaseballCommon.BreakingBallType.Screw:
				return GetText(TextId.COMM_BREAKING_BALL_SCREW);
            case ConstBaseballCommon.BreakingBallType.Fork:
				return GetText(TextId.COMM_BREAKING_BALL_FORK);
			case ConstBaseballCommon.BreakingBallType.Sff:
				return GetText(TextId.COMM_BREAKING_BALL_SFF);
			case ConstBaseballCommon.BreakingBallType.Vslider:
				return GetText(TextId.COMM_BREAKING_BALL_VERTICALSLIDER);
			case ConstBaseballCommon.BreakingBallType.Palm:
				return GetText(TextId.COMM_BREAKING_BALL_PALM);
			case ConstBaseballCommon.BreakingBallType.Knuckle:
				return GetText(TextId.COMM_BREAKING_BALL_KNUCKLE);
			case ConstBaseballCommon.BreakingBallType.Cutball:
				return GetText(TextId.COMM_BREAKING_BALL_CUTBALL);
			case ConstBaseballCommon.BreakingBallType.HighShoot:
				return GetText(TextId.COMM_BREAKING_BALL_FASTSHOOT);
			case ConstBaseballCommon.BreakingBallType.TwoSeam:
				return GetText(TextId.COMM_BREAKING_BALL_TWOSEAM);
			case ConstBaseballCommon.BreakingBallType.CircleChange:
				return GetText(TextId.COMM_BREAKING_BALL_CIRCLECHANGE);
			case ConstBaseballCommon.BreakingBallType.Drop:
				return GetText(TextId.COMM_BREAKING_BALL_DROP);
			case ConstBaseballCommon.BreakingBallType.HighSlider:
				return GetText(TextId.COMM_BREAKING_BALL_HARDSLIDER);
			default:
				break;
			}
            return string.Empty;
		}

		/// <summary>
		/// ペナントクラス名称取得 
		/// </summary>
        public string GetPennantClassName(Zentenix.Define.CommonDefine.League pennantClass)
		{
            string textIdData;
            // The League value is cast to int to index the table, which has keys 1 to 6 only. Any
            // other value logs a warning and returns an empty string.
            if (PennantClassNameTextTable.TryGetValue((int)pennantClass, out textIdData) == true)
            {
                // The full name is the class text followed by the PENNANT_CLASS suffix. The short
                // form below returns the class text alone.
                return GetText(textIdData) + GetText(TextId.PENNANT_CLASS);
            }

            Debug.LogWarning("ペナントクラス種別が異常 pennantClass=" + pennantClass);
            return string.Empty;
		}
		
		/// <summary>
		/// ペナントクラス省略名称取得
		/// </summary>
        public string GetPennantClassShortName(Zentenix.Define.CommonDefine.League pennantClass)
		{
            string textIdData;
            if (PennantClassNameTextTable.TryGetValue((int)pennantClass, out textIdData) == true)
            {
                return GetText(textIdData);
            }

            Debug.LogWarning("ペナントクラス種別が異常 pennantClass=" + pennantClass);
            return string.Empty;
		}

		/// <summary>
		/// リーグ名取得
		/// </summary>
		public string GetLeagueName( int LeagueNameId )
		{
			// Only ids 1 and 2 map to league names. Any other id returns an empty string.
			if( LeagueNameId == 1 )
			{
				return GetText(TextId.COMM_OCEAN_LEAGUE);
			}
			else if( LeagueNameId == 2 )
			{
				return GetText(TextId.COMM_MOUNTAIN_LEAGUE);
			}
			return string.Empty;
		}
				

		/// <summary>
		/// リーグ省略名取得
		/// </summary>
		public string GetLeagueShortName( int LeagueNameId )
		{
			// Uses the same 1 and 2 ids as GetLeagueName, but returns the short-name text ids.
			if( LeagueNameId == 1 )
			{
				return GetText(TextId.COMM_LEAGUE_SHORTNAME_OCEAN);
			}
			else if( LeagueNameId == 2 )
			{
				return GetText(TextId.COMM_LEAGUE_SHORTNAME_MOUNTAIN);
			}
			return string.Empty;
		}
		/// <summary>
		/// パラメータ文字列取得
		/// </summary>
		public static string GetGameParamterText(GameParameterType type, int value)
		{
			// Only YC is capped: 123456 becomes 99999 before formatting. Negative values and the
			// other types are not clamped.
			if (type == GameParameterType.YC)
			{
				value = Mathf.Min(value, 99999);
			}

			// The resource and town values go through StringConversion.CommaStyle. Experience,
			// team power and any unlisted type print the plain ToString() value.
			switch (type)
			{
				case GameParameterType.YP:
				case GameParameterType.YC:
				case GameParameterType.TsukuroTama:
				case GameParameterType.MP:
				case GameParameterType.Population:
				case GameParameterType.Life:
				case GameParameterType.Traffic:
				case GameParameterType.Economy:
				case GameParameterType.Amusument:
				{
					return StringConversion.CommaStyle(value);
				}
				case GameParameterType.ExperiencePoint:
				case GameParameterType.TeamPower:
				{
					return value.ToString();
				}
				default:
				{
					return value.ToString();
				}
			}
		}

        //! NPB球団IDから球団名取得
        public static string GetNPBTeamShortName(Zentenix.Define.CommonDefine.BaseballTeamType npbTeamId)
        {
			// Static, so it reaches the text through TextManager.Instance. A team type that is not
			// in the table returns an empty string.
			string result = string.Empty;

            if (npbIdToTeamShortNameTbl.ContainsKey(npbTeamId) == true)
            {
                string textId = npbIdToTeamShortNameTbl[npbTeamId];
                result = TextManager.Instance.GetText(textId);
            }

            return result;
        }

        //! NPB球団IDから球団名取得
        public static string GetNPBTeamName(Zentenix.Define.CommonDefine.BaseballTeamType npbTeamId)
        {
			// Same lookup as the short-name method, but through the full-name text table.
			string result = string.Empty;

            if (npbIdToTeamNameTbl.ContainsKey(npbTeamId) == true)
            {
                string textId = npbIdToTeamNameTbl[npbTeamId];
                result = TextManager.Instance.GetText(textId);
            }

            return result;
        }

        //! NPBチームIDとチーム名の省略タイプから球団名取得
        public static string GetNpbTeamName(Zentenix.Define.CommonDefine.BaseballTeamType npbTeamId, NpbTeamNameType nameType)
        {
            // A missing size type or team returns "????" here, unlike the other name lookups,
            // which return an empty string.
            string result = "????";
            // This local shadows the static short-name table with the same name. It holds
            // whichever table nameType selects, not the short-name table.
            Dictionary<Zentenix.Define.CommonDefine.BaseballTeamType, string> npbIdToTeamShortNameTbl = null;

            if (m_npbTeamNameTypeToDictionaryTbl.ContainsKey(nameType))
            {
                npbIdToTeamShortNameTbl = m_npbTeamNameTypeToDictionaryTbl[nameType];
                if (npbIdToTeamShortNameTbl != null)
                {
                    if (npbIdToTeamShortNameTbl.ContainsKey(npbTeamId))
                    {
                        string textId = npbIdToTeamShortNameTbl[npbTeamId];
                        result = TextManager.Instance.GetText(textId);
                    }
                }
            }

            return result;
        }
        
        //! ワイルドカード用文字列生成　（選手情報、シミュレーション用別途必要）
        public string GetWildcardTextStanding(int standing, LangType langType = LangType.None )
        {
            // None becomes Japanese before the switch, so the default argument goes through the
            // ranking text.
            if (langType == LangType.None)
            {
                langType = LangType.Japanese;
            }

            string wildVal = string.Empty;
            switch (langType)
            {
                case LangType.Japanese:
                    // The standing fills WC424 through the per-call dictionary, so the shared
                    // wildcard state is left alone.
                    wildVal = GetText(TextId.COMM_RANKING, new Dictionary<TextWildCard, string>() { { TextWildCard.WC424, standing.ToString() } });
                    break;
                case LangType.English:
                    wildVal = GetEnglishOrderNumberText(standing);
                    break;
                case LangType.Korean:
                    wildVal = GetText(TextId.COMM_RANKING, new Dictionary<TextWildCard, string>() { { TextWildCard.WC424, standing.ToString() } });
                    break;
            }
            return wildVal;
        }

        //! 序数テキストを返す
        public static string GetEnglishOrderNumberText(int orderNumber)
        {
            // This first formatted value is replaced further down before it is returned.
            string text = string.Format("{0}", orderNumber);

            // Ones and tens digits decide the suffix. 11, 12 and 13 have tens digit 1 and get
            // "th", while 21 gets "st", 112 gets "th" and 103 gets "rd".
            int firstDigit = orderNumber % 10;
            // For a negative number both remainders are zero or negative, so no "st/nd/rd" test
            // can pass and -1 becomes "-1th".
            int secondPlace = (orderNumber % 100) / 10;
            string postText = string.Empty;

            //1st, 2nd, 3rd
            if (firstDigit == 1 && secondPlace != 1)
            {
                postText = "st";
            }
            else if (firstDigit == 2 && secondPlace != 1)
            {
                postText = "nd";
            }
            else if (firstDigit == 3 && secondPlace != 1)
            {
                postText = "rd";
            }
            else
            {
                postText = "th";
            }

            text = string.Format("{0}{1}", orderNumber, postText);
            return text;
        }

        //! 指定文字数以上の文字列なら特定以降を短縮して返す　後ろを削る場合はreplase_strを空文字にしてください
        public static string GetShorteningString(string src_str, int max_length, string replase_str)
        {
            // A string no longer than max_length comes back unchanged.
            if(src_str.Length <= max_length)
            {
                return src_str;
            }

            // Keeps max_length minus the length of the suffix, so the result is exactly max_length
            // long. For example, "abcdefgh" with max 5 and "..." gives "ab...". The suffix must
            // not be longer than max_length, or Substring throws.
            string temp_str = src_str.Substring(0, max_length - replase_str.Length);
            temp_str += replase_str;
            return temp_str;
        }
        
        /// <summary>
        /// ログイン時間の文字取得
        /// </summary>
        public string GetLastLoginString(long lastAccessSec)
        {
            string lastLoginTime = string.Empty;
            // The thresholds are 60 seconds, 1 hour (3600), 1 day (86400) and 14 days (1209600).
            // Each band uses integer division, so 7199 seconds shows 1 hour, not 2.
            if (lastAccessSec < 60L)
            {
                lastLoginTime = GetText(TextId.OWNER_LOGIN_TIME_JUST_NOW);
            }
            else if (lastAccessSec < 3600L)
            {
                // The minute count fills WC215 through the per-call dictionary. For 150 seconds,
                // 150/60 gives 2.
                lastLoginTime = GetText(TextId.OWNER_LOGIN_TIME_MINUTE, new Dictionary<TextWildCard, string>() { { TextWildCard.WC215, (lastAccessSec / 60).ToString() } });
            }
            else if (lastAccessSec < 86400L)
            {
                lastLoginTime = GetText(TextId.OWNER_LOGIN_TIME_HOUR, new Dictionary<TextWildCard, string>() { { TextWildCard.WC216, (lastAccessSec / 3600).ToString() } });
            }
            else if (lastAccessSec < 1209600L)
            {
                lastLoginTime = GetText(TextId.OWNER_LOGIN_TIME_DAY, new Dictionary<TextWildCard, string>() { { TextWildCard.WC217, (lastAccessSec / 86400).ToString() } });
            }
            else
            {
                // Fourteen days or more gets a fixed text with no number.
                lastLoginTime = GetText(TextId.OWNER_LOGIN_TIME_14DAY_OVER);
            }
            // The last-login prefix is a separate text put in front of whichever age text was
            // chosen above.
            return GetText(TextId.OWNER_LAST_LOGIN) + lastLoginTime;
        }

        /// <summary>
        /// 報酬名称を取得
        /// </summary>
		public string GetRewardItemName(Zentenix.Define.CommonDefine.PresentType presentType, int itemId, int count)
		{
			string reward_name = null;
			// A present type with no case leaves reward_name as null, so callers can receive null
			// as well as text.
			switch (presentType) 
			{
				case Zentenix.Define.CommonDefine.PresentType.YP:
				{
					reward_name = GetRewardYPName( count );
					break;
				}
				case Zentenix.Define.CommonDefine.PresentType.YC:
				{
					// The YC present is named with the TsukuroTama wording and its WC382 wildcard.
					reward_name = GetRewardTsukuroTamaName( count );
					break;
				}
				case Zentenix.Define.CommonDefine.PresentType.ITEM:
				{
					// This calls the private two-argument overload of the same name, not this
					// method again.
					reward_name = GetRewardItemName( itemId, count );
					break;
				}
				case Zentenix.Define.CommonDefine.PresentType.PLAYER:
				{
					reward_name = GetRewardPlayerName( itemId, count );
					break;
				}
				case Zentenix.Define.CommonDefine.PresentType.MANAGER:
				{
					reward_name = GetRewardManagerName( itemId, count );
					break;
				}
				case Zentenix.Define.CommonDefine.PresentType.MP:
				{
                    reward_name = GetRewardSoulName(count);
                    break;
				}
                case Zentenix.Define.CommonDefine.PresentType.SPMP:
                {
                    reward_name = GetRewardSpSoulName(count);
                    break;
                }
                case Zentenix.Define.CommonDefine.PresentType.PENNANT_MEDAL:
                {
                    reward_name = GetRewardPennantMedalName(count);
                    break;
                }
                case Zentenix.Define.CommonDefine.PresentType.SPECIAL_ITEM:
                {
                    // The present type is passed through as the special-item spec id.
                    reward_name = GetRewardNameByPresentType(presentType, count);
                    break;
                }
			}

			return reward_name;
		}

		/// <summary>
		/// 選手情報を元に報酬名を取得
		/// </summary>
        private string GetRewardPlayerName(int item_id, int num)
        {
            string reward_name = null;

            // An unknown player id gives a null spec and a null name. No fallback text is used.
            var playerSpec = ApplicationModel.Instance.GetPlayerSpec(item_id);
            if (playerSpec != null)
            {
                // All three values go through the per-call dictionary: name in WC62, cost in WC76
                // and count in WC67.
                var wildcards = new Dictionary<TextWildCard, string>(){ 
                        { TextWildCard.WC62, playerSpec.FullName }, 
                        { TextWildCard.WC76, playerSpec.Cost.ToString() }, 
                        { TextWildCard.WC67, num.ToString() } };

                // Legend players get the legend reward text. Every other player type shares the
                // normal text.
                if (playerSpec.Type == Zentenix.Define.Player.PlayerType.Legend)
                {
                    reward_name = GetText(TextId.EVENT_FIGHTING_RANKING_REWARD_LEGEND_PLAYER, wildcards);
                }
                else
                {
                    reward_name = GetText(TextId.EVENT_FIGHTING_RANKING_REWARD_PLAYER, wildcards);
                }
            }
            return reward_name;
        }

        private string GetRewardManagerName(int item_id, int num)
        {
            string reward_name = null;

            // A missing manager spec returns null, as in the player case.
            var managerSpec = ApplicationModel.Instance.GetManagerSpec(item_id);
            if (managerSpec != null)
            {
                var wildcards = new Dictionary<TextWildCard, string>(){ 
                        { TextWildCard.WC351, managerSpec.FullName }, 
                        { TextWildCard.WC67, num.ToString() } };

                // ManagerType Legend (3) selects the legend text, and every other value uses the normal
                // manager text.
                if (managerSpec.ManagerType == (int)Define.CommonDefine.ManagerType.Legend)
                {
                    reward_name = GetText(TextId.EVENT_FIGHTING_RANKING_REWARD_LEGEND_MANAGER, wildcards);
                }
                else
                {
                    reward_name = GetText(TextId.EVENT_FIGHTING_RANKING_REWARD_MANAGER, wildcards);
                }
            }
            return reward_name;
        }

        /// <summary>
        /// Follows the same dispatch as GetRewardItemName, except players and managers use the
        /// achieved-reward variants, which carry a type or category wildcard.
        /// </summary>
        public string GetAchievedRewardItemName(Zentenix.Define.CommonDefine.PresentType presentType, int itemId, int count)
        {
            string reward_name = null;
            switch (presentType)
            {
                case Zentenix.Define.CommonDefine.PresentType.YP:
                {
                    reward_name = GetRewardYPName(count);
                    break;
                }
                case Zentenix.Define.CommonDefine.PresentType.YC:
                {
                    reward_name = GetRewardTsukuroTamaName(count);
                    break;
                }
                case Zentenix.Define.CommonDefine.PresentType.ITEM:
                {
                    reward_name = GetRewardItemName(itemId, count);
                    break;
                }
                case Zentenix.Define.CommonDefine.PresentType.PLAYER:
                {
                    reward_name = GetAchievedRewardPlayerName(itemId, count);
                    break;
                }
                case Zentenix.Define.CommonDefine.PresentType.MANAGER:
                {
                    reward_name = GetAchievedRewardManagerName(itemId, count);
                    break;
                }
                case Zentenix.Define.CommonDefine.PresentType.MP:
                {
                    reward_name = GetRewardSoulName(count);
                    break;
                }
                case Zentenix.Define.CommonDefine.PresentType.SPMP:
                {
                    reward_name = GetRewardSpSoulName(count);
                    break;
                }
                case Zentenix.Define.CommonDefine.PresentType.PENNANT_MEDAL:
                {
                    reward_name = GetRewardPennantMedalName(count);
                    break;
                }
                case Zentenix.Define.CommonDefine.PresentType.SPECIAL_ITEM:
                {
                    reward_name = GetRewardNameByPresentType(presentType, count);
                    break;
                }
            }

            return reward_name;
        }

        private string GetAchievedRewardPlayerName(int item_id, int num)
        {
            string reward_name = null;

            // Unlike the ranking variant, the name goes in WC16 and SPTypeString in WC723.
            var playerSpec = ApplicationModel.Instance.GetPlayerSpec(item_id);
            if (playerSpec != null)
            {
                var wildcards = new Dictionary<TextWildCard, string>(){ 
                        { TextWildCard.WC16, playerSpec.FullName },
                        { TextWildCard.WC723, playerSpec.SPTypeString }, 
                        { TextWildCard.WC67, num.ToString() } };

                // Super is tested first, then Legend. Every other player type uses the plain text.
                if (playerSpec.Type == Zentenix.Define.Player.PlayerType.Super)
                {
                    reward_name = GetText(TextId.COMM_WEB_REWARD_PLAYER_SPECIAL, wildcards);
                }
                else if (playerSpec.Type == Zentenix.Define.Player.PlayerType.Legend)
                {
                    reward_name = GetText(TextId.COMM_WEB_REWARD_PLAYER_LEGEND, wildcards);
                }
                else
                {
                    reward_name = GetText(TextId.COMM_WEB_REWARD_PLAYER, wildcards);
                }
            }

            return reward_name;
        }

        private string GetAchievedRewardManagerName(int item_id, int num)
        {
            string reward_name = null;
            string categoryStr = null;

            var managerSpec = ApplicationModel.Instance.GetManagerSpec(item_id);
            if (managerSpec != null)
            {
                // The category is localized first and then placed in WC727, so one manager text
                // covers both categories.
                if (managerSpec.ManagerType == (int)Define.CommonDefine.ManagerType.Legend)
                {
                    categoryStr = GetText(TextId.COMM_WEB_MANAGER_CATEGORY_LEGEND);
                }
                else
                {
                    categoryStr = GetText(TextId.COMM_WEB_MANAGER_CATEGORY_NORMAL);
                }

                var wildcards = new Dictionary<TextWildCard, string>(){ 
                        { TextWildCard.WC351, managerSpec.FullName }, 
                        { TextWildCard.WC727, categoryStr }, 
                        { TextWildCard.WC67, num.ToString() } };

                reward_name = GetText(TextId.COMM_WEB_REWARD_MANAGER, wildcards);
            }

            return reward_name;
        }

        private string GetRewardItemName(int item_id, int num)
        {
            string reward_name = null;

            // An unknown item id returns null. Otherwise the item name and count fill WC66 and
            // WC67.
            var itemSpec = ApplicationModel.Instance.GetItemSpec(item_id);
            if (itemSpec != null)
            {
                var wildcards = new Dictionary<TextWildCard, string>(){ 
                        { TextWildCard.WC66, itemSpec.Name }, 
                        { TextWildCard.WC67, num.ToString() } };

                reward_name = GetText(TextId.EVENT_FIGHTING_RANKING_REWARD_ITEM, wildcards);
            }

            return reward_name;
        }

        private string GetRewardYPName(int num)
        {
            // The count goes into WC24, which is also listed in m_coloredWildcardList. Only the
            // secretary path applies that colouring, and this GetText path does not.
            Dictionary<TextWildCard, string> wildcards = new Dictionary<TextWildCard, string>() { { TextWildCard.WC24, num.ToString() } };

            return GetText(TextId.EVENT_FIGHTING_RANKING_REWARD_YP, wildcards);
        }

        private string GetRewardTsukuroTamaName(int num)
        {
            // The count goes into WC382 and is not converted or capped.
            Dictionary<TextWildCard, string> wildcards = new Dictionary<TextWildCard, string>() { { TextWildCard.WC382, num.ToString() } };

            return GetText(TextId.EVENT_FIGHTING_RANKING_REWARD_YC, wildcards);
        }

        private string GetRewardSoulName(int num)
        {
            // MP and SPMP both put the count in WC67 and differ only in their text id.
            Dictionary<TextWildCard, string> wildcards = new Dictionary<TextWildCard, string>() { { TextWildCard.WC67, num.ToString() } };

            return GetText(TextId.EVENT_FIGHTING_RANKING_REWARD_SPIRITS, wildcards);
        }

        private string GetRewardSpSoulName(int num)
        {
            Dictionary<TextWildCard, string> wildcards = new Dictionary<TextWildCard, string>() { { TextWildCard.WC67, num.ToString() } };

            return GetText(TextId.EVENT_FIGHTING_RANKING_REWARD_SP_SOUL, wildcards);
        }

        public string GetRewardPennantMedalName(int num)
        {
            // Public, unlike the other single-count helpers. The count fills WC642.
            Dictionary<TextWildCard, string> wildcards = new Dictionary<TextWildCard, string>() { { TextWildCard.WC642, num.ToString() } };

            return GetText(TextId.EVENT_PENNANTMEDAL_GET_COUNT_WC, wildcards);
        }

        public string GetRewardNameByPresentType(Zentenix.Define.CommonDefine.PresentType presentType, int num)
        {
            // The text is the spec's name, then the localized multiplication sign, then the count.
            // For a count of 3, the result is name + sign + "3".
            var spiteData = ApplicationModel.Instance.GetSpecialItemInfoSpec((int)presentType);
            return spiteData.Name + GetText(TextId.COMM_MULTIPLICATION) + num;
        }

        public string GetDayOfWeekString(int wday)
        {
            // The remainder keeps the sign of wday: 8 becomes 1 (月), and a negative input such as
            // -1 matches no case and returns an empty string.
            wday = wday % 7;
            string res = string.Empty;
            switch (wday)
            {
                // 0 maps to 日, and the following numbers go through the week in order up to 土 at
                // 6. These characters are hard-coded and do not go through localization.
                case 0: res = "日"; break;
                case 1: res = "月"; break;
                case 2: res = "火"; break;
                case 3: res = "水"; break;
                case 4: res = "木"; break;
                case 5: res = "金"; break;
                case 6: res = "土"; break;
            }

            return res;
        }
    }
}
