namespace Zentenix
{
	/// <summary>
	/// HometownInfoSpec の区画フラグ (IsTutorial / IsBaseballTeam / IsOriginalPlayer) が
	/// その区画に属すときに持つ値。
	/// </summary>
	public enum SelectHometownSpecType
	{
		Tutorial = 1,		//チュートリアル区画
		BaseballTeam = 1,	//野球場表示区画
		OriginalPlayer = 1,	//オーナーリーグ区画
	}
}
