/*
 * Supplies the preview character's appearance by combining one player's spec with a team's
 * appearance data. Most properties forward straight to one of the two sources, a few map spec
 * enums to colors, mask textures or materials, and several return fixed values. The back name,
 * back number, arm, face and glove textures start null and are filled only by the BuildTextures
 * coroutine, which must finish before those properties are read. UnloadAssets destroys the two
 * textures this class creates, drops its references to the three loaded ones and clears the cached
 * flag, so BuildTextures can run again afterwards.
 */
using UnityEngine;
using System.Collections;
using Zentenix;

namespace Zentenix {

public class BaseballPreviewAppearanceData : IBaseballPersonalAppearanceData {

	private Texture2D uniformNameBackTexture;      //!< バック名のテクスチャはロードされるまではわからないので別管理
	private Texture2D uniformNumberBackTexture;    //!< バック背番号のテクスチャはロードされるまではわからないので別管理
	private Texture2D armTexture;                  //!< 選手の腕
	private Texture2D faceTexture;                 //!< 選手の顔
	private Texture2D gloveTexture;                //!< リストバンド、ひじあて
	private PlayerSpec playerSpec;                 //!< 選手固有データ
	private BaseballTeamAppearanceData teamAppearanceData;    //!< チーム固有のデータ
	private bool textureCached;                    //!< ローカルキャッシュ生成済みのフラグ

	/// <summary>
	/// Only stores the two references and builds no texture here, so the per-player texture
	/// properties stay null until BuildTextures completes.
	/// </summary>
	public BaseballPreviewAppearanceData(PlayerSpec playerSpec, BaseballTeamAppearanceData appearanceData) {
		this.playerSpec = playerSpec;
		this.teamAppearanceData = appearanceData;
	}

	// ユニフォーム本体のテクスチャ
	public Texture2D UniformTexture {
		get { return teamAppearanceData.UniformTexture; }
	}

	// ユニフォームのマスクテクスチャ
	public Texture2D UniformMaskTexture {
		get { return teamAppearanceData.UniformMaskTexture; }
	}

	// 腕のテクスチャ
	public Texture2D ArmTexture {
		get { return this.armTexture; }
	}

	// インナーのテクスチャ
	public Texture2D UnderShirtMaskTexture {
		get { 
			// Maps the undershirt type to an index into the team's mask array:
			// LeftSleeveWhiteUpper uses 0 and AllSleeveWhiteUpper uses 1. BothSleeveNone or any
			// other value falls back to 2, so the array needs at least three entries.
			switch (playerSpec.Undershirt) {
			case Define.Player.UndershirtType.LeftSleeveWhiteUpper         :
				return teamAppearanceData.underShirtMaskTexture[0];
			case Define.Player.UndershirtType.AllSleeveWhiteUpper          :
				return teamAppearanceData.underShirtMaskTexture[1];
			case Define.Player.UndershirtType.BothSleeveNone				  :
			default :
				return teamAppearanceData.underShirtMaskTexture[2];
			}
		}
	}



	// 帽子本体のテクスチャ(仮素材)
	public Texture2D HelmetTexture {
		get { return this.teamAppearanceData.HelmetTexture; }
	}

	// 帽子のマスクテクスチャ(仮素材)
	public Texture2D HelmetMaskTexture {
		get { return teamAppearanceData.HelmetMaskTexture; }
	}

	// ユニフォームの背名テクスチャ
	public Texture2D UniformNameBackTexture {
		get { return this.uniformNameBackTexture; }
	}

	// ユニフォームの胸のマークのテクスチャ
	public Texture2D UniformTeamMarkTexture {
		get { return teamAppearanceData.UniformTeamMarkTexture; }
	}

	// ユニフォームの背番号テクスチャ
	public Texture2D UniformNumberBackTexture {
		get { return this.uniformNumberBackTexture; }
	}

	// ユニフォームのチーム名テクスチャ
	public Texture2D UniformTeamNameTexture {
		get { return teamAppearanceData.TeamNameTexture; }
	}

	// ユニフォームの背名、背番号の色
	public Color NameColor {
		get { return teamAppearanceData.nameColor; }
	}

	// ユニフォーム本体の色
	public Color UniformColor1st {
		get { return teamAppearanceData.color1st; }
	}

	public Color UniformColor2nd {
		get { return teamAppearanceData.color2nd; }
	}
	public Color UniformColor3rd {
		get { return teamAppearanceData.color3rd; }
	}

	public Color CatcherColor1st {
		get { return teamAppearanceData.ccolor1st; }
	}
	public Color CatcherColor2nd {
		get { return teamAppearanceData.ccolor2nd; }
	}

