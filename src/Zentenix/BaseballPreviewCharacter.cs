/*
 * Shows a baseball player model for preview. It loads team appearance data (a logo and a uniform),
 * builds a personal appearance from the player spec and that team data, and applies the result to
 * the procedural, equipment and avatar components on the same object. SetUniformInfo starts a
 * coroutine. That coroutine creates new team data only when the requested side differs from the
 * cached side; otherwise it reloads the existing team data in place. It then waits for procedural
 * generation, invokes the callback and unloads unused Resources.
 */
using UnityEngine;
using System.Collections;
using ConstBaseballScene = Zentenix.Baseball.ConstBaseballScene;


namespace Zentenix
{
    /// <summary>
    /// プレビュー用
    /// </summary>
    [RequireComponent(typeof(BaseballPlayerEquipment))]
    [RequireComponent(typeof(BaseballPlayerProcedural))]
    [RequireComponent(typeof(BaseballPlayerAvatar))]
    public class BaseballPreviewCharacter : MonoBehaviour
    {
        /// <summary>
        /// Bundles the inputs that SetUniformInfo forwards to the setup coroutine.
        /// </summary>
        public class Param
        {
            public ConstBaseballScene.Role role;
            public Zentenix.ProtocolService.Param.UniformInfo uniform;
            public global::PlayerSpec playerSpec;
            public ConstBaseballCommon.TeamSide teamSide;
            public System.Action<BaseballPreviewCharacter> callback;
            public int teamLogo; // チームロゴ

            public BaseballPreviewCharacter preview; // データの受け渡し用

            public Param()
            {
                role = ConstBaseballScene.Role.First;
                uniform = null;
				playerSpec = null;
				teamSide = ConstBaseballCommon.TeamSide.Home;
				callback = null;
				teamLogo = TeamLogoManager.CreateTeamLogo(0, 1);
            }
        }

        private BaseballPlayerProcedural procedural;
        private BaseballPlayerEquipment equipment;
        private BaseballPlayerAvatar avatar;

        private IBaseballPersonalAppearanceData apperance;
        private BaseballTeamAppearanceData   teamData;
        private ConstBaseballCommon.TeamSide teamSide;

        /// <summary>
        /// Copied into each newly created team data, which is why CoSetupUniform waits for the
        /// procedural component to finish processing before calling back.
        /// </summary>
        private const bool backgroundLoading = true;


        private void Awake()
        {
            // None marks that no team data has been built yet, so the first setup for any other
            // side creates it.
            this.teamSide = ConstBaseballCommon.TeamSide.None;
        }

        private void Start()
        {
            // RequireComponent guarantees these exist, but they are only cached here in Start, so
            // the null checks in SetupVisual skip any component not yet fetched.
            this.procedural = GetComponent<BaseballPlayerProcedural>();
            this.equipment = GetComponent<BaseballPlayerEquipment>();
            this.avatar = GetComponent<BaseballPlayerAvatar>();
        }

        void Update()
        {
        }

        private void OnDestroy()
        {
            if (this.teamData != null)
            {
                // Team data is a clone made by Object.Instantiate, so it is both unloaded and
                // destroyed. The appearance is a plain object created with new, so only its assets
                // are unloaded.
                this.teamData.UnloadAssets();
				Object.Destroy(this.teamData);
                this.teamData = null;
            }

            if (this.apperance != null)
            {
                this.apperance.UnloadAssets();
            }
        }

        /// <summary>
        /// 表示情報の設定
        /// </summary>
        private void SetupVisual(IBaseballPersonalAppearanceData data, ConstBaseballScene.Role role)
        {
            // Only procedural receives the passed role; equipment is given the Batter visual type
            // and avatar the Batter role in every case.
            if (this.procedural != null)
            {
                this.procedural.Setup(data, role, false);
            }

            if (this.equipment != null)
            {
                this.equipment.Setup(data, Zentenix.Baseball.VisualType.Batter, true);
            }

            if (this.avatar != null)
            {
                this.avatar.Setup(data, ConstBaseballScene.Role.Batter);
            }
        }

        /// <summary>
        /// ユニフォーム情報を入力
        /// </summary>
        public void SetUniformInfo(Param p)
        {
			// The uniform's npbTeamId decides whether NPB or custom logo and uniform assets are
			// loaded.
			this.StartCoroutine(this.CoSetupUniform(p.uniform.npbTeamId, p.uniform, p.playerSpec, p.role, p.teamSide, p.teamLogo, p.callback));
        }

