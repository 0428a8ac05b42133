namespace Zentenix.Define.Player
{
	/// <summary>
	/// グローブのType<para />
	/// [*_*]前者は名前横のバーの色、後者はグローブの色
	/// </summary>
	public enum GlobeType
	{
		/** BROWN */		Brown	= 0,
		/** BLACK */		Black,
		/** RED */			Red,
		/** BLUE */			Blue,
		/** ORANGE */		Orange,
		A1 = 5,
	}
}
