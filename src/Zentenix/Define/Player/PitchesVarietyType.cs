/*
 * Numbers pitch types with None at zero, implicit values 1 to 19, explicit values 20 to 24 and 33
 * to 50, plus alias names that share earlier values.
 */
namespace Zentenix.Define.Player
{
	public enum PitchesVarietyType
	{
		None = 0,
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
		/// <summary>
		/// HardSlider takes 19 implicitly, counting up from FourSeam at 1.
		/// </summary>
		HardSlider,//高速スライダー
		Swing = 20,
		Sweeper = 21,
		Loop = 22,
		Save = 23,
		CruveSlash = 24,
		/// <summary>
		/// Aliases add no values, and converting a shared value to text may give either name.
		/// </summary>
		Split = SFF,
		Circle = CircleChange,
		Straight = FourSeam,
		FASTBALL = FourSeam,
		CHANGEUP = ChangeUp,
		SLIDER = Slider,
		SHOOT = Shoot,
		CURVE = Curve,
		SLOW_CURVE = SlowCurve,
		SINKER = Sinker,
		SCREW_BALL = Screw,
		FORK = Fork,
		VERTICAL_SLIDER = VerticalSlider,
		PALMBALL = Palm,
		KNUCKLE_BALL = Knuckle,
		CUT_BALL = CutBall,
		FAST_SHOOT = FastShoot,
		TWO_SEAM_FAST_BALL = TwoSeam,
		CIRCLE_CHANGE = CircleChange,
		DROP = Drop,
		HARD_SLIDER = HardSlider,
		/// <summary>
		/// No member has a value from 25 through 32.
		/// </summary>
		外角低めになる変化球 = 33,
		外角快足ボール = 34,
		外角急上昇ボール = 35,
		外角高めになる変化球 = 36,
		外角清流系ボール = 37,
		外角落差ボール = 38,
		内角落ちる変化球 = 39,
		内角高め急減速ボール = 40,
		内角清流系ボール = 41,
		内角急下降ボール = 42,
		内角対馬系ボール = 43,
		内角落差ボール = 44,
		外角から入ってくる変化球 = 45,
		内角から入ってくる変化球 = 46,
		内角横流ボール = 47,
		内角急浮上ボール = 48,
		外角対馬系ボール = 49,
		外角急風速ボール = 50,
	}
}
