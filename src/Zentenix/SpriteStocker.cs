/*
 * Keeps atlas-and-name pairs set in the inspector and returns them by list index (a negative index
 * gives the first entry, an index past the end gives null) or by name regardless of case.
 * SetSprite then applies a pair to a UISprite.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	[System.Serializable]
	public class SpriteLocation
	{
		public UIAtlas		Atlas;
		public string		SpriteName;

		public static void	SetSprite(UISprite sprite, SpriteLocation location)
		{
			if (location != null)
			{
				sprite.atlas = location.Atlas;
				sprite.spriteName = location.SpriteName;
			}
			else
			{
				// A null location clears the sprite, which is what a caller gets after an index
				// past the list or an unknown name.
				sprite.atlas = null;
				sprite.spriteName = string.Empty;
			}
		}
	}

	public class SpriteStocker : MonoBehaviourExtends
	{
		public List<SpriteLocation> LocationList = new List<SpriteLocation>();
		Dictionary<string, SpriteLocation> nameDictonary;

		public override void Awake()
		{
			this.nameDictonary = new Dictionary<string, SpriteLocation>();
			UpdateDictonary();
		}
		
		public void UpdateDictonary()
		{
			foreach (SpriteLocation location in this.LocationList)
			{
				// A later entry with the same lowercased name replaces an earlier one; changes to
				// LocationList are seen by name lookup only after another call.
				this.nameDictonary[location.SpriteName.ToLower()] = location;
			}
		}

		public SpriteLocation	GetSpriteLocation(int id)
		{
			// 不正な参照時はスプライトなしを返す
			if (id < 0)
				return this.LocationList[0];

			// listの外を指していたら規定の処理で補正する
			if (this.LocationList.Count <= id)
				return null;
			return this.LocationList[id];
		}

		public SpriteLocation	GetSpriteLocation(string name)
		{
			if (this.nameDictonary.ContainsKey(name.ToLower()))
				return this.nameDictonary[name.ToLower()];
			return null;
		}
	} /* class SpriteStocker */

} /* Zentenix */
