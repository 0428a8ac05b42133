/*
 * Wraps a GameObject so its own active flag reads from activeSelf and writes through SetActive.
 */
namespace PrefabEvolution
{
    public class GameObjectWrapper
    { 
        public UnityEngine.GameObject target;

        public GameObjectWrapper(UnityEngine.GameObject target)
        { this.target = target; }

        public bool m_IsActive {
            get { return target.activeSelf; }
            set { target.SetActive(value);  }
        }
    }
}
