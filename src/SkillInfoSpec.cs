/*
 * Serializable master-data row for one skill: an id, name, category and four system slots, then
 * one integer per player parameter, aptitude and pitch type. Rows are held in SkillInfoSpecList
 * and paired with an ItemSpec in SkillItemSpec.
 */
using System;

///<summary>
///スキル情報
///スキル情報を管理するマスターデータ
///</summary>
[Serializable]
//<summary>
//スキルID（新しく生成するときは、スキルリストの一番下にスキルを追加、改行して、数字を１つ繰り上げて作成してください。ベース分もスキルリストを作る場合、ベース分が一つ下になるように設定してください。）
//</summary>
public class SkillInfoSpec
{
	public int SkillId;
	public string Name;
	public int Category;
	/// <summary>
	/// MainSystem and the three sub slots are separate fields, so code checking every system must
	/// read all four.
	/// </summary>
	public int MainSystem;
	public int Sub1System;
	public int Sub2System;
	public int Sub3System;
	public int Level;
	public int EmotionalStrength;
	public int Popularity;
	public int DispBattingControl;
	public int BattingEye;
	public int BattingPower;
	public int RunningAbility;
	public int RunningTechnology;
	public int DispRunningAbility;
	public int Bunt;
	public int DispDefence;
	public int Catching;
	public int Shoulder;
	public int Throwing;
	/// <summary>
	/// Three batting-order aptitudes come first, then six fielding positions; the four pitching
	/// roles follow further down.
	/// </summary>
	public int TopBattingOrderAptitude;
	public int MiddleBattingOrderAptitude;
	public int BottomBattingOrderAptitude;
	public int CatcherAptitude;
	public int FirstBasemanAptitude;
	public int SecondBasemanAptitude;
	public int ThirdBasemanAptitude;
	public int ShortstopAptitude;
	public int OutfielderAptitude;
	public int PhysicalStrength;
	public int BallSpeed;
	public int BallPower;
	public int BallControl;
	public int DispBallBreaking;
	public int ForerunnerAptitude;
	public int RelayAptitude;
	public int SetupperAptitude;
	public int PreventionAptitude;
	/// <summary>
	/// There are eighteen per-pitch Learn fields, from ChangeupLearn through HighSliderLearn.
	/// </summary>
	public int ChangeupLearn;
	public int SliderLearn;
	public int ShootLearn;
	public int CurveLearn;
	public int SlowcurveLearn;
	public int SinkerLearn;
	public int ScrewLearn;
	public int ForkLearn;
	public int SffLearn;
	public int VsliderLearn;
	public int PalmLearn;
	public int KnuckleLearn;
	public int CutballLearn;
	public int HighShootLearn;
	public int TwoSeamLearn;
	public int CircleChangeLearn;
	public int DropLearn;
	public int HighSliderLearn;
}
