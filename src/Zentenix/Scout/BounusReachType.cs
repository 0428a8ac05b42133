namespace Zentenix.Scout
{
    public enum BounusReachType
    {
        /// <summary>
        /// NoReach is 0; the later steps follow in order from 1 to 6.
        /// </summary>
        NoReach = 0, // ノーマル
        First, // 1回目リーチ
        Second, // 2回目リーチ
        Roulette, // ルーレット回転開始
        RoulettePanelOpen, // ルーレット画面表示
        BounusTime, // ボーナスタイム開始
        BounusTimeAbend, // ボーナスタイム終了
    }
}
