namespace Zentenix.Define.Player
{
	/// <summary>
	/// スペカ種類識別ID<para />
	/// [*_*]pitching_attack_typeのprefローカル保存した値がこの値位と一致(pitching_attack_pow_reset.csvと同じ番号)<para />
	/// [*_*]winnerのspecial_cardにはこの値よりも+1されているもの<para />
	/// </summary>
	public enum SPCardType
	{
		/// <summary>
		/// None is 0; winner special_card values are one higher, so Samurai is 1 here and 2 there.
		/// </summary>
		None = 0,		//未設定（スペカ切れ？）
		Samurai,		//サムライ
		Comeback,		//カムバック
		TitleHolder,	//タイトルホルダー
		Sign,			//サイン
		RookieStar,		//ルーキースター
		Kyoutou,		//キョートー
		WorldAce,		//ワールドエース
		MemorialStar,	//メモリアルスター
		DreamHero,		//ドリームヒーロー
	}
}
