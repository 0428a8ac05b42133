/*
 * Supplies the appearance values for a team manager's model through
 * IBaseballPersonalAppearanceData, combining team-wide data from BaseballTeamAppearanceData with a
 * few fields of ManagerSpec. Uniform, helmet, logo and cap values are read from the team data on
 * every access. The body type is worked out once in the constructor from height and weight.
 * Options such as beard, wristbands, pads and batting gloves are fixed to None or neutral values,
 * and several texture slots return null. BuildTextures and UnloadAssets do no work, so nothing has
 * to be loaded before use or released afterwards.
 */
using System.Collections;
using Zentenix.Baseball;
using Zentenix.Define;
using Player = Zentenix.Define.Player;

namespace Zentenix
{
    /// <summary>
    /// 監督用のシーンの見た目情報
    /// チームで決まっている値をキャッシュ
    /// </summary>
    public class BaseballManagerAppearanceData : IBaseballPersonalAppearanceData
    {
        /// <summary>
        /// 監督データ
        /// </summary>
        private ManagerSpec managerSpec;
        /// <summary>
        /// チーム見た目情報
        /// </summary>
        private BaseballTeamAppearanceData teamAppearanceData;
        /// <summary>
        /// 体型
        /// </summary>
        private Player.BodyType bodyType;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="managerSpec">監督データ</param>
        /// <param name="appearanceData">チーム見た目情報</param>
        public BaseballManagerAppearanceData(ManagerSpec managerSpec, BaseballTeamAppearanceData appearanceData)
        {
            this.managerSpec = managerSpec;
            teamAppearanceData = appearanceData;

            // 体重（KG）÷（身長:M×身長:M）
            float judgeBody = managerSpec.BodyWeight / ((managerSpec.BodyHeight * 0.01f) * (managerSpec.BodyHeight * 0.01f));

            // Only an index below 20.0 gives Slim; every other value gives Standard. A height of 0
            // with a positive weight divides by zero and yields infinity, which fails this test
            // and gives Standard.
            if (judgeBody < 20.00f)
                bodyType = Player.BodyType.Slim;
            else
                bodyType = Player.BodyType.Standard;
        }


        #region テクスチャ関連
        public UnityEngine.Texture2D UniformTexture
        {
            get
            {
                return teamAppearanceData.UniformTexture;
            }
        }
        public UnityEngine.Texture2D UniformMaskTexture
        {
            get
            {
                return teamAppearanceData.UniformMaskTexture;
            }
        }
        public UnityEngine.Texture2D ArmTexture
        {
            get
            {
                // Arm, name-back, number-back and team-name textures are null for managers, and
                // BuildTextures never fills them.
                return null;
            }
        }
        public UnityEngine.Texture2D UnderShirtMaskTexture
        {
            get
            {
                // Managers always use the short-sleeve undershirt mask, indexed by the enum's
                // integer value, so the team array must hold that entry.
                return teamAppearanceData.underShirtMaskTexture[(int)Player.UndershirtType.Short];
            }
        }
        public UnityEngine.Texture2D HelmetTexture
        {
            get
            {
                return teamAppearanceData.HelmetTexture;
            }
        }
        public UnityEngine.Texture2D HelmetMaskTexture
        {
            get
            {
                return teamAppearanceData.HelmetMaskTexture;
            }
        }
        public UnityEngine.Texture2D UniformNameBackTexture
        {
            get
            {
                return null;
            }
        }
        public UnityEngine.Texture2D UniformTeamMarkTexture
        {
            get
            {
                return teamAppearanceData.UniformTeamMarkTexture;
            }
        }
        public UnityEngine.Texture2D UniformNumberBackTexture
        {
            get
            {
                return null;
            }
        }
        public UnityEngine.Texture2D UniformTeamNameTexture
        {
            get
            {
                return null;
            }
        }
        #endregion

        public UnityEngine.Color NameColor
        {
            get
            {
                return teamAppearanceData.nameColor;
            }
        }

        #region 色情報
        public UnityEngine.Color UniformColor1st
        {
            get
            {
                return teamAppearanceData.color1st;
            }
        }
        public UnityEngine.Color UniformColor2nd
        {
            get
            {
                return teamAppearanceData.color2nd;
            }
        }
        public UnityEngine.Color UniformColor3rd
        {
            get
            {
                return teamAppearanceData.color3rd;
            }
        }
        public UnityEngine.Color CatcherColor1st
        {
            get
            {
                return teamAppearanceData.ccolor1st;
            }
        }
        public UnityEngine.Color CatcherColor2nd
        {
            get
            {
                return teamAppearanceData.ccolor2nd;
            }
        }
        public UnityEngine.Color LogoColor1st
        {
            get
            {
                return teamAppearanceData.logoColor1st;
            }
        }
        public UnityEngine.Color LogoColor2nd
        {
            get
            {
                return teamAppearanceData.logoColor2nd;
            }
        }
        public UnityEngine.Color LogoColor3rd
        {
            get
            {
                return teamAppearanceData.logoColor3rd;
            }
        }
        public UnityEngine.Color UniformCapColor1st
        {
            get
            {
                return teamAppearanceData.capColor1st;
            }
        }
        public UnityEngine.Color UniformCapColor2nd
        {
            get
            {
                return teamAppearanceData.capColor2nd;
            }
        }
        public UnityEngine.Color UniformCapColor3rd
        {
            get
            {
                return teamAppearanceData.capColor3rd;
            }
        }
        #endregion

