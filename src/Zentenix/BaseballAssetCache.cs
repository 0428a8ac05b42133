/*
 * Caches effect prefabs, character arm, face and glove textures, and eyeglasses materials, each
 * keyed by name. The CoLoadAndCache coroutines each load through their own AssetLoader, skip names
 * already cached (effects excepted, since that dictionary is recreated on every call), and unload
 * the loader at the end. Getters return null for unknown names. OnDestroy empties every dictionary
 * and destroys only the eyeglasses materials.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// 野球アセットキャッシュクラス.
	/// </summary>
	public class BaseballAssetCache : MonoBehaviour
	{
		/// <summary>
		/// The stadium level is appended when loading, so EffectSmokeGroundL_01_Lv with level 2
		/// loads EffectSmokeGroundL_01_Lv2. It is cached under the name without the level.
		/// </summary>
		static readonly List<string> groundEffect = new List<string>()
		{
			"EffectSmokeGroundL_01_Lv",
			"EffectSmokeGroundM_01_Lv"
		};

		static readonly List<string> commonEffect = new List<string>()
		{
			"EffectSmokeGrassBig_01",
			"EffectSmokeHeadL_01",
			"EffectSmokeWhiteBig_01",
			"ExplosionSmoke01"
		};

		/// <summary>
		/// Stays null until CoLoadAndCacheEffect runs; GetEffect tolerates that.
		/// </summary>
		Dictionary<string, GameObject> effect;
		Dictionary<string, Texture2D> faceTexture = new Dictionary<string, Texture2D>();
		Dictionary<string, Texture2D> armTexture = new Dictionary<string, Texture2D>();
		Dictionary<string, Texture2D> gloveTexture = new Dictionary<string, Texture2D>();
		Dictionary<string, Material> eyeGlassesMaterial = new Dictionary<string, Material>();

		/// <summary>
		/// Faceテクスチャ辞書
		/// </summary>
		public Dictionary<string, Texture2D> FaceTexture { get { return faceTexture; } }

		/// <summary>
		/// Armテクスチャ辞書
		/// </summary>
		public Dictionary<string, Texture2D> ArmTexture { get { return armTexture; } }

		/// <summary>
		/// Gloveテクスチャ辞書
		/// </summary>
		public Dictionary<string, Texture2D> GloveTexture { get { return gloveTexture; } }

		/// <summary>
		/// MonoBehaviourのメソッドライフサイクルの開始時メソッド.
		/// 【注意】コンポーネント追加時でなく、初めてUpdate()が呼ばれる直前に一度だけ呼ばれる.
		/// </summary>
		void Start()
		{
		}
				
		/// <summary>
		/// MonoBehaviourのメソッドライフサイクルの更新メソッド.
		/// 【注意】フレーム毎に呼ばれるメソッド.
		/// </summary>
		void Update()
		{
		}

		/// <summary>
		/// MonoBehavioutのメソッドライフサイクルの終了イベントメソッド.
		/// 【注意】インスタンス解放時に一度だけ呼ばれるメソッド.
		/// </summary>
		void OnDestroy()
		{
			// テクスチャ解放
			faceTexture.Clear();
			armTexture.Clear();
			gloveTexture.Clear();
			// Only eyeglasses materials are destroyed here; the textures are just dropped from
			// their dictionaries.
			foreach (var pair in eyeGlassesMaterial)
			{
				GameObject.Destroy(pair.Value);
			}
			eyeGlassesMaterial.Clear();

			// バットインスタンス
			BatInstance = null;

			// エフェクト解放
			if (effect != null)
			{
				effect.Clear();
			}
		}

		/// <summary>ローカルのバットインスタンス.</summary>
		public GameObject BatInstance
		{
			get;
			set;
		}

		/// <summary>
		/// エフェクト取得.
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public GameObject GetEffect(string name)
		{
			// Callers pass the base effect name, without the stadium level.
			return (effect != null && effect.ContainsKey(name)) ? effect[name] : null;
		}

		/// <summary>
		/// テクスチャ追加.
		/// </summary>
		/// <param name="texture"></param>
		public void AddFaceTexture(Texture2D texture)
		{
			// A second texture with the same name is ignored, and the first one stays cached.
			if (!faceTexture.ContainsKey(texture.name))
			{
				faceTexture.Add(texture.name, texture);
			}
		}

		/// <summary>
		/// テクスチャ取得.
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public Texture2D GetFaceTexture(string name)
		{
			return faceTexture.ContainsKey(name) ? faceTexture[name] : null;
		}

		/// <summary>
		/// Armテクスチャ追加.
		/// </summary>
		/// <param name="texture"></param>
		public void AddArmTexture(Texture2D texture)
		{
			if (!armTexture.ContainsKey(texture.name))
			{
				armTexture.Add(texture.name, texture);
			}
		}

		/// <summary>
		/// Armテクスチャ取得.
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public Texture2D GetArmTexture(string name)
		{
			return armTexture.ContainsKey(name) ? armTexture[name] : null;
		}

		/// <summary>
		/// Gloveテクスチャ追加.
		/// </summary>
		/// <param name="texture"></param>
		public void AddGloveTexture(Texture2D texture)
		{
			if (!gloveTexture.ContainsKey(texture.name))
			{
				gloveTexture.Add(texture.name, texture);
			}
		}

		/// <summary>
		/// Gloveテクスチャ取得.
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public Texture2D GetGloveTexture(string name)
		{
			return gloveTexture.ContainsKey(name) ? gloveTexture[name] : null;
		}
		
		/// <summary>
		/// 目メガネマテリアル取得
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public Material GetEyeGlassesMaterial(string name)
		{
			return eyeGlassesMaterial.ContainsKey(name) ? eyeGlassesMaterial[name] : null;
		}
		
		/// <summary>効果キャッシュ読み込み</summary>
		/// <param name="stadiumLevel">球場Lv（Lvによって見た目が違うため）</param>
		/// <returns></returns>
		public IEnumerator CoLoadAndCacheEffect(int stadiumLevel)
		{
			// Each call starts a fresh dictionary, discarding previously cached effects.
			effect = new Dictionary<string, GameObject>();
			AssetLoader loader = AssetLoader.Create();

			foreach (var eff in groundEffect)
			{
				string assetName = eff + stadiumLevel.ToString();
				yield return loader.LoadAsync<GameObject>(AssetLoader.Type.BaseballEffect, assetName);
				// Effects that fail to load are skipped, so GetEffect returns null for them.
				if (loader.isDone)
				{
					GameObject obj = loader.GetAsset<GameObject>();
					if (obj != null)
					{
						effect.Add(eff, obj);
					}
				}
			}
			
			foreach (var eff in commonEffect)
			{
				yield return loader.LoadAsync<GameObject>(AssetLoader.Type.BaseballEffect, eff);
				if (loader.isDone)
				{
					GameObject obj = loader.GetAsset<GameObject>();
					if (obj != null)
					{
						effect.Add(eff, obj);
					}
				}
			}

			// 解放
			loader.UnLoadAll();
		}

		/// <summary>
		/// テクスチャキャッシュ読み込み.
		/// </summary>
		/// <param name="dict"></param>
		public IEnumerator CoLoadAndCacheTexture(Dictionary<long/*playerId*/, BaseballPersonalAppearanceData> dict)
		{
			AssetLoader loader = AssetLoader.Create();

			// アセットタイプ
			AssetLoader.Type assetType = BaseballPlatform.IsMobile ? AssetLoader.Type.BaseballCharaMobile : AssetLoader.Type.BaseballChara;

			// テクスチャキャッシュ
			foreach (var data in dict.Values)
			{
				// Arm
				int faceId = (int)data.playerSpec.Face + 1;
				// Face enum value 0 gives faceId 1, so Arm_base_01, or Arm_base_01_mobile on
				// mobile. Arm and face textures share this id.
				string armTextureName = BaseballPlatform.IsMobile ? string.Format("Arm_base_{0:D2}_mobile", faceId) : string.Format("Arm_base_{0:D2}", faceId);
				if (!armTexture.ContainsKey(armTextureName))
				{
					yield return loader.LoadAsync<Texture2D>(assetType, armTextureName);
					Texture2D texture = loader.GetAsset<Texture2D>();
					// Stored under the loaded texture's own name.
					armTexture.Add(texture.name, texture);
				}
				
				// Face
				string faceTextureName = BaseballPlatform.IsMobile ? string.Format("Face_base_{0:D2}_mobile", faceId) : string.Format("Face_base_{0:D2}", faceId);
				if (!faceTexture.ContainsKey(faceTextureName))
				{
					yield return loader.LoadAsync<Texture2D>(assetType, faceTextureName);
					Texture2D texture = loader.GetAsset<Texture2D>();
					faceTexture.Add(texture.name, texture);
				}
				
				// Glove
				int gloveId = (int)data.playerSpec.Glove + 1;
				// Glove value 2 gives Glove_03, or Glove_03_mobile on mobile.
				string gloveTextureName = BaseballPlatform.IsMobile ? string.Format("Glove_{0:D2}_mobile", gloveId) : string.Format("Glove_{0:D2}", gloveId);
				if (!gloveTexture.ContainsKey(gloveTextureName))
				{
					yield return loader.LoadAsync<Texture2D>(assetType, gloveTextureName);
					Texture2D texture = loader.GetAsset<Texture2D>();
					gloveTexture.Add(texture.name, texture);
				}
			}

			// 解放
			loader.UnLoadAll();
		}

		/// <summary>
		/// 目メガネマテリアルキャッシュ読み込み
		/// </summary>
		/// <param name="dict"></param>
		/// <returns></returns>
		public IEnumerator CoLoadAndCacheEyeGlassesMaterial(Dictionary<long/*playerId*/, BaseballPersonalAppearanceData> dict)
		{
			AssetLoader loader = AssetLoader.Create();

			// 目メガネマテリアルキャッシュ
			foreach (var data in dict.Values)
			{
				// マテリアル名
				string materialName = BaseballPlayerParts.GetEyeGlassesMaterialFileName(data.EyeGlassesType);

				// マテリアル名が指定されていない場合は読み込まない
				if (string.IsNullOrEmpty(materialName))
				{ continue; }

				// すでにキャッシュされていたら読み込まない
				if (eyeGlassesMaterial.ContainsKey(materialName))
				{ continue; }

				// 読み込み
				if (BaseballPlatform.IsMobile)
				{
					yield return loader.LoadAsync<Material>(AssetLoader.Type.BaseballCharaMaterialMobile, materialName);
				}
				else
				{
					yield return loader.LoadAsync<Material>(AssetLoader.Type.BaseballCharaMaterial, materialName);
				}
				Material mat = loader.GetAsset<Material>();
				// Stored under the requested material name, which GetEyeGlassesMaterial uses as
				// its key.
				eyeGlassesMaterial.Add(materialName, mat);
			}

			// 解放
			loader.UnLoadAll();
		}
	} // BaseballAssetCache
} // Zentenix
