/*
 * Every property returns a constant, so the values are the same for all umpires and do not depend
 * on any call order. The only shared values are the two static colours. Callers get null for each
 * texture slot, navy or shirt blue for uniform and cap colours, black for the catcher, protector,
 * glove and mud colours, and white for the name and logo colours.
 */
using UnityEngine;
using Zentenix.Define;
using Player = Zentenix.Define.Player;

namespace Zentenix
{
	/// <summary>
	/// 審判の見た目（テクスチャ・色・装備）.
	/// Umpires wear no team uniform: BuildTextures loads nothing, so every texture is null, the
	/// uniform is dark navy with a light blue shirt under it, and handedness and gear are fixed
	/// (right-handed, no beard, no glasses, no protectors) like a manager's.
	/// </summary>
	public partial class BaseballUmpireAppearanceData
	{
		/// <summary>
		/// The three-argument Color constructor leaves alpha at 1, so this is an opaque, very dark
		/// blue.
		/// </summary>
		private static readonly Color UmpireNavy = new Color(0.08f, 0.09f, 0.15f);
		/// <summary>
		/// Opaque light blue shared by the third uniform colour and the undershirt colour.
		/// </summary>
		private static readonly Color UmpireShirt = new Color(0.55f, 0.70f, 0.85f);

		#region テクスチャ関連
		/// <summary>
		/// Null rather than a blank texture; the same holds for each texture property in this
		/// region.
		/// </summary>
		public Texture2D UniformTexture { get { return null; } }
		public Texture2D UniformMaskTexture { get { return null; } }
		public Texture2D ArmTexture { get { return null; } }
		public Texture2D UnderShirtMaskTexture { get { return null; } }
		public Texture2D HelmetTexture { get { return null; } }
		public Texture2D HelmetMaskTexture { get { return null; } }
		public Texture2D UniformNameBackTexture { get { return null; } }
		public Texture2D UniformTeamMarkTexture { get { return null; } }
		public Texture2D UniformNumberBackTexture { get { return null; } }
		public Texture2D UniformTeamNameTexture { get { return null; } }
		public Texture2D FaceTexture { get { return null; } }
		public Texture2D GloveTexture { get { return null; } }
		#endregion

		#region 色
		public Color NameColor { get { return Color.white; } }
		/// <summary>
		/// The first two uniform colours are both navy, so the uniform shows no two-tone split;
		/// only the third slot uses the shirt blue.
		/// </summary>
		public Color UniformColor1st { get { return UmpireNavy; } }
		public Color UniformColor2nd { get { return UmpireNavy; } }
		public Color UniformColor3rd { get { return UmpireShirt; } }
		/// <summary>
		/// Both catcher colours are black, matching the protector colour below.
		/// </summary>
		public Color CatcherColor1st { get { return Color.black; } }
		public Color CatcherColor2nd { get { return Color.black; } }
		public Color LogoColor1st { get { return Color.white; } }
		public Color LogoColor2nd { get { return Color.white; } }
		public Color LogoColor3rd { get { return Color.white; } }
		/// <summary>
		/// All three cap colours are the same navy as the uniform.
		/// </summary>
		public Color UniformCapColor1st { get { return UmpireNavy; } }
		public Color UniformCapColor2nd { get { return UmpireNavy; } }
		public Color UniformCapColor3rd { get { return UmpireNavy; } }
		public Color ProtectColor { get { return Color.black; } }
		public Color UnderShirtColor { get { return UmpireShirt; } }
		public Color GloveColor { get { return Color.black; } }
		public Color GloveLineColor { get { return Color.black; } }
		public Color MudColor { get { return Color.black; } }
		#endregion

		#region 大元の項目
		public Player.BatType BatType { get { return Player.BatType.Right; } }
		/// <summary>
		/// default of an enum is its zero value, whichever member that is; hair is not chosen by
		/// name.
		/// </summary>
		public Player.HairModel HairModelType { get { return default(Player.HairModel); } }
		public Player.HairTexture HairTextureType { get { return default(Player.HairTexture); } }
		public Player.BeardModel BeardModelType { get { return Player.BeardModel.None; } }
		public Player.GlassType EyeGlassesType { get { return Player.GlassType.None; } }
		public Player.RightAndLeft ThrowsType { get { return Player.RightAndLeft.Right; } }
		/// <summary>
		/// Kept equal to ThrowsType, so the umpire reads as right-handed in every handedness
		/// setting.
		/// </summary>
		public Player.RightAndLeft ConcreteStrikesType { get { return Player.RightAndLeft.Right; } }
		public Player.BodyType BodyType { get { return Player.BodyType.Standard; } }
		public Player.PantsHemType PantsType { get { return Player.PantsHemType.None; } }
		public Player.WristbandType WristbandType { get { return Player.WristbandType.None; } }
		public Player.ElbowPadType ElbowpadType { get { return Player.ElbowPadType.None; } }
		public Player.ShinGuardType ShinguardType { get { return Player.ShinGuardType.None; } }
		#endregion

		#region 追加バリエーション
		/// <summary>
		/// Umpires hold no glove and never get dirty.
		/// </summary>
		public float GloveTransparency { get { return 0f; } }
		/// <summary>
		/// Mud intensity is zero for both upper and lower body, matching the zero glove
		/// transparency above.
		/// </summary>
		public float MudIntensityUpper { get { return 0f; } }
		public float MudIntensityLower { get { return 0f; } }
		#endregion
	}
}
