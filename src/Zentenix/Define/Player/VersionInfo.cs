namespace Zentenix.Define.Player
{
	/// <summary>
	/// 選手のバージョン
	/// [※_※]{NEWS} [更新日：2018/6/26（火）] 「2018-2019 オープニング選手」とその他の「2018-2019 シーズン選手」に大別されます。
	/// </summary>
	public enum VersionInfo
	{
		/// <summary>
		/// None is 0, so an unset field means no version rather than Opening.
		/// </summary>
		None = 0,	// 今はないけど入れとく
		Opening = 1,// 「2018-2019 オープニング選手」
		Season = 2,	// その他の「2018-2019 シーズン選手」
		Final = 3,	//	高卒ドラフト初日に使うデータ（17億）
		CURRENT = 4,
	}
}
