namespace Zentenix.Define
{
    /// <summary>
    /// Grid has no member for 0, so default(Grid) is not a named square state. Code that reads an
    /// unset value gets 0, which matches none of Road through Goal.
    /// </summary>
    public class Skillboard_grid
    {
        /// <summary>
        /// マス目の状態.
        /// </summary>
        public enum Grid
        {
            /// <summary>
            /// 道.
            /// </summary>
            Road = 1,

            /// <summary>
            /// 解放道.
            /// </summary>
            Roadkey = 2,

            /// <summary>
            /// スキル.
            /// </summary>
            Skill = 3,

            /// <summary>
            /// スタート地点.
            /// </summary>
            Start = 4,

            /// <summary>
            /// ゴール地点.
            /// </summary>
            Goal = 5
        };

        /// <summary>
        /// None=0 is the default. Fielder skills run 1 to 6 and pitcher skills 7 to 12, with
        /// FielderRandom and PitcherRandom at 13 and 14. FielderMental and PitcherMental carry the
        /// same label but are distinct values, so the fielder/pitcher split rests on the number,
        /// not the name.
        /// </summary>
        public enum Skill
        {
            /// <summary>
            /// なし.
            /// </summary>
            None = 0,

            /// <summary>
            /// かっとばし.
            /// </summary>
            Hit = 1,

            /// <summary>
            /// ロングヒッター.
            /// </summary>
            Longhit = 2,

            /// <summary>
            /// 脚力.
            /// </summary>
            Run = 3,

            /// <summary>
            /// 小技.
            /// </summary>
            Bunt = 4,

            /// <summary>
            /// 守備力.
            /// </summary>
            Defense = 5,

            /// <summary>
            /// 精神力.
            /// </summary>
            FielderMental = 6,

            /// <summary>
            /// 球速.
            /// </summary>
            Speed = 7,

            /// <summary>
            /// 球威.
            /// </summary>
            Power = 8,

            /// <summary>
            /// 制球力.
            /// </summary>
            Control = 9,

            /// <summary>
            /// 変化球.
            /// </summary>
            BreakingPitch = 10,

            /// <summary>
            /// 強心臓.
            /// </summary>
            Strength = 11,

            /// <summary>
            /// 精神力.
            /// </summary>
            PitcherMental = 12,

            /// <summary>
            /// 野手ランダム.
            /// </summary>
            FielderRandom = 13,

            /// <summary>
            /// 投手ランダム.
            /// </summary>
            PitcherRandom = 14
        }
    }
}
