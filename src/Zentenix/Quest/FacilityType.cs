namespace Zentenix.Quest {
    public enum FacilityType {
        /// <summary>
        /// Explicit values 0 to 12; Another is 0, so an unset facility reads as Another.
        /// </summary>
        Another             = 0, // その他
        Scout               = 1, // スカウト
        Orderchange         = 2, // オーダーチェンジ
        Pennant             = 3, // ペナント
        Hometown            = 4, // ホームタウン
        Excitematch         = 5, // エキサイトマッチ
        Skill               = 6, // スキル
        Support             = 7, // サポート
        Studyabroad         = 8, // 留学
        Original            = 9, // オリジナル
        Fanclub             = 10, // ファンクラブ
        Traning             = 11, // 特訓
        OwnerInfo           = 12, // オーナー情報詳細
        None                = 13, // ショートカット先なし
    }
}
