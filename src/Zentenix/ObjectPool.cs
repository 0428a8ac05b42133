/*
 * Pools prefab instances, keyed by the prefab's instance ID. GetObject reactivates the first
 * pooled instance that is inactive in the hierarchy; otherwise it clones the prefab as a child of
 * the pool object and records it. ReleaseObject only deactivates the object, which makes it
 * available again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
    /// <summary>
    /// 繰り返し利用するPF生成オブジェクト用オブジェクトプール管理
    /// </summary>
    public class ObjectPool : MonoBehaviourSingleton<ObjectPool>
    {
        #region External var
        /// <summary>
        /// プール用コレクション
        /// キーはPFのInstance ID
        /// </summary>
        private Dictionary<int, List<GameObject>> poolList = new Dictionary<int, List<GameObject>>();
        #endregion

        #region Public method
		/// <summary>
		/// 初期化
		/// </summary>
		public override void Awake()
		{
			base.Awake();
			// Pooled clones are children of this object, so they survive scene loads with it.
			DontDestroyOnLoad(this.gameObject);
		}

        /// <summary>
        /// ObjectPool からオブジェクトを利用
        /// </summary>
        /// <param name="prefab">PF</param>
        /// <returns>プールから取得したオブジェクト</returns>
        public GameObject GetObject(GameObject prefab)
        {
            // PF から InstanceID をキーに利用
            int _InstanceID = prefab.GetInstanceID();

            // リストにキーが無ければ追加
            if (!poolList.ContainsKey(_InstanceID))
            {
                poolList.Add(_InstanceID, new List<GameObject>());
            }

            List<GameObject> _list = poolList[_InstanceID];

            // プール上に非表示状態のオブジェクトがあれば取得
            foreach (var _prefab in _list)
            {
                GameObject item = _prefab;

                // Entries are never removed, so each list holds as many clones as were ever active
                // at the same time, and any deactivated one is reused.
                if (item.activeInHierarchy)
                {
                    continue;
                }

                item.SetActive(true);
                return item;
            }

            // プールになければ Object を複製して返す
            // 次回利用のためにプールに確保する
            GameObject instance = NGUITools.AddChild (this.gameObject, prefab);
            _list.Add(instance);
            return instance;
        }

        /// <summary>
        /// オブジェクトをプールに戻す
        /// 破棄せずに非表示にして再利用に備える
        /// </summary>
        /// <param name="go">対象オブジェクト</param>
        public void ReleaseObject(GameObject go)
        {
            go.SetActive(false);
        }
        #endregion
    }
}
