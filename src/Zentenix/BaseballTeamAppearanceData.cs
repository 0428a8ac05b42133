/*
 * Loads and holds the look of one baseball team: uniform, mask and helmet textures, three
 * bitmap-font objects, uniform, cap, catcher and logo colours, logo materials and the
 * bench-character textures. The coroutines run on the ApplicationCore singleton, because this
 * ScriptableObject cannot start coroutines itself. Each one first waits until
 * ApplicationCore.dataReady, then reads specs from ApplicationModel and assets through AssetLoader
 * or TeamLogoManager, whose currentMaterial and currentTexture slots are read and then set back to
 * null after each load. Custom teams use CoLoadTeamLogoAsync and CoLoadUniformAsync, Npb teams use
 * CoLoadNpbTeamLogoAysnc and CoLoadNpbUniformAsync, and UnloadAssets destroys the objects this
 * class created and drops the rest.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Zentenix.ProtocolService.Param;
using Zentenix.Define.Player;
using Zentenix.Baseball;

namespace Zentenix
{
		public class BaseballTeamAppearanceData : ScriptableObject
		{
				/// <summary>
				/// Textures and materials for the bench character. CoLoadBenchAsync creates the
				/// three name and number textures, and UnloadAssets destroys them. The arm, face
				/// and glove textures come from a shared loader, so UnloadAssets only clears those
				/// references.
				/// </summary>
				public class BenchCharacterData
				{
						public Texture2D nameBackTexture = null;
						public Texture2D numberFrontTexture = null;
						public Texture2D numberBackTexture = null;
						public Texture2D armTexture = null;
						public Texture2D faceTexture = null;
						public Texture2D gloveTexture = null;
						public ProceduralMaterial uniformMaterial = null;
						public ProceduralMaterial uniformCapMaterial = null;
						public bool proceduralMaterialStored = false;
				}

				public Texture2D[] underShirtMaskTexture = null;

				public string helmetTextureName = "";
				/// <summary>
				/// Index 0 is used for the Home side and index 1 for the other side, so the list
				/// needs at least two entries when CoLoadUniformAsync runs.
				/// </summary>
				public List<string> uniformTextureNameList = null;
				/// <summary>
				/// Read only when CoLoadUniformAsync gets a null info: index 0 for Home, index 1
				/// otherwise.
				/// </summary>
				public List<UniformInfo> uniformInfoList = null;

				public BenchCharacterData benchCharacterData = null;


				/// <summary>
				/// These hold clones made with Instantiate from the loaded font prefabs, so this
				/// object owns them. A reload destroys the old clone first, and UnloadAssets
				/// destroys all three.
				/// </summary>
				GameObject smallBitmapFontObj = null;
				GameObject largeBitmapFontObj = null;
				GameObject teamNameBitmapFontObj = null;

				/// <summary>
				/// 先攻／後攻（ユニフォームを読み込んだときの側）
				/// </summary>
				public ConstBaseballCommon.TeamSide TeamSide { get; private set; }

				public BaseballTeamAppearanceData () {}

				/// <summary>
				/// Setting uniformInfo here decides IsNpb: with no info (default constructor),
				/// IsNpb reports true.
				/// </summary>
				public BaseballTeamAppearanceData (UniformInfo info) 
				{
						uniformInfo = info;
				}

				public Texture2D UniformTexture { get; private set; }
				public Texture2D UniformTeamMarkTexture {get; private set; }
				public Texture2D UniformMaskTexture { get; private set; }
				public Texture2D HelmetTexture { get; private set; }
				public Texture2D HelmetMaskTexture { get; private set; }
				public Color nameColor { get; private set; }

				/// <summary>
				/// These stay null until a load coroutine fills them, and the colour getters below
				/// index them directly. Reading a getter before the matching load throws.
				/// </summary>
				Color[] uniformColor = null;
				Color[] uniformCapColor = null;
				Color[] uniformCatcherColor = null;
				Color[] logoColor = null;

				/// <summary>
				/// The custom path sizes this array from uniformInfo.uniformColor.Count, so
				/// color3rd needs at least three entries. The Npb path always makes three.
				/// </summary>
				public Color color1st { get { return uniformColor[0]; } }
				public Color color2nd { get { return uniformColor[1]; } }
				public Color color3rd { get { return uniformColor[2]; } }
				// logo
				public Color logoColor1st { get { return logoColor[0]; } }
				public Color logoColor2nd { get { return logoColor[1]; } }
				public Color logoColor3rd { get { return logoColor[2]; } }

				public Color capColor1st { get { return uniformCapColor[0]; } }
				public Color capColor2nd { get { return uniformCapColor[1]; } }
				public Color capColor3rd { get { return uniformCapColor[2]; } }
				/// <summary>
				/// On the custom path this is the same array as uniformColor. On the Npb path it is
				/// its own two-entry array.
				/// </summary>
				public Color ccolor1st { get { return uniformCatcherColor[0]; } }
				public Color ccolor2nd { get { return uniformCatcherColor[1]; } }

				public Color uniformShirtsColor { get; private set; }

				/// <summary>
				/// Each getter returns null while its clone is missing, for example after
				/// UnloadAssets or after CoLoadNpbUniformAsync clears the team-name object.
				/// </summary>
				public UIFont smallBitmapFont { get { return smallBitmapFontObj != null ? smallBitmapFontObj.GetComponent<UIFont>() : null; } }
				public UIFont largeBitmapFont { get { return largeBitmapFontObj != null ? largeBitmapFontObj.GetComponent<UIFont>() : null; } }
				public UIFont teamNameBitmapFont { get { return teamNameBitmapFontObj != null ? teamNameBitmapFontObj.GetComponent<UIFont>() : null; } }

				public Material TeamLogoMaterial { get; private set; }
				public Material TeamLogo64Material { get; private set; }
				public Texture2D TeamNameTexture { get; set; }

				public bool HasFrontNumber { get; private set; }
				public Vector4 FrontNumberOffset { get; private set; }

				/// <summary>
				/// Reads logoColor[2], so a logo load must have run first.
				/// </summary>
				public Color UITeamColor { get { return logoColor3rd; } }
				public Material NpbCapRMaterial { get; private set; }
				public Material NpbCapLMaterial { get; private set; }

				private UniformInfo uniformInfo = null;

				/// <summary>
				/// True only after the logo path that builds its own material ran last.
				/// UnloadAssets uses this flag to decide whether the logo materials are destroyed
				/// or only released.
				/// </summary>
				private bool IsDorbetorTeamLogo = false;

				/// <summary>
				/// True when no uniformInfo is set, or when its npbTeamId is anything but -1.
				/// CoLoadNpbUniformAsync clears uniformInfo, so IsNpb is true after it.
				/// </summary>
				public bool IsNpb {
						get {
								if (uniformInfo != null){
										return uniformInfo.npbTeamId != -1;
								}
								return true;
						}
				}
				public bool IsBackFontStraight { get; private set; }

				public bool backgroundLoading { get; set; }

				/// <summary>
				/// Returns at once if there is no ApplicationCore, and otherwise checks dataReady
				/// every frame before it reads any spec.
				/// </summary>
				public IEnumerator CoLoadTeamLogoAsync (int teamLogo)
				{
						if (!MonoBehaviourSingleton<ApplicationCore>.IsExist) {
								yield break;
						}
						while (!ApplicationCore.dataReady) {
								yield return null;
						}

						int logoId = TeamLogoManager.GetTeamLogoID (teamLogo);
						// A logo id equal to either of these two values takes the path that builds
						// a material from a texture. Every other id takes the path that uses the
						// material prepared by TeamLogoManager.
						if (logoId == 100000 || logoId == 200000) {
								yield return MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine (CoLoadTeamDorbetorLogoAsync (teamLogo));
						} else {
								yield return MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine (CoLoadTeamOriginalLogoAsync (teamLogo));
						}
				}

				/// <summary>
				/// Fills both logo materials and the team-mark texture from TeamLogoManager, then
				/// the three logo colours from the logo spec and the uniform colour spec.
				/// </summary>
				private IEnumerator CoLoadTeamOriginalLogoAsync (int teamLogo)
				{
						IsDorbetorTeamLogo = false;

						// テクスチャ
						int logoId = TeamLogoManager.GetTeamLogoID (teamLogo);
						int colorId = TeamLogoManager.GetTeamLogoColorID (teamLogo);
						// The loader leaves its result in currentMaterial. The result is taken and
						// the slot set back to null so the next load does not see it. If the slot
						// is null, both properties keep their previous values.
						yield return MonoBehaviourSingleton<TeamLogoManager>.Instance.LoadAsyncTeamLogoMaterial (logoId, colorId);
						if (MonoBehaviourSingleton<TeamLogoManager>.Instance.currentMaterial != null) {
								TeamLogoMaterial = MonoBehaviourSingleton<TeamLogoManager>.Instance.currentMaterial;
								// Both properties point to the same material, which
								// TeamLogoManager supplies. UnloadAssets therefore only drops
								// these references on this path.
								TeamLogo64Material = MonoBehaviourSingleton<TeamLogoManager>.Instance.currentMaterial;
								MonoBehaviourSingleton<TeamLogoManager>.Instance.currentMaterial = null;
						}

						yield return MonoBehaviourSingleton<TeamLogoManager>.Instance.LoadAsyncLogoBaseTexture (logoId);
						if (MonoBehaviourSingleton<TeamLogoManager>.Instance.currentTexture != null) {
								UniformTeamMarkTexture = MonoBehaviourSingleton<TeamLogoManager>.Instance.currentTexture;
								MonoBehaviourSingleton<TeamLogoManager>.Instance.currentTexture = null;
						}

						// 色
						this.logoColor = new Color[3];
						// If a spec is missing, the matching entries keep the default Color
						// (0,0,0,0). The third colour comes from the uniform colour spec of
						// colorId, not from the logo spec.
						TeamLogoSpec team_logo_spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetTeamLogoSpec (logoId);
						if (team_logo_spec != null) {
								logoColor [0] = new Color32 ((byte)team_logo_spec.Color1R, (byte)team_logo_spec.Color1G, (byte)team_logo_spec.Color1B, 255);
								logoColor [1] = new Color32 ((byte)team_logo_spec.Color2R, (byte)team_logo_spec.Color2G, (byte)team_logo_spec.Color2B, 255);
						}

						UniformColorSpec color_spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetUniformColorSpec (colorId);
						if (color_spec != null) {
								logoColor [2] = new Color32 ((byte)color_spec.ColorR, (byte)color_spec.ColorG, (byte)color_spec.ColorB, 255);
						}
				}

				/// <summary>
				/// Builds the logo material from a plain texture and loads the team mark from the
				/// next id. For example, logoId 100000 loads its logo texture from 100000, and both
				/// the mark texture and the colour spec from 100001.
				/// </summary>
				private IEnumerator CoLoadTeamDorbetorLogoAsync (int teamLogo)
				{
						IsDorbetorTeamLogo = true;

						// テクスチャ
						int logoId = TeamLogoManager.GetTeamLogoID (teamLogo);

						// ロゴはテクスチャを使る
						yield return MonoBehaviourSingleton<TeamLogoManager>.Instance.LoadAsyncLogoBaseTexture (logoId);
						if (MonoBehaviourSingleton<TeamLogoManager>.Instance.currentTexture != null) {
								// This material is created here and shared by both logo
								// properties, so UnloadAssets destroys it when IsDorbetorTeamLogo
								// is set.
								Shader shader = Shader.Find ("Unlit/Transparent Colored");
								Material material = new Material (shader);
								material.mainTexture = MonoBehaviourSingleton<TeamLogoManager>.Instance.currentTexture;
								TeamLogoMaterial = material;
								TeamLogo64Material = material;
								MonoBehaviourSingleton<TeamLogoManager>.Instance.currentTexture = null;
						}

						// チームマーク
						logoId = logoId + 1;
						yield return MonoBehaviourSingleton<TeamLogoManager>.Instance.LoadAsyncLogoBaseTexture (logoId);
						if (MonoBehaviourSingleton<TeamLogoManager>.Instance.currentTexture != null) {
								UniformTeamMarkTexture = MonoBehaviourSingleton<TeamLogoManager>.Instance.currentTexture;
								MonoBehaviourSingleton<TeamLogoManager>.Instance.currentTexture = null;
						}

						// 色
						logoColor = new Color[3];
						// logoId has already been incremented here, so the colours come from the
						// team-mark id. Entry 0 is fixed to white.
						TeamLogoSpec team_logo_spec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetTeamLogoSpec (logoId);
						if (team_logo_spec != null) {
								logoColor [0] = Color.white;
								logoColor [1] = new Color32 ((byte)team_logo_spec.Color1R, (byte)team_logo_spec.Color1G, (byte)team_logo_spec.Color1B, 255);
								logoColor [2] = new Color32 ((byte)team_logo_spec.Color2R, (byte)team_logo_spec.Color2G, (byte)team_logo_spec.Color2B, 255);
						}
				}

				/// <summary>
				/// Loads the custom-uniform assets in sequence, one AssetLoader per asset, and
				/// derives the colours from ApplicationModel colour specs. Returns early without
				/// changing the textures when the uniform, cap or team-font spec is missing.
				/// </summary>
				public IEnumerator CoLoadUniformAsync (UniformInfo info, ConstBaseballCommon.TeamSide teamSide)
				{
						// TeamSide and uniformInfo are stored before any early exit, so they
						// change even when a spec lookup fails later.
						TeamSide = teamSide;
						uniformInfo = info;
						if (!MonoBehaviourSingleton<ApplicationCore>.IsExist) {
								yield break;
						}
						while (!ApplicationCore.dataReady) {
								yield return null;
						}

						if (uniformInfo == null) {
								// A null info falls back to the list: Home takes entry 0, any
								// other side takes entry 1.
								uniformInfo = teamSide == ConstBaseballCommon.TeamSide.Home ? uniformInfoList[0] : uniformInfoList[1];
						}

						UniformSpec uniformSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetUniformSpec (uniformInfo.uniformId);
						if (uniformSpec == null) {
								yield break;
						}

						UniformCapSpec uniformCapSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetUniformCapSpec (uniformInfo.capId);
						if (uniformCapSpec == null) {
								yield break;
						}

						UniformTeamFontSpec teamFontSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetUniformTeamFontSpec (uniformInfo.teamFontId);
						if (teamFontSpec == null) {
								yield break;
						}

						// On mobile, the mask and cap base names get this suffix, while the
						// uniform and helmet names are loaded as given from the mobile texture
						// type.
						string suffix = "_mobile";
						bool isMobile = BaseballPlatform.IsMobile;

						/// ユニフォームUV各パーツテクスチャ
						string uniformTextureName = teamSide == ConstBaseballCommon.TeamSide.Home ? uniformTextureNameList[0] : uniformTextureNameList[1];
						{
								// Each block uses a new loader. It reads the asset after the yield
								// and then calls UnLoadAll, and the property keeps the returned
								// texture.
								AssetLoader loader = AssetLoader.Create ();
								if (isMobile) {
										yield return loader.LoadAsync <Texture2D> (AssetLoader.Type.BaseballTextureMobile, uniformTextureName, backgroundLoading);
								} else {
										yield return loader.LoadAsync <Texture2D> (AssetLoader.Type.BaseballTexture, uniformTextureName, backgroundLoading);
								}
								UniformTexture = loader.GetAsset <Texture2D> ();
								loader.UnLoadAll ();
						}

						// ベンチ用ヘルメットの吹き出し等
						{
								AssetLoader loader = AssetLoader.Create ();
								if (isMobile) {
										yield return loader.LoadAsync <Texture2D> (AssetLoader.Type.BaseballTextureMobile, helmetTextureName, backgroundLoading);
								} else {
										yield return loader.LoadAsync <Texture2D> (AssetLoader.Type.BaseballTexture, helmetTextureName, backgroundLoading);
								}
								HelmetTexture = loader.GetAsset <Texture2D> ();
								loader.UnLoadAll ();
						}

						// ユニフォームの各パートを塗るための下地
						{
								AssetLoader loader = AssetLoader.Create ();
								if (isMobile) {
										yield return loader.LoadAsync <Texture2D> (AssetLoader.Type.BaseballTextureMobile, uniformSpec.Texture + suffix, backgroundLoading);
								} else { 
										yield return loader.LoadAsync <Texture2D> (AssetLoader.Type.BaseballTexture, uniformSpec.Texture, backgroundLoading);
								}
								UniformMaskTexture = loader.GetAsset <Texture2D> ();
								loader.UnLoadAll ();
						}


						// 背中原色
						if (largeBitmapFontObj != null) {
								// The old font clone is destroyed before the new one is loaded, so
								// a reload does not keep two instances.
								Destroy (largeBitmapFontObj);
								largeBitmapFontObj = null;
						}
						{
								AssetLoader loader = AssetLoader.Create ();
								yield return loader.LoadAsync <GameObject> (AssetLoader.Type.BaseballFont, uniformSpec.Backfont, backgroundLoading);
					    
								{
										GameObject fontGameObj = loader.GetAsset <GameObject> ();
										if (fontGameObj != null) {
												// The prefab is cloned and moved to StandByPosition.
												// Because of the clone, UnLoadAll below can release
												// the loaded prefab while the font object stays
												// alive.
												largeBitmapFontObj = GameObject.Instantiate (fontGameObj) as GameObject;
												largeBitmapFontObj.transform.position = ConstBaseballScene.StandByPosition;
										}
										fontGameObj = null;
								}
				loader.UnLoadAll ();
						}
			
						// 喉番原色
						if (smallBitmapFontObj != null) {
								Destroy (smallBitmapFontObj);
								smallBitmapFontObj = null;
						}
						{
								AssetLoader loader = AssetLoader.Create ();
								yield return loader.LoadAsync <GameObject> (AssetLoader.Type.BaseballFont, uniformSpec.BackfontSmall, backgroundLoading);
					    
								{
										GameObject fontGameObj = loader.GetAsset <GameObject> ();
										if (fontGameObj != null) {
												smallBitmapFontObj = GameObject.Instantiate (fontGameObj) as GameObject;
												smallBitmapFontObj.transform.position = ConstBaseballScene.StandByPosition;
										}
										fontGameObj = null;
								}
								loader.UnLoadAll ();
						}

						// Cap下地
						{
								AssetLoader loader = AssetLoader.Create ();
								if (isMobile) {
										yield return loader.LoadAsync <Texture2D> (AssetLoader.Type.BaseballTextureMobile, uniformCapSpec.Texture + suffix, backgroundLoading);
								} else {
										yield return loader.LoadAsync <Texture2D> (AssetLoader.Type.BaseballTexture, uniformCapSpec.Texture, backgroundLoading);
								}
								HelmetMaskTexture = loader.GetAsset <Texture2D> ();
								loader.UnLoadAll ();
						}

						// チーム文字
						if (teamNameBitmapFontObj != null) {
								Destroy (teamNameBitmapFontObj);
								teamNameBitmapFontObj = null;
						}
						{
								AssetLoader loader = AssetLoader.Create ();
								// The team-name font has to be loaded before TeamNameTexture is
								// built from teamNameBitmapFont further down. With no font object,
								// that call gets a null font.
								yield return loader.LoadAsync <GameObject> (AssetLoader.Type.BaseballFont, teamFontSpec.Font, backgroundLoading);
					    
								{
										GameObject fontGameObj = loader.GetAsset <GameObject> ();
										if (fontGameObj != null) {
												teamNameBitmapFontObj = GameObject.Instantiate (fontGameObj) as GameObject;
												teamNameBitmapFontObj.transform.position = ConstBaseballScene.StandByPosition;
										}
										fontGameObj = null;
								}
								loader.UnLoadAll ();

						}
			
						// ユニフォーム
						if (uniformInfo.uniformColor != null) {
								// Spec channels are 0–255 and Color wants 0–1: ColorR 128 becomes
								// 128/255 ≈ 0.502.
								uniformColor = new Color[uniformInfo.uniformColor.Count];
								for (int i = 0; i < uniformInfo.uniformColor.Count; ++i) {
										UniformColorSpec colorSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetUniformColorSpec (uniformInfo.uniformColor [i]);
										if (colorSpec != null) {
												uniformColor [i] = new Color (colorSpec.ColorR / 255.0f, colorSpec.ColorG / 255.0f, colorSpec.ColorB / 255.0f);
										} else {
												// Red stands in for any colour id that has no spec.
												uniformColor [i] = Color.red;
										}
								}
								// 捕手 
								uniformCatcherColor = uniformColor;
								// Shares the uniform array with the catcher colours. Index 2 needs
								// at least three uniform colours, or this line throws.
								uniformShirtsColor = uniformColor[2];	// 縁取り色と合わせる
						}

						// ヘルメット
						if (uniformInfo.capColor != null) {
								// If capColor is null, uniformCapColor keeps whatever an earlier
								// load put there, possibly null.
								uniformCapColor = new Color[uniformInfo.capColor.Count];
								for (int i = 0; i < uniformInfo.capColor.Count; ++i) {
										UniformColorSpec colorSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetUniformColorSpec (uniformInfo.capColor [i]);
										if (colorSpec != null) {
												uniformCapColor [i] = new Color (colorSpec.ColorR / 255.0f, colorSpec.ColorG / 255.0f, colorSpec.ColorB / 255.0f);
										} else {
												uniformCapColor [i] = Color.red;
										}
								}
						}

						// コール
						{
								// Same 0–255 to 0–1 conversion, with red as the fallback, for the
								// colour of the team-name text.
								UniformColorSpec colorSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetUniformColorSpec (uniformInfo.teamFontColor);
								if (colorSpec != null) {
										nameColor = new Color (colorSpec.ColorR / 255.0f, colorSpec.ColorG / 255.0f, colorSpec.ColorB / 255.0f);
								} else {
										nameColor = Color.red;
								}
						}
						// ロゴはテクスチャを使る
						TeamNameTexture = BaseballTextureUtility.CreateTeamLogo (uniformInfo.teamFontLogo, teamNameBitmapFont);

						// 背番号位置
						HasFrontNumber = true;
						// Custom uniforms always get a front number at the fixed offset and a
						// non-straight back font. The Npb cap materials are cleared so readers see
						// no cap material from an earlier Npb load.
						FrontNumberOffset = ConstBaseballScene.UniformNumberOffset;

						// 滑走方向
						IsBackFontStraight = false;

						NpbCapRMaterial = null;
						NpbCapLMaterial = null;
				}

				/// <summary>
				/// Builds both logo materials from Npb textures and sets the logo colours from the
				/// real-uniform spec. It clears IsDorbetorTeamLogo, and UnloadAssets then relies on
				/// IsNpb to destroy these materials.
				/// </summary>
				public IEnumerator CoLoadNpbTeamLogoAysnc (int npbId)
				{
						if (!MonoBehaviourSingleton<ApplicationCore>.IsExist) {
								yield break;
						}
						while (!ApplicationCore.dataReady) {
								yield return null;
						}

						IsDorbetorTeamLogo = false;

						// NPB情報取得
						UniformRealSpec uniformSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetUniformRealSpec (npbId);
						// Without a spec, the logo materials and colours keep their previous
						// values.
						if (uniformSpec == null) {
								yield break;
						}

						// テクスチャ
						yield return MonoBehaviourSingleton<TeamLogoManager>.Instance.LoadAsyncNpbTexture ((TeamNo)npbId);
						// Each material is created here around the loaded texture and belongs to
						// this object. The full-size and 64 variants are separate materials,
						// unlike the custom paths.
						if (MonoBehaviourSingleton<TeamLogoManager>.Instance.currentTexture != null) {
								Shader shader = Shader.Find ("Unlit/Transparent Colored");
								Material material = new Material (shader);
								material.mainTexture = MonoBehaviourSingleton<TeamLogoManager>.Instance.currentTexture;
								TeamLogoMaterial = material;
								MonoBehaviourSingleton<TeamLogoManager>.Instance.currentTexture = null;
						}

						yield return MonoBehaviourSingleton<TeamLogoManager>.Instance.LoadAsyncNpbTexture64 ((TeamNo)npbId);
						if (MonoBehaviourSingleton<TeamLogoManager>.Instance.currentTexture != null) {
								Shader shader = Shader.Find ("Unlit/Transparent Colored");
								Material material = new Material (shader);
								material.mainTexture = MonoBehaviourSingleton<TeamLogoManager>.Instance.currentTexture;
								TeamLogo64Material = material;
								MonoBehaviourSingleton<TeamLogoManager>.Instance.currentTexture = null;
						}

						// ロゴの色
						logoColor = new Color[3];
						// Entries 0 and 1 are always black. Only entry 2, which UITeamColor
						// returns, takes the team's logo colour.
						logoColor [0] = Color.black;
						logoColor [1] = Color.black;
						logoColor [2] = new Color32 ((byte)uniformSpec.LogoColorR, (byte)uniformSpec.LogoColorG, (byte)uniformSpec.LogoColorB, 255);
				}

				/// <summary>
				/// Loads the Npb uniform assets for one side, sets fixed or spec-based colours,
				/// front-number placement and back-font direction, and builds the two cap
				/// materials. Clearing uniformInfo makes IsNpb true for UnloadAssets.
				/// </summary>
				public IEnumerator CoLoadNpbUniformAsync (int npbId, ConstBaseballCommon.TeamSide teamSide)
				{
						TeamSide = teamSide;
						uniformInfo = null;

						if (!MonoBehaviourSingleton<ApplicationCore>.IsExist) {
								yield break;
						}
						while (!ApplicationCore.dataReady) {
								yield return null;
						}

						// NPB情報取得
						UniformRealSpec uniformSpec = MonoBehaviourSingleton<ApplicationModel>.Instance.GetUniformRealSpec (npbId);
						if (uniformSpec == null) {
								yield break;
						}

						string suffix = "_mobile";
						bool isMobile = BaseballPlatform.IsMobile;

						/// ユニフォームUV各パーツテクスチャ
						string uniformTextureName = teamSide == ConstBaseballCommon.TeamSide.Home ? uniformSpec.UniformVisitor : uniformSpec.UniformHome;
						{
								// For the uniform, bench helmet and both fonts, a Home side reads
								// the Visitor columns and any other side reads the Home columns.
								// The front-number, back-font and cap-material values below read
								// the column that matches the side. On mobile, each name gets the
								// _mobile suffix.
								AssetLoader loader = AssetLoader.Create ();
								if (isMobile) {
										yield return loader.LoadAsync <Texture2D> (AssetLoader.Type.BaseballTextureMobile, uniformTextureName + suffix, backgroundLoading);
								} else {
										yield return loader.LoadAsync <Texture2D> (AssetLoader.Type.BaseballTexture, uniformTextureName, backgroundLoading);
								}
								UniformTexture = loader.GetAsset <Texture2D> ();
								loader.UnLoadAll ();
						}

						// ベンチ用ヘルメット
						string textureName = teamSide == ConstBaseballCommon.TeamSide.Home ? uniformSpec.CapRVisitor : uniformSpec.CapRHome;
						{
								AssetLoader loader = AssetLoader.Create ();
								if (isMobile) {
										yield return loader.LoadAsync <Texture2D> (AssetLoader.Type.BaseballTextureMobile, textureName + suffix, backgroundLoading);
								} else {
										yield return loader.LoadAsync <Texture2D> (AssetLoader.Type.BaseballTexture, textureName, backgroundLoading);
								}
								HelmetTexture = loader.GetAsset <Texture2D> ();
								loader.UnLoadAll ();
						}

						// 背中原色
						if (largeBitmapFontObj != null) {
								Destroy (largeBitmapFontObj);
								largeBitmapFontObj = null;
						}
						{
								AssetLoader loader = AssetLoader.Create ();
								{
										string fontFileName = teamSide == ConstBaseballCommon.TeamSide.Home ? uniformSpec.BackfontVisitor : uniformSpec.BackfontHome;
										yield return loader.LoadAsync <GameObject> (AssetLoader.Type.BaseballFont, fontFileName, backgroundLoading);
								}
								{
										GameObject fontGameObj = loader.GetAsset <GameObject> ();
										if (fontGameObj != null) {
												largeBitmapFontObj = GameObject.Instantiate (fontGameObj) as GameObject;
												largeBitmapFontObj.transform.position = ConstBaseballScene.StandByPosition;
										}
										fontGameObj = null;
								}
								loader.UnLoadAll ();
						}
			 
						// 喉番原色
						if (smallBitmapFontObj != null) {
								Destroy (smallBitmapFontObj);
								smallBitmapFontObj = null;
						}
						{
								AssetLoader loader = AssetLoader.Create ();
								{
										string fontFileName = teamSide == ConstBaseballCommon.TeamSide.Home ? uniformSpec.NamefontVisitor : uniformSpec.NamefontHome;
										yield return loader.LoadAsync <GameObject> (AssetLoader.Type.BaseballFont, fontFileName, backgroundLoading);
								}
								{
										GameObject fontGameObj = loader.GetAsset <GameObject> ();
										if (fontGameObj != null) {
												smallBitmapFontObj = GameObject.Instantiate (fontGameObj) as GameObject;
												smallBitmapFontObj.transform.position = ConstBaseballScene.StandByPosition;
										}
										fontGameObj = null;
								}
								loader.UnLoadAll ();
						}

						// 使わない
						UniformMaskTexture = null;
						// The team-name font object is set to null here without Destroy, so
						// teamNameBitmapFont returns null afterwards.
						HelmetMaskTexture = null;
						teamNameBitmapFontObj = null;
						TeamNameTexture = null;

						// ユニフォーム
						uniformColor = new Color[3];
						// All three uniform colours are black on this path.
						for (int i = 0; i < uniformColor.Length; ++i) {
								uniformColor [i] = Color.black;
						}

						// ヘルメット
						uniformCapColor = new Color[3];
						// The cap uses the catcher colours for its first two entries and black for
						// the third.
						uniformCapColor [0] = new Color (uniformSpec.CatcherColor1stR / 255.0f, uniformSpec.CatcherColor1stG / 255.0f, uniformSpec.CatcherColor1stB / 255.0f, 1.0f);
						uniformCapColor [1] = new	Color (uniformSpec.CatcherColor2ndR / 255.0f, uniformSpec.CatcherColor2ndG / 255.0f, uniformSpec.CatcherColor2ndB / 255.0f, 1.0f);
						uniformCapColor [2] = Color.black;

						// コール
						nameColor = Color.black;
			
						// 捕手 
						uniformCatcherColor = new Color[2];
						// A separate two-entry array, so ccolor1st and ccolor2nd are valid, while
						// there is no third catcher colour.
						uniformCatcherColor [0] = new Color (uniformSpec.CatcherColor1stR / 255.0f, uniformSpec.CatcherColor1stG / 255.0f, uniformSpec.CatcherColor1stB / 255.0f, 1.0f);
						uniformCatcherColor [1] = new	Color (uniformSpec.CatcherColor2ndR / 255.0f, uniformSpec.CatcherColor2ndG / 255.0f, uniformSpec.CatcherColor2ndB / 255.0f, 1.0f);
						// The undershirt colour comes straight from the spec, converted from 0–255
						// to 0–1.
						uniformShirtsColor = new Color (uniformSpec.UnderColorR / 255.0f, uniformSpec.UnderColorG / 255.0f, uniformSpec.UnderColorB / 255.0f, 1.0f);

						// 背番号位置
						HasFrontNumber = teamSide == ConstBaseballCommon.TeamSide.Home ? uniformSpec.FrontNumberHome == 1 : uniformSpec.FrontNumberVisitor == 1;
						// A spec flag equal to 1 turns the front number on. The offsets are stored
						// in tenths: FrontNumberPosxHome 15 gives x = 1.5, and z and w stay 0.
						if (teamSide == ConstBaseballCommon.TeamSide.Home) {
								FrontNumberOffset = new Vector4 (uniformSpec.FrontNumberPosxHome * 0.1f, uniformSpec.FrontNumberPosyHome * 0.1f);
						} else {
								FrontNumberOffset = new Vector4 (uniformSpec.FrontNumberPosxVisitor * 0.1f, uniformSpec.FrontNumberPosyVisitor * 0.1f);
						}

						// 滑走方向
						IsBackFontStraight = teamSide == ConstBaseballCommon.TeamSide.Home ? uniformSpec.BackfontStraightHome == 1 : uniformSpec.BackfontStraightVisitor == 1;

						// マテリアル
						{
								// This loader reads from Resources mode. HelmetLuster == 1 picks
								// the lustrous cap material, and any other value picks the matte
								// one.
								AssetLoader loader = new AssetLoader (AssetLoader.LoaderMode.Resources);

								if (isMobile) {
										if (uniformSpec.HelmetLuster == 1) {
												yield return loader.LoadAsync <Material> (AssetLoader.Type.BaseballMatMobile, "Uniform_NpbCap_mobile", backgroundLoading);
										} else {
												yield return loader.LoadAsync <Material> (AssetLoader.Type.BaseballMatMobile, "Uniform_NpbCapMatte_mobile", backgroundLoading);
										}
								} else {
										if (uniformSpec.HelmetLuster == 1) {
												yield return loader.LoadAsync <Material> (AssetLoader.Type.BaseballMat, "Uniform_NpbCap", backgroundLoading);
										} else {
												yield return loader.LoadAsync <Material> (AssetLoader.Type.BaseballMat, "Uniform_NpbCapMatte", backgroundLoading);
										}
								}
								Material material = loader.GetAsset <Material> ();
								// Two copies of the loaded material are made so the right and left
								// caps can hold different main textures. Both copies are owned
								// here and destroyed by UnloadAssets.
								NpbCapRMaterial = new Material (material);
								NpbCapLMaterial = new Material (material);
								material = null;
								loader.UnLoadAll ();
						}

						// テクスチャ
						{
								// One loader loads the right cap texture and then the left, and
								// each result is assigned to its material right after its load.
								AssetLoader loader = AssetLoader.Create ();

								string strCapR = teamSide == ConstBaseballCommon.TeamSide.Home ? uniformSpec.CapRHome : uniformSpec.CapRVisitor;

								if (isMobile) {
										yield return loader.LoadAsync <Texture2D> (AssetLoader.Type.BaseballTextureMobile, strCapR + "_mobile", backgroundLoading);
								} else {
										yield return loader.LoadAsync <Texture2D> (AssetLoader.Type.BaseballTexture, strCapR, backgroundLoading);
								}
								NpbCapRMaterial.mainTexture = loader.GetAsset <Texture2D> ();

								string strCapL = teamSide == ConstBaseballCommon.TeamSide.Home ? uniformSpec.CapLHome : uniformSpec.CapLVisitor;

								if (isMobile) {
										yield return loader.LoadAsync <Texture2D> (AssetLoader.Type.BaseballTextureMobile, strCapL + "_mobile", backgroundLoading);
								} else {
										yield return loader.LoadAsync <Texture2D> (AssetLoader.Type.BaseballTexture, strCapL, backgroundLoading);
								}
								NpbCapLMaterial.mainTexture = loader.GetAsset <Texture2D> ();

								loader.UnLoadAll ();
						}
				}

				/// <summary>
				/// Creates new bench data with three blank textures (name 256×64, back number
				/// 128×128, front number 64×64). It then loads the arm, face and glove textures for
				/// a fixed face and glove type through the ApplicationCore coroutine. Any earlier
				/// benchCharacterData object is replaced without being unloaded.
				/// </summary>
				public IEnumerator CoLoadBenchAsync ()
				{
						benchCharacterData = new BenchCharacterData ();

						// 画像作成
						benchCharacterData.nameBackTexture = BaseballTextureUtility.BuildClearTexture (256, 64);
						benchCharacterData.numberBackTexture = BaseballTextureUtility.BuildClearTexture (128, 128);
						benchCharacterData.numberFrontTexture = BaseballTextureUtility.BuildClearTexture (64, 64);
						// 腕・顔 
						BaseballTextureUtility.Result result = new BaseballTextureUtility.Result ();
						// The Result object is filled by the nested coroutine. Its fields are read
						// only after that coroutine finishes.
						yield return MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine (BaseballTextureUtility.CoLoadPlayerTextures (result, FaceType.HgnToK_1, GlobeType.A1, false));
						benchCharacterData.armTexture = result.arm;
						benchCharacterData.faceTexture = result.face; 
						benchCharacterData.gloveTexture = result.glove; 
				}

				/// <summary>
				/// Frees everything the loads left behind. Objects created with new Material,
				/// Instantiate or BuildClearTexture are destroyed, and assets obtained from loaders
				/// or TeamLogoManager are only dereferenced.
				/// </summary>
				public void UnloadAssets ()
				{
						if (NpbCapRMaterial != null) {
								Destroy(NpbCapRMaterial);
								NpbCapRMaterial = null;
						}
						if (NpbCapLMaterial != null) {
								Destroy(NpbCapLMaterial);
								NpbCapLMaterial = null;
						}
						// Logo materials are destroyed only on paths where this class created
						// them: Npb, or the texture-built logo. Otherwise they belong to
						// TeamLogoManager and are only released.
						if (IsNpb || IsDorbetorTeamLogo) {
								if (TeamLogoMaterial != null) {
										Destroy (TeamLogoMaterial);
										TeamLogoMaterial = null;
								}
								if (TeamLogo64Material != null) {
										Destroy (TeamLogo64Material);
										TeamLogo64Material = null;
								}
						} else {
								TeamLogoMaterial = null;
								TeamLogo64Material = null;
						}

						UniformTexture = null;
						UniformTeamMarkTexture = null;
						UniformMaskTexture = null;
						HelmetTexture = null;
						HelmetMaskTexture = null;

						// Only the three textures built in CoLoadBenchAsync are destroyed. The
						// loaded player textures and the bench materials are just cleared.
						if (benchCharacterData != null) {
								benchCharacterData.armTexture = null;
								benchCharacterData.faceTexture = null;
								benchCharacterData.gloveTexture = null;

								benchCharacterData.uniformMaterial = null;
								benchCharacterData.uniformCapMaterial = null;



								if (benchCharacterData.nameBackTexture != null) {
										Destroy (benchCharacterData.nameBackTexture);
										benchCharacterData.nameBackTexture = null;
								}
								if (benchCharacterData.numberBackTexture != null) {
										Destroy (benchCharacterData.numberBackTexture);
										benchCharacterData.numberBackTexture = null;
								}
								if (benchCharacterData.numberFrontTexture != null) {
										Destroy (benchCharacterData.numberFrontTexture);
										benchCharacterData.numberFrontTexture = null;
								}
						}
						benchCharacterData = null;

						if (smallBitmapFontObj != null) {
								Destroy (smallBitmapFontObj);
								smallBitmapFontObj = null;
						}
						if (largeBitmapFontObj != null) {
								Destroy (largeBitmapFontObj);
								largeBitmapFontObj = null;
						}
						if (teamNameBitmapFontObj != null) {
								Destroy (teamNameBitmapFontObj);
								teamNameBitmapFontObj = null;
						}
						// The team-name texture built in CoLoadUniformAsync is destroyed here.
						if (TeamNameTexture != null) {
								Destroy (TeamNameTexture);
								TeamNameTexture = null;
						}
				}
		}
}
