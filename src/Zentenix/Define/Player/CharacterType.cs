namespace Zentenix.Define.Player
{
	/// <summary>
	/// 性格
	/// </summary>
	public enum CharacterType
	{
		/// <summary>
		/// Dashing is 0 and the default, so reordering changes every stored character.
		/// </summary>
		Dashing,		//ガンガンいこうぜ
		Luckpusher,		//チャンスはいつだってある
		Normal,			//普通だよ
		Worrier,		//心配性
		Careful,		//慎重派
	}
}
