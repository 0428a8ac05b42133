/*
 * Loads gacha item textures with coroutines on ApplicationCore and keeps them in a static
 * dictionary keyed by "shopgacha/" plus the spec's image file name. A cached name is answered
 * without loading. UnloadAll empties the cache and asks Unity to unload unused assets.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
	public class ShopTextureCacheManager
	{
		private const string IconPath = "shopgacha/";

		// キャッシュした画像＜画像名フォルダ名＞
		static Dictionary<string, Texture2D> textureCache = new Dictionary<string, Texture2D>();

		public static void LoadAsync(ItemSpec spec, Action<ItemSpec, Texture2D> onAction)
		{
			MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(CoLoadAsync(spec, onAction));
		}

		public static void UnloadAll()
		{
			textureCache.Clear();
			Resources.UnloadUnusedAssets();
		}

		static IEnumerator CoLoadAsync(ItemSpec spec, Action<ItemSpec, Texture2D> onAction)
		{
			string assetName = IconPath + spec.GachaImageFileName;
			if(textureCache.ContainsKey(assetName))
			{
				if(onAction != null)
				{
					onAction.Invoke(spec, textureCache[assetName]);
				}
				yield break;
			}

			// 各SceneResourceほどの画像量でないため、AssetLoaderを利用
			AssetLoader loader = AssetLoader.Create();
			yield return loader.LoadAsync<Texture2D>(AssetLoader.Type.Function, assetName);
			Texture2D texture = loader.GetAsset<Texture2D>();
			loader.UnLoadAll();

			// Two loads of the same name can overlap; the first to finish is cached, and both
			// callbacks receive that texture.
			if(!textureCache.ContainsKey(assetName))
			{
				textureCache.Add(assetName, texture);
			}

			if(onAction != null)
			{
				onAction.Invoke(spec, textureCache[assetName]);
			}
		}
	}
}
