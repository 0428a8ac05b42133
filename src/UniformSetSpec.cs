using System;

///<summary>
///調整用アパレルセット
///調整用アパレルセットのマスタデータ
///</summary>
[Serializable]
//<summary>
//アパレルセットID
//</summary>
//<summary>
//ホームユニフォームID
//</summary>
//<summary>
//ホーム帽子ID
//</summary>
//<summary>
//ホームフォントID
//</summary>
//<summary>
//ホームユニの色ID1
//</summary>
//<summary>
//ホームユニの色ID2
//</summary>
//<summary>
//ホームユニの色ID3
//</summary>
//<summary>
//ホーム帽子の色ID1
//</summary>
//<summary>
//ホーム帽子の色ID2
//</summary>
//<summary>
//ホーム帽子の色ID3
//</summary>
//<summary>
//ホームフォントの色ID
//</summary>
//<summary>
//ビジターユニフォームID
//</summary>
//<summary>
//ビジター帽子ID
//</summary>
//<summary>
//ビジターフォントID
//</summary>
//<summary>
//ビジターユニの色ID1
//</summary>
//<summary>
//ビジターユニの色ID2
//</summary>
//<summary>
//ビジターユニの色ID3
//</summary>
//<summary>
//ビジター帽子の色ID1
//</summary>
//<summary>
//ビジター帽子の色ID2
//</summary>
//<summary>
//ビジター帽子の色ID3
//</summary>
//<summary>
//ビジターフォントの色ID
//</summary>
//<summary>
//ロゴ文字
//</summary>
//<summary>
//チームロゴID
//</summary>
//<summary>
//チームロゴの色
//</summary>
public class UniformSetSpec
{
	/// <summary>
	/// A set ties together ids from other tables: uniforms from UniformSpec, caps from
	/// UniformCapSpec, fonts from UniformTeamFontSpec.
	/// </summary>
	public int UniformSetId;
	/// <summary>
	/// Home and visitor halves have the same eleven fields in the same order; keep them mirrored
	/// when adding one.
	/// </summary>
	public int HomeUniformId;
	public int HomeCapId;
	public int HomeFontId;
	/// <summary>
	/// Colour slots 1 to 3 are colour ids, meant to pair with the Color1stUsed to Color3rdUsed
	/// counts of the chosen uniform.
	/// </summary>
	public int HomeUniformColor1;
	public int HomeUniformColor2;
	public int HomeUniformColor3;
	/// <summary>
	/// Same three-slot layout as the uniform colours, paired with the cap's own usage counts.
	/// </summary>
	public int HomeCapColor1;
	public int HomeCapColor2;
	public int HomeCapColor3;
	public int HomeFontColor;
	public int VisitorUniformId;
	public int VisitorCapId;
	public int VisitorFontId;
	public int VisitorUniformColor1;
	public int VisitorUniformColor2;
	public int VisitorUniformColor3;
	public int VisitorCapColor1;
	public int VisitorCapColor2;
	public int VisitorCapColor3;
	public int VisitorFontColor;
	/// <summary>
	/// Plain text and not a text id, unlike the names in other tables.
	/// </summary>
	public string LogoString;
	public int TeamLogoId;
	public int TeamLogoColor;
}
