/*
 * A coroutine spawns the stadium audience. It reads the audience count and stadium level from
 * BaseballSettingsProxy, passes them to the BaseballGallerySpawner found in the loaded scene, and
 * waits for that spawner's coroutine to finish.
 */
using UnityEngine;
using System.Collections;

using Zentenix.Baseball;

namespace Zentenix
{
    public class BaseballStadiumResources : MonoBehaviour
    {
        public BaseballStadiumResources()
        {
        }

        void Start()
        {
        }

        void Update()
        {
        }

        /// <summary>
        /// 観客のセットアップ処理
        /// </summary>
        public IEnumerator SetupGallery(BaseballSceneData data)
        {
            int numGallery = BaseballSettingsProxy.NumGallery;
            // A count of zero or less skips spawning without any warning.
            if(numGallery > 0)
            {
                var spawner = FindObjectOfType<BaseballGallerySpawner>();
                if (spawner != null)
                {
                    // Seeding Unity's shared random generator from the game id makes later
                    // UnityEngine.Random draws repeat for the same id. The remainder by
                    // int.MaxValue fits in an int before the cast.
                    UnityEngine.Random.seed = (int)(data.rawData.gameId % int.MaxValue);
                    int stadiumLevel = BaseballSettingsProxy.StadiumLevel;
                    yield return StartCoroutine(spawner.Spawn(stadiumLevel, numGallery));
                }
                else
                {
                    Debug.LogWarning("not found gallery spawner in scene.");
                }
            }
        }
    }
}
