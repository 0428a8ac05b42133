/*
 * Supplies a player's appearance values through IBaseballPersonalAppearanceData, mixing team-wide
 * data from BaseballTeamAppearanceData, per-player choices from PlayerSpec and live game state
 * from BaseballPlaybackEngine. Team colours and textures are read on each access. The back-name,
 * back-number, arm, face and glove textures are per-player and stay null until BuildTextures has
 * run. BuildTextures creates or loads them once and marks them cached. UnloadAssets destroys the
 * two textures built here, drops the rest and clears the cache, so a later BuildTextures rebuilds
 * everything.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Zentenix.Baseball;
using Zentenix.Define;
using Player = Zentenix.Define.Player;

namespace Zentenix
{
    /// <summary>
    /// 選手用のシーンの見た目情報
    /// </summary>
    public class BaseballPersonalAppearanceData : IBaseballPersonalAppearanceData
    {
        /// <summary>
        /// Per-player textures filled by BuildTextures: the first two are made by
        /// BaseballTextureUtility's CreateBackName and CreateBackNumber and destroyed in
        /// UnloadAssets, while the other three come from CoLoadPlayerTextures and are only dropped.
        /// </summary>
        private Texture2D uniformNameBackTexture = null;
        private Texture2D uniformNumberBackTexture = null;
        private Texture2D armTexture = null;
        private Texture2D faceTexture = null;
        private Texture2D gloveTexture = null;
		private BaseballTeamAppearanceData teamAppearanceData;
        private BaseballScenePlayerData playerData;
        /// <summary>
        /// Set only once BuildTextures has finished loading; cleared by UnloadAssets.
        /// </summary>
        private bool textureCached = false;
        /// <summary>
        /// Roster slot cached at construction; None turns off both mud intensities.
        /// </summary>
        private ConstBaseballCommon.RosterType rosterType;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="playerSpec">選手の見た目情報</param>
        /// <param name="appearanceData">チーム見た目情報</param>
        public BaseballPersonalAppearanceData(PlayerSpec playerSpec, BaseballScenePlayerData playerData, BaseballTeamAppearanceData appearanceData )
		{
            this.playerSpec = playerSpec;
            this.playerData = playerData;
            this.teamAppearanceData = appearanceData;

            // 選手データからチームデータ => ロスターを取得
            BaseballSceneTeamData teamData = BaseballPlaybackEngine.Instance.baseballSceneData.GetTeamData(this.playerData.TeamSide);
            // Requires BaseballPlaybackEngine.Instance and its scene data to exist when this
            // object is constructed; the roster type is looked up only here and never refreshed.
            rosterType = teamData.GetRosterType(this.playerData.PlayerId);
		}
        #region テクスチャ関連
        public Texture2D UniformTexture
        {
            get
            {                
                return teamAppearanceData.UniformTexture;
            }
        }
        public Texture2D UniformMaskTexture 
        { 
            get
            {                
                return teamAppearanceData.UniformMaskTexture;
            }
        }
        public Texture2D ArmTexture 
        { 
            get
            {
                return armTexture;
            }
        }
        public Texture2D UnderShirtMaskTexture 
        { 
            get
            {                
                // Each known undershirt type picks the mask at its own enum index; any other value
                // falls back to the LongPattern mask, so the team array needs entries up to that
                // index.
                switch( playerSpec.Undershirt )
                {
                case Player.UndershirtType.Short:       return teamAppearanceData.underShirtMaskTexture[(int)Player.UndershirtType.Short];
                case Player.UndershirtType.Long:        return teamAppearanceData.underShirtMaskTexture[(int)Player.UndershirtType.Long];
                case Player.UndershirtType.LongPattern: return teamAppearanceData.underShirtMaskTexture[(int)Player.UndershirtType.LongPattern];
                }
                
                return teamAppearanceData.underShirtMaskTexture[(int)Player.UndershirtType.LongPattern];
            }
        }  
        
        public Texture2D HelmetTexture
        {
            get
            {
                return teamAppearanceData.HelmetTexture;
            }
        }
        public Texture2D HelmetMaskTexture
        {
            get
            {
                return teamAppearanceData.HelmetMaskTexture;
            }
        }
            
        
        public Texture2D UniformNameBackTexture 
        { 
            get
            {
                // Null until BuildTextures has run, and again after UnloadAssets.
                return uniformNameBackTexture;
            }
        }

        public Texture2D UniformTeamMarkTexture 
        { 
            get
            {
                return teamAppearanceData.UniformTeamMarkTexture; 
            }
        }
        
        public Texture2D UniformNumberBackTexture 
        { 
            get
            {
                return uniformNumberBackTexture;
            }
        }
        public Texture2D UniformTeamNameTexture 
        { 
            get
            {
                // Players get the team's TeamNameTexture, where the manager version returns null.
                return teamAppearanceData.TeamNameTexture; 
            }
        }
        #endregion
        
        public Color NameColor
        {
            get{
                return teamAppearanceData.nameColor;
            }
        }

        #region 色情報
        public Color UniformColor1st 
        { 
            get
            {                
                return teamAppearanceData.color1st;
            }
        }
        public Color UniformColor2nd 
        { 
            get
            {                
                return teamAppearanceData.color2nd;
            }
        }
        public Color UniformColor3rd 
        { 
            get
            {                
                return teamAppearanceData.color3rd;
            }
        }
        public Color CatcherColor1st 
        { 
            get
            {                
                return teamAppearanceData.ccolor1st;
            }
        }
        public Color CatcherColor2nd 
        { 
            get
            {                
                return teamAppearanceData.ccolor2nd;
            }
        }        
        public Color LogoColor1st 
        { 
            get
            {                
                return teamAppearanceData.logoColor1st;
            }
        }
        public Color LogoColor2nd 
        { 
            get
            {                
                return teamAppearanceData.logoColor2nd;
            }
        }
        public Color LogoColor3rd 
        { 
            get
            {                
                return teamAppearanceData.logoColor3rd;
            }
        }
        public Color UniformCapColor1st 
        { 
            get
            {                
                return teamAppearanceData.capColor1st;
            }
        }
        public Color UniformCapColor2nd 
        { 
            get
            {                
                return teamAppearanceData.capColor2nd;
            }
        }
        public Color UniformCapColor3rd 
        { 
            get
            {
                return teamAppearanceData.capColor3rd;
            }
        }
        #endregion

        #region テクスチャ
        public Texture2D FaceTexture    { get { return faceTexture; } }
        public Texture2D GloveTexture   { get { return gloveTexture; } }
        #endregion

        #region 大元の項目
        public Player.BatType BatType { get { return playerSpec.Bat; } }
        public Player.HairModel HairModelType { get { return playerSpec.HairModel; } }
        public Player.HairTexture HairTextureType { get { return playerSpec.HairTexture; } }
        public Player.BeardModel BeardModelType { get { return playerSpec.BeardModel; } }
        public Player.GlassType EyeGlassesType { get { return playerSpec.Glass; } }
        public Player.RightAndLeft ThrowsType { get { return playerSpec.ThrowsType; } }
        public Player.RightAndLeft ConcreteStrikesType { get { return playerSpec.GetConcreteStrikesType(); } }
        public Player.BodyType BodyType { get { return playerSpec.Body; } }
        public int Height { get { return playerSpec.BodyHeight; } }
        public Player.PantsHemType PantsType { get { return playerSpec.PantsHem; } }
        public Player.WristbandType WristbandType { get { return playerSpec.Wristband; } }
        public Player.ElbowPadType ElbowpadType { get { return playerSpec.ElbowCap; } }
        public Player.ShinGuardType ShinguardType { get { return playerSpec.ShinGuard; } }
        #endregion

        #region 見た目に関する追加バリエーション

        public Color WristBandColor
        {
            get
            {
                // Fixed colours map directly; Uniform1st and any unlisted value use the first
                // uniform colour, read from the team data on each access.
                switch( playerSpec.WristbandState )
                {
                case Player.WristbandColor.Black:       return Color.black;
                case Player.WristbandColor.Red:         return Color.red;
                case Player.WristbandColor.Blue:        return Color.blue;
                case Player.WristbandColor.White:       return Color.white;
                case Player.WristbandColor.Uniform1st:  return UniformColor1st;
                }

                return UniformColor1st;
            }
        }
        public Color ProtectColor
        {
            get { return Color.black; }
        }
        public Color UnderShirtColor
        {
            get
            {
                // The undershirt takes the team's shirt colour, not the third uniform colour that
                // managers use.
                return teamAppearanceData.uniformShirtsColor;
            }
        }
        public float GloveTransparency
        {
            get
            {
                // Players without batting gloves get 0 and everyone else gets 1, whatever the
                // glove colour.
                return (playerSpec.BattingGlove == Player.BattingGloveType.NONE) ? 0f : 1f;
            }
        }
        public Color GloveColor 
        { 
            get
            {
                // NONE and unlisted values fall through to the first uniform colour;
                // GloveTransparency reports 0 for NONE.
                switch( playerSpec.BattingGlove )
                {
                case Player.BattingGloveType.Black:          return Color.black;
                case Player.BattingGloveType.Blue:           return Color.blue;
                case Player.BattingGloveType.Red:            return Color.red;
                case Player.BattingGloveType.White:          return Color.white;
                case Player.BattingGloveType.Uniform1st:     return UniformColor1st;
                }

                return UniformColor1st;
            }
        }
        public Color GloveLineColor 
        { 
            get
            {
                return Color.black;
            }
        }
        public float MudIntensityUpper 
        { 
            get
            {
                // Players outside any roster slot get no mud. Otherwise the upper-body dirt count
                // for the current at-bat goes through Mathf.Lerp, which clamps its factor: 0 gives
                // 0, 1 gives 0.5, and 2 or more give 1.
                if( rosterType != ConstBaseballCommon.RosterType.None )
                {
                    int dirtCount = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData.GetUniformDirtCount( playerData.TeamSide, rosterType, ConstBaseballScene.UniformDirtType.UpperBody );
                    return Mathf.Lerp( 0.0f, 1.0f, dirtCount / 2f );
                }

                return 0; 
            }
        }
        public float MudIntensityLower 
        { 
            get
            {
                // Same mapping as the upper body, using the lower-body dirt count.
                if( rosterType != ConstBaseballCommon.RosterType.None )
                {
                    int dirtCount = BaseballPlaybackEngine.Instance.baseballSceneData.CurrentAtBatData.GetUniformDirtCount( playerData.TeamSide, rosterType, ConstBaseballScene.UniformDirtType.LowerBody );
                    return Mathf.Lerp( 0.0f, 1.0f, dirtCount / 2f );
                }

                return 0; 
            }
        }
        public Color MudColor 
        { 
            get
            {
                return Color.black;
            }
        }
        public float NameTransparency 
        { 
            get
            {
                // 0 ～ 1にすること。
                return 1f;
            }
        }
        public string PlateName 
        { 
            get
            {
                // IsMyself chooses which last name the spec returns, and the result is passed
                // through ToKatakanaHalfFromKatakana before display.
                return playerSpec.GetLastName( playerData.PersonalInfo.IsMyself ).ToKatakanaHalfFromKatakana();
            }
        }
        public Player.BattingFormType BattingForm
        {
            get { return playerSpec.BattingForm; }
        }
        #endregion


        #region 背面・正面ユニフォームなど

        /// <summary>
        /// 背面ユニフォーム背番号透明度（0.0～1.0）
        /// </summary>
        public float BackNumberTransparency
        {
            get
            {
                // データ上は、リリーフエースの場合は非表示になるのでここでは分岐しない
                // 見た目としては強制的に表示
                return 1f;
            }
        }

        /// <summary>
        /// 背面ユニフォーム番号フォントの湾曲状態
        /// </summary>
        public bool IsBackFontStraight
        {
            get { return teamAppearanceData.IsBackFontStraight; }
        }

        /// <summary>
        /// 背面ユニフォーム透明度（0.0～1.0）
        /// </summary>
        public float UniformTransparency
        {
            get
            {
                // NPBチーム、透過一定での超特殊。
                return ( teamAppearanceData.IsNpb ) ? 0f : 1f;
            }
        }

        /// <summary>
        /// 正面ユニフォーム番号透明度（0.0～1.0）
        /// </summary>
        public float FrontNumberTransparency
        {
            get
            {
                // The front number shows only for teams with HasFrontNumber, placed at the team's
                // own offset.
                return ( teamAppearanceData.HasFrontNumber ) ? 1f : 0f;
            }
        }

        /// <summary>
        /// 正面ユニフォーム番号オフセット
        /// </summary>
        public Vector4 FrontNumberOffset
        {
            get
            {
                return teamAppearanceData.FrontNumberOffset;
            }
        }

        /// <summary>
        /// 帽子透明度
        /// </summary>
        public float CapTransparency
        {
            get
            {
                // NPBキャップの場合は、キャップ背面を透明に
                return teamAppearanceData.IsNpb ? 0f : 1f;
            }
        }

        /// <summary>
        /// Npb帽子の別テクスチャセットのマテリアル
        /// </summary>
        public Material NpbCapMaterial
        {
            get 
            {
                if ( teamAppearanceData.IsNpb )
                {
                    // Left-side batters get the R material, and everyone else, right-side batters
                    // included, gets the L material; teams that are not NPB get null.
                    if ( ConcreteStrikesType == Player.RightAndLeft.Left )
                    {   
                        return teamAppearanceData.NpbCapRMaterial;
                    }
                    else  
                    {
                        return teamAppearanceData.NpbCapLMaterial;
                    }
                }
                return null;
            } 
        }
        #endregion

        /// <summary>
        /// Assigned only in the constructor through the private setter; the spec-based getters
        /// above read it on each access.
        /// </summary>
        public PlayerSpec playerSpec { get; private set; }

        public IEnumerator BuildTextures()
        {

            // A call after a completed build does nothing, so callers may run it before every use.
            if (textureCached)
            {
                yield break;
            }
			// IsMyself chooses which back name and back number the spec returns.
			bool myself = playerData.PersonalInfo.IsMyself;

			// The back-name and back-number textures are built synchronously, before the
			// asynchronous load starts.
			uniformNameBackTexture = BaseballTextureUtility.CreateBackName (playerSpec.GetBackName(myself), teamAppearanceData.smallBitmapFont);
			uniformNumberBackTexture = BaseballTextureUtility.CreateBackNumber (playerSpec.GetBackNumber(myself), teamAppearanceData.largeBitmapFont);


			BaseballTextureUtility.Result loadResult = new BaseballTextureUtility.Result();
			// Runs the loader as a coroutine on ApplicationCore.Instance and waits for it, then
			// copies the arm, face and glove textures out of loadResult.
			yield return ApplicationCore.Instance.StartCoroutine(BaseballTextureUtility.CoLoadPlayerTextures(
				loadResult, playerSpec.Face, playerSpec.Glove, false));
			armTexture = loadResult.arm;
			faceTexture = loadResult.face;
			gloveTexture = loadResult.glove;

            // Marked cached only after all five textures have been assigned.
            textureCached = true;
        }


        /// <summary>
        /// テクスチャアンロード
        /// </summary>
        public void UnloadAssets()
        {
            if (uniformNameBackTexture != null)
            {
                // Only the two textures built in BuildTextures are destroyed; the arm, face and
                // glove references are just cleared.
                UnityEngine.Object.Destroy(uniformNameBackTexture);
                uniformNameBackTexture = null;
            }
            if(uniformNumberBackTexture != null)
            {
                UnityEngine.Object.Destroy(uniformNumberBackTexture);
                uniformNumberBackTexture = null;
            }
            armTexture = null;
            faceTexture = null;
            gloveTexture = null;
            // Clearing the flag makes the next BuildTextures rebuild every texture.
            textureCached = false;
        }
    }
}
