/*
 * Lists quest reward kinds, each fixed to an int from 0 to 4.
 */
using Zentenix.Event;
using Zentenix.ProtocolService.Param;
namespace Zentenix.Quest
{
	/// <summary>
	/// クエストの報酬種別定義
	/// </summary>
	public enum QuestRewardType : int
	{
		YP = 0,
		SP = 1,
		YC = 2,
		Item = 3,
		Player = 4,
	}
}
