using System;

///<summary>
///秘書からのアドバイス
///アドバイスの総評をレギュレーションから読み込んで管理しているマスターデータ
///</summary>
[Serializable]
//<summary>
//【チーム編成画面】他チームとの比較
//点数や優位性（レーダーチャートがどれだけ重なっているかも含め）総合しての評価
//</summary>
public class SecretaryAdviceTotalSpec
{
	/// <summary>
	/// Each row maps a result and a lower limit on the difference to a line of dialogue.
	/// </summary>
	public int Result;
	public int DiffLowerLimit;
	/// <summary>
	/// A dialogue id, resolved through SecretarySerifSpec.
	/// </summary>
	public int SerifId;
}
