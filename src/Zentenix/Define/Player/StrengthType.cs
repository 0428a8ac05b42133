namespace Zentenix.Define.Player
{
	/// <summary>
	/// 強さ<para />
	/// [*_*]適正はgift_rank.csvを参照
	/// </summary>
	public enum StrengthType
	{
		/// <summary>
		/// Strong is 0 and VeryWeak is 3, so a higher value means weaker.
		/// </summary>
		Strong,			//強
		Normal,			//普
		Weak,			//弱
		VeryWeak,		//超弱
	}
}
