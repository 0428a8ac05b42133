using System;

///<summary>
///留学先選手能力設定
///留学時に使用する留学リーグマップの各情報を管理しているマスターデータ
///</summary>
[Serializable]
//<summary>
//留学先ＩＤ
//</summary>
//<summary>
//大陸ＩＤ
//</summary>
//<summary>
//レベル
//1：アマチュア　２：マイナー　３：３Ａ　４：２Ａ　５：ＳＲ　６：１Ａ　７：ＭＡ　８：ＮＰ　９：ドリーム　１０：ギャラクシー
//</summary>
//<summary>
//国ＩＤ
//</summary>
//<summary>
//リーグの名称になるTextIDの参照先
//</summary>
//<summary>
//支払う費用
//</summary>
//<summary>
//留学の期間
//</summary>
//<summary>
//中ランカーになる成功率
//</summary>
//<summary>
//大ランカーになる成功率
//</summary>
//<summary>
//アビリティ爆発率
//</summary>
//<summary>
//リーグマップにおけるX座標
//</summary>
//<summary>
//リーグマップにおけるY座標
//</summary>
//<summary>
//リーグの説明のTextID
//</summary>
//<summary>
//リーグの種別。１・・・Triple A ,2・・・Doble A
//</summary>
//<summary>
//リーグタイトル説明
//0：治療しないと戻らない
//1：有効期間中に飛行機治療で戻る
//2：リタイア
//</summary>
//<summary>
//リーグロゴファイル</Pms>
//<summary>
//優遇評価　右打適正</Rh>
//<summary>
//優遇評価　左打適正</Lh>
//<summary>
//優遇評価　選球眼</Be>
//<summary>
//優遇評価　パワー</Lh>
//<summary>
//優遇評価　走力</Ru>
//<summary>
//優遇評価　走術</Rt>
//<summary>
//優遇評価　小技</Bu>
//<summary>
//優遇評価　捕球</Ca>
//<summary>
//優遇評価　肩力</Sh>
//<summary>
//優遇評価　投球</Tw>
//<summary>
//優遇評価　打撃D</Blm>
//<summary>
//優遇評価　走力D</Rtm>
//<summary>
//優遇評価　捕手</Ctr>
//<summary>
//優遇評価　一塁手</1b>
//<summary>
//優遇評価　二塁手</2b>
//<summary>
//優遇評価　三塁手</3b>
//<summary>
//優遇評価　遊撃選手</Ssr>
//<summary>
//優遇評価　外野</Of>
//<summary>
//優遇評価　インナータイプ</Imm>
//<summary>
//優遇評価　メンタル</Mnt>
//<summary>
//優遇評価　フィジカル</Phs>
//<summary>
//優遇評価　球速</Bs>
//<summary>
//優遇評価　球威</Bp>
//<summary>
//優遇評価　コントロール</Bc>
//<summary>
//優遇評価　変化球
//変化球１
//</summary>
//<summary>
//変化球２
//</summary>
//<summary>
//変化球３
//</summary>
//<summary>
//変化球４
//</summary>
//<summary>
//変化球５
//</summary>
//<summary>
//変化球６
//</summary>
//<summary>
//変化球７
//</summary>
//<summary>
//変化球８
//</summary>
//<summary>
//変化球９
//</summary>
//<summary>
//変化球10
//</summary>
//<summary>
//変化球11
//</summary>
//<summary>
//優遇評価　調整・制球</Pc>
//<summary>
//優遇評価　クリーンアップ</Cu>
//<summary>
//優遇評価　下位打線</Lb>
//<summary>
//優遇評価　先発</Fr>
//<summary>
//優遇評価　中継ぎ</Ry>
//<summary>
//優遇評価　セットアッパー</Su>
//<summary>
//優遇評価　クローザー</Cr>
public class AbroadPlaceSpec
{
	/// <summary>
	/// The trailing comments name the source columns; keep them in step if fields move.
	/// </summary>
	public int AbroadPlaceId;	//留学先ＩＤ
	public int ContinentId;	//大陸ＩＤ
	/// <summary>
	/// Levels run 1 to 10 as listed above; the numbers do not follow a simple ordering of tiers.
	/// </summary>
	public int Level;	//レベル
	public int CountryId;	//国ＩＤ
	public string LeagueName;	//リーグの名称になるTextIDの参照先/Name
	/// <summary>
	/// Price and AbroadPeriod are the cost and the length of a stay in days.
	/// </summary>
	public int Price;	//支払う費用/Cot
	public int AbroadPeriod;	//留学の期間/Day
	/// <summary>
	/// MiddleRate, LargeRate and AbilityExplosion are int rates used alongside
	/// AbroadSuccessCorrectionSpec.
	/// </summary>
	public int MiddleRate;	//中ランカーになる成功率/Mst
	public int LargeRate;	//大ランカーになる成功率/Lst
	public int AbilityExplosion;	//アビリティ爆発率/Exp
	/// <summary>
	/// X and Y are map positions for the league marker.
	/// </summary>
	public int X;	//リーグマップにおけるX座標/X
	public int Y;	//リーグマップにおけるY座標/Y
	public string TextId;	//リーグの説明のTextID/Explain
	/// <summary>
	/// 1 means Triple A and 2 means Double A.
	/// </summary>
	public int Kind;	//リーグの種別。１・・・Triple A ,2・・・Doble A/LeagueType
	/// <summary>
	/// Codes 0 to 2, as listed in the comment above.
	/// </summary>
	public int Condition;	//リーグタイトル説明/DetailId
	/// <summary>
	/// A file name string for the league logo.
	/// </summary>
	public string Logo;	//リーグロゴファイル</Pms
	/// <summary>
	/// From here on, each Lv field is a favoured rating for one ability in this league.
	/// </summary>
	public int RightHitLv;
	public int LeftHitLv;
	public int BattingEyeLv;
	public int LongHitLv;
	public int RunningLv;
	public int RunTechnologyLv;
	public int BuntLv;
	public int CatchLv;
	public int ShoulderLv;
	public int PitchingLv;
	public int CatcherLeadLv;
	/// <summary>
	/// Reaction fields are listed per position, in the same order as SkillInfoSpec's aptitudes.
	/// </summary>
	public int CatcherReactionLv;
	public int FirstReactionLv;
	public int SecondReactionLv;
	public int ThirdReactionLv;
	public int ShortstopReactionLv;
	public int OutfieldReactionLv;
	/// <summary>
	/// Fielder and pitcher mental strength are kept separate.
	/// </summary>
	public int FielderEmotionalStrengthLv;
	public int PitcherEmotionalStrengthLv;
	public int PhysicalStrengthLv;
	public int BallSpeedLv;
	public int PowerLv;
	public int ControlLv;
	/// <summary>
	/// Lv0 to Lv10 make eleven breaking-ball slots, matching the eleven numbered comments above.
	/// </summary>
	public int PitchesVarietyLv0;
	public int PitchesVarietyLv1;
	public int PitchesVarietyLv2;
	public int PitchesVarietyLv3;
	public int PitchesVarietyLv4;
	public int PitchesVarietyLv5;
	public int PitchesVarietyLv6;
	public int PitchesVarietyLv7;
	public int PitchesVarietyLv8;
	public int PitchesVarietyLv9;
	public int PitchesVarietyLv10;
	/// <summary>
	/// Pitcher reaction sits after the breaking-ball block, not with the other reactions.
	/// </summary>
	public int PitcherReactionLv;
	/// <summary>
	/// The role and batting order ratings have no Lv suffix but follow the same pattern.
	/// </summary>
	public int HigherBatting;
	public int Cleanup;
	public int LowerBatting;
	public int Forerunner;
	public int Relieve;
	public int Setuper;
	public int Closer;
}
