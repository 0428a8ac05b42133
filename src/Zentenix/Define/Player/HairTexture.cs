/*
 * Hair textures are numbered explicitly from 0 to 6, so reordering them keeps their values.
 */
namespace Zentenix.Define.Player
{
	/// <summary>
	/// 髪のテクスチャの識別IDを定義します。
	/// </summary>
	public enum HairTexture
	{
		GoldCurly	= 0,
		BrownPunch	= 1,
		BlackCurly	= 2,
		BlackPunch	= 3,
		BrownCroppe	= 4,
		Brown		= 5,
		Black = 6,
	}
}