	public Color LogoColor1st {
		get { return teamAppearanceData.logoColor1st; }
	}
	public Color LogoColor2nd {
		get { return teamAppearanceData.logoColor2nd; }
	}
	public Color LogoColor3rd {
		get { return teamAppearanceData.logoColor3rd; }
	}

	// ユニフォーム帽子の色
	public Color UniformCapColor1st {
		get { return teamAppearanceData.capColor1st; }
	}

	public Color UniformCapColor2nd {
		get { return teamAppearanceData.capColor2nd; }
	}
	public Color UniformCapColor3rd {
		get { return teamAppearanceData.capColor3rd; }
	}

	// 選手の顔のテクスチャ
	public Texture2D FaceTexture {
		get { return this.faceTexture; }
	}

	// バッティングのテクスチャ
	public Texture2D GloveTexture {
		get { return this.gloveTexture; }
	}

	// バットのタイプ
	public Define.Player.BatType BatType {
		get { return this.playerSpec.Bat; }
	}

	// 髪のタイプ
	public Define.Player.HairModel HairModelType {
		get { return this.playerSpec.HairModel; }
	}

	// 髪のテクスチャ
	public Define.Player.HairTexture HairTextureType {
		get { return this.playerSpec.HairTexture; }
	}

	// ヒゲのタイプ
	public Define.Player.BeardModel BeardModelType {
		get { return this.playerSpec.BeardModel; }
	}

	// メガネのタイプ
	public Define.Player.GlassType EyeGlassesType {
		get { return this.playerSpec.Glass; }
	}

	// 利き腕のタイプ
	public Define.Player.RightAndLeft ThrowsType {
		get { return this.playerSpec.ThrowsType; }
	}

	// 実際のお打者モーションのタイプ
	public Define.Player.RightAndLeft ConcreteStrikesType {
		get { return this.playerSpec.GetConcreteStrikesType(); }
	}

	// ガリ、ふと、骨太
	public Define.Player.BodyType BodyType {
		get { return this.playerSpec.Body; }
	}

	// 身長
	public int Height {
		get { return this.playerSpec.BodyHeight; }
	}

	// パンツの長さ
	public Define.Player.PantsHemType PantsType {
		get { return this.playerSpec.PantsHem; }
	}

	// リストバンド
	public Define.Player.WristbandType WristbandType {
		get { return this.playerSpec.Wristband; }
	}

	// ひじあて
	public Define.Player.ElbowPadType	ElbowpadType {
		get { return this.playerSpec.ElbowCap; }
	}

	// スネあて
	public Define.Player.ShinGuardType ShinguardType {
		get { return this.playerSpec.ShinGuard; }
	}

	// リストバンドの色
	public Color WristBandColor {
		get {
			// The four named states give fixed colors, while Uniform and any unlisted value both
			// take the team's first uniform color.
			switch (this.playerSpec.WristbandState) {
				case Define.Player.WristbandColor.Black	:
					return Color.black;
				case Define.Player.WristbandColor.Red		:
					return Color.red;
				case Define.Player.WristbandColor.Blue		:
					return Color.blue;
				case Define.Player.WristbandColor.White	:
					return Color.white;
				case Define.Player.WristbandColor.Uniform	:
					return this.UniformColor1st;
				default :
					return this.UniformColor1st;
			}
		}
	}

	// ひじあて、すねあての色
	public Color ProtectColor {
		get { return Color.black; }
	}

	// 腕の色
	public Color UnderShirtColor {
		get { return teamAppearanceData.uniformShirtsColor; }
	}

	// バッティンググローブの透明度
	public float GloveTransparency {
		// Only None hides the glove (0); every other glove type is drawn fully opaque (1).
		get { return this.playerSpec.BattingGlove == Define.Player.BattingGloveType.None ? 0f : 1f; }
	}

	// バッティンググローブの色
	public Color GloveColor {
		get {
			// For None the default branch still returns the first uniform color, but
			// GloveTransparency is then 0, so that color does not show.
			switch (this.playerSpec.BattingGlove) {
				case Define.Player.BattingGloveType.Black	:
					return Color.black;
				case Define.Player.BattingGloveType.Blue		:
					return Color.blue;
				case Define.Player.BattingGloveType.Red		:
					return Color.red;
				case Define.Player.BattingGloveType.White		:
					return Color.white;
				case Define.Player.BattingGloveType.Uniform	:
					return this.UniformColor1st;
				default :
					return this.UniformColor1st;
			}
		}
	}

