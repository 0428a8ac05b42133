/*
 * Supplies the appearance of a bench character that is not on the field. Team textures and colors
 * come from the shared team appearance record, and hair, body, bat, gear, mud and batting form are
 * fixed values. An optional player spec decides whether the name and back number are visible and
 * whether a back-number texture exists. The caller must run BuildTextures before
 * UniformNumberBackTexture returns a texture, and UnloadAssets releases that texture and lets the
 * next BuildTextures call create it again.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

namespace Zentenix
{
	public class BaseballBenchAppearanceData : IBaseballPersonalAppearanceData
	{
		readonly BaseballTeamAppearanceData teamAppearanceData;
		readonly PlayerSpec playerSpec;
		/// <summary>
		/// Stops BuildTextures from creating a second texture while one is cached; only
		/// UnloadAssets clears it.
		/// </summary>
		bool textureCached = false;
		/// <summary>
		/// Owned by this object: created in BuildTextures and destroyed in UnloadAssets.
		/// </summary>
		Texture2D uniformNumberBackTexture;

		/// <summary>
		/// With this constructor playerSpec stays null, so NameTransparency and
		/// BackNumberTransparency return 0 and BuildTextures creates no back-number texture.
		/// </summary>
		public BaseballBenchAppearanceData(BaseballTeamAppearanceData appearanceData)
		{
			this.teamAppearanceData = appearanceData;
		}

		public BaseballBenchAppearanceData(PlayerSpec playerSpec, BaseballTeamAppearanceData appearanceData)
		{
			this.playerSpec = playerSpec;
			this.teamAppearanceData = appearanceData;
		}

		public Texture2D UniformTexture
		{
			get { return teamAppearanceData.UniformTexture; }
		}

		public Texture2D UniformMaskTexture
		{
			get { return teamAppearanceData.UniformMaskTexture; }
		}

		public Texture2D ArmTexture
		{
			get { return teamAppearanceData.benchCharacterData.armTexture; }
		}

		/// <summary>
		/// Reads element 0 of the team's array, so a null array throws NullReferenceException and
		/// an empty one throws IndexOutOfRangeException.
		/// </summary>
		public Texture2D UnderShirtMaskTexture
		{
			get { return teamAppearanceData.underShirtMaskTexture[0]; }
		}

		public Texture2D HelmetTexture
		{
			get { return teamAppearanceData.HelmetTexture; }
		}

		public Texture2D HelmetMaskTexture
		{
			get { return teamAppearanceData.HelmetMaskTexture; }
		}

		public Texture2D UniformNameBackTexture
		{
			get { return teamAppearanceData.benchCharacterData.nameBackTexture; }
		}

		public Texture2D UniformTeamMarkTexture
		{
			get { return teamAppearanceData.UniformTeamMarkTexture; }
		}

		/// <summary>
		/// Null until BuildTextures has run with a player spec, and null again after UnloadAssets.
		/// </summary>
		public Texture2D UniformNumberBackTexture
		{
			get { return uniformNumberBackTexture; }
		}

		public Texture2D UniformTeamNameTexture
		{
			get { return teamAppearanceData.TeamNameTexture; }
		}

		public Color NameColor
		{
			get { return teamAppearanceData.nameColor; }
		}

		public Color UniformColor1st
		{
			get { return teamAppearanceData.color1st; }
		}
		public Color UniformColor2nd
		{
			get { return teamAppearanceData.color2nd; }
		}
		public Color UniformColor3rd
		{
			get { return teamAppearanceData.color3rd; }
		}
		public Color CatcherColor1st
		{
			get { return teamAppearanceData.ccolor1st; }
		}
		public Color CatcherColor2nd
		{
			get { return teamAppearanceData.ccolor2nd; }
		}
		public Color LogoColor1st
		{
			get { return teamAppearanceData.logoColor1st; }
		}
		public Color LogoColor2nd
		{
			get { return teamAppearanceData.logoColor2nd; }
		}
		public Color LogoColor3rd
		{
			get { return teamAppearanceData.logoColor3rd; }
		}
		public Color UniformCapColor1st
		{
			get { return teamAppearanceData.capColor1st; }
		}
		public Color UniformCapColor2nd
		{
			get { return teamAppearanceData.capColor2nd; }
		}
		public Color UniformCapColor3rd
		{
			get { return teamAppearanceData.capColor3rd; }
		}
		public Texture2D FaceTexture
		{
			get { return teamAppearanceData.benchCharacterData.faceTexture; }
		}
		public Texture2D GloveTexture
		{
			get { return teamAppearanceData.benchCharacterData.gloveTexture; }
		}
		public Define.Player.BatType BatType
		{
			get { return Define.Player.BatType.None; }
		}

		public Define.Player.HairModel HairModelType
		{
			get { return Define.Player.HairModel.Ponytail2; }
		}

		public Define.Player.HairTexture HairTextureType
		{
			get { return Define.Player.HairTexture.Black; }
		}

		public Define.Player.BeardModel BeardModelType
		{
			get { return Define.Player.BeardModel.None; }
		}

		public Define.Player.GlassType EyeGlassesType
		{
			get { return Define.Player.GlassType.None; }
		}

		public Define.Player.RightAndLeft ThrowsType
		{
			get { return Define.Player.RightAndLeft.Right; }
		}

		public Define.Player.RightAndLeft ConcreteStrikesType
		{
			get { return Define.Player.RightAndLeft.Right; }
		}

		public Define.Player.BodyType BodyType
		{
			get { return Define.Player.BodyType.Kumazou; }
		}

		public int Height
		{
			get { return 180; }
		}

		public Define.Player.PantsHemType PantsType
		{
			get { return Define.Player.PantsHemType.Vertical; }
		}

		public Define.Player.WristbandType WristbandType
		{
			get { return Define.Player.WristbandType.None; }
		}

		public Define.Player.ElbowPadType ElbowpadType
		{
			get { return Define.Player.ElbowPadType.None; }
		}

		public Define.Player.ShinGuardType ShinguardType
		{
			get { return Define.Player.ShinGuardType.None; }
		}

		public Color ProtectColor
		{
			get { return Color.black; }
		}

		public Color WristBandColor
		{
			get { return Color.black; }
		}

		public Color UnderShirtColor
		{
			get { return teamAppearanceData.uniformShirtsColor; }
		}

		public float GloveTransparency
		{
			get { return 0f; }
		}

		public Color GloveColor
		{
			get { return Color.black; }
		}

		public Color GloveLineColor
		{
			get { return Color.black; }
		}

		public float MudIntensityUpper
		{
			get { return 0f; }
		}

		public float MudIntensityLower
		{
			get { return 0f; }
		}

		public Color MudColor
		{
			get { return Color.black;  }
		}

		public float NameTransparency
		{
			// Returns 1 (shown) when a player spec was given and 0 (hidden) otherwise;
			// BackNumberTransparency follows the same rule.
			get { return this.playerSpec != null ? 1f : 0; }
		}

		public string PlateName
		{
			get { return string.Empty; }
		}

		public Define.Player.BattingFormType BattingForm
		{
			get { return Define.Player.BattingFormType.Normal; }
		}

		public float BackNumberTransparency
		{
			get { return this.playerSpec != null ? 1f : 0; }
		}

		public bool IsBackFontStraight
		{
			get { return teamAppearanceData.IsBackFontStraight; }
		}

		public float UniformTransparency
		{
			// For an NPB team the uniform and cap transparency both become 0 and NpbCapMaterial
			// supplies the cap instead; for any other team both are 1.
			get { return teamAppearanceData.IsNpb ? 0f : 1f; }
		}

		public float FrontNumberTransparency
		{
			get { return 0f; }
		}

		public Vector4 FrontNumberOffset
		{
			get { return teamAppearanceData.FrontNumberOffset; }
		}

		public float CapTransparency
		{
			get { return teamAppearanceData.IsNpb ? 0f : 1f; }
		}
		public Material NpbCapMaterial
		{
			get
			{
				// Returns the team's NPB cap material only for NPB teams; for other teams callers
				// get null.
				if (teamAppearanceData.IsNpb) {
					return teamAppearanceData.NpbCapRMaterial;
				}
				return null;
			}
		}

		/// <summary>
		/// All work happens before the enumerator's first MoveNext returns false, and no
		/// intermediate step is yielded. Because the cached flag is set even without a player spec,
		/// later calls return at once and do nothing until UnloadAssets resets it.
		/// </summary>
		public IEnumerator BuildTextures()
		{
			if (textureCached) {
				yield break;
			}

			if (playerSpec != null) {
				// The jersey number is drawn with the team's large bitmap font, and the result is
				// the texture that UniformNumberBackTexture returns.
				uniformNumberBackTexture = BaseballTextureUtility.CreateBackNumber(playerSpec.JerseyNumber, this.teamAppearanceData.largeBitmapFont);
			}

			textureCached = true;
		}

		/// <summary>
		/// Destroys the back-number texture and clears the reference so it is not destroyed twice.
		/// It also resets the cached flag so the next BuildTextures call creates a new texture.
		/// </summary>
		public void UnloadAssets()
		{
			if (uniformNumberBackTexture != null) {
				UnityEngine.Object.Destroy(uniformNumberBackTexture);
				uniformNumberBackTexture = null;
			}
			textureCached = false;
		}
	}
}
