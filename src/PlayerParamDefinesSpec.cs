using System;

///<summary>
///選手能力定数設定
///選手能力定数値を管理するマスターデータ
///</summary>
[Serializable]
public class PlayerParamDefinesSpec
{
	/// <summary>
	/// One row per id, each holding fixed player parameter values.
	/// </summary>
	public int Id;
	/// <summary>
	/// An int cap used for display only.
	/// </summary>
	public int DisplayedMaxSpeed;
}
