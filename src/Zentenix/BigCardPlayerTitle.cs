/*
 * Writes a numbered title onto a big card label. The inspector sets titleType and one result kind
 * for each category, and SetPersonalResult uses titleType to choose which of the three
 * enum-to-text-id tables to read. It then clamps the number and sets the label text, so the two
 * result fields that titleType does not select have no effect.
 */
using UnityEngine;
using Zentenix;
using System.Collections.Generic;

namespace Zentenix {
    //ビックカードプレイヤータイトルクラス
    public class BigCardPlayerTitle : MonoBehaviourExtends {
        /// <summary>
        /// Upper bound for the shown number: 1500 is shown as 999, while 999 or less, negatives
        /// included, passes through unchanged.
        /// </summary>
        private const int TITLE_MAX_COUNT = 999; //999を超えたら999

        //プレイヤータイトルの出現条件
        public enum TitleType {
            COMMON = 0,  //一日一回
            PITCHER,    //投手成績
            FIELDER,    //打者成績
        }

        /// <summary>
        /// Must be assigned, because SetPersonalResult writes to it once a title text id is found.
        /// </summary>
        public UILabel label;

        /// <summary>
        /// Decides whether comResult, pitcherResult or fielderResult is read.
        /// </summary>
        public TitleType titleType;

        //共通成績種別
        public enum CommonPersonalResultType {
            DAYLY = 0,     // 日替わり選手
            MVP,         // 日替わり選手MVP

            /// <summary>
            /// NONE maps to an empty text id, so picking it makes SetPersonalResult return without
            /// touching the label.
            /// </summary>
            NONE,       // 表示無し
        }
        //単一成績項目
        public CommonPersonalResultType comResult = CommonPersonalResultType.NONE;

        //日替わり選手テキスト変換テーブル
        private Dictionary<CommonPersonalResultType, string> CommonResultTextId = new Dictionary<CommonPersonalResultType, string>() {
            {CommonPersonalResultType.DAYLY, TextId.BIG_CARD_TITLE_DAYLY },
            {CommonPersonalResultType.MVP, TextId.BIG_CARD_TITLE_MVP },
            
            {CommonPersonalResultType.NONE, string.Empty },
        };

        //投手成績結果種別
        public enum PitcherPersonalResultType {
            ERA = 0,     // 防御率
            WIN,         // 勝利数
            WIN_RATE,    // 勝率
            SAVE,        // セーブ
            MIDDLE,       // ホールド 
            STRIKEOUT,     // 奪三振

            /// <summary>
            /// Like the common NONE, this maps to an empty id and leaves the label as it was.
            /// </summary>
            NONE,       // 表示無し
        }
        //単一成績項目
        public PitcherPersonalResultType pitcherResult = PitcherPersonalResultType.NONE;

        //投手テキスト変換テーブル
        private Dictionary<PitcherPersonalResultType, string> PitcherResultTextId = new Dictionary<PitcherPersonalResultType, string>() {
            {PitcherPersonalResultType.ERA, TextId.BIG_CARD_TITLE_ERA },
            {PitcherPersonalResultType.WIN, TextId.BIG_CARD_TITLE_WIN },
            {PitcherPersonalResultType.WIN_RATE, TextId.BIG_CARD_TITLE_WIN_RATE },
            {PitcherPersonalResultType.SAVE, TextId.BIG_CARD_TITLE_SAVE },
            {PitcherPersonalResultType.MIDDLE, TextId.BIG_CARD_TITLE_MIDDLE },
            {PitcherPersonalResultType.STRIKEOUT, TextId.BIG_CARD_TITLE_STRIKEOUT },
            
            {PitcherPersonalResultType.NONE, string.Empty },
        };

        //打者成績結果種別
        public enum FielderPersonalResultType {
            BATTING_AVG = 0,     // 打率
            HIT,                // 安打数
            HOME_RUN,           // 本塁打
            RBI,                // 打点
            STOLEN_BASE,        // 盗塁
            ON_BASE,            // 出塁率

            /// <summary>
            /// Maps to an empty id as well, so a fielder title set to NONE never writes the label.
            /// </summary>
            NONE,               // 表示無し
        }
        //単一成績項目
        public FielderPersonalResultType fielderResult = FielderPersonalResultType.NONE;

        //打者テキスト変換テーブル
        private Dictionary<FielderPersonalResultType, string> FielderResultTextId = new Dictionary<FielderPersonalResultType, string>() {
            {FielderPersonalResultType.BATTING_AVG, TextId.BIG_CARD_TITLE_BATTING_AVG },
            {FielderPersonalResultType.HIT, TextId.BIG_CARD_TITLE_HIT },
            {FielderPersonalResultType.HOME_RUN, TextId.BIG_CARD_TITLE_HOME_RUN },
            {FielderPersonalResultType.RBI, TextId.BIG_CARD_TITLE_RBI },
            {FielderPersonalResultType.STOLEN_BASE, TextId.BIG_CARD_TITLE_STOLEN_BASE },
            {FielderPersonalResultType.ON_BASE, TextId.BIG_CARD_TITLE_ON_BASE },

            {FielderPersonalResultType.NONE, string.Empty },
        };

        void OnValidate() {

        }

        /// <summary>
        /// 成績によって選手のタイトルテキストを変える
        /// </summary>
        public void SetPersonalResult(int num) {
            
            //設定値をリセット
            string titleTextId = string.Empty;

            //共通成績タイトル
            if (this.titleType == TitleType.COMMON) {
                // ContainsKey covers an enum value missing from the table; such a value leaves
                // titleTextId empty and ends the call early.
                if (this.CommonResultTextId.ContainsKey(this.comResult)) {
                    titleTextId = this.CommonResultTextId[this.comResult];
                }
            //打者成績タイトル
            } else if (this.titleType == TitleType.FIELDER) {
                if (this.FielderResultTextId.ContainsKey(this.fielderResult)) {
                    titleTextId = this.FielderResultTextId[this.fielderResult];
                }
            //投手成績タイトル
            } else if (this.titleType == TitleType.PITCHER) {
                if (this.PitcherResultTextId.ContainsKey(this.pitcherResult)) {
                    titleTextId = this.PitcherResultTextId[this.pitcherResult];
                }
            }

            //タイトルテキストがなければ表示しない
            if (titleTextId == string.Empty) { return; }

            //タイトル表示制限
            if (num > TITLE_MAX_COUNT) {
                num = TITLE_MAX_COUNT;
            }

            // The NUMBER wildcard is registered before GetText builds the text, so the clamped
            // number is there when it is filled in.
            this.SetWildCard(TextWildCard.NUMBER, num.ToString());
            // The label keeps its earlier text whenever the method returned early above.
            this.label.text = this.GetText(titleTextId);

        }

    }
}