        #region テクスチャ
        public UnityEngine.Texture2D FaceTexture
        {
            get
            {
                // No face or glove texture is supplied for managers.
                return null;
            }
        }
        public UnityEngine.Texture2D GloveTexture
        {
            get
            {
                return null;
            }
        }
        #endregion

        #region 大元の項目
        public Player.BatType BatType
        {
            get
            {
                // Bat, throwing and batting sides are fixed to Right whatever the ManagerSpec
                // holds.
                return Player.BatType.Right;
            }
        }
        public Player.HairModel HairModelType
        {
            get
            {
                // Hair model, hair texture, height, last name and glasses are the only values read
                // from ManagerSpec, each read when it is accessed.
                return managerSpec.HairModel;
            }
        }
        public Player.HairTexture HairTextureType
        {
            get
            {
                return managerSpec.HairTexture;
            }
        }
        public Player.BeardModel BeardModelType
        {
            get
            {
                // Player-style accessories are fixed to None; the manager's glasses come from the
                // separate GlassType property instead of EyeGlassesType.
                return Player.BeardModel.None;
            }
        }
        public Player.GlassType EyeGlassesType
        {
            get
            {
                return Player.GlassType.None;
            }
        }
        public Player.RightAndLeft ThrowsType
        {
            get
            {
                return Player.RightAndLeft.Right;
            }
        }
        public Player.RightAndLeft ConcreteStrikesType
        {
            get
            {
                return Player.RightAndLeft.Right;
            }
        }
        public Player.BodyType BodyType
        {
            get
            {
                return bodyType;
            }
        }
        public int Height
        {
            get
            {
                return managerSpec.BodyHeight;
            }
        }
        public Player.PantsHemType PantsType
        {
            get
            {
                return Player.PantsHemType.None;
            }
        }
        public Player.WristbandType WristbandType
        {
            get
            {
                return Player.WristbandType.None;
            }
        }
        public Player.ElbowPadType ElbowpadType
        {
            get
            {
                return Player.ElbowPadType.None;
            }
        }
        public Player.ShinGuardType ShinguardType
        {
            get
            {
                return Player.ShinGuardType.None;
            }
        }
        #endregion


        #region 見た目に関する追加バリエーション
        public UnityEngine.Color WristBandColor
        {
            // Wristband and glove colours reuse the first uniform colour, and the undershirt uses
            // the third, all read from the team data on every access.
            get { return UniformColor1st; }
        }
        public UnityEngine.Color ProtectColor
        {
            get { return UnityEngine.Color.black; }
        }
        public UnityEngine.Color UnderShirtColor
        {
            get
            {
                // 3rdカラー
                return UniformColor3rd;
            }
        }
        public float GloveTransparency
        {
            get
            {
                // Glove transparency 0 matches what a player without batting gloves gets, and the
                // two mud intensities stay at 0 whatever happens in the game.
                return 0f;
            }
        }
        public UnityEngine.Color GloveColor
        {
            get { return UniformColor1st; }
        }
        public UnityEngine.Color GloveLineColor
        {
            get { return UnityEngine.Color.black; }
        }
        public float MudIntensityUpper
        {
            get { return 0; }
        }
        public float MudIntensityLower
        {
            get { return 0; }
        }
        public UnityEngine.Color MudColor
        {
            get { return UnityEngine.Color.black; }
        }
        public float NameTransparency
        {
            // Name transparency is 0 here, whereas BaseballPersonalAppearanceData returns 1.
            get { return 0f; }
        }
        public string PlateName
        {
            // The last name is used as stored, without the katakana conversion applied to players.
            get { return managerSpec.LastName; }
        }
        public Player.BattingFormType BattingForm
        {
            get { return Player.BattingFormType.Square; }
        }

        #endregion


        #region 背面・正面ユニフォームなど



        /// <summary>
        /// 背面番号透明度
        /// </summary>
        public float BackNumberTransparency
        {
            get
            {
                // 監督の場合は、設定を無視して常に表示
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
        /// 背面ユニフォーム透明度
        /// </summary>
        public float UniformTransparency
        {
            get
            {
                // Back uniform transparency stays 1 even for NPB teams, which the player version
                // sets to 0.
                return 1f;
            }
        }

        /// <summary>
        /// 正面ユニフォーム番号透明度
        /// </summary>
        public float FrontNumberTransparency
        {
            get
            {
                // The front number is always visible, whatever the team's HasFrontNumber says.
                return 1f;
            }
        }
        /// <summary>
        /// 正面ユニフォーム番号オフセット
        /// </summary>
        public UnityEngine.Vector4 FrontNumberOffset
        {
            get
            {
                // 監督の場合は、設定を無視
                return ConstBaseballScene.UniformNumberOffset;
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
        public UnityEngine.Material NpbCapMaterial
        {
            get
            {
                // Only NPB teams get a separate cap material, and managers always receive the R
                // variant; other teams get null.
                if (teamAppearanceData.IsNpb)
                {
                    return teamAppearanceData.NpbCapRMaterial;
                }
                return null;
            }
        }
        #endregion

        /// <summary>
        /// 監督メガネ
        /// </summary>
        public Zentenix.Define.Manager.Glasstype GlassType
        {
            // Manager-specific glasses type, kept apart from EyeGlassesType, which is always None.
            get { return managerSpec.Glass; }
        }

        public IEnumerator BuildTextures()
        {
            // Nothing is loaded, so the coroutine ends at once and callers can wait on it the same
            // way they wait on the player version.
            yield break;
        }

        /// <summary>
        /// テクスチャアンロード
        /// </summary>
        public void UnloadAssets()
        {
        }
    }
}
