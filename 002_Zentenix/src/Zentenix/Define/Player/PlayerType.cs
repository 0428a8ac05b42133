namespace Zentenix.Define.Player
{
	/// <summary>
	/// 選手タイプの識別IDを定義します。
	/// </summary>
	public enum PlayerType
	{
		/// <summary>
		/// Explicit values 0 to 4, so reordering names leaves the stored numbers unchanged.
		/// </summary>
		Normal 		=	0,		//ノーマル(新規含む)
		NewComer	=	1,		//新人
		Legend		=	2,		//レジェンド
		Revival		=	3,		//復刻
		Special		=	4,		//特殊

	}
}
