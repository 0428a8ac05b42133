namespace Zentenix.Baseball
{
	/// <summary>
	/// フラグを管理するためのクラス
	/// 差分量を少なめにしたかったため作成した
	/// 32ビットまでのビットフラグを扱う
	/// IEnumerableはダイレクトにフラグをチェックしたかったため取り払った
	/// しかしコレクションライクの機能が使える構造は残したかったので、struct で作ることにした
	/// </summary>
	public struct Flag32
	{
		private uint flags;

		/// <summary>
		/// パターンに合致しているかをチェックする
		/// </summary>
		/// <param name="pattern"> 32ビットフラグ </param>
		public	bool	HasFlags(uint pattern)
		{
			// True only when every bit in pattern is set. An empty pattern always returns true.
			return (flags & pattern) == pattern;
		}

		/// <summary>
		/// ビットを立てる
		/// </summary>
		/// <param name="pattern"> 32ビットフラグ </param>
		public	void	Set(uint pattern)
		{
			flags |= pattern;
		}

		/// <summary>
		/// ビットを解除する
		/// </summary>
		/// <param name="pattern"> 32ビットフラグ </param>
		public	void	Reset(uint pattern)
		{
			// Clears only the bits in pattern and leaves the others as they are.
			flags &= ~pattern;
		}

		/// <summary>
		/// 全てのビットをリセットする
		/// </summary>
		public	void	Reset()
		{
			flags = 0x00;
		}
	}
}
