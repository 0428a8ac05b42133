/*
 * Builds team logo images for NGUI widgets, either by feeding a logo texture and three colours
 * into a procedural material or by loading a plain texture from the fixed Npb tables. A packed int
 * carries the logo id in its low 24 bits and a colour id in its top 8 bits. SetTeamLogoWidget
 * splits that int, SetTeamLogo creates or reuses a UITexture under the parent, and a coroutine
 * loads the texture, rebuilds the material on MaterialHolder and assigns it. Materials are cached
 * by the repacked key and textures by asset name, in LRUCache instances shared by the coroutines.
 * The LoadAsync methods return a Coroutine, so callers can yield on it and then read
 * currentMaterial or currentTexture.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Zentenix.Define;
using Zentenix.Define.Player;

using Material = UnityEngine.Material;
using Shader = UnityEngine.Shader;
using Texture = UnityEngine.Texture;
using Texture2D = UnityEngine.Texture2D;

namespace Zentenix
{
    /// <summary>
    /// Every coroutine here is started on this component, so disabling or destroying its GameObject
    /// stops any logo loads still pending.
    /// </summary>
    public class TeamLogoManager : MonoBehaviourSingleton<TeamLogoManager>
    {
        /// <summary>
        /// Capacity given to both caches, both here and again in CacheClear.
        /// </summary>
        private const int CacheCount = 24;

        public static int TeamLogoDepth = 5;

        private const string TextureName = "TeamLogo_From_TeamLogoManager";
        private const int COLOR_BIT = 24;                            //!< 色設定値の右シフト量
        /// <summary>
        /// Equals the number of entries, ids 1 to 15, in TeamLogoSpecDummyData.
        /// </summary>
        public const int TotalCount = 15;

        //底台設定
        public GameObject MaterialHolder;
        /// <summary>
        /// Put back on MaterialHolder's renderer at the start of each logo coroutine, so the
        /// ProceduralMaterial read back from that renderer starts from this asset.
        /// </summary>
        public Material TeamLogoMaterial;

        /// <summary>
        /// Last material built by LoadAsyncTeamLogoMaterial. Unlike currentTexture it is not set to
        /// null before a load, so after a failed spec lookup it still holds the previous logo.
        /// </summary>
        [NonSerialized]
        public ProceduralMaterial currentMaterial;

        /// <summary>
        /// Result slot for the three texture loaders. Each sets it to null before loading, so it
        /// stays null when a load gives up, and loads running at the same time overwrite one
        /// another.
        /// </summary>
        [NonSerialized]
        public Texture2D currentTexture;

        /// <summary>
        /// Read only by GetNpbSmallSpriteName. Unlike the two texture tables, it also has a
        /// BASEBALL_LEGEND entry.
        /// </summary>
        private static Dictionary<Define.Player.TeamNo, string> NpbTeamLogoSmallSpriteTable = new Dictionary<Define.Player.TeamNo, string>(){
            { Define.Player.TeamNo.LIONS, "UIparts_teamlogo_lions"},
            { Define.Player.TeamNo.HAWKS, "UIparts_teamlogo_hawks"},
            { Define.Player.TeamNo.FIGHTERS, "UIparts_teamlogo_fighters"},
            { Define.Player.TeamNo.MARINES, "UIparts_teamlogo_marines"},
            { Define.Player.TeamNo.BUFFALOES, "UIparts_teamlogo_buffaloes"},
            { Define.Player.TeamNo.EAGLES, "UIparts_teamlogo_eagles"},
            { Define.Player.TeamNo.DRAGONS, "UIparts_teamlogo_dragons"},
            { Define.Player.TeamNo.SWALLOWS, "UIparts_teamlogo_swallows"},
            { Define.Player.TeamNo.GIANTS, "UIparts_teamlogo_giants"},
            { Define.Player.TeamNo.TIGERS, "UIparts_teamlogo_tigers"},
            { Define.Player.TeamNo.CARP, "UIparts_teamlogo_carp"},
            { Define.Player.TeamNo.BAYSTARS, "UIparts_teamlogo_baystars"},
            { Define.Player.TeamNo.BASEBALL_LEGEND, "UIparts_teamlogo_legend"},
        };

        /// <summary>
        /// Asset names used when a small logo is requested. A TeamNo missing here makes the indexer
        /// throw KeyNotFoundException.
        /// </summary>
        private static Dictionary<Define.Player.TeamNo, string> NpbTeamLogoSprite64Table = new Dictionary<Define.Player.TeamNo, string>(){
            { Define.Player.TeamNo.LIONS, "12TeamLogo_Lions_Small"},
            { Define.Player.TeamNo.HAWKS, "12TeamLogo_Hawks_Small"},
            { Define.Player.TeamNo.FIGHTERS, "12TeamLogo_Fighters_Small"},
            { Define.Player.TeamNo.MARINES, "12TeamLogo_Marines_Small"},
            { Define.Player.TeamNo.BUFFALOES, "12TeamLogo_Buffaloes_Small"},
            { Define.Player.TeamNo.EAGLES, "12TeamLogo_Eagles_Small"},
            { Define.Player.TeamNo.DRAGONS, "12TeamLogo_Dragons_Small"},
            { Define.Player.TeamNo.SWALLOWS, "12TeamLogo_Swallows_Small"},
            { Define.Player.TeamNo.GIANTS, "12TeamLogo_Giants_Small"},
            { Define.Player.TeamNo.TIGERS, "12TeamLogo_Tigers_Small"},
            { Define.Player.TeamNo.CARP, "12TeamLogo_Carp_Small"},
            { Define.Player.TeamNo.BAYSTARS, "12TeamLogo_Baystars_Small"},
        };

        /// <summary>
        /// Asset names for the default-size logo, shared by SetNpbTeamLogo,
        /// LoadNpbTeamLogoMiddleAsync and LoadAsyncNpbTexture.
        /// </summary>
        private static Dictionary<Define.Player.TeamNo, string> NpbTeamLogoMiddleSpriteTable = new Dictionary<Define.Player.TeamNo, string>() {
            { Define.Player.TeamNo.LIONS, "12TeamLogo_Lions" },
            { Define.Player.TeamNo.HAWKS, "12TeamLogo_Hawks" },
            { Define.Player.TeamNo.FIGHTERS, "12TeamLogo_Fighters" },
            { Define.Player.TeamNo.MARINES, "12TeamLogo_Marines" },
            { Define.Player.TeamNo.BUFFALOES, "12TeamLogo_Buffaloes" },
            { Define.Player.TeamNo.EAGLES, "12TeamLogo_Eagles" },
            { Define.Player.TeamNo.DRAGONS, "12TeamLogo_Dragons" },
            { Define.Player.TeamNo.SWALLOWS, "12TeamLogo_Swallows" },
            { Define.Player.TeamNo.GIANTS, "12TeamLogo_Giants" },
            { Define.Player.TeamNo.TIGERS, "12TeamLogo_Tigers" },
            { Define.Player.TeamNo.CARP, "12TeamLogo_Carp" },
            { Define.Player.TeamNo.BAYSTARS, "12TeamLogo_Baystars" },
        };

        void Start()
        {
            // Keeps the manager, and with it both caches, alive across scene loads.
            DontDestroyOnLoad(this);
        }

        void Update()
        {


        }

        /// <summary>
        /// A fixed texture name plus three colours. It is read only by the three-argument
        /// CoSetUpUITexture, in place of the ApplicationModel specs.
        /// </summary>
        private class TeamLogoSpecDummy
        {
            public string TetureName;

            public Color FirstColor;
            public Color SecondColor;
            public Color ThirdColor;
            public TeamLogoSpecDummy(string textureName, Color first, Color second, Color third)
            {
                TetureName = textureName;
                FirstColor = first;
                SecondColor = second;
                ThirdColor = third;
            }
        }

        /// <summary>
        /// The indexer throws for any id outside 1 to 15. Every entry uses white as its first
        /// colour.
        /// </summary>
        private Dictionary<int, TeamLogoSpecDummy> TeamLogoSpecDummyData = new Dictionary<int, TeamLogoSpecDummy>() {
            {1, new TeamLogoSpecDummy("ZENTENIX_TeamLogo-01", new Color32(255,255,255,255),new Color32(24,32,100,255),new Color32(230,0,18,255))},
            {2, new TeamLogoSpecDummy("ZENTENIX_TeamLogo-02", new Color32(255,255,255,255),new Color32(216,0,0,255),new Color32(19,174,103,255))},
            {3, new TeamLogoSpecDummy("ZENTENIX_TeamLogo-03", new Color32(255,255,255,255),new Color32(0,128,160,255),new Color32(230,0,18,255))},
            {4, new TeamLogoSpecDummy("ZENTENIX_TeamLogo-04", new Color32(255,255,255,255),new Color32(200,168,0,255),new Color32(128,24,224,255))},
            {5, new TeamLogoSpecDummy("ZENTENIX_TeamLogo-05", new Color32(255,255,255,255),new Color32(204,172,120,255),new Color32(0,154,62,255))},
            {6, new TeamLogoSpecDummy("ZENTENIX_TeamLogo-06", new Color32(255,255,255,255),new Color32(255,226,0,255),new Color32(3,110,184,255))},
            {7, new TeamLogoSpecDummy("ZENTENIX_TeamLogo-07", new Color32(255,255,255,255),new Color32(0,64,56,255),new Color32(248,182,45,255))},
            {8, new TeamLogoSpecDummy("ZENTENIX_TeamLogo-08", new Color32(255,255,255,255),new Color32(210,0,0,255),new Color32(201,160,100,255))},
            {9, new TeamLogoSpecDummy("ZENTENIX_TeamLogo-09", new Color32(255,255,255,255),new Color32(32,32,104,255),new Color32(106,57,6,255))},
            {10, new TeamLogoSpecDummy("ZENTENIX_TeamLogo-10", new Color32(255,255,255,255),new Color32(132,148,160,255),new Color32(0,160,233,255))},
            {11, new TeamLogoSpecDummy("ZENTENIX_TeamLogo-11", new Color32(255,255,255,255),new Color32(255,195,45,255),new Color32(243,152,0,255))},
            {12, new TeamLogoSpecDummy("ZENTENIX_TeamLogo-12", new Color32(255,255,255,255),new Color32(195,13,35,255),new Color32(255,226,0,255))},
            {13, new TeamLogoSpecDummy("ZENTENIX_TeamLogo-13", new Color32(255,255,255,255),new Color32(214,110,32,255),new Color32(0,105,52,255))},
            {14, new TeamLogoSpecDummy("ZENTENIX_TeamLogo-14", new Color32(255,255,255,255),new Color32(152,126,80,255),new Color32(230,0,18,255))},
            {15, new TeamLogoSpecDummy("ZENTENIX_TeamLogo-15", new Color32(255,255,255,255),new Color32(255,226,0,255),new Color32(230,0,18,255))},
        };

        /// <summary>
        /// Keyed by CreateTeamLogo(logoId, colorId), so one logo in two colours gets two entries.
        /// </summary>
        private LRUCache<int, Material> materialCache = new LRUCache<int, Material>(CacheCount);

        /// <summary>
        /// Keyed by asset name, so the colour variants of one logo share a single loaded texture.
        /// </summary>
        private LRUCache<string, Texture2D> textureCache = new LRUCache<string, Texture2D>(CacheCount);

        /// <summary>
        /// Returns the UITexture that will show the logo. With a cached material, the material is
        /// applied and act runs before returning. Otherwise a coroutine fills the texture in later,
        /// and act runs only if that coroutine completes. GameScene true keeps the procedural
        /// shader.
        /// </summary>
        public UITexture SetTeamLogo(GameObject parent, int teamLogoId, int teamLogoColorId, bool GameScene = false, Action act = null)
        {
            // Negative ids are made positive before they are packed into cache keys; for example,
            // -7 becomes 7.
            if (teamLogoId < 0)
            {
                teamLogoId = Math.Abs(teamLogoId);
            }

            // UISpriteがあればスプライト消す
            // 親にUIWidget があるからUISpriteあるかないかで分岐
            UISprite spr = parent.GetComponent<UISprite>();

            if (spr != null)
            {
                // Replaces the parent's sprite name so its previous sprite is not shown under the
                // logo.
                spr.spriteName = " ";
            }

            // UITextureオブジェクトを取得
            UITexture tex = parent.GetComponent<UITexture>();


            // 底台にアタッチするオブジェクトを生成する準備
            GameObject go;
            UITexture newtex;

            // A child is always added, even when the parent's own UITexture is reused below.
            go = NGUITools.AddChild(parent);

            go.name = TextureName;

            newtex = go.AddComponent<UITexture>();

            // tex使いまわし
            if (tex != null)
            {
                // When the parent already has a UITexture, that one is filled and returned instead
                // of the child's, and its old image is cleared first.
                newtex = tex;
                newtex.mainTexture = null;
            }

            //生成したオブジェクトのレイヤーを底台親クラスのレイヤーに合わせる
            go.layer = parent.layer;

            // A key that is present but holds null counts as a miss, so a destroyed material is
            // rebuilt instead of being assigned.
            if (!materialCache.ContainsKey(CreateTeamLogo(teamLogoId, teamLogoColorId)) || materialCache[CreateTeamLogo(teamLogoId, teamLogoColorId)] == null)
            {
                // !GameScene becomes nguiShader, so outside the game scene the built material is
                // switched to the NGUI shader.
                StartCoroutine(CoSetUpUITexture(newtex, teamLogoId, teamLogoColorId, !GameScene, act));
            }
            else
            {
                newtex.material = materialCache[CreateTeamLogo(teamLogoId, teamLogoColorId)];

                if (act != null)
                    act();
            }
            return newtex;
        }

        /// <summary>
        /// Takes the packed value. For example, 0x03000005 splits into logo 5 and colour 3.
        /// </summary>
        public UITexture SetTeamLogo(GameObject parent, int teamLogo, bool GameScene = false, Action act = null)
        {
            return SetTeamLogo(parent, GetTeamLogoID(teamLogo), GetTeamLogoColorID(teamLogo), GameScene, act);
        }

        /// <summary>
        /// Builds from TeamLogoSpecDummyData instead of ApplicationModel, stores the result under
        /// the bare logoId and takes no callback.
        /// </summary>
        private IEnumerator CoSetUpUITexture(UITexture TeamLogo, int logoId, bool nguiShader = true)
        {
            // Resetting the holder first means the ProceduralMaterial read from its renderer is
            // configured from the base asset each time.
            MaterialHolder.GetComponent<Renderer>().material = TeamLogoMaterial;

            MeshRenderer r = MaterialHolder.GetComponent<MeshRenderer>();
            ProceduralMaterial pmat = r.materials[0] as ProceduralMaterial;

            // Throws KeyNotFoundException for an id that is not in the dummy table.
            TeamLogoSpecDummy spec = TeamLogoSpecDummyData[logoId];

            string textureName = spec.TetureName;

            Texture2D texture;
            // A missing or null entry triggers a load. The result is cached before the loader is
            // unloaded; if that result is null, the next call simply loads again.
            if (!textureCache.TryGetValue(textureName, out texture) || textureCache[textureName] == null)
            {
                AssetLoader loader = AssetLoader.Create();
                yield return loader.LoadAsync<Texture2D>(AssetLoader.Type.TeamLogo, textureName);
                texture = loader.GetAsset<Texture2D>();
                textureCache[textureName] = texture;
                loader.UnLoadAll();

            }

            // The texture and all three colours are set before Rebuild. The property names must
            // match the procedural material's inputs.
            ProceduralUtility.SetTexture(pmat, "TeamLogo", texture);
            ProceduralUtility.SetColor(pmat, "LogoFirstcolor", spec.FirstColor);
            ProceduralUtility.SetColor(pmat, "LogoSecondcolor", spec.SecondColor);
            ProceduralUtility.SetColor(pmat, "LogoThirdcolor", spec.ThirdColor);
            ProceduralUtility.Rebuild(pmat, false);

            // Polls once per frame until the rebuild finishes, so the material is only assigned
            // and cached when it is complete.
            while (ProceduralUtility.IsProcessing(pmat))
            {
                yield return null;
            }

            if (nguiShader)
            {
                pmat.shader = Shader.Find("Unlit/Transparent Colored");
            }
            TeamLogo.material = pmat;
            materialCache[logoId] = pmat;

            // Runs only after the material has been assigned and stored.
            ProceduralUtility.ClearCache(pmat);
        }
        /// <summary>
        /// Builds the material for one logo id and colour id from ApplicationModel specs. If either
        /// spec is missing, it stops without touching TeamLogo or calling act. On success it
        /// assigns the material, caches it under the packed key and then runs act.
        /// </summary>
        private IEnumerator CoSetUpUITexture(UITexture TeamLogo, int logoId, int colorId, bool nguiShader = true, Action act = null)
        {
            MaterialHolder.GetComponent<Renderer>().material = TeamLogoMaterial;

            MeshRenderer r = MaterialHolder.GetComponent<MeshRenderer>();
            ProceduralMaterial pmat = r.materials[0] as ProceduralMaterial;

            TeamLogoSpec team_logo_spec = ApplicationModel.Instance.GetTeamLogoSpec(logoId);
            if (team_logo_spec == null)
            {
                yield break;
            }

            string textureName = team_logo_spec.Texture;
            // Each (byte) cast keeps only the low 8 bits, so a spec value of 300 becomes 44. Alpha
            // is fixed at 255.
            Color color1 = new Color32((byte)team_logo_spec.Color1R, (byte)team_logo_spec.Color1G, (byte)team_logo_spec.Color1B, 255);
            Color color2 = new Color32((byte)team_logo_spec.Color2R, (byte)team_logo_spec.Color2G, (byte)team_logo_spec.Color2B, 255);

            // The third colour comes from a uniform colour spec chosen by colorId; the first two
            // come from the logo spec.
            UniformColorSpec color_spec = ApplicationModel.Instance.GetUniformColorSpec(colorId);
            if (color_spec == null)
            {
                yield break;
            }

            Color color3 = new Color32((byte)color_spec.ColorR, (byte)color_spec.ColorG, (byte)color_spec.ColorB, 255);

            Texture2D texture;
            if (!textureCache.TryGetValue(textureName, out texture) || textureCache[textureName] == null)
            {
                AssetLoader loader = AssetLoader.Create();
                yield return loader.LoadAsync<Texture2D>(AssetLoader.Type.TeamLogo, textureName);
                texture = loader.GetAsset<Texture2D>();
                textureCache[textureName] = texture;
                loader.UnLoadAll();
            }

            ProceduralUtility.SetTexture(pmat, "TeamLogo", texture);
            ProceduralUtility.SetColor(pmat, "LogoFirstcolor", color1);
            ProceduralUtility.SetColor(pmat, "LogoSecondcolor", color2);
            ProceduralUtility.SetColor(pmat, "LogoThirdcolor", color3);
            ProceduralUtility.Rebuild(pmat, false);

            while (ProceduralUtility.IsProcessing(pmat))
            {
                yield return null;
            }

            if (nguiShader)
            {
                pmat.shader = Shader.Find("Unlit/Transparent Colored");
            }
            TeamLogo.material = pmat;
            // Uses the same packed key that SetTeamLogo checks, so the next request for this pair
            // skips the coroutine.
            materialCache[CreateTeamLogo(logoId, colorId)] = pmat;
            if (act != null)
                act();

            ProceduralUtility.ClearCache(pmat);
        }

        /// <summary>
        /// Same build as the widget overload, but the result goes to currentMaterial and the cache
        /// instead of to a UITexture.
        /// </summary>
        private IEnumerator CoSetUpUITexture(int logoId, int colorId, bool nguiShader = true)
        {
            MaterialHolder.GetComponent<Renderer>().material = TeamLogoMaterial;

            MeshRenderer r = MaterialHolder.GetComponent<MeshRenderer>();
            ProceduralMaterial pmat = r.materials[0] as ProceduralMaterial;

            TeamLogoSpec team_logo_spec = ApplicationModel.Instance.GetTeamLogoSpec(logoId);
            if (team_logo_spec == null)
            {
                yield break;
            }

            string textureName = team_logo_spec.Texture;
            Color color1 = new Color32((byte)team_logo_spec.Color1R, (byte)team_logo_spec.Color1G, (byte)team_logo_spec.Color1B, 255);
            Color color2 = new Color32((byte)team_logo_spec.Color2R, (byte)team_logo_spec.Color2G, (byte)team_logo_spec.Color2B, 255);

            UniformColorSpec color_spec = ApplicationModel.Instance.GetUniformColorSpec(colorId);
            if (color_spec == null)
            {
                yield break;
            }

            Color color3 = new Color32((byte)color_spec.ColorR, (byte)color_spec.ColorG, (byte)color_spec.ColorB, 255);

            Texture2D texture;
            if (!textureCache.TryGetValue(textureName, out texture) || textureCache[textureName] == null)
            {
                AssetLoader loader = AssetLoader.Create();
                yield return loader.LoadAsync<Texture2D>(AssetLoader.Type.TeamLogo, textureName);
                texture = loader.GetAsset<Texture2D>();
                textureCache[textureName] = texture;
                loader.UnLoadAll();
            }

            ProceduralUtility.SetTexture(pmat, "TeamLogo", texture);
            ProceduralUtility.SetColor(pmat, "LogoFirstcolor", color1);
            ProceduralUtility.SetColor(pmat, "LogoSecondcolor", color2);
            ProceduralUtility.SetColor(pmat, "LogoThirdcolor", color3);
            ProceduralUtility.Rebuild(pmat, false);

            while (ProceduralUtility.IsProcessing(pmat))
            {
                yield return null;
            }

            if (nguiShader)
            {
                pmat.shader = Shader.Find("Unlit/Transparent Colored");
            }
            currentMaterial = pmat;
            materialCache[CreateTeamLogo(logoId, colorId)] = pmat;

            ProceduralUtility.ClearCache(pmat);
        }

        public Coroutine LoadAsyncTeamLogoMaterial(int logoId, int colorId)
        {
            // Yield on the returned Coroutine, then read currentMaterial. nguiShader keeps its
            // default of true.
            return StartCoroutine(this.CoSetUpUITexture(logoId, colorId));
        }

        /// <summary>
        /// Destroying the widget's children first stops repeated calls from stacking logos. With a
        /// cached material, act has already run before depth and size are set here.
        /// </summary>
        public UITexture SetTeamLogoWidget(UIWidget widget, int teamLogo, bool GameScene = false, Action act = null)
        {
            widget.gameObject.DestroyChildren();
            // These two exact values skip the id/colour split and are drawn as a plain texture by
            // CreateNpcTeamLogo.
            if (teamLogo == 100000 || teamLogo == 200000)
            {
                return CreateNpcTeamLogo(widget, teamLogo, GameScene, act);
            }
            int teamLogoId = GetTeamLogoID(teamLogo);
            int teamLogoColorId = GetTeamLogoColorID(teamLogo);

            UITexture tex = SetTeamLogo(widget.gameObject, teamLogoId, teamLogoColorId, GameScene, act);
            tex.depth = widget.depth;
            tex.SetDimensions(widget.width, widget.height);
            return tex;
        }

        /// <summary>
        /// Passes the whole teamLogo as the spec id and shows that logo's texture directly, with no
        /// colours or procedural material. Depth and size are set here because the caller returns
        /// straight away.
        /// </summary>
        private UITexture CreateNpcTeamLogo(UIWidget widget, int teamLogo, bool GameScene, Action act)
        {
            // UISpriteがあればスプライト消す
            // 親にUIWidget があるからUISpriteあるかないかで分岐
            UISprite spr = widget.GetComponent<UISprite>();

            if (spr != null)
            {
                spr.spriteName = " ";
            }

            // UITextureオブジェクトを取得
            UITexture tex = widget.GetComponent<UITexture>();


            // 底台にアタッチするオブジェクトを生成する準備
            GameObject go;
            UITexture newtex;

            go = NGUITools.AddChild(widget.gameObject);

            go.name = TextureName;

            newtex = go.AddComponent<UITexture>();

            // tex使いまわし
            if (tex != null)
            {
                newtex = tex;
                newtex.mainTexture = null;
            }

            //生成したオブジェクトのレイヤーを底台親クラスのレイヤーに合わせる
            go.layer = widget.gameObject.layer;

            // StartCoroutine runs the coroutine up to its first yield at once. With a cached
            // texture, mainTexture is therefore set and act runs before the depth and size lines
            // below.
            StartCoroutine(this.CoSetUITextureNpc(teamLogo, newtex, act));

            newtex.depth = widget.depth;
            newtex.SetDimensions(widget.width, widget.height);

            return newtex;
        }

        /// <summary>
        /// Sets mainTexture only, with no colour step. A missing spec ends the coroutine without
        /// calling act.
        /// </summary>
        private IEnumerator CoSetUITextureNpc(int logoId, UITexture tex, Action act)
        {
            MaterialHolder.GetComponent<Renderer>().material = TeamLogoMaterial;

            TeamLogoSpec team_logo_spec = ApplicationModel.Instance.GetTeamLogoSpec(logoId);
            if (team_logo_spec == null)
                yield break;

            string textureName = team_logo_spec.Texture;

            Texture2D texture;
            if (!textureCache.TryGetValue(textureName, out texture) || textureCache[textureName] == null)
            {
                AssetLoader loader = AssetLoader.Create();
                yield return loader.LoadAsync<Texture2D>(AssetLoader.Type.TeamLogo, textureName);
                texture = loader.GetAsset<Texture2D>();
                textureCache[textureName] = texture;
                loader.UnLoadAll();
            }
            // The widget may have been destroyed during the load; a destroyed UITexture compares
            // equal to null.
            if (tex != null)
            {
                tex.mainTexture = texture;
            }
            if (act != null)
                act();
        }

        // 下位3バイト
        public static int GetTeamLogoID(int team_logo)
        {
            // Example: 0x03000005 gives 5.
            return team_logo & 0xFFFFFF;
        }
        // 上位1バイト
        public static int GetTeamLogoColorID(int team_logo)
        {
            // The arithmetic shift sign-extends a negative packed value, and the 0xFF mask removes
            // that. For example, colour 200 packs into a negative int and still comes back as 200.
            return ((team_logo >> COLOR_BIT) & 0xFF);
        }
        public static int CreateTeamLogo(int team_logo_id, int color_id)
        {
            // Colour ids above 255 and logo ids above 0xFFFFFF lose their extra bits. For example,
            // (5, 3) gives 0x03000005, which is 50331653. The uint mask makes the expression a
            // long, and the int cast turns colour 128 and above into negative keys.
            return (int)((color_id << COLOR_BIT) & 0xFF000000 | (team_logo_id & 0xFFFFFF));
        }

        public static string GetNpbSmallSpriteName(Define.Player.TeamNo teamNo)
        {
            string spriteName;
            // Returns string.Empty for a TeamNo missing from the table instead of throwing.
            return NpbTeamLogoSmallSpriteTable.TryGetValue(teamNo, out spriteName) ? spriteName : string.Empty;
        }
        /// <summary>
        /// Default-size logo, sized to the widget after the widget's old children are destroyed.
        /// </summary>
        public UITexture SetNpbTeamLogoWidget(UIWidget widget, Define.Player.TeamNo teamNo)
        {
            widget.gameObject.DestroyChildren();
            UITexture tex = SetNpbTeamLogo(widget.gameObject, teamNo);
            tex.depth = widget.depth;
            tex.SetDimensions(widget.width, widget.height);
            return tex;
        }

        /// <summary>
        /// Same as SetNpbTeamLogoWidget but uses the small texture table.
        /// </summary>
        public UITexture SetNpbSmallTeamLogoWidget(UIWidget widget, Define.Player.TeamNo teamNo)
        {
            widget.gameObject.DestroyChildren();
            UITexture tex = SetNpbTeamLogo(widget.gameObject, teamNo, true);
            tex.depth = widget.depth;
            tex.SetDimensions(widget.width, widget.height);
            return tex;
        }

        /// <summary>
        /// Always adds a new child UITexture and never reuses the parent's; the texture arrives
        /// later through the coroutine.
        /// </summary>
        public UITexture SetNpbTeamLogo(GameObject parent, Define.Player.TeamNo teamNo, bool useSmall = false)
        {
            // UISpriteがあればスプライト消す
            // 親にUIWidget があるからUISpriteあるかないかで分岐
            UISprite spr = parent.GetComponent<UISprite>();
            if (spr != null)
            {
                spr.spriteName = " ";
            }

            // 底台にアタッチするオブジェクトを生成する準備
            GameObject go;
            UITexture newtex;
            go = NGUITools.AddChild(parent);
            go.name = TextureName;
            go.layer = parent.layer;
            newtex = go.AddComponent<UITexture>();

            StartCoroutine(this.CoSetUpNpbUITexture(newtex, teamNo, useSmall));
            return newtex;
        }

        private IEnumerator CoSetUpNpbUITexture(UITexture TeamLogo, Define.Player.TeamNo teamNo, bool useSmall)
        {
            AssetLoader loader = AssetLoader.Create();
            // The indexer throws for a TeamNo missing from the chosen table. No texture cache is
            // used here, so each call loads again.
            var textureName = useSmall ? NpbTeamLogoSprite64Table[teamNo] : NpbTeamLogoMiddleSpriteTable[teamNo];
            yield return loader.LoadAsync<Texture2D>(AssetLoader.Type.NpbTeamLogo, textureName);
            TeamLogo.mainTexture = loader.GetAsset<Texture2D>();
            loader.UnLoadAll();
        }

        /// <summary>
        /// Only starts the load on the caller's loader, so the caller must wait on it and fetch the
        /// asset itself. The cast assumes BaseballTeamType values match TeamNo values.
        /// </summary>
        public static void LoadNpbTeamLogoMiddleAsync(AssetLoader loader, Define.CommonDefine.BaseballTeamType npbTeamId)
        {
            loader.LoadAsync<Texture2D>(AssetLoader.Type.NpbTeamLogo, NpbTeamLogoMiddleSpriteTable[(Define.Player.TeamNo)npbTeamId]);
        }

        /// <summary>
        /// Read currentTexture after yielding on LoadAsyncNpbTexture.
        /// </summary>
        private IEnumerator CoSetUpNpbUITexture(Define.Player.TeamNo teamNo)
        {
            currentTexture = null;
            AssetLoader loader = AssetLoader.Create();
            yield return loader.LoadAsync<Texture2D>(AssetLoader.Type.NpbTeamLogo, NpbTeamLogoMiddleSpriteTable[teamNo]);
            currentTexture = loader.GetAsset<Texture2D>();
            loader.UnLoadAll();
        }

        /// <summary>
        /// Read currentTexture after yielding on LoadAsyncNpbTexture64.
        /// </summary>
        private IEnumerator CoSetUpNpbUITexture64(Define.Player.TeamNo teamNo)
        {
            currentTexture = null;
            AssetLoader loader = AssetLoader.Create();
            yield return loader.LoadAsync<Texture2D>(AssetLoader.Type.NpbTeamLogo, NpbTeamLogoSprite64Table[teamNo]);
            currentTexture = loader.GetAsset<Texture2D>();
            loader.UnLoadAll();
        }

        /// <summary>
        /// Loads the uncoloured logo texture for a spec id through textureCache; currentTexture
        /// stays null when the spec is missing.
        /// </summary>
        private IEnumerator CoLoadLogoBaseTexture(int logoId)
        {
            currentTexture = null;

            TeamLogoSpec team_logo_spec = ApplicationModel.Instance.GetTeamLogoSpec(logoId);
            if (team_logo_spec == null)
            {
                yield break;
            }

            string textureName = team_logo_spec.Texture;

            Texture2D texture;
            if (!textureCache.TryGetValue(textureName, out texture) || textureCache[textureName] == null)
            {
                AssetLoader loader = AssetLoader.Create();
                yield return loader.LoadAsync<Texture2D>(AssetLoader.Type.TeamLogo, textureName);
                texture = loader.GetAsset<Texture2D>();
                textureCache[textureName] = texture;
                loader.UnLoadAll();
            }

            currentTexture = texture;

        }

        public Coroutine LoadAsyncNpbTexture(Define.Player.TeamNo teamNo)
        {
            return StartCoroutine(CoSetUpNpbUITexture(teamNo));
        }

        public Coroutine LoadAsyncNpbTexture64(Define.Player.TeamNo teamNo)
        {
            return StartCoroutine(CoSetUpNpbUITexture64(teamNo));
        }

        public Coroutine LoadAsyncLogoBaseTexture(int logoId)
        {
            return StartCoroutine(CoLoadLogoBaseTexture(logoId));
        }

        /// <summary>
        /// Replaces both caches with empty ones of the same capacity. Widgets already showing a
        /// material or texture keep their own references.
        /// </summary>
        public void CacheClear()
        {
            materialCache = new LRUCache<int, Material>(CacheCount);
            textureCache = new LRUCache<string, Texture2D>(CacheCount);
        }
    }
}
