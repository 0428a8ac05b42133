using Zentenix.Baseball;

namespace Zentenix
{
/// <summary>
/// シーンで起動した特殊能力データ
/// </summary>
public class BaseballScenePotentialActuatedData
{
	public int potentialId					;		// 特殊能力ID
	public int potentialLv					;		// 特殊能力レベル
	public ConstBaseballCommon.Inning			inning					;		// 起動したイニング
	public ConstBaseballCommon.InningSide		inningSide				;		// イニングTOP/BOTTOM
	public int inningSceneNo				;		// イニング中のシーン数
	public ConstBaseballCommon.TeamSide		teamSide				;		// 特殊能力を持つチームのサイド
	public ConstBaseballCommon.RosterType		rosterType				;		// 特殊能力を持つ選手の打順
	/// <summary>
	/// Bit flags for the ability's effect.
	/// </summary>
	public int effectFlag					;		// 特殊能力の効力のフラグ
}
}
