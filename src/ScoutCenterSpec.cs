using System;

///<summary>
///スカウトセンター設定
///各スカウトセンターのレベルをフラグで管理するマスターデータ
///</summary>
[Serializable]
//<summary>
//スカウトセンターのレベル
//</summary>
//<summary>
//通常の回引いた場合に出る確率
//</summary>
//<summary>
//チャンレンジで回引いた場合に出る確率
//</summary>
public class ScoutCenterSpec
{
	/// <summary>
	/// One row per scout center level.
	/// </summary>
	public int Level;
	/// <summary>
	/// Int rates, one for normal draws and one for challenge draws.
	/// </summary>
	public int NormalNum;
	public int ChallengeUp;
}
