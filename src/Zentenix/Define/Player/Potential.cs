namespace Zentenix.Define.Player
{
	/// <summary>
	/// 潜在値<para />
	/// [※_※]以下の数字が現在判明しているもの。<para />
	/// </summary>
	public enum Potential
	{
		/// <summary>
		/// 10000 is the only member, so the default value 0 matches no potential.
		/// </summary>
		Lucky7 = 10000,		// ラッキー7
	}
}
