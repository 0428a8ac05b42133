using System.Collections.Generic;
using System.Linq;
using Zentenix.Define.Original;
using Zentenix.Define.Player;
using Zentenix.ProtocolService.Param;

namespace Zentenix
{
	/// <summary>
	/// Picks the images of original players (from OriginalPlayerImageSpec) and of training cards
	/// (from the scene's sprite stockers). Where the art is missing, the result is blank: an empty
	/// sprite name, or a location with no atlas and no sprite.
	/// </summary>
	public static class CardImageHelper
	{
		public enum ImageSizeType
		{
			BIG,
			MIDDLE,
			SMALL,
		}

		/// <summary>Image spec PlayerType of pitchers; fielders are 1.</summary>
		private const int ImagePlayerTypePitcher = 2;

		/// <summary>Image spec Condition values (see OriginalCardImageChangeDialog).</summary>
		private const int ConditionCatcher = 1;
		private const int ConditionOverThrow = 2;

		/// <summary>
		/// Sprite name of an original player's card image. Pitchers are drawn by throwing hand and
		/// fielders by batting hand; a hand value above 0 means left.
		/// </summary>
		public static string GetOriginalPlayerImageName(int imageId, int playerType, int thowingType, int battingType, ImageSizeType size)
		{
			OriginalPlayerImageSpec spec = ApplicationModel.Instance.GetOriginalPlayerImage(imageId);
			if (spec == null)
			{
				return string.Empty;
			}
			bool left = (playerType == ImagePlayerTypePitcher ? thowingType : battingType) > 0;
			string name;
			switch (size)
			{
				case ImageSizeType.MIDDLE:
					name = left ? spec.LeftMiddleCardName : spec.RightMiddleCardName;
					break;
				case ImageSizeType.SMALL:
					name = left ? spec.LeftMiniCardName : spec.RightMiniCardName;
					break;
				default:
					name = left ? spec.LeftCardNameLeft : spec.RightCardName;
					break;
			}
			return name ?? string.Empty;
		}

		/// <summary>
		/// Image ids a player may choose from, at most count: the current image first, then the
		/// others of the player's type by Priority. Fielders get no catcher images unless they are
		/// two-way (position 4); pitchers get only the images of their own pitching form, besides
		/// those for every form.
		/// </summary>
		public static List<int> GetOriginalPlayerImages(OriginalPlayerInfo opInfo, int count)
		{
			bool pitcher = OriginalDefines.isPitcher((MainPositionType)opInfo.mainPosition);
			bool twoWay = opInfo.mainPosition == 4;
			List<OriginalPlayerImageSpec> list = ApplicationModel.Instance.GetOriginalPlayerImagesByType(pitcher ? ImagePlayerTypePitcher : 1);
			if (!pitcher)
			{
				if (!twoWay)
				{
					list.RemoveAll(x => x.Condition == ConditionCatcher);
				}
			}
			else
			{
				// Form conditions 2 to 5 match pitching forms 1 to 4.
				list.RemoveAll(x => x.Condition >= ConditionOverThrow && x.Condition - ConditionOverThrow + 1 != opInfo.pitchingForm);
			}

			List<int> result = new List<int>();
			OriginalPlayerImageSpec current = list.Find(x => x.ImageId == opInfo.cardImageId);
			if (current != null)
			{
				result.Add(current.ImageId);
				list.Remove(current);
			}
			foreach (OriginalPlayerImageSpec spec in list.OrderBy(x => x.Priority))
			{
				if (result.Count >= count) break;
				result.Add(spec.ImageId);
			}
			return result;
		}

		/// <summary>Icon of a training card type; the stocker names it "cardtype_{type}".</summary>
		public static SpriteLocation GetTrainingCardIconByCardType(int cardType, SpriteStocker stocker)
		{
			return Find(stocker, "cardtype_" + cardType);
		}

		/// <summary>Icon of the parameter a training card raises; the stocker names it "parametertype_{type}".</summary>
		public static SpriteLocation GetTrainingCardIconByParameterType(int parameterType, SpriteStocker stocker)
		{
			return Find(stocker, "parametertype_" + parameterType);
		}

		/// <summary>Card face of a training set type for a player kind; named "card_{type}_{kind}".</summary>
		public static SpriteLocation GetCardImage(int type, int playerKind, SpriteStocker stocker)
		{
			return Find(stocker, "card_" + type + "_" + playerKind);
		}

		/// <summary>Small icon of a training set type for a player kind; named "icon_{type}_{kind}".</summary>
		public static SpriteLocation GetCardIconImage(int type, int playerKind, SpriteStocker stocker)
		{
			return Find(stocker, "icon_" + type + "_" + playerKind);
		}

		private static SpriteLocation Find(SpriteStocker stocker, string name)
		{
			SpriteLocation location = stocker != null ? stocker.GetSpriteLocation(name) : null;
			if (location == null)
			{
				// Blank placeholder: no atlas, no sprite.
				location = new SpriteLocation();
				location.SpriteName = string.Empty;
			}
			return location;
		}
	}
}
