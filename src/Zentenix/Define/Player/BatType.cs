namespace Zentenix.Define.Player
{
	/// <summary>
	/// バットのType<para />
	/// [*_*]前者は名前横のバーの色、後者はバットのグリップテープの色(一部色違い有り)
	/// </summary>
	public enum BatType
	{
		/** WHITE_ORANGE */	White_Orange = 0,
		/** BLACK_ORANGE */	Black_Orange,
		/** WHITE_BROWN */	White_Brown,
		/** BLACK_BLACK */	Black_Black,
		/** ORANGE_ORANGE */Orange_Orange,
		/** BROWN_BLACK */	Brown_Black,
		/** BLACK_BROWN */	Black_Brown,
		/** BROWN_BROWN */	Brown_Brown,
		None = 8,
		Right = 9,
	}
}
