/*
 * A base component for the app's behaviours that bundles shared helpers. AllowInput switches input
 * off by disabling the enabled BoxColliders under the object, and later re-enables exactly those.
 * Text lookups and wildcard setup go through the TextManager singleton, and cue posting or
 * receiver registration is skipped when no CueManager instance is cached. Delegate-based Invoke
 * wrappers pass the method name to Unity's string-based API. WaitTask runs a task's wait coroutine
 * on this component, and CleanUpAfter schedules garbage collection and unloading of unused assets
 * on the ApplicationCore singleton.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Zentenix
{
    /// <summary>
    /// グローバルから参照できるMonoBehaviour共通機能を実装するためのクラス
    /// </summary>
    public class MonoBehaviourExtends : MonoBehaviour
    {
        #region Cached data

        /// <summary>
        /// Cached per instance, so each caller gets its own runtime class name.
        /// </summary>
        private string className = null;

        #endregion

        /// <summary>
        /// 入力可能/不可能の切り替え
        /// 入力不可にしたBoxCollider
        /// </summary>
        protected List<BoxCollider> disableColliders;

        /// <summary>
        /// 入力許可制御のFlag
        /// </summary>
        private bool _allowInput;

        #region property
        /// <summary>
        /// 入力許可制御のFlag
        /// </summary>
        public virtual bool AllowInput
        {
            get { return this._allowInput; }
            set
            {
                // The hook runs before _allowInput changes, so an override that reads the property
                // still sees the previous state. Both hooks run even when the value is unchanged.
                if (value)
                {
                    this.OnAllowInput();
                }
                else
                {
                    this.OnDisallowInput();
                }
                this._allowInput = value;
            }
        }
        #endregion

        #region UnityOverride method

        /// <summary>
        /// 初期化
        /// </summary>
        public virtual void Awake()
        {
        }

        #endregion

        #region JajpGlobal

        /// <summary>
        /// Logに表示する時に使うもの
        /// </summary>
        /// <param name="obj">対象オブジェクト</param>
        public string ToStringObj<T>(T obj)
        where T : UnityEngine.MonoBehaviour
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            return sb.ToString();
        }

        /// <summary>
        /// クラス名を取得する
        /// Awake等で使用しない
        /// </summary>
        /// <returns>クラス名</returns>
        public string GetClassName()
        {
            if (className == null)
            {
                // The runtime type is used so subclasses report their own name.
                className = this.GetType().ToString();
            }
            return className;
        }

        /// <summary>
        /// テキストマスターから情報を取ってくる関数
        /// </summary>
        /// <param name="key">テキストの取得キー</param>
        /// <returns>取得したテキスト</returns>
        protected string GetText(string key)
        {
            // The TextManager singleton is resolved on every call; if none exists, Instance is
            // null and this call throws a NullReferenceException.
            return MonoBehaviourSingleton<TextManager>.Instance.GetText(key, false);
        }

        /// <summary>
        /// テキスト取得のフォーマットは文字列置換
        /// "abc {WC_USER_NAME}" を置換するdictに 
        /// WC_USER_NAME = "ユウ"
        /// で置きかえて　"abc ユウ" になる
        /// </summary>
        protected string GetText(string key, System.Collections.Generic.Dictionary<TextWildCard, string> wildCardDictionary)
        {
            return MonoBehaviourSingleton<TextManager>.Instance.GetText(key, wildCardDictionary, false);
        }

        /// <summary>
        /// ワイルドカードTextのセッティング
        /// WC = wild card
        /// </summary>
        /// <param name="key">キー</param>
        /// <param name="str">セットする値</param>
        protected void SetWildCard(TextWildCard key, string str)
        {
            MonoBehaviourSingleton<TextManager>.Instance.SetWildCard(key, str);
        }
        #endregion

        #region CueManager method

        /// <summary>
        /// Cueの登録
        /// </summary>
        /// <param name="cue">登録するもの</param>
        /// <returns></returns>
        protected SimpleTask PostCue(Cue cue)
        {
            // IsExist only checks the cached static instance. A CueManager that has not yet run
            // Awake or been read through Instance counts as absent, and the cue is not posted.
            if (MonoBehaviourSingleton<CueManager>.IsExist)
            {
                return MonoBehaviourSingleton<CueManager>.Instance.Post(cue, this);
            }

            // Without a manager, a new SimpleTask is returned in place of the one the manager
            // would give.
            return new SimpleTask();
        }

        /// <summary>
        /// Receiptのない Cueの登録
        /// </summary>
        /// <param name="cue">登録するもの</param>
        /// <returns></returns>
        protected void PostCueNR(Cue cue)
        {
            if (MonoBehaviourSingleton<CueManager>.IsExist)
            {
                // The manager's return value is discarded.
                MonoBehaviourSingleton<CueManager>.Instance.Post(cue, this);
            }
        }

        /// <summary>
        /// Cueのレシーバー登録
        /// </summary>
        /// <param name="stream">ストリーム</param>
        /// <param name="receiver">Cueに応答するためのもの</param>
        protected void AddCueReceiver(Cue.Stream stream, ICueReceiverBase receiver)
        {
            if (MonoBehaviourSingleton<CueManager>.IsExist)
            {
                MonoBehaviourSingleton<CueManager>.Instance.AddReceiver(receiver, stream);
            }
        }

        /// <summary>
        /// Cueのレシーバー削除
        /// </summary>
        /// <param name="receiver">レシーバー</param>
        public void RemoveCueReceiver(ICueReceiverBase receiver)
        {

            if (MonoBehaviourSingleton<CueManager>.IsExist)
            {
                MonoBehaviourSingleton<CueManager>.Instance.RemoveReceiver(receiver);
            }
        }
        #endregion

        #region UnityAPI

        /// <summary>
        /// methodのtime秒後にmethodを実行する
        /// messageを呼び出す命令
        /// </summary>
        /// <param name="method">実行する</param>
        /// <param name="time">時間</param>
        public void Invoke(System.Action method, float time)
        {
            // Only the delegate's method name is passed on, so Unity looks the method up by name
            // on this component; the delegate's target object and any captured state are not used.
            base.Invoke(method.Method.Name, time);
        }

        /// <summary>
        /// methodをrepeatRate間隔で呼び出す
        ///  提供される時間(time)は最初のコールを行うまでの時間
        /// </summary>
        /// <param name="method">メソッド</param>
        /// <param name="time">時間</param>
        /// <param name="repeatRate">繰り返し間隔</param>
        public void InvokeRepeating(System.Action method, float time, float repeatRate)
        {
            base.InvokeRepeating(method.Method.Name, time, repeatRate);
        }

        /// <summary>
        /// methodをキャンセルする
        /// </summary>
        /// <param name="method"></param>
        public void CancelInvoke(System.Action method)
        {
            // Cancels by name, so it stops every pending Invoke of that method name on this
            // component, however it was scheduled.
            base.CancelInvoke(method.Method.Name);
        }

        /// <summary>
        /// Object.Destroyを呼び出した時のオブジェクトの存在確認
        /// </summary>
        /// <returns>存在フラグ</returns>
        public bool IsDestroiedObject(GameObject obj)
        {
            try
            {
                // Unity's overloaded == treats a destroyed object as null, so this reports true
                // once Destroy has taken effect, which is at the end of the frame.
                return (obj == null);
            }
            catch (System.NullReferenceException)
            {
                return false;
            }
            catch (MissingReferenceException)
            {
                return true;
            }
        }

        /// <summary>
        /// Object.Destroyを呼び出した時のオブジェクトの存在確認
        /// </summary>
        /// <returns>存在フラグ</returns>
        public virtual bool IsDestroied()
        {
            try
            {
                // The same check, applied to this component's own GameObject.
                return (gameObject == null);
            }
            catch (System.NullReferenceException)
            {
                return false;
            }
            catch (MissingReferenceException)
            {
                return true;
            }
        }

        /// <summary>
        /// Task終了までWaitする
        /// </summary>
        /// <param name="task">タスク</param>
        public UnityEngine.Coroutine WaitTask(SimpleTask task)
        {
            // The coroutine runs on this component, so it stops if this GameObject is deactivated
            // or destroyed before the task finishes.
            return this.StartCoroutine(task.CoWait());
        }

        /// <summary>
        /// Task終了までWaitする
        /// </summary>
        /// <param name="task">タスク</param>
        public UnityEngine.Coroutine WaitTask(Zentenix.ProtocolService.ProtocolServiceBase task)
        {
            return this.StartCoroutine(task.CoWait());
        }
        #endregion

        #region method

        /// <summary>
        /// 入力可能にする時に動的に処理を割り当てる場合はoverrideする
        /// </summary>
        protected virtual void OnAllowInput()
        {
            if (this.disableColliders == null )
            {
                return;
            }

            foreach (var collider in this.disableColliders )
            {
                // Only colliders recorded by OnDisallowInput are re-enabled; any destroyed in the
                // meantime fail Unity's bool check and are skipped.
                if (collider)
                {
                    collider.enabled = true;
                }
            }

            // After the list is cleared, a second allow does nothing until input is disallowed
            // again.
            this.disableColliders.Clear();
        }

        /// <summary>
        /// 入力不可能にする時に動的に処理を割り当てる場合はoverrideする
        /// </summary>
        protected virtual void OnDisallowInput()
        {
            // Without includeInactive, this skips colliders on inactive objects; it does include
            // this object's own colliders.
            var colliders = this.GetComponentsInChildren<BoxCollider>();
            foreach( var collider in colliders )
            {
                // Colliders that are already disabled are not recorded, so allowing input later
                // does not turn them on. Example: three colliders with one already off gives two
                // recorded and, later, two re-enabled.
                if (!collider.enabled)
                {
                    continue;
                }
                collider.enabled = false;

                // The list is allocated on first use; Contains keeps a collider from being
                // recorded twice.
                this.disableColliders = this.disableColliders ?? new List<BoxCollider>();
                if( ! this.disableColliders.Contains(collider) )
                {
                    this.disableColliders.Add(collider);
                }
            }
        }
        #endregion

        #region Clean Up Process

        /// <summary>
        /// エラーが発生した際のメモリ掃除
        /// </summary>
        public static void CleanUpAfter()
        {
            // Runs only if the ApplicationCore singleton instance is cached; otherwise nothing is
            // scheduled.
            if (MonoBehaviourSingleton<ApplicationCore>.IsExist)
            {
                MonoBehaviourSingleton<ApplicationCore>.Instance.StartCoroutine(CoCleanUpAfter());
            }
        }

        /// <summary>
        /// エラーが発生した際のメモリ掃除
        /// </summary>
        public static System.Collections.IEnumerator CoCleanUpAfter()
        {
            // Waits one frame first, so objects destroyed this frame are gone before collection
            // and asset unloading.
            yield return null;
            System.GC.Collect();
            yield return Resources.UnloadUnusedAssets();
        }
        #endregion
    }
}
