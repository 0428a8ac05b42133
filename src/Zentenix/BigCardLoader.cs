/*
 * Loads every asset a big card needs and then instantiates the card prefab from them. A caller
 * gets an instance from one of three Create overloads (regular player, original player, manager),
 * starts LoadAsset and waits on the returned Coroutine, then calls CreateBigCard, and finally
 * calls UnLoadAsset to release what was loaded. The constructor fixes which coroutine runs,
 * through IsPlayer and whether PlayerInfoEx is set. Each coroutine fills the shared Asset holder
 * one item at a time, reading each result from AssetLoader, PlayerImageLoader or AtlasManager
 * right after the yield that loaded it.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using System;
using Zentenix.Define;
using Zentenix.Define.BigCard;
using Zentenix.Define.Player;
using Zentenix.ProtocolService.Param;

namespace Zentenix {
	/// <summary>
	/// BigCardPrefabを元にゲームオブジェクト生成
	/// </summary>
	[System.Serializable]
	public class BigCardLoader {
		/// <summary>
		/// Sets how much a player card loads: with CardOnly a composite special image replaces the
		/// portrait, while ForDetailScreen always loads the portrait as well.
		/// </summary>
		public enum Mode {
			CardOnly,	//カード部分のみ
			ForDetailScreen,	//詳細画面
		}
		/// <summary>
		/// ロードしたアセット
		/// </summary>
		[System.Serializable]
		public class Assets {
			public Texture2D PersonImage;
			/// <summary>
			/// Copied from PlayerImageLoader.IsFound for player and manager cards, but set to true
			/// for original cards whatever GetAsset returned.
			/// </summary>
			public bool IsFoundPersonImage;
			/// <summary>
			/// Holds the composite card image, and may be left null when every lookup fails; on
			/// player cards, using it skips the frame and background atlases.
			/// </summary>
			public Texture2D CompositionImage;
			public UIAtlas FrameAtlas1;
			public UIAtlas FrameAtlas2;
			public UIAtlas BackgroundAtlas;
			public GameObject BigCardPrefab;
			public GameObject EffectPrefab;
		}

		public const string PlayerNormalPrefab = "BigCard_Player_Normal";
		public const string PlayerOriginalPrefab = "BigCard_Player_Original";
		public const string PlayerLegendPrefab = "BigCard_Player_Legend";
		public const string PlayerRevivalPrefab = "BigCard_Player_Revival";
		public const string PlayerSPPrefab = "BigCard_Player_Special";
		public const string ManagerNormalPrefab = "BigCard_Manager_Normal";
		public const string ManagerLegendPrefab = "BigCard_Manager_Legend";

		/// <summary>
		/// Fallback composite images for REVIVAL players whose named special image is missing,
		/// picked by IsPitcher.
		/// </summary>
		public const string RevivalNotFoundPitcherImageName = "L_REVAIVAL_PITCHER_NOWPRINTING";
		public const string RevivalNotFoundFielderImageName = "L_REVAIVAL_BATTER_NOWPRINTING";
		/// <summary>
		/// Fallback composite images for special players with Management above zero when no
		/// composite image was named or found.
		/// </summary>
		public const string SpNotFoundPitcherImageName = "L_COMEBACK_PITCHER_NOWPRINTING";
		public const string SpNotFoundFielderImageName = "L_COMEBACK_BATTER_NOWPRINTING";

		/// <summary>
		/// ローダー
		/// </summary>
		public AssetLoader Loader;
		/// <summary>
		/// 画像ローダー
		/// </summary>
		public PlayerImageLoader PlayerImageLoader;
		/// <summary>
		/// プレイヤー情報（拡張版）
		/// </summary>
		public PlayerInfoExtends PlayerInfoEx;
		/// <summary>
		/// オリジナル選手情報（拡張版）
		/// </summary>
		public OriginalPlayerInfoEx OriginalPlayerInfoEx;
		/// <summary>
		/// 選手スペック
		/// </summary>
		public PlayerSpec PlayerSpec;

		/// <summary>
		/// マネージャー情報
		/// </summary>
		public ManagerCardInfo ManagerInfo;
		/// <summary>
		/// マネージャースペック
		/// </summary>
		public ManagerSpec ManagerSpec;

		/// <summary>
		/// プレイヤーのカードか
		/// </summary>
		public bool IsPlayer = true;
		/// <summary>
		/// ロードしたアセット
		/// </summary>
		public Assets Asset = new Assets();
		/// <summary>
		/// モード
		/// </summary>
		Mode mode;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="mode">モード</param>
		/// <param name="playerInfoExtends">選手情報</param>
		private BigCardLoader(BigCardLoader.Mode mode, PlayerInfoExtends playerInfoExtends) {
			this.mode = mode;
			this.PlayerInfoEx = playerInfoExtends;
			this.IsPlayer = true;
			// Initialize reads IsPlayer and the info fields, so it must run after they are
			// assigned.
			this.Initialize();
		}
		/// <summary>
		/// PlayerInfoEx stays null here, so Initialize leaves PlayerSpec null and LoadAsset picks
		/// the original-player coroutine.
		/// </summary>
		private BigCardLoader(BigCardLoader.Mode mode, OriginalPlayerInfoEx originalPlayerInfoEx) {
			this.mode = mode;
			this.OriginalPlayerInfoEx = originalPlayerInfoEx;
			this.IsPlayer = true;
			this.Initialize();
		}
		private BigCardLoader(BigCardLoader.Mode mode, ManagerCardInfo managerCardInfo) {
			this.mode = mode;
			this.ManagerInfo = managerCardInfo;
			this.IsPlayer = false;
			this.Initialize();
		}

		/// <summary>
		/// ビッグカード生成(プレイヤー)
		/// </summary>
		public static BigCardLoader Create(Mode mode, PlayerInfoExtends infoExtends) {
			return new BigCardLoader(mode, infoExtends);
		}
		/// <summary>
		/// ビッグカード生成(オリジナル)
		/// </summary>
		public static BigCardLoader Create(Mode mode, OriginalPlayerInfoEx originalPlayerInfoEx) {
			return new BigCardLoader(mode, originalPlayerInfoEx);
		}
		/// <summary>
		/// ビッグカード生成(監督)
		/// </summary>
		public static BigCardLoader Create(Mode mode, ManagerCardInfo managerCardInfo) {
			return new BigCardLoader(mode, managerCardInfo);
		}

		/// <summary>
		/// 初期化
		/// </summary>
		private void Initialize() {
			this.Loader = AssetLoader.Create();
			this.PlayerImageLoader = PlayerImageLoader.Create();
			if(this.IsPlayer) {
				if(this.PlayerInfoEx != null) {
					this.PlayerSpec = PlayerInfoExtends.GetPlayerSpec(PlayerInfoEx.playerInfo);
				}
			} else {
				// Manager cards look up their spec by planLineId, so ManagerInfo is dereferenced
				// here.
				this.ManagerSpec = ApplicationModel.Instance.GetManagerSpec(this.ManagerInfo.planLineId);
			}
		}

		/// <summary>
		/// アセットロードを開始
		/// </summary>
		/// <returns></returns>
		public Coroutine LoadAsset() {
			if(this.IsPlayer) {
				if (this.PlayerInfoEx != null) {
					// A player card with PlayerInfoEx set takes the regular path, and IsMyself is
					// passed on as the myself argument of GetSpecialCard.
					return this.StartCoroutine(this.CoLoadPlayerAsset(this.PlayerInfoEx.IsMyself));
				} else {
					return this.StartCoroutine(this.CoLoadOriginalPlayerAsset());
				}
			} else {
				return this.StartCoroutine(this.CoLoadManagerAsset());
			}

		}

		/// <summary>
		/// アセットロード(プレイヤー)
		/// </summary>
		/// <returns></returns>
		private IEnumerator CoLoadPlayerAsset(bool myself) {
			//選手カードのフレームやら
			var frameSpec = ApplicationModel.Instance.GetPlayerCardFrameSpec(this.PlayerInfoEx.playerInfo);
			var backgroundSpec = ApplicationModel.Instance.GetPlayerCardBackgroundSpec(this.PlayerInfoEx.playerInfo);

			// 合成カードが存在しているか取得
			var spcialCard = this.PlayerSpec.GetSpecialCard(myself);
			// A null or empty name means no composite card. For example, a REVIVAL player whose
			// named image loads as null retries with the pitcher or fielder fallback, and if that
			// is also null the card goes back to portrait, frames and background.
			var useSpecialCard = !string.IsNullOrEmpty(spcialCard);
			if (useSpecialCard) {
				yield return Loader.LoadAsync<Texture2D>(AssetLoader.Type.PlayerImageSpecial, spcialCard);
				Asset.CompositionImage = Loader.GetAsset<Texture2D>();
				// 蘇生選手で合成カードが見つからない
				if (Asset.CompositionImage == null && this.PlayerSpec.Type == PlayerType.REVIVAL) {
					var imageName = this.PlayerSpec.IsPitcher() ? RevivalNotFoundPitcherImageName : RevivalNotFoundFielderImageName;
					yield return Loader.LoadAsync<Texture2D>(AssetLoader.Type.PlayerImageSpecial, imageName);
					Asset.CompositionImage = Loader.GetAsset<Texture2D>();
				}
				if (Asset.CompositionImage == null) {
					useSpecialCard = false;// 見つからなかった場合は合成カードを使わない
				}
			}
			// 特殊選手で合成カードが見つからなかった場合、NOWPRINTINGの画像を元に合成カードを作る
			if (!useSpecialCard && this.PlayerSpec.IsSpecial() && this.PlayerSpec.Management > 0) {
				// Even if this fallback image also loads as null, useSpecialCard is forced true,
				// so the frames and background are still skipped.
				string imageName = this.PlayerSpec.IsPitcher() ? SpNotFoundPitcherImageName : SpNotFoundFielderImageName;
				yield return Loader.LoadAsync<Texture2D>(AssetLoader.Type.PlayerImageSpecial, imageName);
				Asset.CompositionImage = Loader.GetAsset<Texture2D>();
				useSpecialCard = true;
			}
			// 合成カードを使わない場合、または詳細画面の場合は選手画像を取る
			if (!useSpecialCard || this.mode != Mode.CardOnly) {
				//選手画像ロード
				this.PlayerImageLoader.RequireNotFoundError(false);
				// RequireNotFoundError is switched off only around this load and set back to true
				// right after it.
				yield return this.PlayerImageLoader.LoadAsync(PlayerImageLoader.LoadType.Large, this.PlayerSpec, this.PlayerInfoEx.IsMyself);
				this.PlayerImageLoader.RequireNotFoundError(true);
				Asset.PersonImage = this.PlayerImageLoader.GetImage();
				Asset.IsFoundPersonImage = this.PlayerImageLoader.IsFound;
			}
			// Frames and background belong only to the regular card layout; each spec name is
			// optional, and an empty one leaves its atlas null.
			if(!useSpecialCard) {
				//フレーム画像
				if(!string.IsNullOrEmpty(frameSpec.BigCardFrame1)) {
					yield return AtlasManager.Instance.Load(frameSpec.BigCardFrame1);
					Asset.FrameAtlas1 = AtlasManager.Instance.GetLoadedAtlas(frameSpec.BigCardFrame1);
				}
				if(!string.IsNullOrEmpty(frameSpec.BigCardFrame2)) {
					yield return AtlasManager.Instance.Load(frameSpec.BigCardFrame2);
					Asset.FrameAtlas2 = AtlasManager.Instance.GetLoadedAtlas(frameSpec.BigCardFrame2);
				}
				//背景画像
				if (!string.IsNullOrEmpty(backgroundSpec.BigCardBackground)) {
					yield return AtlasManager.Instance.Load(backgroundSpec.BigCardBackground);
					Asset.BackgroundAtlas = AtlasManager.Instance.GetLoadedAtlas(backgroundSpec.BigCardBackground);
				}
			}

			//プレハブ本体
			string prefabAssetName = string.Empty;
			// Order matters: an original player gets the original prefab whatever its PlayerType;
			// otherwise LEGEND, REVIVAL and SPECIAL each have their own, and any other type uses
			// the normal prefab.
			if (this.PlayerInfoEx.playerInfo.IsOriginal()) {
				prefabAssetName = PlayerOriginalPrefab;
			} else if (this.PlayerSpec.Type == PlayerType.LEGEND) {
				prefabAssetName = PlayerLegendPrefab;
			} else if (this.PlayerSpec.Type == PlayerType.REVIVAL) {
				prefabAssetName = PlayerRevivalPrefab;
			} else if (this.PlayerSpec.Type == PlayerType.SPECIAL) {
				prefabAssetName = PlayerSPPrefab;
			} else {
				prefabAssetName = PlayerNormalPrefab;
			}
			
			yield return Loader.LoadAsync<GameObject>(AssetLoader.Type.Card, prefabAssetName);
			Asset.BigCardPrefab = Loader.GetAsset<GameObject>();

			//カード演出
			string effectName = string.Empty;
			// 選手スペックにカード演出が指定されていればそれを使う
			if(!string.IsNullOrEmpty(this.PlayerSpec.CardEffect)) {
				// A card effect named on the player spec overrides the one from the background
				// spec.
				effectName = this.PlayerSpec.CardEffect;
			} else {
				effectName = backgroundSpec.BigCardEffect;
			}
			yield return Loader.LoadAsync<GameObject>(AssetLoader.Type.Card, effectName);
			Asset.EffectPrefab = Loader.GetAsset<GameObject>();
		}
		/// <summary>
		/// アセットロード(オリジナル)
		/// </summary>
		/// <returns></returns>
		private IEnumerator CoLoadOriginalPlayerAsset() {
			//オリジナルの枠と背景固定
			PlayerInfo playerInfo = new PlayerInfo() {
				rare = 8	//特別枠
			};
			// A temporary PlayerInfo with only rare set to 8 serves to look up the frame and
			// background specs, so every original card gets the same ones.
			var frameSpec = ApplicationModel.Instance.GetPlayerCardFrameSpec(playerInfo);
			var backgroundSpec = ApplicationModel.Instance.GetPlayerCardBackgroundSpec(playerInfo);

			//オリジナル画像
			string assetName = this.OriginalPlayerInfoEx.GetBigCardImageName();
			yield return this.Loader.LoadAsync<Texture2D>(AssetLoader.Type.PlayerImageLarge, assetName);
			Asset.PersonImage = Loader.GetAsset<Texture2D>();
			Asset.IsFoundPersonImage = true;
			//フレーム画像
			yield return AtlasManager.Instance.Load(frameSpec.BigCardFrame1);
			Asset.FrameAtlas1 = AtlasManager.Instance.GetLoadedAtlas(frameSpec.BigCardFrame1);
			yield return AtlasManager.Instance.Load(frameSpec.BigCardFrame2);
			Asset.FrameAtlas2 = AtlasManager.Instance.GetLoadedAtlas(frameSpec.BigCardFrame2);
			//背景画像
			yield return AtlasManager.Instance.Load(backgroundSpec.BigCardBackground);
			Asset.BackgroundAtlas = AtlasManager.Instance.GetLoadedAtlas(backgroundSpec.BigCardBackground);

			//プレハブ本体
			string prefabAssetName = PlayerOriginalPrefab;
			yield return Loader.LoadAsync<GameObject>(AssetLoader.Type.Card, prefabAssetName);
			Asset.BigCardPrefab = Loader.GetAsset<GameObject>();
			//カード演出
			yield return Loader.LoadAsync<GameObject>(AssetLoader.Type.Card, backgroundSpec.BigCardEffect);
			Asset.EffectPrefab = Loader.GetAsset<GameObject>();
		}

		/// <summary>
		/// アセットロード(監督)
		/// </summary>
		/// <returns></returns>
		private IEnumerator CoLoadManagerAsset() {
			//選手カードのフレームやら
			var frameSpec = ApplicationModel.Instance.GetManagerCardFrameSpec(this.ManagerInfo);
			var backgroundSpec =
				ApplicationModel.Instance.GetManagerCardBackgroundSpec(this.ManagerInfo);

			//選手画像ロード
			yield return PlayerImageLoader.LoadAsync(PlayerImageLoader.LoadType.Large, this.ManagerSpec);
			Asset.PersonImage = this.PlayerImageLoader.GetImage();
			Asset.IsFoundPersonImage = this.PlayerImageLoader.IsFound;

			//フレーム画像
			yield return AtlasManager.Instance.Load(frameSpec.BigCardFrame1);
			Asset.FrameAtlas1 = AtlasManager.Instance.GetLoadedAtlas(frameSpec.BigCardFrame1);
			yield return AtlasManager.Instance.Load(frameSpec.BigCardFrame2);
			Asset.FrameAtlas2 = AtlasManager.Instance.GetLoadedAtlas(frameSpec.BigCardFrame2);

			//背景画像
			yield return AtlasManager.Instance.Load(backgroundSpec.BigCardBackground);
			Asset.BackgroundAtlas = AtlasManager.Instance.GetLoadedAtlas(backgroundSpec.BigCardBackground);

			//プレハブ本体
			string prefabAssetName = string.Empty;
			// A ManagerType of exactly 3 selects the legend prefab, and every other value selects
			// the normal one.
			if(ManagerSpec.ManagerType == 3) {
				prefabAssetName = ManagerLegendPrefab;
			} else {
				prefabAssetName = ManagerNormalPrefab;
			}
			yield return Loader.LoadAsync<GameObject>(AssetLoader.Type.Card, prefabAssetName);
			Asset.BigCardPrefab = Loader.GetAsset<GameObject>();
			//カード演出
			yield return Loader.LoadAsync<GameObject>(AssetLoader.Type.Card, backgroundSpec.BigCardEffect);
			Asset.EffectPrefab = Loader.GetAsset<GameObject>();
		}

		/// <summary>
		/// アセット破棄
		/// </summary>
		public void UnLoadAsset() {
			// UnityEngine.Object's bool conversion is false for null or destroyed atlases, so only
			// live ones are unloaded by name; each field is cleared afterwards, so a second call
			// skips it.
			if(this.Asset.FrameAtlas1) {
				AtlasManager.Instance.UnLoad(this.Asset.FrameAtlas1.name);
				this.Asset.FrameAtlas1 = null;
			}
			if(this.Asset.FrameAtlas2) {
				AtlasManager.Instance.UnLoad(this.Asset.FrameAtlas2.name);
				this.Asset.FrameAtlas2 = null;
			}
			if(this.Asset.BackgroundAtlas) {
				 AtlasManager.Instance.UnLoad(this.Asset.BackgroundAtlas.name);
				this.Asset.BackgroundAtlas = null;
			}
			// The textures and prefabs in Asset came from these two loaders and are released
			// through them here, though those Asset fields are not cleared.
			this.Loader.UnLoadAll();
			this.PlayerImageLoader.UnLoadAll();
		}

		/// <summary>
		/// ゲームオブジェクト作成
		/// </summary>
		public GameObject CreateBigCard(GameObject parent, Camera camera = null) {
			// Needs LoadAsset to have finished so that BigCardPrefab is set; the instance is added
			// under parent and activated.
			var instance = NGUITools.AddChild(parent, this.Asset.BigCardPrefab);
			NGUITools.SetActive(instance, true);

			if(camera != null) {
				//改ページに影響がないように
				instance.GetComponent<ReversibleCard>().CardCamera = camera;
			}

			//Assetをセット
			if (this.IsPlayer) {

				// Player cards receive the whole loader, so BigCardValues can read Asset and the
				// specs from it.
				instance.GetComponent<BigCardValues>().SetAssets(this);

			} else {
				BigManagerCardValues manager = instance.GetComponent<BigManagerCardValues>();
			}

			return instance;
		}

		/// <summary>
		/// コルーチンを開始する[暫定対応]
		/// </summary>
		/// <returns>The coroutine.</returns>
		/// <param name="routine">Routine.</param>
		Coroutine StartCoroutine(IEnumerator routine)
		{
			// BigCardLoader is a plain class, not a MonoBehaviour, so its coroutines run on the
			// ApplicationCore singleton and live as long as that object, not this loader.
			return ApplicationCore.Instance.StartCoroutine(routine);
		}
	}
}
