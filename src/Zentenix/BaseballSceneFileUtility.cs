/*
 * Runs a single save or load of the playback engine through a throwaway GameObject. The static
 * Save or Load creates the object, adds this component and records the path and mode. Unity then
 * calls Start, which forwards to BaseballPlaybackEngine and destroys the object.
 */
using UnityEngine;

namespace Zentenix
{
    public class BaseballSceneFileUtility : MonoBehaviour
    {
        string path;
        bool save;

        // Use this for initialization
        void Start()
        {
            if (save)
            {
                BaseballPlaybackEngine.Instance.Save(path);
            }
            else
            {
                BaseballPlaybackEngine.Instance.Load(path);
            }
            // Destroying the object after the call means each Save or Load request runs exactly
            // once.
            Destroy(gameObject);
        }

        // Update is called once per frame
        void Update()
        {

        }

        void SaveInternal(string p)
        {
            save = true;
            path = p;
        }

        void LoadInternal(string p)
        {
            save = false;
            path = p;
        }

        public static void Save(string p)
        {
            GameObject obj = new GameObject("BaseballSceneFileUtility");
            BaseballSceneFileUtility util = obj.AddComponent<BaseballSceneFileUtility>();
            // The path and mode are set right after AddComponent and before Unity runs Start, so
            // Start sees them.
            util.SaveInternal(p);
        }

        public static void Load(string p)
        {
            GameObject obj = new GameObject("BaseballSceneFileUtility");
            BaseballSceneFileUtility util = obj.AddComponent<BaseballSceneFileUtility>();
            util.LoadInternal(p);
        }
    }
}
