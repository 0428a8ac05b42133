namespace Zentenix.ExciteMatch
{
    /// <summary>
    /// 特殊効果
    /// </summary>
    public enum ExciteMatchEventSpecialEffect
    {
        /// <summary>
        /// None is 0, so default(ExciteMatchEventSpecialEffect) means no special effect.
        /// </summary>
        None,

        /// <summary>
        /// 点数
        /// </summary>
        Point,
        
        /// <summary>
        /// 能力
        /// </summary>
        Abillity,


        /// <summary>
        /// 点数と能力
        /// </summary>
        PointAndAbillity,
        
    }

    /// <summary>
    /// 熱戦操作用守備位置
    /// </summary>
    public enum ExciteMatchPosition
    {
        /// <summary>
        /// Values are implicit from 0 and fixed in place: 9 field slots, 5 bench, 6 starters, 3
        /// middle relievers, then setup and closer, 25 slots in all.
        /// </summary>
        Catcher,        // 捕手
        First,          // 一塁
        Second,         // 二塁
        Third,          // 三塁
        Short,          // 遊撃
        Left,           // 左翼
        Center,         // 中堅
        Right,          // 右翼
        DH,             // 指名打者
        Bench1,         // ベンチ1人目
        Bench2,         // ベンチ2人目
        Bench3,         // ベンチ3人目
        Bench4,         // ベンチ4人目
        Bench5,         // ベンチ5人目
        StartPitcher1,  // 先発投手1人目
        StartPitcher2,  // 先発投手2人目
        StartPitcher3,  // 先発投手3人目
        StartPitcher4,  // 先発投手4人目
        StartPitcher5,  // 先発投手5人目
        StartPitcher6,  // 先発投手6人目
        SecondPitcher1, // 中継ぎ投手1人目
        SecondPitcher2, // 中継ぎ投手2人目
        SecondPitcher3, // 中継ぎ投手3人目
        Setupper,       // セットアッパー
        Save,           // クローザー
    }

    /// <summary>
    /// プレイヤーのレアリティ
    /// </summary>
    public enum ExciteMatchRarelity
    {
        /// <summary>
        /// There is no Dummy value, so C is 0 here, while Rarity.C is 1; convert by name.
        /// </summary>
        C,
        B,
        A,
        S,
        SS,
        RS,
    }

    /// <summary>
    /// シーン種別
    /// </summary>
    public enum ExciteMatchSceneType
    {
        /// <summary>
        /// トップページ
        /// </summary>
        Top,

        /// <summary>
        /// オーダーマッチ
        /// </summary>
        OrderMatch,

        /// <summary>
        /// NPB対戦
        /// </summary>
        NPBTeamMatch,

        /// <summary>
        /// シーンの数（最終行に置く事）
        /// </summary>
        Count,
    }

	/// <summary>
	/// Values are grouped as 1 to 4 for the visibility transitions and 10 to 11 for change
	/// transitions.
	/// </summary>
	public enum ExciteTweenGroup {
		Open = 1,
		Close = 2,
		Appear = 3,
		Vanish = 4,
		Change = 10,
		Reverse = 11
	}
}
