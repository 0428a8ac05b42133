/*
 * Display modes for the big card view, valued 0 to 7, all distinct.
 */
namespace Zentenix.Define.BigCard
{
	public enum BigCardDispType
	{
		Full, //全て表示
		Other,//相手選手表示
		Base,//基本パラメタのみ表示
		Normal = 3,
		WithoutCommand = 4,
		WithoutCommandOtherTeam = 5,
		ScoutTicket = 6,
		Reference = 7,
	}
}