	// バッティンググローブの線の色
	public Color GloveLineColor {
		get { return Color.black; }
	}

	// 泥です、ユニフォームが汚れる
	public float MudIntensityUpper {
		get { return 0; }
	}

	// 泥です、パンツが汚れる
	public float MudIntensityLower {
		get { return 0; }
	}

	// 泥の色
	public Color MudColor {
		get { return Color.black; }
	}

	// 背名の透過度
	public float NameTransparency {
		get { return 1f; }
	}

	// 名前。苗字
	public string PlateName {
		get { return playerSpec.LastName; }
	}

	// フォームのタイプ
	public Define.Player.BattingFormType BattingForm {
		get { return this.playerSpec.BattingForm; }
	}

	// 背番号の透明度
	public float BackNumberTransparency {
		get { return 1f; }
	}


	// 背番号の書体
	public bool IsBackFontStraight {
		get { return teamAppearanceData.IsBackFontStraight; }
	}

	// ユニフォームの透過度
	public float UniformTransparency
	{
		// Returns 0 for NPB teams and 1 otherwise; the same IsNpb test drives CapTransparency and
		// NpbCapMaterial.
		get { return teamAppearanceData.IsNpb ? 0f : 1f; }
	}
	
	// ファーストアップのユニフォーム番号の透過度
	public float FrontNumberTransparency
	{
		// The front number is drawn only when the team data says it has one, while
		// FrontNumberOffset is passed through either way.
		get { return this.teamAppearanceData.HasFrontNumber ? 1f : 0f; }
	}

	// ファーストアップのユニフォーム番号のオフセット
	public Vector4 FrontNumberOffset
	{
		get { return this.teamAppearanceData.FrontNumberOffset; }
	}
	
	// 帽子の透過度
	public float CapTransparency
	{
		get { return this.teamAppearanceData.IsNpb ? 0f : 1f; }
	}

	// NPB帽子のマテリアル
	public Material NpbCapMaterial
	{
		get
		{ 
			if (teamAppearanceData.IsNpb) {
				// A right-handed concrete batting stance picks the right-side cap material, and
				// any other value, including left, picks the left one. Non-NPB teams get null.
				return ConcreteStrikesType == Define.Player.RightAndLeft.Right ? teamAppearanceData.NpbCapRMaterial : teamAppearanceData.NpbCapLMaterial;
			} else {
				return null;
			}
		}
	}

	/// <summary>
	/// 試合画面用テクスチャの作成
	/// </summary>
	public IEnumerator BuildTextures() {
		// Once a build has finished, later calls return at once without rebuilding; only
		// UnloadAssets resets the flag.
		if (textureCached) {
			yield break;
		}

		// バック名のテクスチャを作成
		this.uniformNameBackTexture = BaseballTextureUtility.CreateBackName(playerSpec.BackName, teamAppearanceData.smallBitmapFont);

		// バック背番号のテクスチャを作成
		this.uniformNumberBackTexture = BaseballTextureUtility.CreateBackNumber(playerSpec.JerseyNumber, teamAppearanceData.largeBitmapFont);

		// 選手毎のテクスチャロード
		BaseballTextureUtility.Result result = new BaseballTextureUtility.Result();
		// Runs the loader on the ApplicationCore instance and waits for it to finish. The loader
		// fills the shared result object, whose arm, face and glove fields are copied out
		// afterwards.
		yield return ApplicationCore.Instance.StartCoroutine(BaseballTextureUtility.CoLoadPlayerTextures(result, playerSpec.Face, playerSpec.Glove, true));
		this.armTexture	= result.arm;
		this.faceTexture	= result.face;
	 	this.gloveTexture	= result.glove;
		// Set last, so a build that stops before this point leaves the flag false and the next
		// call starts over.
		textureCached = true;
	}

	/// <summary>
	/// アンロード
	/// </summary>
	public void UnloadAssets() {

		// The back name and number textures were created by this class in BuildTextures, so they
		// are destroyed here and not just released.
		if (uniformNameBackTexture != null) {
			GameObject.Destroy(uniformNameBackTexture);
			uniformNameBackTexture = null;
		}
		if (uniformNumberBackTexture != null) {
			GameObject.Destroy(uniformNumberBackTexture);
			uniformNumberBackTexture = null;
		}
		// The arm, face and glove textures came from the shared loader, so this code only drops
		// the references and does not destroy the textures.
		armTexture = null;
		faceTexture = null;
	  gloveTexture = null;
	  // Clearing the flag lets a later BuildTextures call rebuild every texture.
	  textureCached = false;
	}
}

}
