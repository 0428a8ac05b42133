namespace Zentenix.Define.Player
{
	/// <summary>
	/// 髪の長さの識別IDを定義します。<para />
	/// </summary>
	public enum HairModel
	{
		/// <summary>
		/// The value matches the number in each prefab name, for example Long is 3 and Hair.3.
		/// </summary>
		Short	= 0,			//Hair.0.bRtsu.N.prefab
		Medium,					//Hair.1.bMbA.N.prefab
		Short2,					//Hair.2.bRtsu.N.prefab
		Long,					//Hair.3.bLbA.N.prefab
		Short3,					//Hair.4.bRsB.N.prefab
		Ponytail2 = 5,
	}
}
