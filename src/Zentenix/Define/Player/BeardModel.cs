namespace Zentenix.Define.Player
{
	/// <summary>
	/// 影髭<para />
	/// [*_*]値に使用しているパラメータはプロトコル用に使用しているもの <para />
	/// [*_*]プロトコルを使用する際は使用する時に変換を行う
	/// </summary>
	public enum BeardModel
	{
		/** なし */			None = 0,	
		/** ヒゲ10 */		Beard1,		//Beards0
		/** ヒゲ11 */		Beard2,		//Beards1
		/** ヒゲ12 */		Beard3,		//Beards2
		/** ヒゲ13 */		Beard4,		//Beards3
	}
}
