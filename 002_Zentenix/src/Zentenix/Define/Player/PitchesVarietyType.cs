namespace Zentenix.Define.Player
{
	public enum PitchesVarietyType
	{
		None = 0,
		/// <summary>
		/// FourSeam is pinned to 1, so ChangeUp is 2 and HardSlider is 19; None stays 0.
		/// </summary>
		FourSeam = 1,//ストレート
		ChangeUp,//チェンジアップ
		Slider,//スライダー
		Shoot,//シュート
		Curve,//カーブ
		SlowCurve,//スローカーブ
		Sinker,//シンカー
		Screw,//スクリュー
		Fork,//フォーク
		SFF,//スプリット
		VerticalSlider,//縦スライダー
		Palm,//パーム
		Knuckle,//ナックル
		CutBall,//カットボール
		FastShoot,//高速シュート
		TwoSeam,//ツーシーム
		CircleChange,//サークルチェンジ
		Drop,//ドロップ
		HardSlider,//高速スライダー
	}
}
