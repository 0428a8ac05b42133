/*
 * Loads a batch of GameObject prefabs one at a time through a single AssetLoader and caches them
 * by name. LoadRequestAssets queues the names and sets the LoadRequest state. Each
 * ExecuteFrameUpdate call then either starts the next async load or, while Loading, waits for the
 * loader to finish, stores the prefab, raises onLoadCompleted and moves on. After the last item it
 * raises onLoadCompletedAll, calls UnLoadAll and returns to Idle. A batch only advances while
 * ExecuteFrameUpdate keeps being called each frame; results are then read with GetPrefabFromName.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Zentenix
{
	/// <summary>
	/// ダイアログ等を生成する、アセット管理マネージャー
	/// </summary>
	public class AppUIAssetManager
	{
		/// <summary>
		/// One queued load; every entry of a batch shares the type given to LoadRequestAssets.
		/// </summary>
		private class AssetLoadInfo
		{
			public AssetLoader.Type m_type;
			public string m_name;

			public AssetLoadInfo(AssetLoader.Type type, string name)
			{
				m_type = type;
				m_name = name;
			}
		}

		private enum State
		{
			Idle,
			LoadRequest,
			Loading,
		}

		private State m_state;

		/// <summary>
		/// Index into m_loadingAssetInfoList of the item being loaded; the loader is only ever
		/// working on one item at a time.
		/// </summary>
		private int m_currentAssetIndex;
		private List<AssetLoadInfo> m_loadingAssetInfoList = new List<AssetLoadInfo>();
		/// <summary>
		/// Cache of loaded prefabs keyed by name; entries stay across batches until RemovePrefab
		/// drops them.
		/// </summary>
		private Dictionary<string, GameObject> m_nameToPrefabTbl = new Dictionary<string, GameObject>();

		

		private AssetLoader m_loader;

		public AppUIAssetManager()
		{
			m_loader = AssetLoader.Create();
		}

		public AppUIAssetManager(AssetLoader.LoaderMode loaderMode)
		{
			m_loader = new AssetLoader(loaderMode);
		}

		public event AppUIEventHandler onLoadCompleted;
		public event AppUIEventHandler onLoadCompletedAll;


		/// <summary>
		/// 終了処理
		/// </summary>
		public void Dispose()
		{

		}
	
		/// <summary>
		/// ダイアログPrefabの取得
		/// </summary>
		/// <returns>ダイアログPrefab</returns>
		public GameObject GetPrefabFromName(string name)
		{
			if (m_nameToPrefabTbl.ContainsKey(name))
			{
				return m_nameToPrefabTbl[name];
			}
			else
			{
				return null;
			}
		}

		public bool RemovePrefab(string prefabName)
		{
			if(m_nameToPrefabTbl.ContainsKey(prefabName))
			{
				m_nameToPrefabTbl.Remove(prefabName);
				return true;
			}

			return false;
		}

		/// <summary>
		/// アセットの外部ロード開始
		/// </summary>
		/// <param name="type">アセット種別</param>
		/// <param name="prefabNameList">読み込みを行うPrefab名リスト</param>
		public void LoadRequestAssets(AssetLoader.Type type, string[] prefabNameList)
		{
			// A request made while a batch is still running is ignored, not queued.
			if (m_state != State.Idle)
			{
				return;
			}
			m_loadingAssetInfoList.Clear();

			for (int i = 0; i < prefabNameList.Length; ++i)
			{
				m_loadingAssetInfoList.Add(new AssetLoadInfo(type, prefabNameList[i]));
			}
			

			m_currentAssetIndex = 0;

			m_state = State.LoadRequest;
		}

		/// <summary>
		/// ロード更新処理
		/// </summary>
		/// <param name="elapsedTime"></param>
		public void ExecuteFrameUpdate(float elapsedTime)
		{
			switch (m_state)
			{
				case State.Idle:
					break;
				case State.LoadRequest:
					// An empty name list has nothing to load, so the batch completes at once and
					// the manager returns to Idle.
					if (m_loadingAssetInfoList.Count > 0 && m_currentAssetIndex < m_loadingAssetInfoList.Count)
					{
						m_loader.LoadAsync<GameObject>(m_loadingAssetInfoList[m_currentAssetIndex].m_type, m_loadingAssetInfoList[m_currentAssetIndex].m_name);
						m_state = State.Loading;
					}
					else
					{
						if (onLoadCompletedAll != null)
						{
							onLoadCompletedAll(this, null);
						}
						m_state = State.Idle;
					}
					break;
				case State.Loading:
					if (m_loader.isDone)
					{
						// A name loaded again, in this batch or a later one, overwrites the
						// earlier cached prefab.
						m_nameToPrefabTbl[m_loadingAssetInfoList[m_currentAssetIndex].m_name] = m_loader.GetAsset<GameObject>();

						if (onLoadCompleted != null)
						{
							// The arguments are an object array of the zero-based index and the
							// prefab name.
							onLoadCompleted(this, new object[] { m_currentAssetIndex, m_loadingAssetInfoList[m_currentAssetIndex].m_name });
						}
						
						++m_currentAssetIndex;
						if (m_currentAssetIndex >= m_loadingAssetInfoList.Count)
						{
							if (onLoadCompletedAll != null)
							{
								onLoadCompletedAll(this, null);
							}

							// UnLoadAll runs only once, after the whole batch, not between items.
							m_loader.UnLoadAll();
							m_state = State.Idle;
						}
						else
						{
							m_state = State.LoadRequest;
						}
					}
					break;
			}
		}


	}
}
