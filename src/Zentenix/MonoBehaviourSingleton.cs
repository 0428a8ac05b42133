/*
 * Generic singleton base. Instance finds the first live T in the scene with FindObjectOfType,
 * caches it in a static field per T, and logs an error when none exists. Awake destroys any
 * component that is not that cached instance.
 */
using UnityEngine;

namespace Zentenix
{
    /// <summary>
    /// Yto3のMonoBehaviourのシングルトン
    /// </summary>
    public class MonoBehaviourSingleton<T> : MonoBehaviourExtends 
        where T : MonoBehaviourExtends
    {
        /// <summary>
        /// インスタンス
        /// </summary>
        private static T instance;

        ///<summary>
        ///インスタンスへのアクセス
        ///</summary>
        public static T Instance
        {
            get
            {
                // Unity's == treats a destroyed cached instance as null, so the next access
                // searches the scene again.
                if (instance == null)
                {
                    instance = (T)FindObjectOfType(typeof(T));

                    if (instance == null)
                    {
                        CCLog.Error("[MonoBehaviourSingleton2]" + typeof(T) + " is nothing");
                    }
                }
                return instance;
            }
        }

        /// <summary>
        /// インスタンスの存在
        /// </summary>
        public static bool IsExist
        {
            get { return instance != null; }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public override void Awake()
        {
            this.CheckInstance();
        }
        #region param

        /// <summary>
        /// インスタンスの存在確認
        /// </summary>
        protected bool CheckInstance()
        {
            if (this == ( MonoBehaviourSingleton<T>.Instance as MonoBehaviourExtends))
            {
                return true;
            }
            // Only the component is destroyed, not its GameObject.
            Destroy(this);
            return false;
        }
        #endregion
    }
}
