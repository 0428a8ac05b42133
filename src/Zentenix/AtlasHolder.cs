/*
 * Keeps AtlasManager's reference counts in step with this object's lifetime by loading each
 * non-null prefab in RefAtlasList when it wakes and unloading them on destroy. If AtlasManager
 * does not exist yet during Awake, loading is put off to Start, which waits frame by frame until
 * the manager appears.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

namespace Zentenix
{
    public class AtlasHolder : MonoBehaviourExtends
    {
        // 明示的にRefからロードされていないアトラスもホルダー経由で読む場合がある(ログイン前に用意するアトラスなど)ため、アトラスIDを記載する
        public enum AtlasName
        {
            UIAtlas_Top,
        }

        bool previewRecovery;	// 順序前後によるヌルポ防止

        public List<GameObject> RefAtlasList = new List<GameObject>();

        public override void Awake()
        {
            base.Awake();

            if (!MonoBehaviourSingleton<AtlasManager>.IsExist)
            {
                previewRecovery = true;
                return;
            }

            foreach (var atlas in RefAtlasList)
            {
                if (atlas == null)
                {
                    continue;
                }
                MonoBehaviourSingleton<AtlasManager>.Instance.Load(atlas);
            }
        }

        private IEnumerator Start()
        {
            if (previewRecovery)
            {
                // Polls once per frame, so if the manager never appears this coroutine never ends.
                while (!MonoBehaviourSingleton<AtlasManager>.IsExist)
                {
                    yield return null;
                }
                foreach (var atlas in RefAtlasList)
                {
                    if (atlas == null)
                    {
                        continue;
                    }
                    MonoBehaviourSingleton<AtlasManager>.Instance.Load(atlas);
                }
            }
        }

        /// <summary>
        /// Entries are unloaded only while the manager still exists; clearing the list means no
        /// later pass over it can unload the same atlases again.
        /// </summary>
        private void OnDestroy()
        {
            foreach (var atlas in RefAtlasList)
            {
                if (atlas != null && MonoBehaviourSingleton<AtlasManager>.IsExist)
                {
                    MonoBehaviourSingleton<AtlasManager>.Instance.UnLoad(atlas);
                }
            }
            RefAtlasList.Clear();
        }
    }
}
