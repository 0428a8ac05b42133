namespace Zentenix.Scout
{
    public enum ScoutResultState
    {
        /// <summary>
        /// Wait is 0, the idle state; ResultDetail and AnimationFinish are 9 and 10.
        /// </summary>
        Wait = 0, ///<待機
        Onemore, ///<もう一回
        Back, ///<戻る
        Next, ///< 次のスカウトへ
        Detail, ///< 選手詳細へ
        Finish, ///< 終了アニメーションへ
        Hide, ///< 非表示
        Skip, ///< スキップ
        Roulette, ///< ルーレット
        ResultDetail, ///< 結果からの選手詳細へ
        AnimationFinish, ///< アニメーション終了
    }
}
