namespace Zentenix.Scout 
{
    /// <summary>
    /// Implicit values 0 to 6, NewFace being 0; members in the middle keep their numbers only while
    /// the order stays the same.
    /// </summary>
    public enum ScoutResultType 
    {
        /// <summary>
        /// 新顔
        /// </summary>
        NewFace = 0,
        /// <summary>
        /// レベルアップ
        /// </summary>
        LevelUp,
        /// <summary>
        /// ランクの上限UP
        /// </summary>
        MaxRarityUp,
        /// <summary>
        /// レアリティUP
        /// </summary>
        LimitRarityUp,
        /// <summary>
        /// 復活
        /// </summary>
        Rebirth,
        /// <summary>
        /// 復活最高ランク
        /// </summary>
        RebirthMax,
        /// <summary>
        /// ルーレット開始
        /// </summary>
        RouletteStart,
        /// <summary>
        /// Other spellings callers use for the same values: Normal is a new face, CompleteShown
        /// a level-up of an owned card, InnerShownJump and rarityUp a rarity up (jump up).
        /// </summary>
        Normal = NewFace,
        CompleteShown = LevelUp,
        InnerShownJump = LimitRarityUp,
        rarityUp = LimitRarityUp,
        rebirthFirst = Rebirth,
        rebirthMax = RebirthMax,
    }
}
