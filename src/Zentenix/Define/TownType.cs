/*
 * Defines three enums for town data: Disp for showing or hiding, Icon for the icon category, and
 * Type for the kind of town entry. They hold only named values and no logic.
 */
namespace Zentenix.Define {
    /// <summary>
    /// Icon and Type use the same values 1 to 4 for Life, Traffic, Economy and Amusement, so a cast
    /// between them keeps those four. From 5 on they diverge: 5 is Building in Icon but ManPower in
    /// Type. Type's 0 (None) has no Icon counterpart.
    /// </summary>
    public class TownType {
        /// <summary>表示非表示.</summary>
        public enum Disp {
            /// <summary>表示.</summary>
            Show = 0,
            /// <summary>非表示.</summary>
            Hidden,
        }

        /// <summary>アイコン種別.</summary>
        public enum Icon {
            /// <summary>生活.</summary>
            Life = 1,
            /// <summary>交通.</summary>
            Traffic,
            /// <summary>経済.</summary>
            Economy,
            /// <summary>娯楽.</summary>
            Amusement,
            /// <summary>建物.</summary>
            Building,
            /// <summary>その他.</summary>
            Other,
        }

        /// <summary>タイプ(種類).</summary>
        public enum Type {
			/// <summary>なし(未対応).</summary>
			None = 0,
            /// <summary>生活.</summary>
            Life,
            /// <summary>交通.</summary>
            Traffic,
            /// <summary>経済.</summary>
            Economy,
            /// <summary>娯楽.</summary>
            Amusement,
            /// <summary>人出.</summary>
            ManPower,
            /// <summary>人出回復.</summary>
            ManPowerRec,
            /// <summary>観客数.</summary>
            Audience,
            /// <summary>人口.</summary>
            Population,
            /// <summary>ファンクラブ.</summary>
            Funclub,
            /// <summary>イベント.</summary>
            Event,
        }
    }
}
