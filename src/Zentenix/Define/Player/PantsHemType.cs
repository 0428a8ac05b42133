namespace Zentenix.Define.Player
{
	/// <summary>
	/// パンツの丈
	/// </summary>
	public enum PantsHemType
	{
		/// <summary>
		/// ShortHem is 0, so the standard hem is also the default.
		/// </summary>
		ShortHem,		//短い丈（標準）
		LongHem,		//長い丈
		Vertical = 2,
		Long = LongHem,
		None = 4,
	}
}
