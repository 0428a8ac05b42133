using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// Shows an item icon on a sprite. The icon is looked up in the sprite's atlas; an icon the
	/// atlas does not have leaves the sprite blank (hidden) instead of showing a wrong picture.
	/// </summary>
	public static class ItemImageUtility
	{
		public static void SetSprite(UISprite sprite, string spriteName, bool makePixelPerfect = false)
		{
			if (sprite == null)
			{
				return;
			}
			bool found = !string.IsNullOrEmpty(spriteName) && sprite.atlas != null && sprite.atlas.GetSprite(spriteName) != null;
			if (!found)
			{
				// Blank placeholder where the art is missing.
				sprite.enabled = false;
				return;
			}
			sprite.spriteName = spriteName;
			sprite.enabled = true;
			if (makePixelPerfect)
			{
				sprite.MakePixelPerfect();
			}
		}
	}
}
