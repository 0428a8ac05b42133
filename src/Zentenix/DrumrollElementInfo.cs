/*
 * Plain data for one slot element: the id and label given at registration, plus a color kind
 * (Color_Default 0 or Color_Gray 1) and a Color; the constructor sets only id and label.
 */
using UnityEngine;

namespace Zentenix
{
    /// スロットの１要素に使用するデータ
    public class DrumrollElementInfo
    {

        /// <summary>登録時に指定したID</summary>
        public long id;

        /// <summary>登録時に指定したラベル</summary>
        public string label;
        /// <summary>登録時に指定した色種別</summary>
        public int colorType;

        /// <summary>非指定時の色種別</summary>
        public static readonly int Color_Default = 0;
        /// <summary>灰色に指定する場合の色種別</summary>
        public static readonly int Color_Gray = 1;

        /// <summary>登録時に指定された色</summary>
        public Color color;

        /// <summary>コンストラクタ</summary>
        public DrumrollElementInfo(long id = 0, string label = "")
        {
            this.id = id;
            this.label = label;
        }
    }
}