        /// <summary>
        /// ヘルメット表示管理
        /// </summary>
        public void SetHelmet(bool enable)
        {
            if (this.equipment != null)
            {
                // Batter shows the helmet and Fielder hides it, reusing the cached appearance.
                this.equipment.Setup(this.apperance, enable ? Zentenix.Baseball.VisualType.Batter : Zentenix.Baseball.VisualType.Fielder, true);
            }
        }

        /// <summary>
        /// ユニフォーム情報を設定
        /// </summary>
		private IEnumerator CoSetupUniform(int npbId, Zentenix.ProtocolService.Param.UniformInfo uniformInfo, global::PlayerSpec playerSpec, Zentenix.Baseball.ConstBaseballScene.Role role, ConstBaseballCommon.TeamSide teamSide, int teamlogo, System.Action<BaseballPreviewCharacter> callback)
        {
            // For example, the first call with Home compares against None and builds new data; a
            // later call with Home again takes the reload path instead.
            if(this.teamSide != teamSide)
            {
                if (this.teamData != null)
                {
                    this.teamData.UnloadAssets();
					Object.Destroy(this.teamData);
                    this.teamData = null;
                }

                yield return this.StartCoroutine(this.CoCreateNewAppearanceData(npbId, uniformInfo, playerSpec, teamSide, teamlogo));
            }else
            {
                // Same side: the existing team data instance drops its assets and loads new ones.
                this.teamData.UnloadAssets();

                // A non-negative id loads the NPB logo and uniform for that id; a negative id such
                // as -1 uses teamLogo and uniformInfo instead.
                if(npbId >= 0)
                {
                    yield return this.StartCoroutine(this.teamData.CoLoadNpbTeamLogoAysnc(npbId));
                    yield return this.StartCoroutine(this.teamData.CoLoadNpbUniformAsync(npbId, teamSide));
                }else
                {
					yield return this.StartCoroutine(this.teamData.CoLoadTeamLogoAsync(teamlogo));
					yield return this.StartCoroutine(this.teamData.CoLoadUniformAsync(uniformInfo, teamSide));
                }
            }

            // Clearing the appearance's assets makes SetupVisual rebuild from the current team
            // data.
            this.apperance.UnloadAssets();
            this.SetupVisual(this.apperance, role);

            // バックグラウンド生成待ち
            while (this.procedural.IsProcessing)
            {
                yield return null;
            }

            // Runs only after background generation has finished, so the receiver sees a completed
            // model.
            if (callback != null)
                callback(this);

            // Frees Resources no longer referenced, such as assets from replaced team data.
            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// 外観情報の作成
        /// </summary>
		private IEnumerator CoCreateNewAppearanceData(int npbId, Zentenix.ProtocolService.Param.UniformInfo uniformInfo, global::PlayerSpec playerSpec, ConstBaseballCommon.TeamSide teamSide, int teamlogo)
        {
            // Without a spec nothing is built, and teamData, appearance and teamSide keep their
            // previous values.
            if (playerSpec == null)
            {
                Debug.LogError("not found playerSpec.");
                yield break;
            }

            // The platform selects the mobile or standard uniform template.
            AssetLoader loader = new AssetLoader(AssetLoader.LoaderMode.Resources);

            if (BaseballPlatform.IsMobile)
            {
                yield return loader.LoadAsync<BaseballTeamAppearanceData>(AssetLoader.Type.BaseballUniformMobile, "BaseballTeamUniformMobile", true);
            }
            else
            {
                yield return loader.LoadAsync<BaseballTeamAppearanceData>(AssetLoader.Type.BaseballUniform, "BaseballTeamUniform", true);
            }

            // Loads go into a clone rather than the template asset, so the loader can be released
            // right after.
            this.teamData = Object.Instantiate<BaseballTeamAppearanceData>(loader.GetAsset<BaseballTeamAppearanceData>());

            this.teamData.backgroundLoading = backgroundLoading;

            loader.UnLoadAll();
            
            // 画像読み込み
            if (npbId >= 0)
            {
                yield return this.StartCoroutine(this.teamData.CoLoadNpbTeamLogoAysnc(npbId));
                yield return this.StartCoroutine(this.teamData.CoLoadNpbUniformAsync(npbId, teamSide));
            }
            else
            {
                yield return this.StartCoroutine(this.teamData.CoLoadTeamLogoAsync(teamlogo));
				yield return this.StartCoroutine(this.teamData.CoLoadUniformAsync(uniformInfo, teamSide));
            }

			this.apperance = new Zentenix.BaseballPreviewAppearanceData(playerSpec, this.teamData);

            // Recorded only after loading completes, so it always names the side the current team
            // data was built for.
            this.teamSide = teamSide;
        }
    }
}
