/*
 * Holds static lookup tables for study-abroad screens and lays out their labels. A dictionary maps
 * parameter numbers to text ids, two rank selectors pair numeric keys with a rank number or a size
 * mark, and LabelPositionSet moves a list of GameObjects to fixed local positions, switching to a
 * two-column grid when there are more than three.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zentenix.StudyAbroad {
    public class StudyAbroadDefines {

        /// <summary>
        /// パラメータ名
        /// </summary>
        public static readonly Dictionary<int, string> ParamNameDic = new Dictionary<int, string>() {
            { 1, TextId.COMM_HIT }, // がっちり
            { 2, TextId.COMM_LONG_HIT }, // ビッグ
            { 3, TextId.COMM_RUN }, // スピリット
            { 4, TextId.COMM_BUNT }, // タッチ
            { 5, TextId.COMM_DEFENSE }, // むてき
            { 6, TextId.COMM_EMOTIONAL_STRENGTH }, // こころ
            { 7, TextId.COMM_BALL_SPEED }, // びゅーん
            { 8, TextId.COMM_BALL_POWER }, // パワー
            { 9, TextId.COMM_BALL_CONTROL_STRENGTH }, // キモチ
            { 10, TextId.COMM_BREAK }, // とくいき
            { 11, TextId.COMM_PHYSICAL_STRENGTH }, // たいりょく
            { 12, TextId.COMM_EMOTIONAL_STRENGTH }, // こころ
        };

        public static readonly RankSelector<double, int> paramRankSelector = new RankSelector<double, int>() {
            {  0, 1 },
            { 31, 2 },
            { 71, 3 },
        };

        public static readonly RankSelector<int, string> presentRankSelector = new RankSelector<int, string>() {
            {   0, "小" },
            {  41, "中" },
            {  71, "大" },
            { 100, "確" }, 
        };

        public static string PresentNameSet( int presentId )
        {
            return string.Empty;
        }

        public static void LabelPositionSet( List<GameObject> objList )
        {
            int labelPositionBaseX = 383;
            int labelPositionBaseY = 65;

            // 高さ30のラベルを使用するので
            if ( objList.Count > 3 ) {
                labelPositionBaseX = 327;
                labelPositionBaseY = 50;
            }
            // With more than three labels they form two columns 100 apart, each row 20 lower; for
            // four labels the positions are (327,50), (427,50), (327,30), (427,30).
            for ( int i = 0; i < objList.Count; i++ ) {
                if ( objList.Count > 3 ) {

                    // An odd item copies the y of the item before it, so that even item must be
                    // placed earlier in this loop.
                    if ( i % 2 != 0 ) {
                        objList[i].transform.localPosition = new Vector3( labelPositionBaseX + 100, objList[i - 1].transform.localPosition.y, 0 );

                    } else {
                        // Even index 2n lands in row n; for i = 0 the conditional gives 0, as i /
                        // 2 would.
                        int firstiNum = i - 1 < 0 ? 0 : i / 2;
                        objList[i].transform.localPosition = new Vector3( labelPositionBaseX, labelPositionBaseY - ( 20 * firstiNum ), 0 );
                    }

                } else {
                    // Three or fewer labels all get the same position, (383, 65).
                    objList[i].transform.localPosition = new Vector3( labelPositionBaseX, labelPositionBaseY, 0 );
                }
            }

        }
    }
}
