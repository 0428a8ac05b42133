/*
 * On Start, loads the named scene prefab asynchronously, instantiates one copy, unloads the
 * loader's assets and destroys its own GameObject. An empty name leaves everything untouched.
 */
using UnityEngine;
using System.Collections;

namespace Zentenix
{
	public class SceneRootLoaderTask : MonoBehaviour
	{
		public string sceneRootPrefabName;

		//	タスク読み込み.
		private IEnumerator Start()
		{
			if (string.IsNullOrEmpty(sceneRootPrefabName)) yield break;
			var loader = AssetLoader.Create();
			yield return loader.LoadAsync<GameObject>(AssetLoader.Type.ScenePrefab, sceneRootPrefabName);
			var go = loader.GetAsset<GameObject>();
			GameObject.Instantiate(go);
			loader.UnLoadAll();
			Destroy(this.gameObject);
			yield break;
		}
	}
}
