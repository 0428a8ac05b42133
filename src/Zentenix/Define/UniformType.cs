namespace Zentenix.Define
{
	/// <summary>
	/// ユニフォーム種別 (index into a team's uniform list)
	/// </summary>
	public enum UniformType
	{
		Home = 0,		// ホーム
		Visitor = 1,	// ビジター
	}
}
