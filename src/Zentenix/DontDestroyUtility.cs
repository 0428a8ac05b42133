using UnityEngine;

namespace Zentenix {
    /// <summary>
    /// GameObject を DontDestroy にする為の便利クラス
    /// 利用したいものに直接付けるとalpha3の仕様で2重起動しても生き残れないので
    /// こいつをくっつけて使って下さい。
    /// </summary>
    public class DontDestroyUtility : MonoBehaviour {
        private void Awake() {
            // Only this object is kept across scene loads; attach it to the object that should
            // survive.
            DontDestroyOnLoad( gameObject );
        }
    }
}
