using System;
using System.Collections;
using UnityEngine;

namespace Zentenix
{
	/// <summary>
	/// Loads the shared mini card prefab (MiniCard, in the card assets) for lists that show players
	/// as mini cards.
	/// </summary>
	public static class MiniCardUtility
	{
		public const string MiniCardPrefabName = "MiniCard";

		/// <summary>
		/// Starts loading and hands the prefab to onLoaded when it is ready (null if it could not be
		/// loaded). The returned coroutine can be yielded on to wait for it.
		/// </summary>
		public static Coroutine LoadAsync(Action<GameObject> onLoaded)
		{
			return MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(CoLoad(onLoaded));
		}

		private static IEnumerator CoLoad(Action<GameObject> onLoaded)
		{
			AssetLoader loader = AssetLoader.Create();
			yield return loader.LoadAsync<GameObject>(AssetLoader.Type.Card, MiniCardPrefabName);
			GameObject prefab = loader.GetAsset<GameObject>();
			if (onLoaded != null)
			{
				onLoaded(prefab);
			}
		}
	}
}
