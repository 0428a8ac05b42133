using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// Flip-book animation of a stack (e.g. a building going up floor by floor) whose frames differ
	/// in size: each new frame is shown at its own pixel size, grown from the sprite's pivot (the
	/// bottom of the stack), instead of being stretched to the first frame's size.
	/// </summary>
	public class UISpriteDeltaAnimation : UISpriteAnimation
	{
		private UISprite deltaSprite;
		private string lastSpriteName;

		void LateUpdate()
		{
			if (deltaSprite == null)
			{
				deltaSprite = GetComponent<UISprite>();
				if (deltaSprite == null) return;
			}
			if (deltaSprite.spriteName != lastSpriteName)
			{
				lastSpriteName = deltaSprite.spriteName;
				deltaSprite.MakePixelPerfect();
			}
		}
	}
}
