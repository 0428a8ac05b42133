namespace Zentenix.Define.Player
{
	/// <summary>
	/// エルボパッドの識別IDを定義します。
	/// </summary>
	public enum ElbowPadType
	{
		/// <summary>
		/// None is 0, so an unset field means no elbow pad.
		/// </summary>
		None,	//なし
		High,	//上用（Elbow_Protecter_01）
		Low,	//下用（Elbow_Protecter_02）
		BRG1 = High,
		WRIST = Low,
	}
}
