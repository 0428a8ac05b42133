namespace Zentenix.Define
{
    /// <summary>
    /// Every member has an explicit value, so inserting a member does not renumber the others.
    /// None=0 is what an unset field reads as. Medal is ten medals per grant, while each ticket
    /// type is a single ticket.
    /// </summary>
    public class SpecialItemInfo
    {
        /// <summary>
        /// 配布タイプ.
        /// </summary>
        public enum Type
        {
            /// <summary>
            /// なし.
            /// </summary>
            None = 0,

            /// <summary>
            /// 野手スカウトチケット（1枚）.
            /// </summary>
            Fielder = 1,

            /// <summary>
            /// 投手スカウトチケット（1枚）.
            /// </summary>
            Pitcher = 2,

            /// <summary>
            /// 野手レジェンドスカウトチケット（1枚）.
            /// </summary>
            FielderLegend = 3,

            /// <summary>
            /// 投手レジェンドスカウトチケット（1枚）.
            /// </summary>
            PitcherLegend = 4,

            /// <summary>
            /// 監督スカウトチケット（1枚）.
            /// </summary>
            Manager = 5,

            /// <summary>
            /// 監督レジェンドスカウトチケット（1枚）.
            /// </summary>
            ManagerLegend = 6,

            /// <summary>
            /// 野手SPスカウトチケット(1枚).
            /// </summary>
            FielderSp = 7,

            /// <summary>
            /// 投手SPスカウトチケット(1枚).
            /// </summary>
            PitcherSp = 8,

            /// <summary>
            /// 強化メダル（10枚）.
            /// </summary>
            Medal = 9,

            /// <summary>
            /// 子宝メダル
            /// </summary>
            PennantMedal = 10
        };
    }
}
