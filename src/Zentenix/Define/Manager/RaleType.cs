namespace Zentenix.Define.Manager
{
	/// <summary>
	/// 監督のレア度 (ManagerStatus.rare; numbered as CommonDefine.Rarity)
	/// </summary>
	public enum RaleType
	{
		SS = CommonDefine.Rarity.SS,
	}
}
