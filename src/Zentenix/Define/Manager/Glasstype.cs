namespace Zentenix.Define.Manager
{
	/// <summary>
	/// Implicit values start at 0 with None, so a default field means no glasses.
	/// </summary>
	public enum Glasstype
	{
		None,			//メガネなし
		Goggle,			//スポーツ用
		Silverframed,	//銀縁メガネ
		Blackframed,	//黒ぶちメガネ
		
		Normal1 = 4,
		Normal2 = 5,
		Normal3 = 6,
	}

}
