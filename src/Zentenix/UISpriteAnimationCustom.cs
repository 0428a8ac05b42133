namespace Zentenix
{
	/// <summary>
	/// The game's own flip-book sprite animation, placed on building parts (e.g. the cranes of a
	/// site under construction) so they can be found apart from NGUI's plain UISpriteAnimation.
	/// It plays as NGUI's UISpriteAnimation does.
	/// </summary>
	public class UISpriteAnimationCustom : UISpriteAnimation
	{
	}
}
