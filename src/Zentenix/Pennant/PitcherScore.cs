namespace Zentenix.Pennant
{
    // 投手成績
    public enum PitcherScore
    {
        /// <summary>
        /// Implicit values from 0; reordering members changes their numbers.
        /// </summary>
        ERA,  // 防御率
        WIN,  // 最多勝賞
        DSO,  // 奪三振
        SAVE, // セーブ
        HLD,  // セットアップ
        WPCT, // 最高勝率
    }
}
